/*
 * Describes UI types as plain property bags, each paired with a static metadata class, and wires
 * them up through registration calls on a TypeDescriptionContext. Each setter stores its value and
 * calls MarkDirty with the property's name, which is also that property's key in the matching
 * metadata map. Each metadata class builds its name-to-type-string map on the first EnsureMetadata
 * call, keeps it in a static field, and registers a factory lambda and the map under a type name.
 * Classes that derive from another description copy the base entries through the base FillMetadata
 * and call the base Register first. Module classes hold no state and only chain Register calls, so
 * one call pulls in a related set of types.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Markup;
    using Synetors;

    [System.Runtime.CompilerServices.DontHideAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public partial class DomainChartTestingInfoDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Returns the same key that DomainChartTestingInfoDescriptionMetadata.Register uses for
        /// the factory and the map, so the instance's type name and its registration agree.
        /// </summary>
        public virtual string Type
        {
            get	 { return "DomainChartTestingInfo"; }
		}

		/// <summary>
		/// Holds a nested description rather than a live chart; it stays null until assigned.
		/// </summary>
		private Synetors.Controls.Description.DataChartDescription _mainDataChart;

		[System.Runtime.CompilerServices.ClientNameAttribute("mainDataChart")]
		public Synetors.Controls.Description.DataChartDescription MainDataChart
		{
			get
			{
				return _mainDataChart;
			}
			// The setter does not compare old and new values, so assigning the same reference
			// still calls MarkDirty.
			set
			{
				_mainDataChart = value;
				// The name passed here matches the "MainDataChart" key in FillMetadata; the two
				// must stay spelled alike.
				MarkDirty("MainDataChart");
			}
		}



    }
public partial class DomainChartTestingInfoDescriptionMetadata
	{
		/// <summary>
		/// Shared by every context: it is created and filled on the first EnsureMetadata call, and
		/// later calls reuse the same dictionary instance.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// Builds the map if needed, then registers this type's dependencies with the given context
		/// only once, using the map's reference as the context's marker.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// Lazy creation happens once per process, not once per context, so FillMetadata runs
			// only for the first context that registers this type.
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Because every context receives the same dictionary instance, the context can
			// recognise it. A second call with the same context returns here without registering
			// dependencies again.
			if (context.HasMetadata(_metadata)) { return; }

			// Marks before registering dependencies. If a dependency's registration led back here
			// with the same context, HasMetadata would already find this map, assuming it reports
			// what MarkSeen recorded.
			context.MarkSeen(_metadata);
			// MainDataChart is typed as an exported chart type in the map, so that type's metadata
			// is registered alongside this one.
			Synetors.Controls.Description.DataChartDescriptionMetadata.Register(context);
		}
		/// <summary>
		/// Writes by index, so an existing key is overwritten rather than causing a duplicate-key
		/// error.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// The value reads as a kind and a type name separated by a colon; "ExportedType"
			// points at another registered description type.
			metadata["MainDataChart"] = "ExportedType:XamDataChart";
		}
		/// <summary>
		/// EnsureMetadata must run first, because _metadata is null until then and context.Register
		/// would otherwise receive null. The factory and map registrations run on every call, even
		/// when the seen check short-circuits.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// Each call to the lambda creates a new, empty instance whose fields hold their
			// default values.
			context.RegisterDescriptionConstructor("DomainChartTestingInfo", () => { return new DomainChartTestingInfoDescription(); });
			context.Register("DomainChartTestingInfo", _metadata);
		}
	}
 	

	[System.Runtime.CompilerServices.DontObfuscateAttribute]
public partial class DomainChartToolbarDescriptionModule
	{
		/// <summary>
		/// Registers no types of its own; it only forwards to the toolbar icons module.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.DataChartToolbarIconsDescriptionModule.Register(context);
		}
	}
	

    [System.Runtime.CompilerServices.DontHideAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public partial class DoubleValueChangedEventArgsDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Key shared with DoubleValueChangedEventArgsDescriptionMetadata.Register.
        /// </summary>
        public virtual string Type
        {
            get	 { return "DoubleValueChangedEventArgs"; }
		}

		/// <summary>
		/// Defaults to 0.0 until set, so an unset OldValue cannot be told apart from a real zero.
		/// </summary>
		private double _oldValue;

		[System.Runtime.CompilerServices.ClientNameAttribute("oldValue")]
		public double OldValue
		{
			get
			{
				return _oldValue;
			}
			set
			{
				_oldValue = value;
				// Marks the property dirty even when the value is unchanged. NaN values are stored
				// as given.
				MarkDirty("OldValue");
			}
		}
		private double _newValue;

		[System.Runtime.CompilerServices.ClientNameAttribute("newValue")]
		public double NewValue
		{
			get
			{
				return _newValue;
			}
			set
			{
				_newValue = value;
				MarkDirty("NewValue");
			}
		}

    }
public partial class DoubleValueChangedEventArgsDescriptionMetadata
	{
		/// <summary>
		/// Same lazy, process-wide map as the other metadata classes, holding two entries once
		/// filled.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// This type has no dependencies, so after this check MarkSeen only records the map.
			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// "Number:double" pairs the kind with the numeric subtype; int properties elsewhere
			// use "Number:int".
			metadata["OldValue"] = "Number:double";
			metadata["NewValue"] = "Number:double";
		}
		/// <summary>
		/// Registering the factory and map again with the same key on a later call is left to the
		/// context to handle.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DoubleValueChangedEventArgs", () => { return new DoubleValueChangedEventArgsDescription(); });
			context.Register("DoubleValueChangedEventArgs", _metadata);
		}
	}
 	

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
public partial class DoughnutChartCoreDescriptionModule
	{
		/// <summary>
		/// Ring series registration runs before the doughnut chart's metadata, so the series types
		/// are in place when the chart type is registered.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.RingSeriesDescriptionModule.Register(context);
			Synetors.Controls.Description.DoughnutChartDescriptionMetadata.Register(context);
		}
	}
	

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
public partial class DoughnutChartInteractivityDescriptionModule
	{
		/// <summary>
		/// Tooltip metadata first, then the shared interactivity module; each step is a separate
		/// Register chain with its own seen checks.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.DoughnutChartDefaultTooltipsDescriptionMetadata.Register(context);
			Synetors.Controls.Description.DVInteractivityDescriptionModule.Register(context);
		}
	}
	

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
public partial class DoughnutChartDescriptionModule
	{
		/// <summary>
		/// Registers interactivity before core. Because modules keep no seen flag, a module reached
		/// from several places reruns its factory and map registrations each time.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.DoughnutChartInteractivityDescriptionModule.Register(context);
			Synetors.Controls.Description.DoughnutChartCoreDescriptionModule.Register(context);
		}
	}
	

    [System.Runtime.CompilerServices.DontHideAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public partial class DownloadingMultiScaleImageEventArgsDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Key shared with DownloadingMultiScaleImageEventArgsDescriptionMetadata.Register.
        /// </summary>
        public virtual string Type
        {
            get	 { return "DownloadingMultiScaleImageEventArgs"; }
		}

		/// <summary>
		/// Stored as a plain string with no parsing or validation; the map types it as "String".
		/// </summary>
		private string _uri;

		[System.Runtime.CompilerServices.ClientNameAttribute("uri")]
		public string Uri
		{
			get
			{
				return _uri;
			}
			set
			{
				_uri = value;
				MarkDirty("Uri");
			}
		}

    }
public partial class DownloadingMultiScaleImageEventArgsDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// Builds the one-entry map; there are no dependencies to register after MarkSeen.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["Uri"] = "String";
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DownloadingMultiScaleImageEventArgs", () => { return new DownloadingMultiScaleImageEventArgsDescription(); });
			context.Register("DownloadingMultiScaleImageEventArgs", _metadata);
		}
	}
 	

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
public partial class DVInteractivityDescriptionModule
	{
		/// <summary>
		/// Pulls in the tooltip container module and the simple default tooltip metadata; the
		/// doughnut interactivity module reaches it too.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.TooltipContainerDescriptionModule.Register(context);
			Synetors.Controls.Description.SimpleDefaultTooltipDescriptionMetadata.Register(context);
		}
	}
	

    [System.Runtime.CompilerServices.DontHideAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public partial class EditorCellInfoDescription : Synetors.Controls.Description.CellInfoDescription
    {
        /// <summary>
        /// Overrides the base type's Type, so an EditorCellInfoDescription reports "EditorCellInfo"
        /// even when handled as a CellInfoDescription.
        /// </summary>
        public override string Type
        {
            get	 { return "EditorCellInfo"; }
		}

		private bool _isHidden;

		[System.Runtime.CompilerServices.ClientNameAttribute("isHidden")]
		public bool IsHidden
		{
			get
			{
				return _isHidden;
			}
			set
			{
				_isHidden = value;
				MarkDirty("IsHidden");
			}
		}
		/// <summary>
		/// Points at another cell description, typed "ExportedType:CellInfo", so it can hold any
		/// CellInfoDescription, including another EditorCellInfoDescription.
		/// </summary>
		private Synetors.Controls.Description.CellInfoDescription _editTarget;

		[System.Runtime.CompilerServices.ClientNameAttribute("editTarget")]
		public Synetors.Controls.Description.CellInfoDescription EditTarget
		{
			get
			{
				return _editTarget;
			}
			set
			{
				_editTarget = value;
				MarkDirty("EditTarget");
			}
		}
		/// <summary>
		/// A string, although the map constrains it to one of the names listed under
		/// "DataType@names"; the setter itself accepts any string.
		/// </summary>
		private string _dataType;

		[System.Runtime.CompilerServices.ClientNameAttribute("dataType")]
		public string DataType
		{
			get
			{
				return _dataType;
			}
			set
			{
				_dataType = value;
				MarkDirty("DataType");
			}
		}
		private string _errorMessage;

		[System.Runtime.CompilerServices.ClientNameAttribute("errorMessage")]
		public string ErrorMessage
		{
			get
			{
				return _errorMessage;
			}
			set
			{
				_errorMessage = value;
				MarkDirty("ErrorMessage");
			}
		}
		/// <summary>
		/// Holds a reference name, not the edited value; the map types it as a DataRef.
		/// </summary>
		private string _editValueRef;

		[System.Runtime.CompilerServices.ClientNameAttribute("editValueRef")]
		public string EditValueRef
		{
			get
			{
				return _editValueRef;
			}
			set
			{
				_editValueRef = value;
				MarkDirty("EditValueRef");
			}
		}
		private string _editorType;

		[System.Runtime.CompilerServices.ClientNameAttribute("editorType")]
		public string EditorType
		{
			get
			{
				return _editorType;
			}
			set
			{
				_editorType = value;
				MarkDirty("EditorType");
			}
		}
		private string _editorDataSourceRef;

		[System.Runtime.CompilerServices.ClientNameAttribute("editorDataSourceRef")]
		public string EditorDataSourceRef
		{
			get
			{
				return _editorDataSourceRef;
			}
			set
			{
				_editorDataSourceRef = value;
				MarkDirty("EditorDataSourceRef");
			}
		}
		private string _editorTextField;

		[System.Runtime.CompilerServices.ClientNameAttribute("editorTextField")]
		public string EditorTextField
		{
			get
			{
				return _editorTextField;
			}
			set
			{
				_editorTextField = value;
				MarkDirty("EditorTextField");
			}
		}
		/// <summary>
		/// The setter stores the array reference itself. Changing elements afterwards does not call
		/// MarkDirty; only assigning a new array does.
		/// </summary>
		private string[] _editorValueField;

		[System.Runtime.CompilerServices.ClientNameAttribute("editorValueField")]
		public string[] EditorValueField
		{
			get
			{
				return _editorValueField;
			}
			set
			{
				_editorValueField = value;
				MarkDirty("EditorValueField");
			}
		}
		private string _dateFormatString;

		[System.Runtime.CompilerServices.ClientNameAttribute("dateFormatString")]
		public string DateFormatString
		{
			get
			{
				return _dateFormatString;
			}
			set
			{
				_dateFormatString = value;
				MarkDirty("DateFormatString");
			}
		}
		private bool _showTodayButton;

		[System.Runtime.CompilerServices.ClientNameAttribute("showTodayButton")]
		public bool ShowTodayButton
		{
			get
			{
				return _showTodayButton;
			}
			set
			{
				_showTodayButton = value;
				MarkDirty("ShowTodayButton");
			}
		}
		/// <summary>
		/// Defaults to 0 until set, as does TargetColumn; the setters accept negative values.
		/// </summary>
		private int _targetRow;

		[System.Runtime.CompilerServices.ClientNameAttribute("targetRow")]
		public int TargetRow
		{
			get
			{
				return _targetRow;
			}
			set
			{
				_targetRow = value;
				MarkDirty("TargetRow");
			}
		}
		private int _targetColumn;

		[System.Runtime.CompilerServices.ClientNameAttribute("targetColumn")]
		public int TargetColumn
		{
			get
			{
				return _targetColumn;
			}
			set
			{
				_targetColumn = value;
				MarkDirty("TargetColumn");
			}
		}

    }
    public partial class EditorCellInfoDescriptionMetadata
	{
		/// <summary>
		/// Once filled, contains every base CellInfo entry plus this type's own fifteen keys.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Stops repeated dependency registration for the same context. The base Register call
			// in Register still runs on every call.
			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
			// Registers the base cell metadata as a dependency, after the map is marked seen.
			Synetors.Controls.Description.CellInfoDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// Copies the base entries first, so any key below that has the same name replaces the
			// base value.
			Synetors.Controls.Description.CellInfoDescriptionMetadata.FillMetadata(metadata);
			metadata["IsHidden"] = "Boolean";
			metadata["EditTarget"] = "ExportedType:CellInfo";
			// The "ExportedType:string:" form marks a string property whose allowed values come
			// from the matching "@names" entry.
			metadata["DataType"] = "ExportedType:string:DataSourceSchemaPropertyType";
			// The "@names" suffix stores the allowed values as one semicolon-separated string,
			// here twelve names.
			metadata["DataType@names"] = "StringValue;IntValue;BooleanValue;LongValue;ShortValue;DoubleValue;DecimalValue;SingleValue;DateTimeValue;DateTimeOffsetValue;ByteValue;ObjectValue";
			metadata["ErrorMessage"] = "String";
			// The parenthesized prefix pairs short tags with a property name, here EditValue for
			// each tag; the tags are not interpreted in this code.
			metadata["EditValueRef"] = "(w:EditValue,p:EditValue)DataRef";
			metadata["EditorType"] = "ExportedType:string:EditorType";
			metadata["EditorType@names"] = "Default;Text;Numeric;Date;Combo";
			// Same DataRef form as EditValueRef, with three tagged names that all map to
			// EditorItemsSource.
			metadata["EditorDataSourceRef"] = "(w:EditorItemsSource,xam:EditorItemsSource,p:EditorItemsSource)DataRef";
			metadata["EditorTextField"] = "String";
			// "Array:string" matches the string[] type of EditorValueField.
			metadata["EditorValueField"] = "Array:string";
			metadata["DateFormatString"] = "String";
			metadata["ShowTodayButton"] = "Boolean";
			metadata["TargetRow"] = "Number:int";
			metadata["TargetColumn"] = "Number:int";
		}
		/// <summary>
		/// The base Register runs before this type's EnsureMetadata, so base metadata is in the
		/// context before the derived map is registered.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.CellInfoDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("EditorCellInfo", () => { return new EditorCellInfoDescription(); });
			context.Register("EditorCellInfo", _metadata);
		}
	}
	public partial class EditorCellInfoDescription
	{
		/// <summary>
		/// Private static values with no reader in this class. The alias "EditorCellModel" differs
		/// from the registered type name "EditorCellInfo".
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static bool __marshalByValue = true;
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static string __marshalByValueAlias = "EditorCellModel";
	}
 	

    [System.Runtime.CompilerServices.DontHideAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public partial class EditorDefinitionDescription : Synetors.Controls.Description.DefinitionBaseDescription
    {
        /// <summary>
        /// Adds no properties of its own; the only behaviour beyond the base is the type key.
        /// </summary>
        public override string Type
        {
            get	 { return "EditorDefinition"; }
		}
    }
    public partial class EditorDefinitionDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		/// <summary>
		/// The map holds only the copied base entries, since this type adds none.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			Synetors.Controls.Description.DefinitionBaseDescriptionMetadata.FillMetadata(metadata);
		}
		/// <summary>
		/// Base Register first, then this type's map, which has the same keys as the base map.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.DefinitionBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("EditorDefinition", () => { return new EditorDefinitionDescription(); });
			context.Register("EditorDefinition", _metadata);
		}
	}
	public partial class EditorDefinitionDescription
	{
		/// <summary>
		/// Uses the field name __canMarshalByValue, while the cell info classes use
		/// __marshalByValue. The alias here equals the type name.
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static bool __canMarshalByValue = true;
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static string __marshalByValueAlias = "EditorDefinition";
	}
 	

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
public partial class EditorDefinitionDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			// Single-type module that forwards straight to the metadata class.
			Synetors.Controls.Description.EditorDefinitionDescriptionMetadata.Register(context);
		}
	}
	

    [System.Runtime.CompilerServices.DontHideAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public partial class EditorRowCellInfoDescription : Synetors.Controls.Description.CellInfoDescription
    {
        /// <summary>
        /// Adds no properties; it differs from the base only in its type key and alias.
        /// </summary>
        public override string Type
        {
            get	 { return "EditorRowCellInfo"; }
		}
    }
    public partial class EditorRowCellInfoDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		/// <summary>
		/// Copies the base CellInfo entries unchanged.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			Synetors.Controls.Description.CellInfoDescriptionMetadata.FillMetadata(metadata);
		}
		/// <summary>
		/// Same order as the other derived types: base registration first, then the map and factory
		/// under "EditorRowCellInfo".
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.CellInfoDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("EditorRowCellInfo", () => { return new EditorRowCellInfoDescription(); });
			context.Register("EditorRowCellInfo", _metadata);
		}
	}
	public partial class EditorRowCellInfoDescription
	{
		/// <summary>
		/// The alias "EditorRowCellModel" differs from the registered key "EditorRowCellInfo".
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static bool __marshalByValue = true;
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static string __marshalByValueAlias = "EditorRowCellModel";
	}
 	

    [System.Runtime.CompilerServices.DontHideAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public partial class EditRowDefinitionDescription : Synetors.Controls.Description.DefinitionBaseDescription
    {
        /// <summary>
        /// Property-less definition type, registered under "EditRowDefinition".
        /// </summary>
        public override string Type
        {
            get	 { return "EditRowDefinition"; }
		}
    }
    public partial class EditRowDefinitionDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
		}
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			Synetors.Controls.Description.DefinitionBaseDescriptionMetadata.FillMetadata(metadata);
		}
		/// <summary>
		/// Base definition metadata is registered before this type's copy of it.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.DefinitionBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("EditRowDefinition", () => { return new EditRowDefinitionDescription(); });
			context.Register("EditRowDefinition", _metadata);
		}
	}
	public partial class EditRowDefinitionDescription
	{
		/// <summary>
		/// The alias matches the type name, as it does for EditorDefinition.
		/// </summary>
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static bool __canMarshalByValue = true;
		[System.Runtime.CompilerServices.DontObfuscateAttribute]
		private static string __marshalByValueAlias = "EditRowDefinition";
	}
 	

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
public partial class EditRowDefinitionDescriptionModule
	{
		/// <summary>
		/// Forwards to the metadata Register only.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.EditRowDefinitionDescriptionMetadata.Register(context);
		}
	}
	

    [System.Runtime.CompilerServices.DontHideAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
    public partial class ExpansionPanelDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Derives from Description directly, so its metadata class has no base FillMetadata or
        /// Register to call.
        /// </summary>
        public virtual string Type
        {
            get	 { return "ExpansionPanel"; }
		}

		private string _caption;

		[System.Runtime.CompilerServices.ClientNameAttribute("caption")]
		public string Caption
		{
			get
			{
				return _caption;
			}
			set
			{
				_caption = value;
				MarkDirty("Caption");
			}
		}
		/// <summary>
		/// Colours are kept as strings, while the map types them as "Brush"; no conversion happens
		/// in the setter.
		/// </summary>
		private string _captionTextColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("captionTextColor")]
		public string CaptionTextColor
		{
			get
			{
				return _captionTextColor;
			}
			set
			{
				_captionTextColor = value;
				MarkDirty("CaptionTextColor");
			}
		}
		/// <summary>
		/// The Actual* properties have their own fields and setters and are not computed from the
		/// non-Actual values here.
		/// </summary>
		private string _actualCaptionTextColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("actualCaptionTextColor")]
		public string ActualCaptionTextColor
		{
			get
			{
				return _actualCaptionTextColor;
			}
			set
			{
				_actualCaptionTextColor = value;
				MarkDirty("ActualCaptionTextColor");
			}
		}
		private string _captionCollapsedTextColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("captionCollapsedTextColor")]
		public string CaptionCollapsedTextColor
		{
			get
			{
				return _captionCollapsedTextColor;
			}
			set
			{
				_captionCollapsedTextColor = value;
				MarkDirty("CaptionCollapsedTextColor");
			}
		}
		private string _captionExpandedTextColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("captionExpandedTextColor")]
		public string CaptionExpandedTextColor
		{
			get
			{
				return _captionExpandedTextColor;
			}
			set
			{
				_captionExpandedTextColor = value;
				MarkDirty("CaptionExpandedTextColor");
			}
		}
		private string _descriptionText;

		[System.Runtime.CompilerServices.ClientNameAttribute("descriptionText")]
		public string DescriptionText
		{
			get
			{
				return _descriptionText;
			}
			set
			{
				_descriptionText = value;
				MarkDirty("DescriptionText");
			}
		}
		private string _descriptionTextColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("descriptionTextColor")]
		public string DescriptionTextColor
		{
			get
			{
				return _descriptionTextColor;
			}
			set
			{
				_descriptionTextColor = value;
				MarkDirty("DescriptionTextColor");
			}
		}
		private string _actualDescriptionTextColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("actualDescriptionTextColor")]
		public string ActualDescriptionTextColor
		{
			get
			{
				return _actualDescriptionTextColor;
			}
			set
			{
				_actualDescriptionTextColor = value;
				MarkDirty("ActualDescriptionTextColor");
			}
		}
		private string _descriptionCollapsedTextColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("descriptionCollapsedTextColor")]
		public string DescriptionCollapsedTextColor
		{
			get
			{
				return _descriptionCollapsedTextColor;
			}
			set
			{
				_descriptionCollapsedTextColor = value;
				MarkDirty("DescriptionCollapsedTextColor");
			}
		}
		private string _descriptionExpandedTextColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("descriptionExpandedTextColor")]
		public string DescriptionExpandedTextColor
		{
			get
			{
				return _descriptionExpandedTextColor;
			}
			set
			{
				_descriptionExpandedTextColor = value;
				MarkDirty("DescriptionExpandedTextColor");
			}
		}
		/// <summary>
		/// Any int is accepted, including negatives. Elevation and ActualElevation are set
		/// independently.
		/// </summary>
		private int _elevation;

		[System.Runtime.CompilerServices.ClientNameAttribute("elevation")]
		public int Elevation
		{
			get
			{
				return _elevation;
			}
			set
			{
				_elevation = value;
				MarkDirty("Elevation");
			}
		}
		private int _actualElevation;

		[System.Runtime.CompilerServices.ClientNameAttribute("actualElevation")]
		public int ActualElevation
		{
			get
			{
				return _actualElevation;
			}
			set
			{
				_actualElevation = value;
				MarkDirty("ActualElevation");
			}
		}
		/// <summary>
		/// Setting Expanded only stores the flag and marks it dirty; no collapsed or expanded
		/// colour is applied here.
		/// </summary>
		private bool _expanded;

		[System.Runtime.CompilerServices.ClientNameAttribute("expanded")]
		public bool Expanded
		{
			get
			{
				return _expanded;
			}
			set
			{
				_expanded = value;
				MarkDirty("Expanded");
			}
		}
		private string _headerBackgroundColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("headerBackgroundColor")]
		public string HeaderBackgroundColor
		{
			get
			{
				return _headerBackgroundColor;
			}
			set
			{
				_headerBackgroundColor = value;
				MarkDirty("HeaderBackgroundColor");
			}
		}
		private string _actualHeaderBackgroundColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("actualHeaderBackgroundColor")]
		public string ActualHeaderBackgroundColor
		{
			get
			{
				return _actualHeaderBackgroundColor;
			}
			set
			{
				_actualHeaderBackgroundColor = value;
				MarkDirty("ActualHeaderBackgroundColor");
			}
		}
		private string _headerCollapsedBackgroundColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("headerCollapsedBackgroundColor")]
		public string HeaderCollapsedBackgroundColor
		{
			get
			{
				return _headerCollapsedBackgroundColor;
			}
			set
			{
				_headerCollapsedBackgroundColor = value;
				MarkDirty("HeaderCollapsedBackgroundColor");
			}
		}
		private string _headerExpandedBackgroundColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("headerExpandedBackgroundColor")]
		public string HeaderExpandedBackgroundColor
		{
			get
			{
				return _headerExpandedBackgroundColor;
			}
			set
			{
				_headerExpandedBackgroundColor = value;
				MarkDirty("HeaderExpandedBackgroundColor");
			}
		}
		/// <summary>
		/// The three shadow colour properties exist only in Actual form in this class.
		/// </summary>
		private string _actualUmbraShadowColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("actualUmbraShadowColor")]
		public string ActualUmbraShadowColor
		{
			get
			{
				return _actualUmbraShadowColor;
			}
			set
			{
				_actualUmbraShadowColor = value;
				MarkDirty("ActualUmbraShadowColor");
			}
		}
		private string _actualPenumbraShadowColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("actualPenumbraShadowColor")]
		public string ActualPenumbraShadowColor
		{
			get
			{
				return _actualPenumbraShadowColor;
			}
			set
			{
				_actualPenumbraShadowColor = value;
				MarkDirty("ActualPenumbraShadowColor");
			}
		}
		private string _actualAmbientShadowColor;

		[System.Runtime.CompilerServices.ClientNameAttribute("actualAmbientShadowColor")]
		public string ActualAmbientShadowColor
		{
			get
			{
				return _actualAmbientShadowColor;
			}
			set
			{
				_actualAmbientShadowColor = value;
				MarkDirty("ActualAmbientShadowColor");
			}
		}

    }
    public partial class ExpansionPanelDescriptionMetadata
	{
		/// <summary>
		/// Holds twenty-five keys once filled, including the event entries and "__qualifiedNameTS".
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) { return; }

			context.MarkSeen(_metadata);
			// The two event args types are registered as dependencies because the map names them
			// in the "@args" entries.
			Synetors.Controls.Description.OnCollapsedEventArgsDescriptionMetadata.Register(context);
			Synetors.Controls.Description.OnExpandedEventArgsDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// The leading double underscore sets this key apart from property names; its value
			// uses the "String:" kind with a type name.
			metadata["__qualifiedNameTS"] = "String:XExpansionPanel";
			metadata["Caption"] = "String";
			metadata["CaptionTextColor"] = "Brush";
			metadata["ActualCaptionTextColor"] = "Brush";
			metadata["CaptionCollapsedTextColor"] = "Brush";
			metadata["CaptionExpandedTextColor"] = "Brush";
			metadata["DescriptionText"] = "String";
			metadata["DescriptionTextColor"] = "Brush";
			metadata["ActualDescriptionTextColor"] = "Brush";
			metadata["DescriptionCollapsedTextColor"] = "Brush";
			metadata["DescriptionExpandedTextColor"] = "Brush";
			metadata["Elevation"] = "Number:int";
			metadata["ActualElevation"] = "Number:int";
			metadata["Expanded"] = "Boolean";
			metadata["HeaderBackgroundColor"] = "Brush";
			metadata["ActualHeaderBackgroundColor"] = "Brush";
			metadata["HeaderCollapsedBackgroundColor"] = "Brush";
			metadata["HeaderExpandedBackgroundColor"] = "Brush";
			metadata["ActualUmbraShadowColor"] = "Brush";
			metadata["ActualPenumbraShadowColor"] = "Brush";
			metadata["ActualAmbientShadowColor"] = "Brush";
			// The value has three colon-separated parts after "EventRef": a handler type name and
			// the client-side event name.
			metadata["OnCollapsedRef"] = "EventRef:OnCollapsedEventHandler:onCollapsed";
			// Names the args type, whose metadata EnsureMetadata registers.
			metadata["OnCollapsedRef@args"] = "OnCollapsedEventArgs";
			metadata["OnExpandedRef"] = "EventRef:OnExpandedEventHandler:onExpanded";
			metadata["OnExpandedRef@args"] = "OnExpandedEventArgs";
		}
		/// <summary>
		/// Needs no base registration, so EnsureMetadata comes first, then the factory and the map.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ExpansionPanel", () => { return new ExpansionPanelDescription(); });
			context.Register("ExpansionPanel", _metadata);
		}
	}
	public partial class ExpansionPanelDescription
	{
		/// <summary>
		/// Stores a reference name as a string, not a delegate. The backing field is named
		/// _onCollapsed while the dirty key is "OnCollapsedRef", matching the map key.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("onCollapsedRef")]
		public string OnCollapsedRef
		{
			get
			{
				return _onCollapsed;
			}
			set
			{
				_onCollapsed = value;
				MarkDirty("OnCollapsedRef");
			}
		}
		private string _onCollapsed;

		/// <summary>
		/// Same pattern as OnCollapsedRef: a string reference kept in _onExpanded and marked dirty
		/// under "OnExpandedRef".
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("onExpandedRef")]
		public string OnExpandedRef
		{
			get
			{
				return _onExpanded;
			}
			set
			{
				_onExpanded = value;
				MarkDirty("OnExpandedRef");
			}
		}
		private string _onExpanded;
	}
 	

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
[System.Runtime.CompilerServices.DontObfuscateAttribute]
public partial class ExpansionPanelDescriptionModule
	{
		/// <summary>
		/// Forwards to the metadata Register, which also brings in the two event args types.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			Synetors.Controls.Description.ExpansionPanelDescriptionMetadata.Register(context);
		}
	}
	
}
