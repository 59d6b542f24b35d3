/*
 * Describes one summary result: a key, a label, an untyped result value and a default-formatting
 * flag, registered under WebSummaryResult. The setters store each value and report it through
 * MarkDirty by C# property name. The metadata class fills a static dictionary of thirteen entries
 * once. It hands that dictionary, with a constructor, to the context on every Register call. The
 * summary template context's metadata also registers this type.
 */
namespace Synetors.Controls.Description {

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebSummaryResultDescription : Description
{
    private string _key;
    private string _label;
    /// <summary>
    /// Held as object, so numbers, text or null are all stored without conversion.
    /// </summary>
    private object _result;
    /// <summary>
    /// Stays false until it is set.
    /// </summary>
    private bool _defaultFormatting;
    public virtual string Type { get { return "WebSummaryResult"; } }

    public WebSummaryResultDescription()
    {
    }

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static bool __marshalByValue = true;

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static string __marshalByValueAlias = "SummaryResult";

    [System.Runtime.CompilerServices.ClientNameAttribute("key")]
    public string Key
    {
        get
        {
            return _key;
        }
        set
        {
            _key = value;
            // Key and Label are not checked for null, empty or duplicate values across results.
            MarkDirty("Key");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("label")]
    public string Label
    {
        get
        {
            return _label;
        }
        set
        {
            _label = value;
            MarkDirty("Label");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("result")]
    public object Result
    {
        get
        {
            return _result;
        }
        set
        {
            _result = value;
            MarkDirty("Result");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("defaultFormatting")]
    public bool DefaultFormatting
    {
        get
        {
            return _defaultFormatting;
        }
        set
        {
            _defaultFormatting = value;
            MarkDirty("DefaultFormatting");
        }
    }

}

public class WebSummaryResultDescriptionMetadata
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
        // Marking the dictionary seen is the last step; nothing else is registered for this type.
        context.MarkSeen(_metadata);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
    {
        metadata["__qualifiedNameTS"] = "String:SummaryResult";
        metadata["__packageNameWC"] = "String:grids";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
        metadata["__isPlainObject"] = "Boolean";
        metadata["__marshalByValue"] = "Boolean";
        metadata["__skipSuffix"] = "Boolean";
        metadata["__isTSPlainInterface"] = "Boolean";
        metadata["Key"] = "String";
        metadata["Label"] = "String";
        // Unlike the plain Unknown used for CustomSummary in the expression metadata, this value
        // carries a (wc:SummaryResult) prefix before the kind.
        metadata["Result"] = "(wc:SummaryResult)Unknown";
        metadata["DefaultFormatting"] = "Boolean";
    }

    public static void Register(TypeDescriptionContext context)
    {
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebSummaryResult", () => new WebSummaryResultDescription());
        context.Register("WebSummaryResult", _metadata);
    }
}

} // Synetors.Controls.Description
