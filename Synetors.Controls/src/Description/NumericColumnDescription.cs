/*
 * Defines the serializable description of a numeric grid column and registers it with a
 * TypeDescriptionContext. NumericColumnDescription only stores settings: each setter keeps the
 * value and calls MarkDirty with the C# property name. NumericColumnDescriptionMetadata builds one
 * static map once. The map holds the base column entries plus a type string for each of those same
 * property names. Register then publishes a factory and that map under the key "NumericColumn".
 * NumericColumnDescriptionModule is the entry point and only forwards to the metadata Register.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;
using Synetors.Shared.Serialization;
using Synetors.DragDrop;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// No setter validates or compares values. MinFractionDigits = 5 with MaxFractionDigits = 2 is
	/// stored as given. Assigning a value equal to the current one still marks the property dirty.
	/// </summary>
	[DontHideAttribute]

	[DontObfuscateAttribute]
	public class NumericColumnDescription : DataGridColumnDescription
	{

		/// <summary>
		/// Returns the same string that Register uses as the key for the factory and the metadata.
		/// A description built from that key therefore reports the key it was found under.
		/// </summary>
		public override string Type
		{
			get {

				return "NumericColumn";
			}
		}

		#region Properties


		private string _negativePrefix;
		[ClientName("negativePrefix")]
		public string NegativePrefix
		{
			get
			{
				return _negativePrefix;
			}
			set
			{
				this._negativePrefix = value;
				// MarkDirty receives the C# property name, not the ClientName. That name must
				// match the key written in FillMetadata, here "NegativePrefix". Keep both in step
				// when renaming.
				this.MarkDirty("NegativePrefix");
			}
		}



		private string _positivePrefix;
		[ClientName("positivePrefix")]
		public string PositivePrefix
		{
			get
			{
				return _positivePrefix;
			}
			set
			{
				this._positivePrefix = value;
				this.MarkDirty("PositivePrefix");
			}
		}



		private string _negativeSuffix;
		[ClientName("negativeSuffix")]
		public string NegativeSuffix
		{
			get
			{
				return _negativeSuffix;
			}
			set
			{
				this._negativeSuffix = value;
				this.MarkDirty("NegativeSuffix");
			}
		}



		private string _positiveSuffix;
		[ClientName("positiveSuffix")]
		public string PositiveSuffix
		{
			get
			{
				return _positiveSuffix;
			}
			set
			{
				this._positiveSuffix = value;
				this.MarkDirty("PositiveSuffix");
			}
		}



		private int _maxFractionDigits;
		[ClientName("maxFractionDigits")]
		public int MaxFractionDigits
		{
			get
			{
				return _maxFractionDigits;
			}
			set
			{
				this._maxFractionDigits = value;
				this.MarkDirty("MaxFractionDigits");
			}
		}



		/// <summary>
		/// Unset, this is 0, the int default. It is kept independently of MaxFractionDigits, so no
		/// min-not-above-max rule is enforced here.
		/// </summary>
		private int _minFractionDigits;
		[ClientName("minFractionDigits")]
		public int MinFractionDigits
		{
			get
			{
				return _minFractionDigits;
			}
			set
			{
				this._minFractionDigits = value;
				this.MarkDirty("MinFractionDigits");
			}
		}



		private int _minIntegerDigits;
		[ClientName("minIntegerDigits")]
		public int MinIntegerDigits
		{
			get
			{
				return _minIntegerDigits;
			}
			set
			{
				this._minIntegerDigits = value;
				this.MarkDirty("MinIntegerDigits");
			}
		}



		private bool _isPercent;
		[ClientName("isPercent")]
		public bool IsPercent
		{
			get
			{
				return _isPercent;
			}
			set
			{
				this._isPercent = value;
				this.MarkDirty("IsPercent");
			}
		}



		private bool _showGroupingSeparator;
		[ClientName("showGroupingSeparator")]
		public bool ShowGroupingSeparator
		{
			get
			{
				return _showGroupingSeparator;
			}
			set
			{
				this._showGroupingSeparator = value;
				this.MarkDirty("ShowGroupingSeparator");
			}
		}



		private string _formatString;
		[ClientName("formatString")]
		public string FormatString
		{
			get
			{
				return _formatString;
			}
			set
			{
				this._formatString = value;
				this.MarkDirty("FormatString");
			}
		}



		/// <summary>
		/// The array reference is stored as given. Changing one of its elements later does not pass
		/// through this setter, so MarkDirty is not called for that change.
		/// </summary>
		private FormatSpecifierDescription[] _formatSpecifiers;
		[ClientName("formatSpecifiers")]
		public FormatSpecifierDescription[] FormatSpecifiers
		{
			get
			{
				return _formatSpecifiers;
			}
			set
			{
				this._formatSpecifiers = value;
				this.MarkDirty("FormatSpecifiers");
			}
		}



		/// <summary>
		/// Holds a string reference, not an object. FillMetadata tags it as DataRef.
		/// </summary>
		private string _formatOverrideRef;
		[ClientName("formatOverrideRef")]
		public string FormatOverrideRef
		{
			get
			{
				return _formatOverrideRef;
			}
			set
			{
				this._formatOverrideRef = value;
				this.MarkDirty("FormatOverrideRef");
			}
		}



		/// <summary>
		/// Any string is accepted here. FillMetadata lists Default, Text, Numeric, Date and Combo
		/// as its names.
		/// </summary>
		private string _editorType;
		[ClientName("editorType")]
		public string EditorType
		{
			get
			{
				return _editorType;
			}
			set
			{
				this._editorType = value;
				this.MarkDirty("EditorType");
			}
		}



		/// <summary>
		/// EditorDataSourceRef, DataSource and GenericDataSource share the same parenthesised alias
		/// list in FillMetadata. Nothing in this class keeps the three in agreement with each
		/// other.
		/// </summary>
		private string _editorDataSourceRef;
		[ClientName("editorDataSourceRef")]
		public string EditorDataSourceRef
		{
			get
			{
				return _editorDataSourceRef;
			}
			set
			{
				this._editorDataSourceRef = value;
				this.MarkDirty("EditorDataSourceRef");
			}
		}



		private BaseDataSourceDescription _dataSource;
		[ClientName("dataSource")]
		public BaseDataSourceDescription DataSource
		{
			get
			{
				return _dataSource;
			}
			set
			{
				this._dataSource = value;
				this.MarkDirty("DataSource");
			}
		}



		private BaseGenericDataSourceDescription _genericDataSource;
		[ClientName("genericDataSource")]
		public BaseGenericDataSourceDescription GenericDataSource
		{
			get
			{
				return _genericDataSource;
			}
			set
			{
				this._genericDataSource = value;
				this.MarkDirty("GenericDataSource");
			}
		}



		private string _editorTextField;
		[ClientName("editorTextField")]
		public string EditorTextField
		{
			get
			{
				return _editorTextField;
			}
			set
			{
				this._editorTextField = value;
				this.MarkDirty("EditorTextField");
			}
		}



		private string _editorValueField;
		[ClientName("editorValueField")]
		public string EditorValueField
		{
			get
			{
				return _editorValueField;
			}
			set
			{
				this._editorValueField = value;
				this.MarkDirty("EditorValueField");
			}
		}

		#endregion Properties

		/// <summary>
		/// Static values set when the type loads: a true flag and an alias equal to the Type
		/// string. When renaming, keep the alias, Type and the registration key identical.
		/// </summary>
		[DontObfuscateAttribute]
		static bool __canMarshalByValue = true;

		[DontObfuscateAttribute]
		static string __marshalByValueAlias = "NumericColumn";
	};

}

namespace Synetors.Controls.Description
{
    public class NumericColumnDescriptionMetadata
	{

		/// <summary>
		/// Shared by every context. It is filled while still null on the first EnsureMetadata call
		/// and reused afterwards.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// Two separate guards. The null check fills the map lazily. HasMetadata lets a context
		/// that already holds this exact dictionary return before MarkSeen is called again.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata) == true)
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Base entries are written first. Because the indexer overwrites rather than throwing as
		/// Add would, any key set below replaces a same-named base entry.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			DataGridColumnDescriptionMetadata.FillMetadata(metadata);
			metadata["NegativePrefix"] = "String";
			metadata["PositivePrefix"] = "String";
			metadata["NegativeSuffix"] = "String";
			metadata["PositiveSuffix"] = "String";
			metadata["MaxFractionDigits"] = "Number:int";
			metadata["MinFractionDigits"] = "Number:int";
			metadata["MinIntegerDigits"] = "Number:int";
			metadata["IsPercent"] = "Boolean";
			metadata["ShowGroupingSeparator"] = "Boolean";
			metadata["FormatString"] = "String";
			// A parenthesised prefix lists alternate names by short key. The type kind follows it,
			// here a collection of FormatSpecifier items.
			metadata["FormatSpecifiers"] = "(w:FormatSpecifiers/ObjectArrayTransform,xam:FormatSpecifiers/ObjectArrayTransform,wf:FormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			// A key with an @ suffix records a fact about a property instead of its type. This one
			// holds a semicolon-separated list of platform names.
			metadata["FormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["FormatOverrideRef"] = "(w:FormatOverride,p:FormatOverride)DataRef";
			metadata["EditorType"] = "ExportedType:string:EditorType";
			// The allowed names for the string-typed EditorType, separated by semicolons: five in
			// all.
			metadata["EditorType@names"] = "Default;Text;Numeric;Date;Combo";
			metadata["EditorDataSourceRef"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)DataRef::object";
			metadata["DataSource"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)ExportedType:BaseDataSource:BaseDataSource";
			metadata["GenericDataSource"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)ExportedType:BaseGenericDataSource:BaseGenericDataSource";
			metadata["EditorTextField"] = "String";
			metadata["EditorValueField"] = "String";
        }

		/// <summary>
		/// The order matters. The base column metadata is registered first. EnsureMetadata then
		/// guarantees _metadata is non-null before context.Register receives it. The factory and
		/// map are stored last, under the Type key.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			DataGridColumnDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("NumericColumn", () => new NumericColumnDescription());
			context.Register("NumericColumn", _metadata);
		}
	}
}

namespace Synetors.Controls.Description
{
    using System;
    using Synetors.Controls;

	[DontObfuscateAttribute]
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	public class NumericColumnDescriptionModule
	{

        /// <summary>
        /// Forwards to the metadata Register, which already registers the base column metadata.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
			NumericColumnDescriptionMetadata.Register(context);

        }
    }
}
