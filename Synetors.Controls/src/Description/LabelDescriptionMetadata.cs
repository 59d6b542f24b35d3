/*
 * Builds the string-to-string property map for the "Label" description type and registers it on a
 * TypeDescriptionContext, together with a factory that creates LabelDescription. Register first
 * registers the InputGroupItem metadata. It then builds the map lazily: FillMetadata copies
 * InputGroupItem's entries first and adds Label's own after them. The map lives in a static field,
 * so it is built once and the same dictionary instance is passed to every context.
 */
namespace Synetors.Controls.Description {
  public class LabelDescriptionMetadata {
    /// <summary>
    /// Shared by all contexts; stays null until the first EnsureMetadata call creates and fills it.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, string> _metadata = null;
    private static void EnsureMetadata(TypeDescriptionContext context) {
      if (_metadata == null) {
        _metadata = new System.Collections.Generic.Dictionary<string, string>();
        FillMetadata(_metadata);
      }
      // A context that already reports this dictionary takes the early return and skips MarkSeen,
      // so a second Register on the same context marks nothing new, provided HasMetadata reflects
      // the earlier MarkSeen.
      if (context.HasMetadata(_metadata)) {
        return;
      }
      context.MarkSeen(_metadata);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
      // Inherited entries go in first, and every assignment below uses the indexer, so a key the
      // base fill already set is overwritten here instead of throwing as Dictionary.Add would.
      Synetors.Controls.Description.InputGroupItemDescriptionMetadata.FillMetadata(metadata);
        metadata["__qualifiedNameTS"] = "String:XLabel";
        metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
        // Each "@names" key goes with the same key without the suffix and holds
        // semicolon-separated names; ActualDensity repeats Density's list exactly.
        metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
        metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
        metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
        metadata["ActualDensity"] = "ExportedType:string:ControlDisplayDensity";
        metadata["ActualDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
        metadata["ActualTextColor"] = "Brush";
        metadata["ActualHighlightTextColor"] = "Brush";
        metadata["ActualHoverHighlightTextColor"] = "Brush";
        metadata["ActualHoverTextColor"] = "Brush";
        metadata["TextColor"] = "Brush";
        metadata["HighlightTextColor"] = "Brush";
        metadata["HoverHighlightTextColor"] = "Brush";
        metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String";
        metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";
        metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
        metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";
        metadata["HoverTextColor"] = "Brush";
        metadata["Id"] = "String";
        metadata["Display"] = "String";
        metadata["FlexDirection"] = "String";
        metadata["FlexGrow"] = "String";
        metadata["AlignItems"] = "String";
        metadata["AlignSelf"] = "String";
        metadata["TabIndex"] = "Number:int";
        metadata["For"] = "(w:ForAttribute,xam:ForAttribute,p:ForAttribute)String";
        metadata["AriaLabel"] = "String";
        metadata["Text"] = "String";
        metadata["IsHover"] = "Boolean";
        metadata["Value"] = "Boolean";
        metadata["Disabled"] = "(w:IsDisabled,xam:IsDisabled,p:IsDisabled)Boolean";
    }

    public static void Register(TypeDescriptionContext context) {
      Synetors.Controls.Description.InputGroupItemDescriptionMetadata.Register(context);
      EnsureMetadata(context);
      // The name "Label" passed here and to Register below is the same string, which ties the
      // factory to the metadata map.
      context.RegisterDescriptionConstructor("Label", () => new Synetors.Controls.Description.LabelDescription());
      context.Register("Label", _metadata);
    }
  }
}
