/*
 * Keeps a ScrollBar in step with a ScrollInfo in both directions. When the ScrollInfo raises a
 * change, the matching scroll bar property is copied over; when the event names no property, every
 * value is copied at once through InitializeScrollBar. In the other direction, a two-way binding
 * from the bar's Value to a private Offset property writes user scrolling back into
 * ScrollInfo.Offset. The _isInitializing flag stops that write-back while the mediator itself is
 * pushing values into the bar.
 */
namespace Synetors.Controls.Primitives
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    internal class ScrollBarInfoMediator : DependencyObject
    {
        /// <summary>
        /// Private relay for the scroll bar's Value. Its only use is as the target of the two-way
        /// binding created when a ScrollBar is assigned.
        /// </summary>
        private static readonly DependencyProperty OffsetProperty = DependencyProperty.Register("Offset",
            typeof(double), typeof(Synetors.Controls.Primitives.ScrollBarInfoMediator), new PropertyMetadata(default(double), OnOffsetChanged));

        internal ScrollBarInfoMediator(ScrollInfo scrollInfo)
        {
            _scrollInfo = scrollInfo;
            _scrollInfo.PropertyChanged += this.OnScrollInfoPropertyChanged;
        }

        private ScrollInfo _scrollInfo;

        private ScrollBar _scrollBar;

        /// <summary>
        /// True only inside InitializeScrollBar. OnOffsetChanged checks it so that values pushed
        /// into the bar are not echoed back into the ScrollInfo.
        /// </summary>
        private bool _isInitializing;
        /// <summary>
        /// When set, this callback replaces the default update in UpdateScrollBarVisibility, and
        /// the bar's Visibility is left to it.
        /// </summary>
        private Action _scrollBarVisibilityAction;
        private Action _scrollBarIsEnabledAction;

        /// <summary>
        /// Gets a value indicating whether <see cref="ScrollBar"/> is currently being initialized.
        /// </summary>
        public bool IsInitializingScrollBar { get { return this._isInitializing; } }

        private static void OnOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScrollBarInfoMediator o = d as ScrollBarInfoMediator;
            // Skipped during initialization, when scrollBar.Value is set from ScrollInfo.Offset
            // and the binding carries it here. Also skipped when no bar is attached.
            if (o._scrollBar != null && !o._isInitializing)
            {
                o._scrollInfo.Offset = (double)e.NewValue;
            }
        }

        internal ScrollBar ScrollBar
        {
            get { return _scrollBar; }
            set
            {
                if (value != this._scrollBar)
                {
                    ScrollBar oldValue = this._scrollBar;
                    this._scrollBar = value;
                    if (this._scrollBar != null)
                    {
                        // Values are pushed before the binding is created. The binding's first
                        // transfer therefore copies the offset just taken from the ScrollInfo
                        // rather than the bar's earlier Value.
                        this.InitializeScrollBar();
                        BindingOperations.SetBinding(this, ScrollBarInfoMediator.OffsetProperty, new Binding { Source = this._scrollBar, Path = new PropertyPath("Value"), Mode = BindingMode.TwoWay });
                    }
                    else
                    {
                        // Clearing removes the binding and returns Offset to its default of 0.
                        // Because _scrollBar is already null, OnOffsetChanged does not pass that 0
                        // on to the ScrollInfo.
                        this.ClearValue(ScrollBarInfoMediator.OffsetProperty);
                    }

                    OnScrollBarChanged(oldValue, value);
                }
            }
        }

        internal Action ScrollBarIsEnabledAction
        {
            get
            {
                return this._scrollBarIsEnabledAction;
            }
            set
            {
                this._scrollBarIsEnabledAction = value;
            }
        }

        internal Action ScrollBarVisibilityAction
        {
            get
            {
                return this._scrollBarVisibilityAction;
            }
            set
            {
                this._scrollBarVisibilityAction = value;
            }
        }

        internal ScrollInfo ScrollInfo
        {
            get { return _scrollInfo; }
        }

        /// <summary>
        /// Unsubscribes first, then detaches the bar through the ScrollBar setter. The setter drops
        /// the binding and calls OnScrollBarChanged with a null new value.
        /// </summary>
        public virtual void Dispose()
        {
            this._scrollInfo.PropertyChanged -= this.OnScrollInfoPropertyChanged;
            this.ScrollBar = null;
        }

        private void InitializeScrollBar()
        {
            ScrollBar scrollBar = this._scrollBar;
            if (scrollBar == null)
            {
                return;
            }

            // Re-entrancy guard: a nested call made while values are being pushed returns without
            // pushing them again.
            if (this._isInitializing)
            {
                return;
            }

            try
            {
                this._isInitializing = true;

                // The range properties are set before Value, so WPF coerces Value into the new
                // Minimum..Maximum range instead of the old one.
                scrollBar.Minimum = this._scrollInfo.Minimum;
                scrollBar.SmallChange = this._scrollInfo.SmallChange;
                scrollBar.Maximum = this._scrollInfo.Maximum;
                // An infinite viewport is replaced by Maximum; for example, Viewport ∞ with
                // Maximum 500 gives ViewportSize 500.
                scrollBar.ViewportSize = double.IsInfinity(this._scrollInfo.Viewport) ? this._scrollInfo.Maximum : this._scrollInfo.Viewport;
                scrollBar.LargeChange = this._scrollInfo.LargeChangeResolved;
                scrollBar.Value = this._scrollInfo.Offset;
                this.UpdateScrollBarIsEnabled();
                this.UpdateScrollBarVisibility();
            }
            finally
            {
                this._isInitializing = false;
            }
        }

        /// <summary>
        /// Called when the <see cref="ScrollBar"/> property has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnScrollBarChanged(ScrollBar oldValue, ScrollBar newValue)
        {
        }

        /// <summary>
        /// Only the scroll bar property tied to the changed ScrollInfo property is updated. Names
        /// not listed have no effect, and nothing happens while no bar is attached.
        /// </summary>
        private void OnScrollInfoPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this._scrollBar != null)
            {
                string propertyName = e.PropertyName;
                // A null or empty name means several properties may have changed, so every value
                // is pushed again.
                if (string.IsNullOrEmpty(propertyName))
                {
                    this.InitializeScrollBar();
                    return;
                }

                switch (propertyName)
                {
                    case "Minimum":
                        _scrollBar.Minimum = _scrollInfo.Minimum;
                        break;
                    case "Maximum":
                    // A ScrollableExtent change is also answered by re-reading ScrollInfo.Maximum.
                    case "ScrollableExtent":
                        _scrollBar.Maximum = _scrollInfo.Maximum;
                        break;
                    case "Viewport":
                        _scrollBar.ViewportSize = double.IsInfinity(_scrollInfo.Viewport) ? _scrollInfo.Maximum : _scrollInfo.Viewport;
                        break;
                    case "Offset":
                        // Unlike InitializeScrollBar, this path is not guarded by _isInitializing.
                        // The binding carries the new Value into Offset, and OnOffsetChanged
                        // writes it to ScrollInfo.Offset.
                        _scrollBar.Value = _scrollInfo.Offset;
                        break;
                    case "ComputedScrollBarIsEnabled":
                        this.UpdateScrollBarIsEnabled();
                        break;
                    case "ComputedScrollBarVisibility":
                        this.UpdateScrollBarVisibility();
                        break;
                    case "SmallChange":
                        _scrollBar.SmallChange = _scrollInfo.SmallChange;
                        break;
                    case "LargeChangeResolved":
                        _scrollBar.LargeChange = _scrollInfo.LargeChangeResolved;
                        break;
                }
            }
        }

        /// <summary>
        /// A callback set in ScrollBarIsEnabledAction takes over completely; otherwise IsEnabled is
        /// copied from ComputedScrollBarIsEnabled.
        /// </summary>
        private void UpdateScrollBarIsEnabled()
        {
            if (this._scrollBarIsEnabledAction != null)
            {
                this._scrollBarIsEnabledAction();
            }
            else
            if (this._scrollBar != null)
            {
                this._scrollBar.IsEnabled = this._scrollInfo.ComputedScrollBarIsEnabled;
            }
        }

        private void UpdateScrollBarVisibility()
        {
            if (this._scrollBarVisibilityAction != null)
            {
                this._scrollBarVisibilityAction();
            }
            else
            if (this._scrollBar != null)
            {
                // True maps to Visible and false to Collapsed, so a hidden bar takes no layout
                // space.
                this._scrollBar.Visibility = this._scrollInfo.ComputedScrollBarVisibility ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
