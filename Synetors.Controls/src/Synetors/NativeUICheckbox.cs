using System;
using System.Windows;
using System.Windows.Media;
using Synetors.Shared;

namespace Synetors
{
    /// <summary>
    /// A native UI checkbox component.
    /// </summary>
    internal class NativeUICheckbox : NativeUIComponent
    {
        /// <summary>
        /// Gets the built-in native UI component type of the element.
        /// </summary>
        public override NativeUIComponentBuiltInType Type { get { return NativeUIComponentBuiltInType.Checkbox; } }

        /// <summary>
        /// Gets or sets whether the ripple will be prevented.
        /// </summary>
        public bool DisableRipple
        {
            // The cast throws if the bridge returns null instead of a bool.
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.DisableRipple); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.DisableRipple, value); }
        }

        /// <summary>
        /// Gets or sets whether the checkbox is checked.
        /// </summary>
        public bool IsChecked
        {
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.IsChecked); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.IsChecked, value); }
        }

        /// <summary>
        /// Gets or sets the corner radius of the checkbox backfill.
        /// </summary>
        public double CornerRadius
        {
            // A double for the backfill, unlike the CornerRadius struct used for BorderRadius in
            // the base class.
            get { return (double)GetBuiltInValue(NativeUIBuiltInProperties.CornerRadius); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.CornerRadius, value); }
        }

        /// <summary>
        /// Gets or sets a background color of the checkbox when it is unchecked.
        /// </summary>
        public Brush UncheckedBackgroundColor
        {
            get { return (Brush)GetBuiltInValue(NativeUIBuiltInProperties.UncheckedBackgroundColor); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.UncheckedBackgroundColor, value); }
        }

        /// <summary>
        /// Gets or sets a background color of the checkbox when it is checked.
        /// </summary>
       public Brush CheckedBackgroundColor
        {
            get { return (Brush)GetBuiltInValue(NativeUIBuiltInProperties.CheckedBackgroundColor); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.CheckedBackgroundColor, value); }
        }

       /// <summary>
       /// Gets or sets a border color of the checkbox when it is un checked.
       /// </summary>
        public Brush UncheckedBorderColor
        {
            get { return (Brush)GetBuiltInValue(NativeUIBuiltInProperties.UncheckedBorderColor); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.UncheckedBorderColor, value); }
        }

        /// <summary>
        /// Gets or sets a border color of the checkbox when it is checked.
        /// </summary>
        public Brush CheckedBorderColor
        {
            get { return (Brush)GetBuiltInValue(NativeUIBuiltInProperties.CheckedBorderColor); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.CheckedBorderColor, value); }
        }

        /// <summary>
        /// Holds the single Change handler attached to the bridge, so it can be detached on
        /// replacement.
        /// </summary>
        NativeUICheckboxChangeEventHandler _change;
        /// <summary>
        /// Gets or sets a handler for a Change event.
        /// </summary>
        public NativeUICheckboxChangeEventHandler Change
        {
            get { return _change; }
            set
            {
                // Swap first, then detach the previous handler and attach the new one only when
                // they differ, so reassigning the same handler never duplicates it.
                var prevValue = _change; _change = value;

                if (_change != prevValue)
                {
                    if (prevValue != null)
                        RemoveBuiltInEventHandler(Synetors.NativeUIBuiltInEvents.Change, prevValue);

                    if (_change != null)
                        AddBuiltInEventHandler(Synetors.NativeUIBuiltInEvents.Change, _change);
                }
            }
        }
    }
}
