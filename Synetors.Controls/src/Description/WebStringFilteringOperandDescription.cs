/*
 * Describes a string filtering operand as a subtype of the filtering operand description, with no
 * properties of its own. Its metadata starts from the base class's entries and then replaces or
 * adds type-level entries. Registration runs the base type's Register before its own.
 */
namespace Synetors.Controls.Description {

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebStringFilteringOperandDescription : WebFilteringOperandDescription
{
    /// <summary>
    /// Overrides the base Type so that an instance reports the same key that Register uses.
    /// </summary>
    public override string Type { get { return "WebStringFilteringOperand"; } }

    public WebStringFilteringOperandDescription()
    {
    }

}

public class WebStringFilteringOperandDescriptionMetadata
{
    private static System.Collections.Generic.Dictionary<string, string> _metadata;
    private static void EnsureMetadata(TypeDescriptionContext context)
    {
        if (_metadata == null)
        {
            _metadata = new System.Collections.Generic.Dictionary<string, string>();
            FillMetadata(_metadata);
        }
        if (context.HasMetadata(_metadata))
        {
            return;
        }
        context.MarkSeen(_metadata);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
    {
        // Base entries are copied in first so the assignments below take precedence. If the base
        // also sets a key such as __qualifiedNameTS, the value written here replaces it.
        WebFilteringOperandDescriptionMetadata.FillMetadata(metadata);
        metadata["__qualifiedNameTS"] = "String:StringFilteringOperand";
        metadata["__packageNameWC"] = "String:grids";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
        metadata["__skipSuffix"] = "Boolean";
    }

    public static void Register(TypeDescriptionContext context)
    {
        // The base registration comes before EnsureMetadata, so the base type is registered in the
        // context first.
        WebFilteringOperandDescriptionMetadata.Register(context);
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebStringFilteringOperand", () => new WebStringFilteringOperandDescription());
        context.Register("WebStringFilteringOperand", _metadata);
    }
}

} // Synetors.Controls.Description
