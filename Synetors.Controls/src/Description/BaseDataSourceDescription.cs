/*
 * Holds the settable state of an abstract data source description. Each property keeps its value
 * in a private field. Each setter stores the new value and then calls MarkDirty with the
 * property's own name, which matches the key that BaseDataSourceDescriptionMetadata uses for that
 * property's type. ClientName gives each property a camel-case name, and the four event-reference
 * properties also carry NativeProperty.
 */
using System;

using Synetors.Collections;

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	[DontHide]
	[DontObfuscate]
	public abstract class BaseDataSourceDescription : Description
	{
		/// <summary>
		/// Returns "BaseDataSource", the same name under which the metadata table is registered; it
		/// is virtual so a derived description can report its own name.
		/// </summary>
		public virtual string Type { get { return "BaseDataSource"; } }
        
        /// <summary>
        /// Fields start at false, zero or null. Nothing here checks ranges, so negative indices, or
        /// a first index above the last, are stored as given.
        /// </summary>
        bool _isReadOnly = false;
        bool _isBatchingEnabled = false;
        int _actualCount = 0;
        int _firstVisibleIndexRequested = 0;
        int _lastVisibleIndexRequested = 0;
        bool _deferAutoRefresh = false;
        string[] _primaryKey = null;
        string[] _propertiesRequested = null;
        string[] _schemaIncludedProperties = null;
        string _sectionHeaderDisplayMode = null;
        bool _isSectionCollapsable = false;
        bool _isSectionExpandedDefault = false;
        bool _includeSummaryRowsInSection = false;
        bool _isSectionSummaryRowsAtBottom = false;
        bool _isSectionHeaderNormalRow = false;
        bool _isSectionContentVisible = false;
        bool _shouldEmitSectionHeaders = false;
        bool _shouldEmitSectionFooters = false;
        bool _shouldEmitShiftedRows = false;
        bool _shouldEmitSummaryRows = false;
        string _schemaChanged = null;
        string _rowExpansionChanged = null;
        string _rootSummariesChanged = null;
        string _propertiesRequestedChanged = null;
        
		/// <summary>
		/// Setters never compare with the old value, so assigning the current value again still
		/// calls MarkDirty.
		/// </summary>
		[ClientName("isReadOnly")]
		public bool IsReadOnly 
		{
			get { return _isReadOnly; }
			set 
			{
				_isReadOnly = value;
				MarkDirty("IsReadOnly");
			}
		}
        
		[ClientName("isBatchingEnabled")]
		public bool IsBatchingEnabled 
		{
			get { return _isBatchingEnabled; }
			set 
			{
				_isBatchingEnabled = value;
				MarkDirty("IsBatchingEnabled");
			}
		}
        
		/// <summary>
		/// Typed "Number:int" in the metadata table, like the two visible-index properties below.
		/// </summary>
		[ClientName("actualCount")]
		public int ActualCount 
		{
			get { return _actualCount; }
			set 
			{
				_actualCount = value;
				MarkDirty("ActualCount");
			}
		}
        
		/// <summary>
		/// Stored independently of LastVisibleIndexRequested, and the pair is never checked against
		/// ActualCount.
		/// </summary>
		[ClientName("firstVisibleIndexRequested")]
		public int FirstVisibleIndexRequested 
		{
			get { return _firstVisibleIndexRequested; }
			set 
			{
				_firstVisibleIndexRequested = value;
				MarkDirty("FirstVisibleIndexRequested");
			}
		}
        
		[ClientName("lastVisibleIndexRequested")]
		public int LastVisibleIndexRequested 
		{
			get { return _lastVisibleIndexRequested; }
			set 
			{
				_lastVisibleIndexRequested = value;
				MarkDirty("LastVisibleIndexRequested");
			}
		}
        
		[ClientName("deferAutoRefresh")]
		public bool DeferAutoRefresh 
		{
			get { return _deferAutoRefresh; }
			set 
			{
				_deferAutoRefresh = value;
				MarkDirty("DeferAutoRefresh");
			}
		}
        
		/// <summary>
		/// The array reference is stored as given; changing its elements later does not call
		/// MarkDirty, only assigning a new array does.
		/// </summary>
		[ClientName("primaryKey")]
		public string[] PrimaryKey 
		{
			get { return _primaryKey; }
			set 
			{
				_primaryKey = value;
				MarkDirty("PrimaryKey");
			}
		}
        
		[ClientName("propertiesRequested")]
		public string[] PropertiesRequested 
		{
			get { return _propertiesRequested; }
			set 
			{
				_propertiesRequested = value;
				MarkDirty("PropertiesRequested");
			}
		}
        
		[ClientName("schemaIncludedProperties")]
		public string[] SchemaIncludedProperties 
		{
			get { return _schemaIncludedProperties; }
			set 
			{
				_schemaIncludedProperties = value;
				MarkDirty("SchemaIncludedProperties");
			}
		}
        
		/// <summary>
		/// Held as a string, while the metadata table types it as an exported type whose names are
		/// Combined and Split; the setter itself accepts any string, null included.
		/// </summary>
		[ClientName("sectionHeaderDisplayMode")]
		public string SectionHeaderDisplayMode 
		{
			get { return _sectionHeaderDisplayMode; }
			set 
			{
				_sectionHeaderDisplayMode = value;
				MarkDirty("SectionHeaderDisplayMode");
			}
		}
        
		[ClientName("isSectionCollapsable")]
		public bool IsSectionCollapsable 
		{
			get { return _isSectionCollapsable; }
			set 
			{
				_isSectionCollapsable = value;
				MarkDirty("IsSectionCollapsable");
			}
		}
        
		[ClientName("isSectionExpandedDefault")]
		public bool IsSectionExpandedDefault 
		{
			get { return _isSectionExpandedDefault; }
			set 
			{
				_isSectionExpandedDefault = value;
				MarkDirty("IsSectionExpandedDefault");
			}
		}
        
		[ClientName("includeSummaryRowsInSection")]
		public bool IncludeSummaryRowsInSection 
		{
			get { return _includeSummaryRowsInSection; }
			set 
			{
				_includeSummaryRowsInSection = value;
				MarkDirty("IncludeSummaryRowsInSection");
			}
		}
        
		[ClientName("isSectionSummaryRowsAtBottom")]
		public bool IsSectionSummaryRowsAtBottom 
		{
			get { return _isSectionSummaryRowsAtBottom; }
			set 
			{
				_isSectionSummaryRowsAtBottom = value;
				MarkDirty("IsSectionSummaryRowsAtBottom");
			}
		}
        
		[ClientName("isSectionHeaderNormalRow")]
		public bool IsSectionHeaderNormalRow 
		{
			get { return _isSectionHeaderNormalRow; }
			set 
			{
				_isSectionHeaderNormalRow = value;
				MarkDirty("IsSectionHeaderNormalRow");
			}
		}
        
		[ClientName("isSectionContentVisible")]
		public bool IsSectionContentVisible 
		{
			get { return _isSectionContentVisible; }
			set 
			{
				_isSectionContentVisible = value;
				MarkDirty("IsSectionContentVisible");
			}
		}
        
		/// <summary>
		/// The four ShouldEmit flags are independent booleans, and setting one leaves the others
		/// unchanged here.
		/// </summary>
		[ClientName("shouldEmitSectionHeaders")]
		public bool ShouldEmitSectionHeaders 
		{
			get { return _shouldEmitSectionHeaders; }
			set 
			{
				_shouldEmitSectionHeaders = value;
				MarkDirty("ShouldEmitSectionHeaders");
			}
		}
        
		[ClientName("shouldEmitSectionFooters")]
		public bool ShouldEmitSectionFooters 
		{
			get { return _shouldEmitSectionFooters; }
			set 
			{
				_shouldEmitSectionFooters = value;
				MarkDirty("ShouldEmitSectionFooters");
			}
		}
        
		[ClientName("shouldEmitShiftedRows")]
		public bool ShouldEmitShiftedRows 
		{
			get { return _shouldEmitShiftedRows; }
			set 
			{
				_shouldEmitShiftedRows = value;
				MarkDirty("ShouldEmitShiftedRows");
			}
		}
        
		[ClientName("shouldEmitSummaryRows")]
		public bool ShouldEmitSummaryRows 
		{
			get { return _shouldEmitSummaryRows; }
			set 
			{
				_shouldEmitSummaryRows = value;
				MarkDirty("ShouldEmitSummaryRows");
			}
		}
        
		/// <summary>
		/// The field behind this property is named _schemaChanged, without the Ref suffix. The
		/// metadata table maps the property to an EventRef entry that names the handler type, the
		/// client event schemaChanged and the event-args type.
		/// </summary>
		[NativeProperty]
		[ClientName("schemaChangedRef")]
		public string SchemaChangedRef 
		{
			get { return _schemaChanged; }
			set 
			{
				_schemaChanged = value;
				MarkDirty("SchemaChangedRef");
			}
		}
        
		[NativeProperty]
		[ClientName("rowExpansionChangedRef")]
		public string RowExpansionChangedRef 
		{
			get { return _rowExpansionChanged; }
			set 
			{
				_rowExpansionChanged = value;
				MarkDirty("RowExpansionChangedRef");
			}
		}
        
		[NativeProperty]
		[ClientName("rootSummariesChangedRef")]
		public string RootSummariesChangedRef 
		{
			get { return _rootSummariesChanged; }
			set 
			{
				_rootSummariesChanged = value;
				MarkDirty("RootSummariesChangedRef");
			}
		}
        
		/// <summary>
		/// Last of the four event-reference properties. Like the others its value is a string, and
		/// its metadata names the propertiesRequestedChanged event with
		/// DataSourcePropertiesRequestedChangedEventArgs.
		/// </summary>
		[NativeProperty]
		[ClientName("propertiesRequestedChangedRef")]
		public string PropertiesRequestedChangedRef 
		{
			get { return _propertiesRequestedChanged; }
			set 
			{
				_propertiesRequestedChanged = value;
				MarkDirty("PropertiesRequestedChangedRef");
			}
		}

	}
}
