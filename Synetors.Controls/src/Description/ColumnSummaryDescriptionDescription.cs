using System;
using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ColumnSummaryDescriptionDescription
	// DO NOT EDIT.
	[global::System.Runtime.CompilerServices.DontHideAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class ColumnSummaryDescriptionDescription : Description {
		[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
		static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
		static string __marshalByValueAlias = "ColumnSummaryDescription";

		string _field;
		string _operand;
		string _calculatorDisplayName;
		string _displayName;
		string _valueFormat;
		bool _shouldDisplay;
		FormatSpecifierDescription[] _valueFormatSpecifiers;
		string _displayFormat;
		FormatSpecifierDescription[] _displayFormatSpecifiers;
		int _maxFractionDigits;
		string _formatText;
		string _provideCalculator;

		public virtual string Type { get { return "ColumnSummaryDescription"; } }
		public ColumnSummaryDescriptionDescription() {
		}

		/// "Field","Field",String
		[global::System.Runtime.CompilerServices.ClientNameAttribute("field")]
		public string Field {
			get { return _field;}
			set { _field = value; MarkDirty("Field");}
		}


		/// "Operand","Operand",ExportedType:string:DataSourceSummaryOperand
		[global::System.Runtime.CompilerServices.ClientNameAttribute("operand")]
		public string Operand {
			get { return _operand;}
			set { _operand = value; MarkDirty("Operand");}
		}


		/// "CalculatorDisplayName","CalculatorDisplayName",String
		[global::System.Runtime.CompilerServices.ClientNameAttribute("calculatorDisplayName")]
		public string CalculatorDisplayName {
			get { return _calculatorDisplayName;}
			set { _calculatorDisplayName = value; MarkDirty("CalculatorDisplayName");}
		}


		/// "DisplayName","DisplayName",String
		[global::System.Runtime.CompilerServices.ClientNameAttribute("displayName")]
		public string DisplayName {
			get { return _displayName;}
			set { _displayName = value; MarkDirty("DisplayName");}
		}


		/// "ValueFormat","ValueFormat",String
		[global::System.Runtime.CompilerServices.ClientNameAttribute("valueFormat")]
		public string ValueFormat {
			get { return _valueFormat;}
			set { _valueFormat = value; MarkDirty("ValueFormat");}
		}


		/// "ShouldDisplay","ShouldDisplay",Boolean
		[global::System.Runtime.CompilerServices.ClientNameAttribute("shouldDisplay")]
		public bool ShouldDisplay {
			get { return _shouldDisplay;}
			set { _shouldDisplay = value; MarkDirty("ShouldDisplay");}
		}


		/// "ValueFormatSpecifiers","ValueFormatSpecifiers",(w:ValueFormatSpecifiers/ObjectArrayTransform,xam:ValueFormatSpecifiers/ObjectArrayTransform,wf:ValueFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier
		[global::System.Runtime.CompilerServices.ClientNameAttribute("valueFormatSpecifiers")]
		public FormatSpecifierDescription[] ValueFormatSpecifiers {
			get { return _valueFormatSpecifiers;}
			set { _valueFormatSpecifiers = value; MarkDirty("ValueFormatSpecifiers");}
		}


		/// "DisplayFormat","DisplayFormat",String
		[global::System.Runtime.CompilerServices.ClientNameAttribute("displayFormat")]
		public string DisplayFormat {
			get { return _displayFormat;}
			set { _displayFormat = value; MarkDirty("DisplayFormat");}
		}


		/// "DisplayFormatSpecifiers","DisplayFormatSpecifiers",(w:DisplayFormatSpecifiers/ObjectArrayTransform,xam:DisplayFormatSpecifiers/ObjectArrayTransform,wf:DisplayFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier
		[global::System.Runtime.CompilerServices.ClientNameAttribute("displayFormatSpecifiers")]
		public FormatSpecifierDescription[] DisplayFormatSpecifiers {
			get { return _displayFormatSpecifiers;}
			set { _displayFormatSpecifiers = value; MarkDirty("DisplayFormatSpecifiers");}
		}


		/// "MaxFractionDigits","MaxFractionDigits",Number:int
		[global::System.Runtime.CompilerServices.ClientNameAttribute("maxFractionDigits")]
		public int MaxFractionDigits {
			get { return _maxFractionDigits;}
			set { _maxFractionDigits = value; MarkDirty("MaxFractionDigits");}
		}


		/// "FormatTextRef","FormatTextRef",EventRef:FormatSummaryTextEventHandler:formatText
		[global::System.Runtime.CompilerServices.NativePropertyAttribute]
		[global::System.Runtime.CompilerServices.ClientNameAttribute("formatTextRef")]
		public string FormatTextRef {
			get { return _formatText;}
			set { _formatText = value; MarkDirty("FormatTextRef");}
		}


		/// "ProvideCalculatorRef","ProvideCalculatorRef",EventRef:ProvideCalculatorEventHandler:provideCalculator
		[global::System.Runtime.CompilerServices.NativePropertyAttribute]
		[global::System.Runtime.CompilerServices.ClientNameAttribute("provideCalculatorRef")]
		public string ProvideCalculatorRef {
			get { return _provideCalculator;}
			set { _provideCalculator = value; MarkDirty("ProvideCalculatorRef");}
		}


	}
}
