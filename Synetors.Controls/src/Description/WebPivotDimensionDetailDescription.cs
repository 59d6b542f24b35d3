/*
 * Describes the detail carried by a pivot dimension event, with the same properties and setters as
 * WebPivotDimensionDescription. Each setter stores its value and calls MarkDirty with the property
 * name, matching the keys in WebPivotDimensionDetailDescriptionMetadata. The two classes share no
 * code, so a property added to one must be added by hand to the other and to both metadata tables.
 * Its metadata leaves out the __isPlainObject entry.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Services;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description
{
	/// <exclude/>
	[DontHide]
	[DontObfuscate]
	public class WebPivotDimensionDetailDescription : Description
	{
		/// <exclude/>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		/// <exclude/>
		[DontObfuscate]
		private static string __marshalByValueAlias = "PivotDimensionDetail";

		/// <exclude/>
		public virtual string Type { get { return "WebPivotDimensionDetail"; } }

		/// <exclude/>
		public WebPivotDimensionDetailDescription() { }

		/// <summary>
		/// Typed as WebPivotDimensionDescription rather than this detail class, so the chain below
		/// a detail is made of plain dimensions; the metadata likewise declares it
		/// ExportedType:WebPivotDimension.
		/// </summary>
		private WebPivotDimensionDescription _childLevel;

		/// <exclude/>
		[ClientName("childLevel")]
		public WebPivotDimensionDescription ChildLevel 
		{ 
			get { return _childLevel; } 
			set { _childLevel = value; MarkDirty("ChildLevel"); } 
		}


		/// <exclude/>
		private string _memberName;

		/// <exclude/>
		[ClientName("memberName")]
		public string MemberName 
		{ 
			get { return _memberName; } 
			set { _memberName = value; MarkDirty("MemberName"); } 
		}


		/// <exclude/>
		private string _displayName;

		/// <exclude/>
		[ClientName("displayName")]
		public string DisplayName 
		{ 
			get { return _displayName; } 
			set { _displayName = value; MarkDirty("DisplayName"); } 
		}


		/// <exclude/>
		private bool _enabled;

		/// <exclude/>
		[ClientName("enabled")]
		public bool Enabled 
		{ 
			get { return _enabled; } 
			set { _enabled = value; MarkDirty("Enabled"); } 
		}


		/// <summary>
		/// Filter tree for this dimension. Registering the detail metadata also registers
		/// WebFilteringExpressionsTreeDescriptionMetadata, so this type is known to the context as
		/// well.
		/// </summary>
		private WebFilteringExpressionsTreeDescription _filter;

		/// <exclude/>
		[ClientName("filter")]
		public WebFilteringExpressionsTreeDescription Filter 
		{ 
			get { return _filter; } 
			set { _filter = value; MarkDirty("Filter"); } 
		}


		/// <exclude/>
		private bool _sortable;

		/// <exclude/>
		[ClientName("sortable")]
		public bool Sortable 
		{ 
			get { return _sortable; } 
			set { _sortable = value; MarkDirty("Sortable"); } 
		}


		/// <exclude/>
		private string _sortDirection;

		/// <exclude/>
		[ClientName("sortDirection")]
		public string SortDirection 
		{ 
			get { return _sortDirection; } 
			set { _sortDirection = value; MarkDirty("SortDirection"); } 
		}


		/// <exclude/>
		private string _dataType;

		/// <exclude/>
		[ClientName("dataType")]
		public string DataType 
		{ 
			get { return _dataType; } 
			set { _dataType = value; MarkDirty("DataType"); } 
		}


		/// <exclude/>
		private string _width;

		/// <exclude/>
		[ClientName("width")]
		public string Width 
		{ 
			get { return _width; } 
			set { _width = value; MarkDirty("Width"); } 
		}


		/// <exclude/>
		private double _level;

		/// <exclude/>
		[ClientName("level")]
		public double Level 
		{ 
			// Stored as a double, and the metadata types it Number:double, so whole levels such as
			// 1 are held as 1.0.
			get { return _level; } 
			set { _level = value; MarkDirty("Level"); } 
		}


		/// <exclude/>
		private bool _horizontalSummary;

		/// <exclude/>
		[ClientName("horizontalSummary")]
		public bool HorizontalSummary 
		{ 
			get { return _horizontalSummary; } 
			set { _horizontalSummary = value; MarkDirty("HorizontalSummary"); } 
		}

		/// <summary>
		/// Holds the member function's name as a string under MemberFunctionRef; the metadata marks
		/// it EventRef:MemberFunctionHandler:memberFunction.
		/// </summary>
		private string _memberFunction;


		/// <exclude/>
		[NativeProperty()]
		[ClientName("memberFunctionRef")]
		public string MemberFunctionRef
		{
			get { return _memberFunction; }
			set { _memberFunction = value; MarkDirty("MemberFunctionRef"); } 
		}

	}
}
