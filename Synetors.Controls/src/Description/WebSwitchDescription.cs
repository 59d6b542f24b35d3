/*
 * Describes a switch as a subtype of the checkbox base description, adding no properties. Its
 * metadata is the base entries followed by four switch entries. The metadata Register and the
 * module Register both run the base step first, so the checkbox base is in the context before the
 * switch.
 */
namespace Synetors.Controls.Description {

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebSwitchDescription : WebCheckboxBaseDescription
{
    /// <summary>
    /// Overrides the base Type so that an instance reports WebSwitch, the key that Register uses.
    /// </summary>
    public override string Type { get { return "WebSwitch"; } }

    public WebSwitchDescription()
    {
    }

}

public class WebSwitchDescriptionMetadata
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
        // Filling from the base first lets the four assignments below replace any base entries
        // that use the same keys.
        WebCheckboxBaseDescriptionMetadata.FillMetadata(metadata);
        metadata["__qualifiedNameTS"] = "String:Switch";
        metadata["__tagNameWC"] = "String:igc-switch";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
    }

    public static void Register(TypeDescriptionContext context)
    {
        WebCheckboxBaseDescriptionMetadata.Register(context);
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebSwitch", () => new WebSwitchDescription());
        context.Register("WebSwitch", _metadata);
    }
}

[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebSwitchDescriptionModule
{
    public static void Register(TypeDescriptionContext context)
    {
        // The base module is registered before the switch metadata, and
        // WebSwitchDescriptionMetadata.Register then calls the base metadata Register itself as
        // well.
        WebCheckboxBaseDescriptionModule.Register(context);
        WebSwitchDescriptionMetadata.Register(context);
    }
}

} // Synetors.Controls.Description
