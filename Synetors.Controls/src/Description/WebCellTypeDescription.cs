/*
 * Mutable description of a grid cell that mirrors the sixteen properties listed in
 * WebCellTypeDescriptionMetadata. Each property has a backing field and a setter that stores the
 * value and then calls MarkDirty with the C# property name, which is the same string used as the
 * metadata key. ClientName pairs each property with a lower-camel-case name. Five properties hold
 * other description objects, and the two static fields at the end hold a true flag and the alias
 * CellType.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Scripting;
namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	
	public class WebCellTypeDescription : Description
	{
		private object _value;
		private object _editValue;
		private bool _selected;
		private bool _active;
		private bool _editable;
		private bool _editMode;
		private WebColumnDescription _column;
		/// <summary>
		/// _row is the only field here marked ManuallyReleased. Nothing in this class releases it,
		/// and the Row setter simply replaces the reference.
		/// </summary>
		[ManuallyReleased]
		private WebRowTypeDescription _row;
		private WebGridBaseDirectiveDescription _grid;
		private WebGridCellIdentifierDescription _id;
		/// <summary>
		/// Kept apart from Id: CellID is an untyped object, while Id holds a
		/// WebGridCellIdentifierDescription. Each is stored and marked dirty on its own.
		/// </summary>
		private object _cellID;
		private WebGridValidationStateDescription _validation;
		private bool _readonly;
		private object _title;
		private string _width;
		private double _visibleColumnIndex;

		public virtual string Type
		{
			get
			{
				return "WebCellType";
			}
		}

		public WebCellTypeDescription()
		{
		}

		[ClientName("value")]
		public object Value
		{
			get
			{
				return _value;
			}
			// Setters do not compare against the old value, so assigning the same value again
			// still calls MarkDirty.
			set
			{
				_value = value;
				MarkDirty("Value");
			}
		}

		[ClientName("editValue")]
		public object EditValue
		{
			get
			{
				return _editValue;
			}
			set
			{
				_editValue = value;
				MarkDirty("EditValue");
			}
		}

		[ClientName("selected")]
		public bool Selected
		{
			get
			{
				return _selected;
			}
			set
			{
				_selected = value;
				MarkDirty("Selected");
			}
		}

		[ClientName("active")]
		public bool Active
		{
			get
			{
				return _active;
			}
			set
			{
				_active = value;
				MarkDirty("Active");
			}
		}

		[ClientName("editable")]
		public bool Editable
		{
			get
			{
				return _editable;
			}
			set
			{
				_editable = value;
				MarkDirty("Editable");
			}
		}

		[ClientName("editMode")]
		public bool EditMode
		{
			get
			{
				return _editMode;
			}
			set
			{
				_editMode = value;
				MarkDirty("EditMode");
			}
		}

		[ClientName("column")]
		public WebColumnDescription Column
		{
			get
			{
				return _column;
			}
			set
			{
				_column = value;
				MarkDirty("Column");
			}
		}

		[ClientName("row")]
		public WebRowTypeDescription Row
		{
			get
			{
				return _row;
			}
			set
			{
				_row = value;
				MarkDirty("Row");
			}
		}

		[ClientName("grid")]
		public WebGridBaseDirectiveDescription Grid
		{
			get
			{
				return _grid;
			}
			set
			{
				_grid = value;
				MarkDirty("Grid");
			}
		}

		[ClientName("id")]
		public WebGridCellIdentifierDescription Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
				MarkDirty("Id");
			}
		}

		/// <summary>
		/// ClientName keeps the capital ID, so the client name is cellID, not cellId.
		/// </summary>
		[ClientName("cellID")]
		public object CellID
		{
			get
			{
				return _cellID;
			}
			set
			{
				_cellID = value;
				MarkDirty("CellID");
			}
		}

		[ClientName("validation")]
		public WebGridValidationStateDescription Validation
		{
			get
			{
				return _validation;
			}
			set
			{
				_validation = value;
				MarkDirty("Validation");
			}
		}

		/// <summary>
		/// Readonly and Editable are stored separately, and neither setter changes the other, so
		/// both can be true at once.
		/// </summary>
		[ClientName("readonly")]
		public bool Readonly
		{
			get
			{
				return _readonly;
			}
			set
			{
				_readonly = value;
				MarkDirty("Readonly");
			}
		}

		[ClientName("title")]
		public object Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
				MarkDirty("Title");
			}
		}

		/// <summary>
		/// Width is a string rather than a number, matching the String tag in the metadata. No
		/// parsing or checking happens here.
		/// </summary>
		[ClientName("width")]
		public string Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
				MarkDirty("Width");
			}
		}

		[ClientName("visibleColumnIndex")]
		public double VisibleColumnIndex
		{
			get
			{
				return _visibleColumnIndex;
			}
			set
			{
				_visibleColumnIndex = value;
				MarkDirty("VisibleColumnIndex");
			}
		}

		/// <summary>
		/// These are static, so all instances share them. The value true and the alias CellType
		/// match the __marshalByValue key and the CellType name in the metadata map.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "CellType";
	}
}
