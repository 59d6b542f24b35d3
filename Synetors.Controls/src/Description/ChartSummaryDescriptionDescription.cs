/*
 * Describes a chart summary as strings: the field, an operand chosen from six names, an alias, a
 * display name and a reference for a calculator callback. Registration follows the same steps as
 * the sort description. The difference is that when the context does not yet hold this metadata,
 * it also registers the ProvideCalculatorEventArgs metadata that the callback entry names.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors;

namespace Synetors.Controls.Description {
	// ChartSummaryDescriptionDescription

	[DontObfuscate]
	[DontHide]
	public class ChartSummaryDescriptionDescription : Description {
		public virtual string Type {
			get { return "ChartSummaryDescription"; }
		}
		private string _field;
		[ClientName("field")]
	public string Field {
			get { return _field; }
			set { _field = value; MarkDirty("Field"); }
		}
		private string _operand;
		[ClientName("operand")]
	public string Operand {
			get { return _operand; }
			set { _operand = value; MarkDirty("Operand"); }
		}
		private string _alias;
		[ClientName("alias")]
	public string Alias {
			get { return _alias; }
			set { _alias = value; MarkDirty("Alias"); }
		}
		private string _calculatorDisplayName;
		[ClientName("calculatorDisplayName")]
	public string CalculatorDisplayName {
			get { return _calculatorDisplayName; }
			set { _calculatorDisplayName = value; MarkDirty("CalculatorDisplayName"); }
		}
		private string _provideCalculator;
		/// <summary>
		/// The property is ProvideCalculatorRef while its field is _provideCalculator. MarkDirty
		/// and the metadata key both use the property name, so a rename must change those strings
		/// too.
		/// </summary>
		[NativeProperty]
		[ClientName("provideCalculatorRef")]
	public string ProvideCalculatorRef {
			get { return _provideCalculator; }
			set { _provideCalculator = value; MarkDirty("ProvideCalculatorRef"); }
		}
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ChartSummaryDescription";
	}

	public class ChartSummaryDescriptionDescriptionMetadata {
		static ChartSummaryDescriptionDescriptionMetadata() {
		}
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata)) {
				return;
			}
			context.MarkSeen(_metadata);
			// The early return above skips this call, so a context that already holds this
			// metadata does not register the event-args metadata again.
			ProvideCalculatorEventArgsDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			metadata["__marshalByValue"] = "Boolean";
			metadata["Field"] = "String";
			metadata["Operand"] = "ExportedType:string:DataSourceSummaryOperand";
			metadata["Operand@names"] = "Min;Max;Sum;Average;Count;Custom";
			metadata["Alias"] = "String";
			metadata["CalculatorDisplayName"] = "String";
			// The EventRef value names the handler type and the client event name. The @args entry
			// beside it names the argument type registered in EnsureMetadata.
			metadata["ProvideCalculatorRef"] = "EventRef:ProvideCalculatorEventHandler:provideCalculator";
			metadata["ProvideCalculatorRef@args"] = "ProvideCalculatorEventArgs";
		}
		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChartSummaryDescription", delegate() { return new ChartSummaryDescriptionDescription(); });
			context.Register("ChartSummaryDescription", _metadata);
		}
	}
}
