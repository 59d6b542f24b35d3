/*
 * Describes a value-changed event argument that carries one string, Detail, and registers it with
 * a TypeDescriptionContext. The description class stores the value and passes each change to
 * MarkDirty by property name. The metadata class builds one shared dictionary of type strings and
 * registers it, with a constructor, under WebComponentValueChangedEventArgs.
 */
namespace Synetors.Controls.Description {

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebComponentValueChangedEventArgsDescription : Description
{
    private string _detail;
    /// <summary>
    /// Returns the same key that Register uses for both the constructor and the dictionary;
    /// changing one without the other would make them differ.
    /// </summary>
    public virtual string Type { get { return "WebComponentValueChangedEventArgs"; } }

    public WebComponentValueChangedEventArgsDescription()
    {
    }

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static bool __marshalByValue = true;

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static string __marshalByValueAlias = "ComponentValueChangedEventArgs";

    [System.Runtime.CompilerServices.ClientNameAttribute("detail")]
    public string Detail
    {
        get
        {
            return _detail;
        }
        set
        {
            _detail = value;
            // Every assignment is reported under the C# property name, not the client name detail,
            // even when it repeats the old value or is null.
            MarkDirty("Detail");
        }
    }

}

public class WebComponentValueChangedEventArgsDescriptionMetadata
{
    private static System.Collections.Generic.Dictionary<string, string> _metadata;
    private static void EnsureMetadata(TypeDescriptionContext context)
    {
        // The dictionary is static, so it is built and filled once per process and then shared by
        // every context that registers this type.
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
        metadata["__qualifiedNameTS"] = "String:ComponentValueChangedEventArgs";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        metadata["__marshalByValue"] = "Boolean";
        metadata["Detail"] = "String";
    }

    public static void Register(TypeDescriptionContext context)
    {
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebComponentValueChangedEventArgs", () => new WebComponentValueChangedEventArgsDescription());
        context.Register("WebComponentValueChangedEventArgs", _metadata);
    }
}

} // Synetors.Controls.Description
