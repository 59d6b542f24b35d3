namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;

    /// <summary>
    /// An object used as a sink interface to notify any perpetual value description references that their value has been updated.
    /// </summary>
    internal delegate void DescriptionRefValueChangedEventHandler(object sender, DescriptionRefValueChangedEventArgs args);

    /// <summary>
    /// A template that is executed against the result of a code generating renderer.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public interface ICodeGenerationRendererTemplate
    {
        /// <summary>
        /// Runs against the finished renderer result, so it sees the complete generated output.
        /// </summary>
        void Execute(CodeGeneratingRendererResult result);
    }

    /// <summary>
    /// An abstract platform "profile" that describes the capabilities of one platform's set of widgets
    /// with respect to its support of descriptions and renderer operations.
    /// </summary>
    internal interface IComponentRendererAdapter
    {
        /// <summary>
        /// Resolves a type name to the platform's runtime type within the given description
        /// context.
        /// </summary>
        Type GetObjectType(string type, TypeDescriptionContext context);
        Type GetDescriptionObjectType(string type, TypeDescriptionContext context);
        /// <summary>
        /// The name context is passed through with the container when the object is created.
        /// </summary>
        object CreateObject(string type, object container, TypeDescriptionContext context, string nameContext);
        object CreateColorCollection(object[] colors);
        object CreateBrushCollection(object[] brushes);
        object CreateDoubleCollection(object[] lengths);
        object CoerceToEnum(string type, TypeDescriptionContext context, string value);
        /// <summary>
        /// Marshals the action to the UI thread that owns the container, since UI objects may only
        /// be touched there.
        /// </summary>
        void OnUIThread(object container, Action action);
        void SetOrUpdateCollectionOnTarget(object container, string propertyName, TypeDescriptionMetadata propertyMetadata, TypeDescriptionContext context, object target, object value);
        /// <summary>
        /// Called when a property refers to a description reference whose value is not yet
        /// available, so the assignment can be completed later.
        /// </summary>
        void OnPendingRef(object target, string propertyName, TypeDescriptionMetadata propertyMetadata, DescriptionRef sourceRef);
        void SetPropertyValue(object target, string propertyName, TypeDescriptionMetadata propertyMetadata, object value, object oldValue, DescriptionRef sourceRef);
        object GetPropertyValue(object target, string propertyName);
        void ForPropertyValueItem(object target, string propertyName, Action<object> forItem);
        /// <summary>
        /// Clearing completes through continueAction, possibly asynchronously, so follow-up work
        /// must go in the callback.
        /// </summary>
        void ClearContainer(object container, TypeDescriptionContext context, Action<bool> continueAction);
        object GetRootObject(object container);
        void ClearCollection(object target, string propertyName, TypeDescriptionMetadata metadata);
        void AddItemToCollection(string propertyName, TypeDescriptionMetadata propertyMetadata, object target, int newIndex, object item);
        void ResetPropertyOnTarget(object container, string propertyName, TypeDescriptionMetadata propertyMetadata, object target);
        void ReplaceItemInCollection(string propertyName, TypeDescriptionMetadata propertyMetadata, object target, int newIndex, object item);
        void RemoveItemFromCollection(string propertyName, TypeDescriptionMetadata propertyMetadata, object target, int oldIndex);
        /// <summary>
        /// Like ClearContainer, replacement reports completion through continueAction.
        /// </summary>
        void ReplaceRootItem(object container, string type, TypeDescriptionContext context, Action<bool> continueAction);
        void RemoveRootItem(object container, TypeDescriptionContext context, Action<bool> continueAction);
        /// <summary>
        /// Applies changes that were queued on the container.
        /// </summary>
        void FlushChanges(object container);
        /// <summary>
        /// The result is passed to the callback instead of being returned, which allows an
        /// asynchronous invocation.
        /// </summary>
        void ExecuteMethod(object target, string methodName, object[] argumentValues, TypeDescriptionMetadata[] argumentMetadata, Action<object> value);
        object CreateHandler(string eventName, string eventHandlerTypeName, string eventArgsTypeName, TypeDescriptionContext context, Action<object, object> callback);
        /// <summary>
        /// Takes the same callback given to CreateHandler to release that handler.
        /// </summary>
        void DisposeHandler(Action<object, object> callback);
        void DestroyObject(object obj);
        /// <summary>
        /// The Serialize members turn platform values into a description-friendly form, one per
        /// well-known type.
        /// </summary>
        object SerializeBrush(object value);
        object SerializeColor(object value);
        object SerializeBrushCollection(object value);
        object SerializePoint(object value);
        object SerializeSize(object value);
        object SerializeRect(object value);
        object SerializePixelPoint(object value);
        object SerializePixelSize(object value);
        object SerializePixelRect(object value);
        object SerializeColorCollection(object value);
        object SerializeTimespan(object value);
        object SerializeDoubleCollection(object value);
        /// <summary>
        /// Converts a platform collection into a plain object array so it can be iterated without
        /// knowing its type.
        /// </summary>
        object[] PublicCollectionAsObjectArray(object value);
    }

    /// <summary>
    /// An interface for a "platform" that supports a custom value descriptor which can describe a collection of Brush objects by their Id.
    /// </summary>
    [DontHide()]
    [DontObfuscate()]
    public interface IComponentRendererSerializationProvider
    {
        /// <summary>
        /// Checked before SerializeRef; only values for which this returns true are written as
        /// references.
        /// </summary>
        bool CanSerializeRef(string key, object v);
        /// <summary>
        /// Appends a reference to the value under the given key to the serializer builder.
        /// </summary>
        void SerializeRef(DescriptionSerializerBuilder ret, string key, object v);
    }
}
