/*
 * Holds the settings of one pivot dimension: which member it reads, its labels, an enabled flag, a
 * filter tree, sorting, data type, width, level, summary placement and a named member function.
 * Every setter stores the value and then calls MarkDirty with the C# property name. That name is
 * also the key WebPivotDimensionDescriptionMetadata uses to type the property, so the two lists
 * must change together when a property is added or renamed. ChildLevel points to another instance
 * of this type, which lets dimensions chain into levels.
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
	public class WebPivotDimensionDescription : Description
	{
		/// <exclude/>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		/// <exclude/>
		[DontObfuscate]
		private static string __marshalByValueAlias = "PivotDimension";

		/// <exclude/>
		public virtual string Type { get { return "WebPivotDimension"; } }

		/// <exclude/>
		public WebPivotDimensionDescription() { }

		/// <summary>
		/// Next, deeper dimension in the chain; null ends it. The setter keeps the reference it is
		/// given, so later edits to that child go through the child's own setters, not this one.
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
			// Kept as a plain string. The metadata types it with the SortingDirection names None,
			// Asc and Desc, and nothing here checks the value.
			get { return _sortDirection; } 
			set { _sortDirection = value; MarkDirty("SortDirection"); } 
		}


		/// <exclude/>
		private string _dataType;

		/// <exclude/>
		[ClientName("dataType")]
		public string DataType 
		{ 
			// Expected to be one of the GridColumnDataType names listed in the metadata, such as
			// Number or Date; the setter does not check it.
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
		/// The field has no Ref suffix, but the property and its dirty key are MemberFunctionRef.
		/// The metadata marks it as EventRef:MemberFunctionHandler:memberFunction, and the value is
		/// a name string, not a delegate.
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
