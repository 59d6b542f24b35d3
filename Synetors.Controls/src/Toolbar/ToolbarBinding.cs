/*
 * Lists the kinds of value a toolbar context entry can hold and the binding modes, one-way or
 * two-way. IToolbarContextAccessor's SetContextValue and GetContextValue take one of these kinds
 * together with a string key.
 */
namespace Synetors.Controls.Toolbar
{
    using Synetors;
    using System.Runtime.CompilerServices;
    using System.Windows.Media;
    using System.Windows;

    [DontHide]
    [DontObfuscate]
    [Widget]
    public enum ToolContextValueType
    {
        Brush,
        BrushCollection,
        Color,
        StringValue,
        DoubleValue,
        BoolValue,
        IntValue,
        Data
    }

    [DontHide]
    [DontObfuscate]
    [Widget]
    public enum ToolContextBindingMode
    {
        OneWay,
        TwoWay
    }
}
