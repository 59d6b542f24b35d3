using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ColumnPinningDescription
	// DO NOT EDIT.
	public class ColumnPinningDescriptionMetadata  {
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
		}
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			// GEN-START FILL
			metadata["TargetGridRef"] = "(w:TargetGrid,p:TargetGrid)DataRef::object";
			metadata["Title"] = "String";
			metadata["TitleFontFamily"] = "(w:TitleFontFamily/FontFamilyTransform,s:TitleStyle/FontFamilyTransform,xam:TitleFontFamily,wf:TitleFontFamily,web:titleStyle/FontFamilyTransform)String";
			metadata["TitleFontSize"] = "(w:TitleFontSize,s:TitleStyle/FontSizeTransform,xam:TitleFontSize,wf:TitleFontSize,web:titleStyle/FontSizeTransform)Number:double";
			metadata["TitleFontStyle"] = "(w:TitleFontStyle/FontStyleTransform,p:TitleFontStyle/FontStyleTransform,wf:TitleTextStyle/FontStyleTransform,s:TitleStyle/FontStyleTransform,web:titleStyle/FontStyleTransform)String";
			metadata["TitleFontWeight"] = "(w:TitleFontWeight/FontWeightTransform,p:TitleFontWeight/FontWeightTransform,wf:TitleTextStyle/FontWeightTransform,s:TitleStyle/FontWeightTransform,web:titleStyle/FontWeightTransform)String";
			metadata["TitleColor"] = "Brush";
			metadata["FilterPlaceholderText"] = "String";
			metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
			metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
			metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
			metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
			metadata["BackgroundColor"] = "Brush";
			// GEN-END FILL
		}

		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ColumnPinning", () => {
				return new ColumnPinningDescription();

			});
			context.Register("ColumnPinning", _metadata);
		}
	}
}
