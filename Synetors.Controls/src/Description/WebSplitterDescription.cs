/*
 * Describes a splitter resize event as two linked descriptions. The outer argument's Detail holds
 * an inner object with StartPanelSize, EndPanelSize and Delta as doubles. Each description class
 * records changes through MarkDirty. Each metadata class lazily builds a static dictionary and
 * registers it, with a constructor, under a type name. Registering the outer type also registers
 * the inner one: the first time a context has not seen the outer dictionary, the outer
 * EnsureMetadata marks it seen and then calls the inner metadata Register.
 */
namespace Synetors.Controls.Description {

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebSplitterResizeEventArgsDescription : Description
{
    /// <summary>
    /// Holds a reference to the inner description and is null until Detail is assigned.
    /// </summary>
    private WebSplitterResizeEventArgsDetailDescription _detail;
    public virtual string Type { get { return "WebSplitterResizeEventArgs"; } }

    public WebSplitterResizeEventArgsDescription()
    {
    }

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static bool __marshalByValue = true;

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static string __marshalByValueAlias = "SplitterResizeEventArgs";

    [System.Runtime.CompilerServices.ClientNameAttribute("detail")]
    public WebSplitterResizeEventArgsDetailDescription Detail
    {
        get
        {
            return _detail;
        }
        set
        {
            _detail = value;
            // Only reassigning Detail is reported here. Changing a property on the existing inner
            // object goes through that object's own MarkDirty, not this one.
            MarkDirty("Detail");
        }
    }

}

public class WebSplitterResizeEventArgsDescriptionMetadata
{
    private static System.Collections.Generic.Dictionary<string, string> _metadata;
    private static void EnsureMetadata(TypeDescriptionContext context)
    {
        if (_metadata == null)
        {
            _metadata = new System.Collections.Generic.Dictionary<string, string>();
            FillMetadata(_metadata);
        }
        // The early return skips only MarkSeen and the nested registration. Register below still
        // adds the constructor and dictionary on every call.
        if (context.HasMetadata(_metadata))
        {
            return;
        }
        // Because the dictionary is marked first, the inner type's registration runs after this
        // dictionary is already recorded as seen for the context.
        context.MarkSeen(_metadata);
        WebSplitterResizeEventArgsDetailDescriptionMetadata.Register(context);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
    {
        metadata["__qualifiedNameTS"] = "String:SplitterResizeEventArgs";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        metadata["__marshalByValue"] = "Boolean";
        metadata["__skipSuffix"] = "Boolean";
        // The ExportedType kind names the inner type by its registration key, which matches
        // WebSplitterResizeEventArgsDetailDescription.Type.
        metadata["Detail"] = "ExportedType:WebSplitterResizeEventArgsDetail";
    }

    /// <summary>
    /// Example, for a context that has not seen this type: the first call fills 6 entries, marks
    /// them seen, and registers the inner type's 8-entry dictionary. It then registers this
    /// constructor and dictionary. A later call with the same context goes straight to those last
    /// two steps if HasMetadata reports the dictionary.
    /// </summary>
    public static void Register(TypeDescriptionContext context)
    {
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebSplitterResizeEventArgs", () => new WebSplitterResizeEventArgsDescription());
        context.Register("WebSplitterResizeEventArgs", _metadata);
    }
}

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebSplitterResizeEventArgsDetailDescription : Description
{
    /// <summary>
    /// These are plain doubles with no range or sign check. Zero, negative values, NaN and infinity
    /// are all stored as given.
    /// </summary>
    private double _startPanelSize;
    private double _endPanelSize;
    private double _delta;
    public virtual string Type { get { return "WebSplitterResizeEventArgsDetail"; } }

    public WebSplitterResizeEventArgsDetailDescription()
    {
    }

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static bool __marshalByValue = true;

    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    private static string __marshalByValueAlias = "SplitterResizeEventArgsDetail";

    [System.Runtime.CompilerServices.ClientNameAttribute("startPanelSize")]
    public double StartPanelSize
    {
        get
        {
            return _startPanelSize;
        }
        set
        {
            _startPanelSize = value;
            MarkDirty("StartPanelSize");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("endPanelSize")]
    public double EndPanelSize
    {
        get
        {
            return _endPanelSize;
        }
        set
        {
            _endPanelSize = value;
            MarkDirty("EndPanelSize");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("delta")]
    public double Delta
    {
        get
        {
            return _delta;
        }
        set
        {
            _delta = value;
            MarkDirty("Delta");
        }
    }

}

public class WebSplitterResizeEventArgsDetailDescriptionMetadata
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
        // No nested registration follows, because every property of this type is a number.
        context.MarkSeen(_metadata);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
    {
        metadata["__qualifiedNameTS"] = "String:SplitterResizeEventArgsDetail";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        metadata["__marshalByValue"] = "Boolean";
        metadata["__skipSuffix"] = "Boolean";
        // These entries match the three double properties by their C# names, not by the client
        // names given in their attributes.
        metadata["StartPanelSize"] = "Number:double";
        metadata["EndPanelSize"] = "Number:double";
        metadata["Delta"] = "Number:double";
    }

    public static void Register(TypeDescriptionContext context)
    {
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebSplitterResizeEventArgsDetail", () => new WebSplitterResizeEventArgsDetailDescription());
        context.Register("WebSplitterResizeEventArgsDetail", _metadata);
    }
}

} // Synetors.Controls.Description
