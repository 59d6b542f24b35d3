/*
 * Describes a single step with five boolean flags and registers that description under the name
 * WebStep. The setters store a flag and report the change through MarkDirty. The metadata class
 * fills one static dictionary of nine entries on first use, and Register adds the constructor and
 * that dictionary to the context. WebStepDescriptionModule forwards to the metadata Register, and
 * the stepper module in this namespace calls it.
 */
namespace Synetors.Controls.Description {

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebStepDescription : Description
{
    /// <summary>
    /// All five flags start false. The setters do not check them against each other, so a step can
    /// be both active and disabled, or both complete and invalid, at once.
    /// </summary>
    private bool _invalid;
    private bool _active;
    private bool _optional;
    private bool _disabled;
    private bool _complete;
    public virtual string Type { get { return "WebStep"; } }

    public WebStepDescription()
    {
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("invalid")]
    public bool Invalid
    {
        get
        {
            return _invalid;
        }
        set
        {
            _invalid = value;
            // Reported even when the new value equals the old one.
            MarkDirty("Invalid");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("active")]
    public bool Active
    {
        get
        {
            return _active;
        }
        set
        {
            _active = value;
            MarkDirty("Active");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("optional")]
    public bool Optional
    {
        get
        {
            return _optional;
        }
        set
        {
            _optional = value;
            MarkDirty("Optional");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("disabled")]
    public bool Disabled
    {
        get
        {
            return _disabled;
        }
        set
        {
            _disabled = value;
            MarkDirty("Disabled");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("complete")]
    public bool Complete
    {
        get
        {
            return _complete;
        }
        set
        {
            _complete = value;
            MarkDirty("Complete");
        }
    }

}

public class WebStepDescriptionMetadata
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
        // No other metadata is registered here, because every property is a plain Boolean.
        context.MarkSeen(_metadata);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
    {
        metadata["__qualifiedNameTS"] = "String:Step";
        // Unlike the event argument metadata, this dictionary gives an element tag and writes no
        // __marshalByValue entry.
        metadata["__tagNameWC"] = "String:igc-step";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        metadata["Invalid"] = "Boolean";
        metadata["Active"] = "Boolean";
        metadata["Optional"] = "Boolean";
        metadata["Disabled"] = "Boolean";
        metadata["Complete"] = "Boolean";
    }

    public static void Register(TypeDescriptionContext context)
    {
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebStep", () => new WebStepDescription());
        context.Register("WebStep", _metadata);
    }
}

[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebStepDescriptionModule
{
    public static void Register(TypeDescriptionContext context)
    {
        // The module adds nothing beyond the metadata registration, so calling either Register has
        // the same effect.
        WebStepDescriptionMetadata.Register(context);
    }
}

} // Synetors.Controls.Description
