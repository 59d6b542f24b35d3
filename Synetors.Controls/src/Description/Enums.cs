namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;
    using System.Windows;

    /// <summary>
    /// Used to represent descriptions that depend on a code-generation capable platform.
    /// </summary>
    [DontObfuscate()]
    [DontHide()]
    public enum CodeGenerationTargetPlatforms
    {
        /// <summary>
        /// Code-generation targets; the member order fixes the underlying values, so inserting
        /// members shifts every later value.
        /// </summary>
        WPF,
        Angular,
        React,
        WebComponents,
        WindowsForms,
        Blazor,
        Kotlin,
        Swift,
        GTK,
    }

    /// <summary>
    /// Identifies delegates for description string operators.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public delegate string MemberPathTransformer(string memberPath);

    /// <summary>
    /// Called when animations become idle, or the wait for them timed out.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public delegate void AnimationIdleHandler(bool timeout);

    /// <summary>
    /// Called to clean up a component identified by its id within a container.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public delegate void ComponentCleanupHandler(object container, string id);

    /// <summary>
    /// Looks up the namespace used for a container.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public delegate string ComponentNamespaceLookupHandler(object container);

    /// <summary>
    /// Called when a renderer property is being updated.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public delegate void ComponentRendererPropertyUpdatingHandler(string propertyName, object target, object newValue);

    /// <summary>
    /// Looks up a referenced object by its type and id.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public delegate object ComponentRendererReferenceLookupHandler(object container, string refType, string id);

    /// <summary>
    /// Resolves a named reference.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public delegate void ComponentRendererReferenceResolver(string refName, ComponentRendererReferenceResolverEventArgs args);

    /// <summary>
    /// Looks up the reference name of an object.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public delegate string ComponentRendererReferenceReverseLookupHandler(object obj);

    /// <summary>
    /// Called when a target property is being updated; the result decides whether the update is handled.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public delegate bool ComponentRendererTargetPropertyUpdatingHandler(string propertyPath, object target, object newValue);

    /// <summary>
    /// Operators applicable to description paths.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public enum DescriptionPathOperatorType
    {
        /// <summary>
        /// No operator.
        /// </summary>
        None,
        /// <summary>
        /// Combine paths.
        /// </summary>
        Combine,
    }
}
