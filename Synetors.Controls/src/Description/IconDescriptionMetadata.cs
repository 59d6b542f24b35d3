/*
 * Builds the property-type table for IconDescription and registers it under the key "Icon", with a
 * factory delegate. As in the other metadata classes, the static dictionary is filled once on the
 * first EnsureMetadata call and then shared by every context. Register calls EnsureMetadata before
 * context.Register, since _metadata is null until then. The table holds one entry per
 * IconDescription property plus two extra keys, __qualifiedNameTS and BaseTheme@names, that no
 * property setter marks.
 */
namespace Synetors.Controls.Description
{
    using Synetors;
    using System.Collections.Generic;

    public class IconDescriptionMetadata
    {
        #region Metadata

        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Fills the static dictionary only while it is null, then returns early if the context
        /// already has it and otherwise calls MarkSeen on it.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Not an IconDescription property; this key starts with two underscores and has no
            // matching field or setter.
            metadata["__qualifiedNameTS"] = ("String:XIcon");
            metadata["BaseTheme"] = ("ExportedType:string:BaseControlTheme");
            // Seven semicolon-separated names for the BaseControlTheme exported type declared by
            // the entry above, stored as a single string value.
            metadata["BaseTheme@names"] = ("Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark");
            // Colour properties are registered as Brush here, while the heat tile generator
            // registers its colours as Color.
            metadata["ActualFill"] = ("Brush");
            metadata["ActualStroke"] = ("Brush");
            metadata["ActualTextColor"] = ("Brush");
            metadata["ActualStrokeWidth"] = ("Number:double");
            metadata["Fill"] = ("Brush");
            metadata["Stroke"] = ("Brush");
            metadata["StrokeWidth"] = ("Number:double");
            metadata["TextColor"] = ("Brush");
            metadata["HoverFill"] = ("Brush");
            metadata["HoverStroke"] = ("Brush");
            metadata["HoverStrokeThickness"] = ("Number:double");
            metadata["HoverTextColor"] = ("Brush");
            // The two colour arrays use BrushCollection:string, not the Array:string that SVGPaths
            // uses further down.
            metadata["FillColors"] = ("BrushCollection:string");
            metadata["StrokeColors"] = ("BrushCollection:string");
            metadata["PrimaryFillColor"] = ("Brush");
            metadata["PrimaryStrokeColor"] = ("Brush");
            metadata["SecondaryFillColor"] = ("Brush");
            metadata["SecondaryStrokeColor"] = ("Brush");
            metadata["SourceRef"] = ("(w:Source,p:Source)DataRef");
            metadata["DataURL"] = ("String");
            metadata["SvgPath"] = ("(w:SVGPath,p:SVGPath)String");
            metadata["Svg"] = ("(w:SVG,p:SVG)String");
            metadata["SVGPaths"] = ("Array:string");
            // The parenthesised prefix holds comma-separated entries ahead of the final type name,
            // which is String here and Number:double for FontSize.
            metadata["FontFamily"] = ("(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String");
            metadata["FontSize"] = ("(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double");
            metadata["FontStyle"] = ("(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String");
            metadata["FontWeight"] = ("(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String");
            metadata["Id"] = ("String");
            metadata["TabIndex"] = ("Number:int");
            metadata["AriaLabel"] = ("String");
            metadata["IsHover"] = ("Boolean");
            metadata["Disabled"] = ("(w:IsDisabled,xam:IsDisabled,p:IsDisabled)Boolean");
            metadata["Opacity"] = ("Number:double");
            metadata["ActualViewBoxLeft"] = ("Number:double");
            metadata["ViewBoxLeft"] = ("Number:double");
            metadata["ActualViewBoxTop"] = ("Number:double");
            metadata["ViewBoxTop"] = ("Number:double");
            metadata["ActualViewBoxWidth"] = ("Number:double");
            metadata["ViewBoxWidth"] = ("Number:double");
            metadata["ActualViewBoxHeight"] = ("Number:double");
            metadata["ViewBoxHeight"] = ("Number:double");
            // Width and Height are the only entries typed Pixel:double.
            metadata["Width"] = ("Pixel:double");
            metadata["Height"] = ("Pixel:double");
        }

        #endregion

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // The delegate creates a new IconDescription each time it is invoked.
            context.RegisterDescriptionConstructor(
                "Icon",
                delegate
                {
                    return new IconDescription();
                });
        
            context.Register("Icon", _metadata);
        }
    }
}
