using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ColumnSummaryDescriptionDescription
	// DO NOT EDIT.
	public class ColumnSummaryDescriptionDescriptionMetadata  {
		static Dictionary<string, string> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) {
				return;
			}

			context.MarkSeen(_metadata);
			FormatSummaryTextEventArgsDescriptionMetadata.Register(context);
			ProvideCalculatorEventArgsDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			// GEN-START FILL
			metadata["__marshalByValue"] = "Boolean";
			metadata["Field"] = "String";
			metadata["Operand"] = "ExportedType:string:DataSourceSummaryOperand";
			metadata["Operand@names"] = "Min;Max;Sum;Average;Count;Custom";
			metadata["CalculatorDisplayName"] = "String";
			metadata["DisplayName"] = "String";
			metadata["ValueFormat"] = "String";
			metadata["ShouldDisplay"] = "Boolean";
			metadata["ValueFormatSpecifiers"] = "(w:ValueFormatSpecifiers/ObjectArrayTransform,xam:ValueFormatSpecifiers/ObjectArrayTransform,wf:ValueFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["ValueFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["DisplayFormat"] = "String";
			metadata["DisplayFormatSpecifiers"] = "(w:DisplayFormatSpecifiers/ObjectArrayTransform,xam:DisplayFormatSpecifiers/ObjectArrayTransform,wf:DisplayFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["DisplayFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["MaxFractionDigits"] = "Number:int";
			metadata["FormatTextRef"] = "EventRef:FormatSummaryTextEventHandler:formatText";
			metadata["FormatTextRef@args"] = "FormatSummaryTextEventArgs";
			metadata["ProvideCalculatorRef"] = "EventRef:ProvideCalculatorEventHandler:provideCalculator";
			metadata["ProvideCalculatorRef@args"] = "ProvideCalculatorEventArgs";
			// GEN-END FILL
		}

		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ColumnSummaryDescription", () => {
				return new ColumnSummaryDescriptionDescription();

			});
			context.Register("ColumnSummaryDescription", _metadata);
		}
	}
}
