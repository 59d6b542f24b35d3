/*
 * Describes a grid summary expression made of a field name and an untyped custom summary, and
 * registers it under WebSummaryExpression. The description stores values and reports changes
 * through MarkDirty. The metadata class fills a static dictionary once and registers it with a
 * constructor on each Register call.
 */
namespace Synetors.Controls.Description {

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebSummaryExpressionDescription : Description
{
    private string _fieldName;
    /// <summary>
    /// Typed as object, so any value, including null, is stored unchecked. The metadata gives it
    /// the kind Unknown.
    /// </summary>
    private object _customSummary;
    public virtual string Type { get { return "WebSummaryExpression"; } }

    public WebSummaryExpressionDescription()
    {
    }

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static bool __marshalByValue = true;

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static string __marshalByValueAlias = "SummaryExpression";

    [System.Runtime.CompilerServices.ClientNameAttribute("fieldName")]
    public string FieldName
    {
        get
        {
            return _fieldName;
        }
        set
        {
            _fieldName = value;
            // A null or empty field name is stored and reported like any other value.
            MarkDirty("FieldName");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("customSummary")]
    public object CustomSummary
    {
        get
        {
            return _customSummary;
        }
        set
        {
            _customSummary = value;
            MarkDirty("CustomSummary");
        }
    }

}

public class WebSummaryExpressionDescriptionMetadata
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
        metadata["__qualifiedNameTS"] = "String:SummaryExpression";
        metadata["__packageNameWC"] = "String:grids";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        // The two import entries differ: the override points at the combined grids path, while the
        // type import points at grids alone.
        metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
        // Unlike the operand metadata in this namespace, this dictionary carries __isPlainObject
        // and __isTSPlainInterface as well as __marshalByValue.
        metadata["__isPlainObject"] = "Boolean";
        metadata["__marshalByValue"] = "Boolean";
        metadata["__skipSuffix"] = "Boolean";
        metadata["__isTSPlainInterface"] = "Boolean";
        metadata["FieldName"] = "String";
        metadata["CustomSummary"] = "Unknown";
    }

    public static void Register(TypeDescriptionContext context)
    {
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebSummaryExpression", () => new WebSummaryExpressionDescription());
        context.Register("WebSummaryExpression", _metadata);
    }
}

} // Synetors.Controls.Description
