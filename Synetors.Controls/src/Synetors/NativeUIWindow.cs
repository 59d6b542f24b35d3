using System;
using System.Windows;

namespace Synetors
{
    /// <summary>
    /// Static facade over a single process-wide bridge; every call fails with a null reference
    /// until Bridge has been set.
    /// </summary>
    internal class NativeUIWindow
    {
        private static INativeUIWindowBridge _bridge;

        /// <summary>
        /// Only this assembly may replace the bridge. Listeners added through the old bridge are
        /// not moved to the new one.
        /// </summary>
        public static INativeUIWindowBridge Bridge
        {
            get
            {
                return _bridge;
            }
            internal set
            {
                _bridge = value;
            }
        }

        public static void AddEventListener(NativeUIBuiltInEvents ev, Action<object> listener)
        {
            NativeUIWindow.Bridge.AddEventListener(ev, listener);
        }

        /// <summary>
        /// This overload scopes the listener to a given element instead of the window.
        /// </summary>
        public static void AddEventListener(NativeUIBuiltInEvents ev, Action<object> listener, object element)
        {
            NativeUIWindow.Bridge.AddEventListener(ev, listener, element);
        }

        /// <summary>
        /// No overload takes an element, so removing an element-scoped listener depends on how the
        /// bridge matches listeners.
        /// </summary>
        public static void RemoveEventListener(NativeUIBuiltInEvents ev, Action<object> listener)
        {
            NativeUIWindow.Bridge.RemoveEventListener(ev, listener);
        }

        public static double GetWidth()
        {
            return NativeUIWindow.Bridge.GetWidth();
        }

        /// <summary>
        /// Measures the given element rather than the window.
        /// </summary>
        public static double GetWidth(object element)
        {
            return NativeUIWindow.Bridge.GetWidth(element);
        }

        public static double GetHeight()
        {
            return NativeUIWindow.Bridge.GetHeight();
        }

        public static double GetHeight(object element)
        {
            return NativeUIWindow.Bridge.GetHeight(element);
        }
    }

    internal class NativeUIInputChangingEventArgs
    {
        /// <summary>### Description
        /// Returns true if the user is actively composing text which requires representation in the view, but is
        /// not yet ready to be submitted as an object.
        /// 
        /// ### Remark
        /// Due to the text within the edit box being bound to the properties which influence the layout of the editor,
        /// we effectively get live updates to the properties of the rendered text, and if there is an active transform
        /// in progress upon one of those attributes, we can get incorrect results from attribute measurements as they
        /// are off in their final position while the layout is one step behind.
        /// 
        /// Thus we need a way of knowing when the user is actively typing something that will be modified in the rendered
        /// view by an active transform (like capitalization of initial letter), so that calling clients can know whether
        /// they should do something with the current state of the text within the editor.
        ///
        /// </summary>
        public bool IsCompositionInProgress
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }
    }

    /// <summary>
    /// StopPropagation, PreventDefault and DefaultPrevented can only be set inside this assembly,
    /// so outside handlers can read them but not request them.
    /// </summary>
    internal class NativeUIKeyEventArgs
    {
        public int KeyCode { get; set; }
        public object OriginalEvent { get; set; }
        public bool Shift { get; set; }
        public bool Ctrl { get; set; }
        public bool Alt { get; set; }
        public bool StopPropagation { get; internal set; }
        public bool PreventDefault { get; internal set; }
        public bool DefaultPrevented { get; internal set; }
    }

    internal class NativeUICheckboxChangeEventArgs
    {
    }

    internal class NativeUICheckboxListChangeEventArgs
    {
        public int Index { get; set; }
        public bool IsChecked { get; set; }
        public object[] PrimaryKey { get; set; }
    }

    internal class NativeUICheckboxListIndexTypeChangedEventArgs
    {
        public NativeUICheckboxListIndexType OldValue { get; set; }
        public NativeUICheckboxListIndexType NewValue { get; set; }
    }

    internal class NativeUICheckboxListKeysClearedEventArgs
    {
    }

    internal class NativeUISliderValueChangedEventArgs
    {
    }

    internal class NativeUIColorEditorValueChangedEventArgs
    {
    }

    internal class NativeUIButtonClickedEventArgs
    {
    }

    internal class NativeUIButtonGroupSelectionChangedEventArgs
    {
        public int[] SelectedIndexes { get; set; }
    }

    internal class NativeUIDropDownSelectedValueChangedEventArgs
    {
    }

    internal class NativeUIComboSelectedItemsChangedEventArgs
    {
        public object[] SelectedItems { get; set; }
    }

    /// <summary>
    /// Handled can only be set inside this assembly; outside handlers can only read it.
    /// </summary>
    internal class NativeUIClickedEventArgs
    {
        public bool Handled { get; internal set; }
    }

    internal class NativeUIPopupOpenedEventArgs
    {
    }

    internal class NativeUIPopupClosedEventArgs
    {
    }

    internal class NativeUIMouseEventArgs
    {
        public bool Handled { get; set; }
        public object OriginalSource { get; set; }
    }

    /// <summary>
    /// FromTarget holds the element focus moved from; it may be null when no prior target is known.
    /// </summary>
    internal class NativeUIFocusEventArgs
    {
        public object Target { get; set; }

        public object FromTarget { get; set; }
    }

    internal class NativeUIPopupMeasuringContentEventArgs
    {
    }

    internal class NativeUISizeChangedEventArgs
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }

    internal class NativeUIPositionChangedEventArgs
    {
    }
}
