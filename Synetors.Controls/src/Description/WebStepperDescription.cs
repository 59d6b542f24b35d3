/*
 * Describes a stepper control: string-valued layout and animation choices, two booleans, a
 * duration, and two string references to its step-change events. The setters store values and
 * report each change through MarkDirty by C# property name. The metadata lists each string
 * property with its exported type and a semicolon-separated list of names. It lists each event
 * reference with its handler, client event name and argument type. WebStepperDescriptionModule
 * registers both event argument types, then the step module, then the stepper metadata. The
 * stepper's EnsureMetadata registers the two argument types again the first time a context has not
 * seen it.
 */
namespace Synetors.Controls.Description {

[System.Runtime.CompilerServices.DontHideAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebStepperDescription : Description
{
    /// <summary>
    /// Orientation, StepType, both animations and TitlePosition are plain strings. The setters
    /// accept any text or null, and only the metadata lists the expected names.
    /// </summary>
    private string _orientation;
    private string _stepType;
    private bool _linear;
    private bool _contentTop;
    private string _verticalAnimation;
    private string _horizontalAnimation;
    /// <summary>
    /// Stored as given, with no unit, range or sign check applied here.
    /// </summary>
    private double _animationDuration;
    private string _titlePosition;
    /// <summary>
    /// Backing fields for the two event references. Their names drop the Ref suffix that the
    /// properties and their dirty names carry.
    /// </summary>
    private string _activeStepChanging;
    private string _activeStepChanged;
    public virtual string Type { get { return "WebStepper"; } }

    public WebStepperDescription()
    {
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("orientation")]
    public string Orientation
    {
        get
        {
            return _orientation;
        }
        set
        {
            _orientation = value;
            MarkDirty("Orientation");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("stepType")]
    public string StepType
    {
        get
        {
            return _stepType;
        }
        set
        {
            _stepType = value;
            MarkDirty("StepType");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("linear")]
    public bool Linear
    {
        get
        {
            return _linear;
        }
        set
        {
            _linear = value;
            MarkDirty("Linear");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("contentTop")]
    public bool ContentTop
    {
        get
        {
            return _contentTop;
        }
        set
        {
            _contentTop = value;
            MarkDirty("ContentTop");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("verticalAnimation")]
    public string VerticalAnimation
    {
        get
        {
            return _verticalAnimation;
        }
        set
        {
            _verticalAnimation = value;
            MarkDirty("VerticalAnimation");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("horizontalAnimation")]
    public string HorizontalAnimation
    {
        get
        {
            return _horizontalAnimation;
        }
        set
        {
            _horizontalAnimation = value;
            MarkDirty("HorizontalAnimation");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("animationDuration")]
    public double AnimationDuration
    {
        get
        {
            return _animationDuration;
        }
        set
        {
            _animationDuration = value;
            MarkDirty("AnimationDuration");
        }
    }

    [System.Runtime.CompilerServices.ClientNameAttribute("titlePosition")]
    public string TitlePosition
    {
        get
        {
            return _titlePosition;
        }
        set
        {
            _titlePosition = value;
            MarkDirty("TitlePosition");
        }
    }

    [System.Runtime.CompilerServices.NativePropertyAttribute()]
    [System.Runtime.CompilerServices.ClientNameAttribute("activeStepChangingRef")]
    public string ActiveStepChangingRef
    {
        get
        {
            return _activeStepChanging;
        }
        set
        {
            _activeStepChanging = value;
            // Marked dirty under ActiveStepChangingRef, the key the metadata uses, not under the
            // backing field's name.
            MarkDirty("ActiveStepChangingRef");
        }
    }

    [System.Runtime.CompilerServices.NativePropertyAttribute()]
    [System.Runtime.CompilerServices.ClientNameAttribute("activeStepChangedRef")]
    public string ActiveStepChangedRef
    {
        get
        {
            return _activeStepChanged;
        }
        set
        {
            _activeStepChanged = value;
            MarkDirty("ActiveStepChangedRef");
        }
    }

}

public class WebStepperDescriptionMetadata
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
        // The two argument types named by the @args entries are registered here, in
        // changing-then-changed order, after this dictionary is marked seen.
        WebActiveStepChangingEventArgsDescriptionMetadata.Register(context);
        WebActiveStepChangedEventArgsDescriptionMetadata.Register(context);
    }

    internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
    {
        metadata["__qualifiedNameTS"] = "String:Stepper";
        metadata["__tagNameWC"] = "String:igc-stepper";
        metadata["__skipModuleRegisterWebComponents"] = "Boolean";
        metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        metadata["Orientation"] = "ExportedType:string:StepperOrientation";
        // Each @names value splits on semicolons into names for the property. For Orientation that
        // gives two names, Horizontal and Vertical, while TitlePosition below gives five.
        metadata["Orientation@stringUnion"] = "WebComponents;React";
        metadata["Orientation@names"] = "Horizontal;Vertical";
        metadata["StepType"] = "ExportedType:string:StepperStepType";
        metadata["StepType@stringUnion"] = "WebComponents;React";
        metadata["StepType@names"] = "Full;Indicator;Title";
        metadata["Linear"] = "Boolean";
        metadata["ContentTop"] = "Boolean";
        metadata["VerticalAnimation"] = "ExportedType:string:StepperVerticalAnimation";
        metadata["VerticalAnimation@stringUnion"] = "WebComponents;React";
        metadata["VerticalAnimation@names"] = "Grow;Fade;None";
        metadata["HorizontalAnimation"] = "ExportedType:string:HorizontalTransitionAnimation";
        metadata["HorizontalAnimation@stringUnion"] = "WebComponents;React";
        metadata["HorizontalAnimation@names"] = "Slide;Fade;None";
        metadata["AnimationDuration"] = "Number:double";
        metadata["TitlePosition"] = "ExportedType:string:StepperTitlePosition";
        metadata["TitlePosition@stringUnion"] = "WebComponents;React";
        metadata["TitlePosition@names"] = "Auto;Bottom;Top;End;Start";
        // After the EventRef kind come two colon-separated parts: the handler type
        // ActiveStepChangingEventHandler and the client event name activeStepChanging. The
        // matching @args entry names the argument type.
        metadata["ActiveStepChangingRef"] = "EventRef:ActiveStepChangingEventHandler:activeStepChanging";
        metadata["ActiveStepChangingRef@args"] = "ActiveStepChangingEventArgs";
        metadata["ActiveStepChangedRef"] = "EventRef:ActiveStepChangedEventHandler:activeStepChanged";
        metadata["ActiveStepChangedRef@args"] = "ActiveStepChangedEventArgs";
    }

    public static void Register(TypeDescriptionContext context)
    {
        EnsureMetadata(context);
        context.RegisterDescriptionConstructor("WebStepper", () => new WebStepperDescription());
        context.Register("WebStepper", _metadata);
    }
}

[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute][System.Runtime.CompilerServices.DontObfuscateAttribute]
public class WebStepperDescriptionModule
{
    public static void Register(TypeDescriptionContext context)
    {
        // The argument types are registered here and again inside WebStepperDescriptionMetadata's
        // EnsureMetadata when the context has not yet seen the stepper dictionary. Their Register
        // methods can therefore run twice for one context.
        WebActiveStepChangingEventArgsDescriptionMetadata.Register(context);
        WebActiveStepChangedEventArgsDescriptionMetadata.Register(context);
        // The step module is registered before the stepper itself, although no entry in the
        // stepper metadata refers to WebStep.
        WebStepDescriptionModule.Register(context);
        WebStepperDescriptionMetadata.Register(context);
    }
}

} // Synetors.Controls.Description
