/*
 * Copies a ScrollBar's state into a ScrollInfo that this class creates and owns. Six private
 * dependency properties, named after the ScrollBar properties they mirror, are bound to the
 * attached bar. A change to any of them rebuilds the whole ScrollInfo through
 * InitializeScrollInfo. The only write back to the bar is the offset: an Offset change reported by
 * the ScrollInfo, and not caused by that rebuild, is copied into ScrollBar.Value. Two flags, each
 * saved and restored around its use, suppress rebuilds while bindings are replaced and suppress
 * the write-back during a rebuild.
 */
namespace Synetors.Controls.Primitives
{
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    /// <summary>
    /// A helper class to mediate the state between a <see cref="ScrollBar"/> and <see cref="ScrollInfo"/>.
    /// </summary>
    internal class ScrollBarToScrollInfoManager : DependencyObject
    {
        /// <summary>
        /// Each property's registered name doubles as the binding path in SetBinding, so it must
        /// match the ScrollBar property of the same name. The defaults here are what the ScrollInfo
        /// receives when no bar is attached.
        /// </summary>
        private static readonly DependencyProperty LargeChangeProperty = DependencyPropertyUtilities.Register("LargeChange",
            typeof(double), typeof(Synetors.Controls.Primitives.ScrollBarToScrollInfoManager), DependencyPropertyUtilities.CreateMetadata(1d, OnScrollBarPropertyChanged));

        private static readonly DependencyProperty MaximumProperty = DependencyPropertyUtilities.Register("Maximum",
            typeof(double), typeof(Synetors.Controls.Primitives.ScrollBarToScrollInfoManager), DependencyPropertyUtilities.CreateMetadata(0d, OnScrollBarPropertyChanged));

        private static readonly DependencyProperty MinimumProperty = DependencyPropertyUtilities.Register("Minimum",
            typeof(double), typeof(Synetors.Controls.Primitives.ScrollBarToScrollInfoManager), DependencyPropertyUtilities.CreateMetadata(0d, OnScrollBarPropertyChanged));

        private static readonly DependencyProperty SmallChangeProperty = DependencyPropertyUtilities.Register("SmallChange",
            typeof(double), typeof(Synetors.Controls.Primitives.ScrollBarToScrollInfoManager), DependencyPropertyUtilities.CreateMetadata(0.1, OnScrollBarPropertyChanged));

        private static readonly DependencyProperty ValueProperty = DependencyPropertyUtilities.Register("Value",
            typeof(double), typeof(Synetors.Controls.Primitives.ScrollBarToScrollInfoManager), DependencyPropertyUtilities.CreateMetadata(0d, OnScrollBarPropertyChanged));

        private static readonly DependencyProperty ViewportSizeProperty = DependencyPropertyUtilities.Register("ViewportSize",
            typeof(double), typeof(Synetors.Controls.Primitives.ScrollBarToScrollInfoManager), DependencyPropertyUtilities.CreateMetadata(0d, OnScrollBarPropertyChanged));
        
        private ScrollBar _scrollBar;
        private ScrollInfo _scrollInfo;
        private PropertyChangeListener<ScrollBarToScrollInfoManager> _listener;

        /// <summary>
        /// Set while OnScrollBarChanged replaces the six bindings, so the change notification from
        /// each binding does not trigger its own rebuild.
        /// </summary>
        private bool _isBindingScrollBar;
        /// <summary>
        /// Set while InitializeScrollInfo writes to the ScrollInfo. OnSubObjectChanged checks it so
        /// that offsets coming from the bar are not pushed back into it.
        /// </summary>
        private bool _isInitializingScrollInfo;

        internal ScrollBarToScrollInfoManager()
        {
            // The listener routes ScrollInfo change notifications to the static
            // OnSubObjectChanged, with this instance as owner.
            this._listener = new PropertyChangeListener<ScrollBarToScrollInfoManager>(this, ScrollBarToScrollInfoManager.OnSubObjectChanged, false);
            PropertyChangeListenerList.ManageListenerHelper(ref this._scrollInfo, new ScrollInfo(), this._listener, false);
        }

        internal ScrollBar ScrollBar
        {
            get { return _scrollBar; }
            set
            {
                if (this._scrollBar != value)
                {
                    this._scrollBar = value;
                    // Runs only when the reference changes. Assigning null clears the bindings,
                    // and the ScrollInfo is then rebuilt from the default values.
                    this.OnScrollBarChanged(value);
                }
            }
        }

