namespace Synetors.Controls.Description
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Media;
    using Synetors.Controls.DataSource;

    /// <summary>
    /// A special object that can convert a property value on a description object before applying it to the target object based on arguments or state information.
    /// </summary>
    internal interface ITypeDescriptionPropertyTransforms
    {
        /// <summary>
        /// Converts a description property value for a given platform and tree action before it is
        /// applied to the target.
        /// </summary>
        object Transform(TypeDescriptionPlatform platform, object propertyValue, DescriptionTreeAction action);
    }

    /// <summary>
    /// The kinds of changes a description tree action can apply: a property set or reset, or a
    /// collection insert, replace, remove or clear.
    /// </summary>
    internal enum DescriptionTreeActionType
    {
        UpdateProperty,
        ResetProperty,
        InsertItem,
        ReplaceItem,
        RemoveItem,
        ClearItems,
    }


    /// <summary>
    /// Token kinds produced when tokenizing the JSON dictionary text.
    /// </summary>
    internal enum JsonDictionaryTokenType
    {
        LeftCurlyBracket,
        RightCurlyBracket,
        LeftSquareBracket,
        RightSquareBracket,
        Colon,
        Comma,
        StringValue,
        NumberValue,
        TrueValue,
        FalseValue,
        NullValue,
    }

    /// <summary>
    /// The type of value appropriate to the context.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum JsonDictionaryValueType
    {
        /// <summary>
        /// A Number
        /// </summary>
        NumberValue,
        /// <summary>
        /// A Boolean
        /// </summary>
        BooleanValue,
        /// <summary>
        /// A String
        /// </summary>
        StringValue,
        /// <summary>
        /// A null
        /// </summary>
        NullValue,
        String = StringValue,
        Number = NumberValue,
        Boolean = BooleanValue
    }

    /// <summary>
    /// Values that need special handling during code generation rather than plain literal output.
    /// </summary>
    enum CodeGenerationSpecialValueType
    {
        FontFamily,
        FontStyles,
        FontWeights,
        Color
    }
}
