namespace Synetors.Controls.Toolbar
{
    using System;
    using System.Windows;
    using Synetors;
    using System.Runtime.CompilerServices;
    using Synetors.Collections;

    /// <summary>
    /// Enum which represents the different types of commands the target has
    /// signalled have changed state.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    [Widget]
    public enum ToolCommandStateType
    {
        /// <summary>
        /// Query the target for the visibility of this command.
        /// </summary>
        VisibilityChanged,

        /// <summary>
        /// Query the target for the state of the command's IsDisabled property.
        /// </summary>
        IsDisabledChanged,

        /// <summary>
        /// Query the target for the state of the command's value.
        /// </summary>
        ValueChanged,
    }

    /// <summary>
    /// Receives notice from a toolbar target that one command's visibility, disabled state or value
    /// has changed.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public interface ICommandStateChangedListener
    {
        /// <summary>
        /// The type tells which aspect of the command changed, so the listener knows which state to
        /// query or apply; value carries the new state.
        /// </summary>
        void OnCommandStateChanged(string commandId, ToolCommandStateType type, object value);        
    }

    /// <summary>
    /// Kind of tool a toolbar action is rendered as. Unknown is pinned to zero so a default value
    /// never maps to a real tool; the other members count up from it.
    /// </summary>
    [Widget]
    [DontObfuscate]
    [DontHide]
    public enum ToolActionType
    {
        /// <summary>
        /// Zero is the enum's default, so an action whose type was never set reads as Unknown.
        /// </summary>
        Unknown = 0,
        GroupHeader,
        Checkbox,
        IconButton,
        Label,
        NumberInput,
        Radio,
        Separator,
        IconMenu,
        Button,
        SubPanel,
        CheckboxList,
        FieldSelector,
        ButtonPair,
        Combo,
        TextInput,
        ColorEditor,
        RadioGroup,
        CheckboxGroup
    }

    /// <summary>
    /// Enum defining the text displayed types of the ActionButton
    /// </summary>
    [Widget]
    [DontObfuscate]
    [DontHide]
    public enum ToolActionButtonInfoDisplayType
    {
        /// <summary>
        /// Visual style of an action button: raised, flat or outlined.
        /// </summary>
        Raised,
        Flat,
        Outlined
    }

    /// <summary>
    /// Chooses whether a field selector action works with a field's label or its value.
    /// </summary>
    [Widget]
    [DontObfuscate]
    [DontHide]
    public enum ToolActionFieldSelectorInfoType
    {
        Label,
        Value
    }

    /// <summary>
    /// Enum defining the density styles for action info.
    /// </summary>
    [Widget]
    [DontObfuscate]
    [DontHide]
    public enum ToolActionInfoDensity
    {
        ///<summary>
        /// Automatically determined based on target and display style.
        ///</summary>
        Auto,
        
        /// <summary>
        /// Spread out to aid in accessibility
        /// </summary>
        Comfortable,

        /// <summary>
        /// A little tighter but still adaptable for Accessibility
        /// </summary>
        Cosy,

        /// <summary>
        /// Tightly spaced for clarity in desktop environments
        /// </summary>
        Compact,

        /// <summary>
        /// Even more tightly spaced.
        /// </summary>
        Minimal
    }

    /// <summary>
    /// Enum defining what's happening with the tool executing the specified
    /// command.
    /// </summary>
    [Widget]
    [DontObfuscate]
    [DontHide]
    public enum ToolCommandExecutionState
    {
        /// <summary>
        /// The action was taken and has completed.
        /// </summary>
        Completed,

        /// <summary>
        /// The action was taken and has failed.
        /// </summary>
        Failed,

        /// <summary>
        /// The action was taken and is being processed and is deferred
        /// to take longer than a trivial amount of time complete.
        /// </summary>
        Pending
    }

    /// <summary>
    /// Contract a control implements to feed actions to a toolbar and to answer the commands the
    /// toolbar runs.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public interface IToolbarTarget
    {
        /// <summary>
        /// Returns the actions this target wants shown on the toolbar.
        /// </summary>
        ToolActionInfo[] GetDesiredToolbarActions();
        /// <summary>
        /// Add and remove must be called in pairs so the target holds no stale listeners.
        /// </summary>
        void AddCommandAvailabilityListener(ICommandAvailabilityListener listener);
        void RemoveCommandAvailabilityListener(ICommandAvailabilityListener listener);

        /// <summary>
        /// Gets or sets the Action to be called when the results of a Quick Access
        /// Toolbar command have completed.
        /// </summary>
        Action<ToolCommand> CommandCompleted { get; set; }

        /// <summary>
        /// Gets or sets the Action to call in order to cause the quick access
        /// toolbar to refresh the available Actions which are displayed
        /// above the toolbar's header area.
        /// </summary>
        Action InvalidateActions { get; set; }

        /// <summary>
        /// Listeners registered here receive OnCommandStateChanged calls; remove them when done so
        /// the target stops calling them.
        /// </summary>
        void AddCommandStateChangedListener(ICommandStateChangedListener listener);
        void RemoveCommandStateChangedListener(ICommandStateChangedListener listener);

        /// <summary>
        /// The method called on the target when a command is executed on a toolbar.
        /// </summary>
        /// <param name="command">The command which was requested for execution and this command has successfully been executed.</param>
        /// <returns>A ToolCommandExecutionState defining whether the command was Completed, Pending or Failed.  If
        /// the command is Pending, the Action assigned to CommandCompleted will be called when the
        /// command is Completed.</returns>
        ToolCommandExecutionState OnToolCommandExecuting(ToolCommand command);

        /// <summary>
        /// For target's who's actions are dynamic and may require non-default
        /// context by which to display them, the IToolbarContextAccessor is
        /// provided to the target.  From there, the target can query and set
        /// the context values it needs.
        /// </summary>
        /// <param name="accessor">The accessor providing the toolbar's context.</param>
        void ProvideContextAccessor(IToolbarContextAccessor accessor);

        /// <summary>
        /// When a target will no longer need to interact with a given
        /// IToolbarContextAccessor, it MUST call this method to dissasociate
        /// the IToolbarContextAccessor with it in order to avoid memory leaks.
        /// </summary>
        /// <param name="accessor">The accessor to dissasociate from the target.</param>
        void DismissContextAccessor(IToolbarContextAccessor accessor);
    }

    /// <summary>
    /// Exchanges context values with a toolbar. Both the get and set calls take a value type along
    /// with the key.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    /// <summary>
    /// Interface which differentiates clients who are supplying context to a
    /// Toolbar from clients who are providing Actions to a toolbar.
    /// </summary>
    public interface IToolbarContextAccessor
    {
        /// <summary>
        /// Marker method which lets us recognize a ToolbarDataSource.
        /// </summary>
        IToolbarContextAccessor GetInternalAccessor();

        /// <summary>
        /// The value type states how value is to be read, for example as a Brush or a double.
        /// </summary>
        void SetContextValue(string key, ToolContextValueType valueType, object value);
        /// <summary>
        /// Reads the context value stored under key, typed by valueType.
        /// </summary>
        object GetContextValue(string key, ToolContextValueType valueType);
    }
}
