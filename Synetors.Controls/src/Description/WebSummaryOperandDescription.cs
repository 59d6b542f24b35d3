/*
 * Describes a summary operand that has no properties of its own, so only its type name and a
 * six-entry metadata dictionary are registered.
 */
namespace Synetors.Controls.Description {

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebSummaryOperandDescription : Description
{
    /// <summary>
    /// Apart from the constructor, this is the only member. It returns the same key passed to both
    /// registration calls.
    /// </summary>
    public virtual string Type { get { return "WebSummaryOperand"; } }

    public WebSummaryOperandDescription()
    {
    }

}

public class WebSummaryOperandDescriptionMetadata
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
        // No nested registration follows, as the type has no properties.
        context.MarkSeen(_metadata);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
    {
        // Every entry is type-level and carries the __ prefix. Unlike the expression and result
        // metadata, there is no __marshalByValue or plain-object entry here.
        metadata["__qualifiedNameTS"] = "String:SummaryOperand";
        metadata["__packageNameWC"] = "String:grids";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
        metadata["__skipSuffix"] = "Boolean";
    }

    public static void Register(TypeDescriptionContext context)
    {
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebSummaryOperand", () => new WebSummaryOperandDescription());
        context.Register("WebSummaryOperand", _metadata);
    }
}

} // Synetors.Controls.Description
