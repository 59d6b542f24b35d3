// A compile-only stand-in for the Synetors value editors and their theme resource sets, written
// from the members that 014, 234, 240 and their XAML use. WPF does not run here.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://synetors.com/Editors", "Synetors.Windows.Editors")]

namespace Synetors.Windows.Editors
{
    public class ValueEditor : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(object), typeof(ValueEditor));

        public static readonly DependencyProperty FormatProviderProperty = DependencyProperty.Register(nameof(FormatProvider), typeof(IFormatProvider), typeof(ValueEditor));

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public IFormatProvider FormatProvider
        {
            get => (IFormatProvider)GetValue(FormatProviderProperty);
            set => SetValue(FormatProviderProperty, value);
        }

        /// <summary>
        /// Text and ValueType are plain CLR properties in this stub, not dependency properties, so
        /// XAML can set them but a Binding on either fails, because WPF binds only to dependency
        /// properties.
        /// </summary>
        public string Text { get; set; }
        public Type ValueType { get; set; }
    }

    public class TextEditorBase : ValueEditor
    {
        public static readonly DependencyProperty NullTextProperty = DependencyProperty.Register(nameof(NullText), typeof(string), typeof(TextEditorBase));

        public string NullText
        {
            get => (string)GetValue(NullTextProperty);
            set => SetValue(NullTextProperty, value);
        }
    }

    public class XamTextEditor : TextEditorBase
    {
    }

    public class XamComboEditor : TextEditorBase
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(System.Collections.IEnumerable), typeof(XamComboEditor));

        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(nameof(DisplayMemberPath), typeof(string), typeof(XamComboEditor));

        public static readonly DependencyProperty ValuePathProperty = DependencyProperty.Register(nameof(ValuePath), typeof(string), typeof(XamComboEditor));

        /// <summary>
        /// The items to choose from; each shows its DisplayMemberPath and gives the value at ValuePath.
        /// </summary>
        public System.Collections.IEnumerable ItemsSource
        {
            get => (System.Collections.IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public string ValuePath
        {
            get => (string)GetValue(ValuePathProperty);
            set => SetValue(ValuePathProperty, value);
        }

        public static readonly RoutedEvent SelectedItemChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedItemChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(XamComboEditor));

        public event RoutedPropertyChangedEventHandler<object> SelectedItemChanged
        {
            add => AddHandler(SelectedItemChangedEvent, value);
            remove => RemoveHandler(SelectedItemChangedEvent, value);
        }
    }

    public class XamCheckEditor : ValueEditor
    {
        public static readonly DependencyProperty IsThreeStateProperty = DependencyProperty.Register("IsThreeState", typeof(bool), typeof(XamCheckEditor));
    }

    public class XamMaskedEditor : TextEditorBase
    {
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register("Mask", typeof(string), typeof(XamMaskedEditor));
        public static readonly DependencyProperty TrimFractionalZerosProperty = DependencyProperty.Register("TrimFractionalZeros", typeof(bool), typeof(XamMaskedEditor));
        public static readonly DependencyProperty PromptCharProperty = DependencyProperty.Register("PromptChar", typeof(char), typeof(XamMaskedEditor));
        public static readonly DependencyProperty PadCharProperty = DependencyProperty.Register("PadChar", typeof(char), typeof(XamMaskedEditor));
        public static readonly DependencyProperty SpinIncrementProperty = DependencyProperty.Register("SpinIncrement", typeof(object), typeof(XamMaskedEditor));
    }

    public class XamNumericEditor : XamMaskedEditor
    {
    }
}

namespace Synetors.Windows.Editors.Events
{
}

namespace Synetors.Windows.Themes
{
    /// <summary>
    /// The suite's theme resource sets: each names the default style keys of one theme.
    /// </summary>
    public static class EditorsResourceSet<TLocator> where TLocator : new()
    {
        /// <summary>
        /// The type argument is ignored, so every theme gives the same result: the style the
        /// application's resources hold under the editor type, or null when there is no Application
        /// or no such resource.
        /// </summary>
        public static Style XamTextEditor => Application.Current?.TryFindResource(typeof(Editors.XamTextEditor)) as Style;
        public static Style XamNumericEditor => Application.Current?.TryFindResource(typeof(Editors.XamNumericEditor)) as Style;
    }

    public static class EditorsOffice2013
    {
        public class Locator
        {
        }
    }
}
