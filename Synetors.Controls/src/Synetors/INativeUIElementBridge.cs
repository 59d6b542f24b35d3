using System;
using System.Windows;
using System.Windows.Controls;

namespace Synetors;

/// Represents an element of a native UI element tree that can only be supported by web
/// and thus is represented as an interface.  Implementations of this should not hold
/// references to the .NET object that represents the same native UI object or have
/// a decendent relation to the imeplementation of those elements.
///
/// This interface captures all visitation methods required in visit NativeUIElementVisitor.
internal interface INativeUIElementBridge
{
    /// <summary>
    /// Finds the native object that method calls should go to for this wrapper.
    /// </summary>
    object GetMethodTarget(object target);

    /// <summary>
    /// Finds the object a given property should be read from or written to, which may not be the
    /// wrapper itself.
    /// </summary>
    object GetTargetForProperty(UIElementPropertyId property, object target);

    /// <summary>
    /// Attaches or detaches a handler for a built-in event. To detach, pass the same handler object
    /// that was attached.
    /// </summary>
    void AddHandler(object target, NativeUIComponent component, NativeUIBuiltInEvents ev, object handler);

    void RemoveHandler(object target, NativeUIComponent component, NativeUIBuiltInEvents ev, object handler);

    object GetValue(object target, NativeUIBuiltInProperties property);

    void SetValue(object target, NativeUIBuiltInProperties property, object value);

    object GetTargetForBuildInProperty(object ele, NativeUIBuiltInProperties property);

    object GetTargetForBuildInEvent(object ele, NativeUIBuiltInEvents property);

    NativeUIComponentHorizontalAlignment GetHorizontalAlignment(object nativeElement);

    void SetHorizontalAlignment(object nativeElement, NativeUIComponentHorizontalAlignment value);

    NativeUIComponentVerticalAlignment GetVerticalAlignment(object nativeElement);

    void SetVerticalAlignment(object nativeElement, NativeUIComponentVerticalAlignment value);

    NativeUIComponentHorizontalAlignment GetHorizontalContentAlignment(object nativeElement);

    void SetHorizontalContentAlignment(object nativeElement, NativeUIComponentHorizontalAlignment value);

    NativeUIComponentVerticalAlignment GetVerticalContentAlignment(object nativeElement);

    void SetVerticalContentAlignment(object nativeElement, NativeUIComponentVerticalAlignment value);

    /// <summary>
    /// Measures the element within the space available and returns the size it asks for.
    /// </summary>
    Size GetDesiredSize(object nativeElement, Size availableSize);

    Rect GetBoundingRect(object nativeElement);

    bool Contains(object target, object element);

    void Focus(object target);

    /// <summary>
    /// Gives focus without scrolling the element into view.
    /// </summary>
    void FocusWithScrollPrevented(object target);

    object ExportVisualData(object target);

    /// <summary>
    /// These are called just before and just after a native property value is set, so extra work
    /// can happen around the change.
    /// </summary>
    void BeforeSetNativeValue(UIElementPropertyId property, object value);

    void AfterSetNativeValue(UIElementPropertyId property, object value);
}

/// <summary>
/// Represents a native UI component tree and the mechanisims for how to manipulate it.
/// </summary>
internal interface INativeUIElementFactory
{
    /// <summary>
    /// Builds native components. Check SupportsComponent before asking for a type, because
    /// onCreated gets the created object.
    /// </summary>
    NativeUIElementFactoryFlavor Flavor { get; }

    bool SupportsComponent(NativeUIComponentBuiltInType type);

    /// <summary>
    /// This version may call onCreated later. The Sync version calls it before returning.
    /// </summary>
    void CreateComponent(object context, NativeUIComponentBuiltInType type, Action<object> onCreated);

    void CreateComponentSync(object context, NativeUIComponentBuiltInType type, Action<object> onCreated);
}
