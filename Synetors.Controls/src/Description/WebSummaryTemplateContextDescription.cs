/*
 * Describes the context handed to a summary template, which holds an array of summary result
 * descriptions under Implicit. The first time a context has not seen this type's dictionary,
 * EnsureMetadata also registers WebSummaryResult. That places the element type's constructor and
 * metadata in the context alongside this type.
 */
namespace Synetors.Controls.Description {

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebSummaryTemplateContextDescription : Description
{
    /// <summary>
    /// The array reference is stored as given; null and empty arrays are both accepted.
    /// </summary>
    private WebSummaryResultDescription[] _implicit;
    public virtual string Type { get { return "WebSummaryTemplateContext"; } }

    public WebSummaryTemplateContextDescription()
    {
    }

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static bool __marshalByValue = true;

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static string __marshalByValueAlias = "SummaryTemplateContext";

    [System.Runtime.CompilerServices.ClientNameAttribute("implicit")]
    public WebSummaryResultDescription[] Implicit
    {
        get
        {
            return _implicit;
        }
        set
        {
            _implicit = value;
            // Only replacing the array is reported. Writing an element into the existing array, or
            // changing a property on one of its results, does not reach this MarkDirty.
            MarkDirty("Implicit");
        }
    }

}

public class WebSummaryTemplateContextDescriptionMetadata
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
        // The element type is registered after this dictionary is marked seen.
        WebSummaryResultDescriptionMetadata.Register(context);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
    {
        metadata["__qualifiedNameTS"] = "String:SummaryTemplateContext";
        metadata["__packageNameWC"] = "String:grids";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
        metadata["__marshalByValue"] = "Boolean";
        metadata["__skipSuffix"] = "Boolean";
        // The Array kind names the element's C# description type and then its client name,
        // SummaryResult, which equals WebSummaryResultDescription's alias.
        metadata["Implicit"] = "Array:WebSummaryResultDescription:SummaryResult";
    }

    public static void Register(TypeDescriptionContext context)
    {
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebSummaryTemplateContext", () => new WebSummaryTemplateContextDescription());
        context.Register("WebSummaryTemplateContext", _metadata);
    }
}

} // Synetors.Controls.Description