        internal ScrollInfo ScrollInfo
        {
            get { return _scrollInfo; }
        }

        private double LargeChange
        { 
            get { return (double)GetValue(LargeChangeProperty); }
            set { SetValue(LargeChangeProperty, value); }
        }
        
        private double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        private double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        private double SmallChange
        {
            get { return (double)GetValue(SmallChangeProperty); }
            set { SetValue(SmallChangeProperty, value); }
        }

        private double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private double ViewportSize
        {
            get { return (double)GetValue(ViewportSizeProperty); }
            set { SetValue(ViewportSizeProperty, value); }
        }

        private void InitializeScrollInfo()
        {
            if (this._isBindingScrollBar)
            {
                return;
            }

            // The previous flag value is restored in finally instead of being reset to false, so a
            // nested call leaves an outer one still marked as initializing.
            bool oldInitializing = this._isInitializingScrollInfo;
            try
            {
                this._isInitializingScrollInfo = true;

                this._scrollInfo.Minimum = this.Minimum;
                this._scrollInfo.SmallChange = this.SmallChange;
                this._scrollInfo.LargeChange = this.LargeChange;
                // The extent covers the whole scrollable range plus one viewport. With Minimum 0,
                // Maximum 900 and ViewportSize 100, the extent is 900 + 100 - 0 = 1000;
                // ViewportSize and Value are passed alongside it.
                this._scrollInfo.Initialize(this.ViewportSize, this.Maximum + this.ViewportSize - this.Minimum, this.Value);
            }
            finally
            {
                this._isInitializingScrollInfo = oldInitializing;
            }
        }

        private void OnScrollBarChanged(ScrollBar newScrollBar)
        {
            // Saving and restoring the flag, as in InitializeScrollInfo, keeps an outer binding
            // pass marked if this one is nested.
            bool oldBinding = this._isBindingScrollBar;
            try
            {
                this._isBindingScrollBar = true;

                this.SetBinding(ScrollBarToScrollInfoManager.SmallChangeProperty, newScrollBar);
                this.SetBinding(ScrollBarToScrollInfoManager.LargeChangeProperty, newScrollBar);
                this.SetBinding(ScrollBarToScrollInfoManager.MaximumProperty, newScrollBar);
                this.SetBinding(ScrollBarToScrollInfoManager.MinimumProperty, newScrollBar);
                this.SetBinding(ScrollBarToScrollInfoManager.ViewportSizeProperty, newScrollBar);

                this.SetBinding(ScrollBarToScrollInfoManager.ValueProperty, newScrollBar);
            }
            finally
            {
                this._isBindingScrollBar = oldBinding;
            }

            // A single rebuild runs after all six bindings are in place, so the ScrollInfo never
            // receives a mix of old and new bar values.
            this.InitializeScrollInfo();
        }

        /// <summary>
        /// Shared callback for all six mirrored properties. Any change rebuilds everything, not
        /// just the changed value.
        /// </summary>
        private static void OnScrollBarPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollBarToScrollInfoManager o = d as ScrollBarToScrollInfoManager;
            o.InitializeScrollInfo();
        }

        private void SetBinding(DependencyProperty thisProperty, ScrollBar source)
        {
            if (source == null)
            {
                // With no bar, clearing the value removes the old binding and restores the
                // registered default, for example 1 for LargeChange and 0.1 for SmallChange.
                this.ClearValue(thisProperty);
                return;
            }

            BindingOperations.SetBinding(this, thisProperty, new Binding(DependencyPropertyUtilities.GetName(thisProperty)) { Source = source });
        }

        private void OnSubObjectChanged(object dataItem, string propertyName, object extraInfo)
        {
            // Only Offset changes are sent back, and only when they do not come from
            // InitializeScrollInfo, where the offset was itself taken from the bar's Value.
            if (dataItem == this._scrollInfo && propertyName == "Offset" && !this._isInitializingScrollInfo)
            {
                if (this._scrollBar != null)
                {
                    this._scrollBar.Value = this._scrollInfo.Offset;
                }
            }
        }

        /// <summary>
        /// Adapts the listener's owner-first callback to the instance handler.
        /// </summary>
        private static void OnSubObjectChanged(ScrollBarToScrollInfoManager owner, object dataItem, string propertyName, object extraInfo)
        {
            owner.OnSubObjectChanged(dataItem, propertyName, extraInfo);
        }
    }
}
