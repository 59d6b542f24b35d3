/*
 * Switches a FrameworkElement's cursor among its own cursor, a custom Cursor, a templated visual
 * that follows the pointer, and a fallback Cursor. Each change to those three inputs goes through
 * VerifyCursorSource, which picks one source by priority, and SetCurrentSource applies it; before
 * the element is loaded the element's own cursor is kept and the check reruns on Loaded. The
 * element's own Cursor value, whether a local value or a binding, is cached the first time another
 * source is applied and put back when the original source returns. The template is shown in a
 * ToolTip in a normal window or in an adorner when browser hosted, and mouse events reposition it,
 * either hooked here or forwarded through ProcessMouseMove.
 */
using System;
using Synetors;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Data;

using System.Windows.Interop;

namespace Synetors.Controls.Primitives
{
    /// <summary>
    /// A helper class that displays a custom cursor or cursor template for an element.
    /// </summary>
    internal class CustomCursorHelper
    {
        #region Member Variables

        /// <summary>
        /// Wins over both the template and the fallback cursor when VerifyCursorSource picks a
        /// source.
        /// </summary>
        private Cursor _customCursor;
        private Cursor _fallbackCursor;

        private FrameworkElement _element;
        /// <summary>
        /// Private sentinel that means nothing is cached yet. It is kept apart from
        /// DependencyProperty.UnsetValue, which is a real cached result meaning the element had no
        /// local Cursor value.
        /// </summary>
        private static readonly Object UnsetValue = new Object();

        /// <summary>
        /// The element's Cursor is not touched while this stays OriginalElement, so building the
        /// helper alone changes nothing on screen.
        /// </summary>
        private CursorSource _currentSource = CursorSource.OriginalElement;

        private DataTemplate _cursorTemplate;

        // The UI Elements for tracking the template
        private ContentControl _cursorControl;
        /// <summary>
        /// A null offset centres the template on the pointer by using half its measured size (see
        /// InitializeOffset).
        /// </summary>
        private double? _horizontalOffset;
        private double? _verticalOffset;

        /// <summary>
        /// When false, HookMouseEvents never attaches handlers, so the owner must drive
        /// ProcessMouseMove, ShowTemplate and HideTemplate itself.
        /// </summary>
        private bool _watchElementEvents;

        // Regular windows
        private ToolTip _toolTip;

        // XBAP windows
        private AdornerLayer _adornerLayer;
        /// <summary>
        /// Created only when the application is browser hosted and an adorner layer is found for
        /// the element.
        /// </summary>
        private CursorAdorner _adorner;

        /// <summary>
        /// Holds UnsetValue until the first cache; after that it holds
        /// DependencyProperty.UnsetValue, a BindingExpression or the original local Cursor.
        /// </summary>
        private Object _oldLocalValue = CustomCursorHelper.UnsetValue;
        #endregion

        #region Constructor
        internal CustomCursorHelper(FrameworkElement element, Boolean watchElementEvents = true)
        {
            CoreUtilities.ValidateNotNull(element, "element");

            this._element = element;
            this._watchElementEvents = watchElementEvents;
        }
        #endregion

        #region Properties

        private CursorSource CurrentSource
        {
            get { return this._currentSource; }
        }

        /// <summary>
        /// This is the template of the cursor that is being displayed.
        /// </summary>
        public DataTemplate CursorTemplate 
        { 
            get { return this._cursorTemplate; }
            set
            {
                // Only an actual change reruns source selection, which may build, rebuild or tear
                // down the template visuals.
                if (this._cursorTemplate != value)
                {
                    this._cursorTemplate = value;
                    VerifyCursorSource();
                }
            }
        }

        public Cursor CustomCursor
        {
            get { return this._customCursor; }
            set
            {
                if (this._customCursor != value)
                {
                    this._customCursor = value;
                    VerifyCursorSource();
                }
            }
        }

        public Cursor FallbackCursor
        {
            get { return this._fallbackCursor; }
            set
            {
                if (value != this._fallbackCursor)
                {
                    this._fallbackCursor = value;
                    this.VerifyCursorSource();
                }
            }
        }

        /// <summary>
        /// Setting an offset does not move the template at once; the new value is used on the next
        /// mouse event through InitializeOffset.
        /// </summary>
        public double? HorizontalOffset
        {
            get { return this._horizontalOffset; }
            set { this._horizontalOffset = value; }
        }


        /// <summary>
        /// True only when the template source is active but its host is hidden: the tooltip is
        /// closed, or the adorner has no visual parent. If neither host exists, for example when no
        /// adorner layer was found, it stays false.
        /// </summary>
        private bool NeedsToShowCustomTemplate
        {
            get
            {
                return
                    this._currentSource == CursorSource.CustomCursorTemplate &&
                    (
                        (this._toolTip != null && !this._toolTip.IsOpen) ||
                        (this._adorner != null && VisualTreeHelper.GetParent(this._adorner) == null)
                    );
            }
        }

        public double? VerticalOffset
        {
            get { return this._verticalOffset; }
            set { this._verticalOffset = value; }

        }


        #endregion

        /// <summary>
        /// Clearing the fallback first means it never becomes the active source partway through.
        /// With a template and a fallback set, clearing the fallback keeps the template active, and
        /// clearing the template then goes straight to OriginalElement.
        /// </summary>
        internal void Clear()
        {
            this.FallbackCursor = null;

            this.CursorTemplate = null;

            this.CustomCursor = null;
        }


        /// <summary>
        /// StaysOpen is reset here because OnToolTipOpened sets it to true each time the tooltip
        /// opens.
        /// </summary>
        internal void HideTemplate()
        {
            if (this._toolTip != null)
            {
                this._toolTip.IsOpen = false;
                this._toolTip.StaysOpen = false;
            }

            if (this._adorner != null)
            {
                this._adornerLayer.Remove(this._adorner);
            }
        }

        /// <summary>
        /// Writes all three fields without the setters' equality checks and verifies once. It
        /// returns true if the source changed or the template host is hidden. For example, if the
        /// source stays CustomCursorTemplate but the tooltip is closed, the result is true.
        /// </summary>
        internal bool Initialize(Cursor customCursor, DataTemplate cursorTemplate, Cursor fallbackCursor)
        {
            CursorSource oldCurrentSource = this._currentSource;

            this._customCursor = customCursor;

            this._cursorTemplate = cursorTemplate;

            this._fallbackCursor = fallbackCursor;

            VerifyCursorSource();

            return oldCurrentSource != this._currentSource || NeedsToShowCustomTemplate;
        }

        /// <summary>
        /// Used by owners that pass false for watchElementEvents. It behaves like
        /// OnElementMouseMove but only while the template source is active.
        /// </summary>
        internal void ProcessMouseMove(MouseEventArgs e)
        {
            if (this._currentSource == CursorSource.CustomCursorTemplate)
            {
                if (NeedsToShowCustomTemplate)
                {
                    ShowTemplate();
                }
                InitializeOffset(e);
            }
        }

        /// <summary>
        /// Does nothing unless the template source is active, so it is safe to call from mouse
        /// handlers at any time.
        /// </summary>
        internal void ShowTemplate()
        {
            if (_currentSource == CursorSource.CustomCursorTemplate)
            {
                if (this._toolTip != null)
                {
                    this._toolTip.IsOpen = true;

                    Popup parentPopup = this._toolTip.Parent as Popup;
                    if (parentPopup != null)
                    {
                        // Turning off the popup animation makes the template appear at once
                        // instead of animating in under the pointer.
                        parentPopup.PopupAnimation = PopupAnimation.None;
                    }
                }

                if (this._adorner != null && VisualTreeHelper.GetParent(this._adorner) == null)
                {
                    this._adornerLayer.Add(this._adorner);
                }

                // To handle scenarios where we dont get an initial mouse event.
                this._cursorControl.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }
        }

        #region Member Methods

        /// <summary>
        /// Only the first call after a restore caches anything. Switching from a custom cursor to
        /// the fallback therefore still restores the element's pre-helper cursor and not the custom
        /// one.
        /// </summary>
        private void CacheOriginalCursor()
        {
            if (this._oldLocalValue != CustomCursorHelper.UnsetValue)
            {
                return;
            }

            BindingExpression originalBinding = this._element.GetBindingExpression(FrameworkElement.CursorProperty);
            if (originalBinding != null)
            {
                // A binding is stored as its expression so that RestoreOriginalCursor can rebuild
                // the binding instead of freezing its current value.
                this._oldLocalValue = originalBinding;
                return;
            }

            this._oldLocalValue = this._element.ReadLocalValue(FrameworkElement.CursorProperty);
        }

        /// <summary>
        /// Handlers are registered with handledEventsToo true, so the template follows the pointer
        /// even when other code marks the mouse events handled. Removal creates new delegates,
        /// which compare equal to the attached ones by target and method.
        /// </summary>
        private void HookMouseEvents(Boolean hook)
        {
            if (hook && this._watchElementEvents)
            {
                this._element.AddHandler(FrameworkElement.MouseEnterEvent, new MouseEventHandler(this.OnElementMouseEnter), true);
                this._element.AddHandler(FrameworkElement.MouseMoveEvent, new MouseEventHandler(this.OnElementMouseMove), true);
                this._element.AddHandler(FrameworkElement.MouseLeaveEvent, new MouseEventHandler(this.OnElementMouseLeave), true);
            }
            else
            {
                this._element.RemoveHandler(FrameworkElement.MouseEnterEvent, new MouseEventHandler(this.OnElementMouseEnter));
                this._element.RemoveHandler(FrameworkElement.MouseMoveEvent, new MouseEventHandler(this.OnElementMouseMove));
                this._element.RemoveHandler(FrameworkElement.MouseLeaveEvent, new MouseEventHandler(this.OnElementMouseLeave));
            }
        }

        /// <summary>
        /// The hosts are built once and reused; later calls only swap ContentTemplate. The
        /// ContentControl is not hit-test visible, so the template under the pointer never takes
        /// mouse input from the element.
        /// </summary>
        private void InitializeCursorTemplate()
        {
            if (this._cursorControl == null)
            {
                this._cursorControl = new ContentControl()
                {
                    Margin = new Thickness(0,0,0,0),
                    Padding = new Thickness(0,0,0,0),
                    BorderThickness = new Thickness(0,0,0,0),

                    IsHitTestVisible = false
                };
            }

            Boolean supportsMouseMove = true;

            if (BrowserInteropHelper.IsBrowserHosted)
            {
                if (this._adornerLayer == null)
                {
                    // The lookup is retried on each call until a layer is found, because the
                    // element may not have an adorner layer yet.
                    this._adornerLayer = AdornerLayer.GetAdornerLayer(this._element);
                }

                if (this._adornerLayer != null && this._adorner == null)
                {
                    this.HookMouseEvents(true);

                    this._adorner = new CursorAdorner(this._element, this._cursorControl);
                }

                // Without an adorner there is nothing to draw in place of the pointer.
                supportsMouseMove = this._adorner != null;
            }
            else
            {
                if (this._toolTip == null)
                {
                    this.HookMouseEvents(true);

                    // The ControlTemplate holds only a ContentPresenter, so the tooltip shows the
                    // cursor template with no border or background. Relative placement makes
                    // HorizontalOffset and VerticalOffset element coordinates, which matches what
                    // InitializeOffset computes.
                    this._toolTip = new ToolTip();

                    FrameworkElementFactory contentPresenterFactory =
                        new FrameworkElementFactory(typeof(ContentPresenter));
                    ControlTemplate toolTipTemplate = new ControlTemplate(typeof(ToolTip))
                    {
                        VisualTree = contentPresenterFactory
                    };
                    toolTipTemplate.Seal();
                    this._toolTip.Template = toolTipTemplate;
                    this._toolTip.Margin = new Thickness(0, 0, 0, 0);
                    this._toolTip.Padding = new Thickness(0, 0, 0, 0);
                    this._toolTip.Placement = PlacementMode.Relative;
                    this._toolTip.PlacementTarget = this._element;
                    this._toolTip.HasDropShadow = false;
                    this._toolTip.Content = this._cursorControl;
                    this._toolTip.Opened += this.OnToolTipOpened;
                }
            }

            this._cursorControl.ContentTemplate = this._cursorTemplate;

            // The system cursor is hidden only when a host can draw the template; otherwise the
            // element would show no cursor at all.
            if (supportsMouseMove)
            {
                this._element.Cursor = Cursors.None;
            }

        }

        /// <summary>
        /// Example: pointer at (100.3, 50), template measured at 21x10, no offsets set. Then ho is
        /// 10.5 and vo is 5, giving (89.8, 45), which rounds to (90, 45). The result goes to
        /// whichever host exists.
        /// </summary>
        private void InitializeOffset(MouseEventArgs e)
        {
            Point pt = e.GetPosition(this._element);
            double ho, vo;
            ho = 
                this._horizontalOffset.HasValue == false ? 
                    (this._cursorControl == null ? 0 : this._cursorControl.DesiredSize.Width / 2) :
                    this._horizontalOffset.GetValueOrDefault();
            vo = this._verticalOffset != null
                      ? this._verticalOffset.GetValueOrDefault()
                      : this._cursorControl != null ? this._cursorControl.DesiredSize.Height / 2 : 0;


            pt.X -= ho;
            pt.Y -= vo;

            // Floor(x + 0.5) rounds halves upward to whole pixels: 12.5 becomes 13 and -2.5
            // becomes -2.
            pt.X = Math.Floor(pt.X + 0.5);
            pt.Y = Math.Floor(pt.Y + 0.5);

            if (this._toolTip != null)
            {
                this._toolTip.HorizontalOffset = pt.X;
                this._toolTip.VerticalOffset = pt.Y;
            }

            if (this._adorner != null)
            {
                this._adorner.OffsetX = pt.X;
                this._adorner.OffsetY = pt.Y;
            }
        }

        private void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself because VerifyCursorSource subscribes again each time it runs while
            // the element is unloaded.
            this._element.Loaded -= this.OnElementLoaded;

            VerifyCursorSource();
        }

        private void OnElementMouseEnter(object sender, MouseEventArgs e)
        {
            // The position is set before the template is shown, so it first appears at the pointer
            // and not at its last location.
            InitializeOffset(e);
            ShowTemplate();
        }

        private void OnElementMouseLeave(object sender, MouseEventArgs e)
        {
            HideTemplate();
        }

        private void OnElementMouseMove(object sender, MouseEventArgs e)
        {
            if (NeedsToShowCustomTemplate)
            {
                ShowTemplate();
            }

            InitializeOffset(e);
        }

        private void OnToolTipOpened(object sender, RoutedEventArgs e)
        {
            ((ToolTip)sender).StaysOpen = true;
        }

        /// <summary>
        /// Calls are removed at compile time unless the DEBUG_TEMPLATE symbol is defined.
        /// </summary>
        [Conditional("DEBUG_TEMPLATE")]
        private void Output(string message, params object[] args)
        {
        }

        /// <summary>
        /// Drops all template hosts so the next template source builds fresh ones. It does not
        /// reset the element's Cursor from None; each SetCurrentSource branch that calls it assigns
        /// or restores the cursor afterwards.
        /// </summary>
        private void RemoveCursorTemplate()
        {
            HookMouseEvents(false);
            HideTemplate();

            if (this._cursorControl != null)
            {
                this._cursorControl = null;
            }

            if (this._toolTip != null)
            {
                this._toolTip.Opened -= this.OnToolTipOpened;
                this._toolTip = null;
            }

            if (this._adornerLayer != null)
            {
                this._adornerLayer.Remove(this._adorner);

                this._adorner = null;
                this._adornerLayer = null;
            }
        }

        private void RestoreOriginalCursor()
        {
            if (this._oldLocalValue == CustomCursorHelper.UnsetValue)
            {
                return;
            }

            Object oldCursor = this._oldLocalValue;
            // The sentinel is reset first, so a later switch away from the original source caches
            // the element's state again.
            this._oldLocalValue = CustomCursorHelper.UnsetValue;

            if (oldCursor == DependencyProperty.UnsetValue)
            {
                this._element.ClearValue(FrameworkElement.CursorProperty);
            }
            else if (oldCursor is BindingExpressionBase)
            {
                BindingExpressionBase bindingExpressionBase = oldCursor as BindingExpressionBase;
                this._element.SetBinding(FrameworkElement.CursorProperty, bindingExpressionBase.ParentBindingBase);
            }
            else
            {
                this._element.Cursor = oldCursor as Cursor;
            }
        }

        /// <summary>
        /// The source is reapplied even when it has not changed. A new template while the source
        /// stays CustomCursorTemplate reruns InitializeCursorTemplate, which swaps the
        /// ContentTemplate. Each non-original branch caches before assigning Element.Cursor;
        /// otherwise the custom cursor itself would be cached as the original.
        /// </summary>
        private void SetCurrentSource(CursorSource source)
        {
            {
                this._currentSource = source;

                switch (source)
                {
                    case CursorSource.OriginalElement:
                        {
                            RemoveCursorTemplate();
                            RestoreOriginalCursor();
                        }
                        break;
                    case CursorSource.CustomCursorFile:
                        {
                            CacheOriginalCursor();

                            RemoveCursorTemplate();

                            this._element.Cursor = this._customCursor;
                        }
                        break;
                    case CursorSource.CustomCursorTemplate:
                        {
                            CacheOriginalCursor();

                            InitializeCursorTemplate();
                        }
                        break;
                    case CursorSource.Fallback:
                        {
                            CacheOriginalCursor();

                            RemoveCursorTemplate();

                            this._element.Cursor = this._fallbackCursor;
                        }
                        break;
                }
            }
        }

        private void VerifyCursorSource()
        {
            CursorSource resultingSource;
            if (!this._element.IsLoaded)
            {
                // Removing before adding keeps repeated calls while unloaded from stacking several
                // Loaded handlers.
                this._element.Loaded -= this.OnElementLoaded;
                this._element.Loaded += this.OnElementLoaded;
                resultingSource = CursorSource.OriginalElement;
            }
            else
            {
                // Priority is custom cursor, then template, then fallback. With both a custom
                // cursor and a template set, CustomCursorFile is chosen and the template is torn
                // down.
                if (this._customCursor != null)
                {
                    resultingSource = CursorSource.CustomCursorFile;
                }
                else if (this._cursorTemplate != null)
                {
                    resultingSource = CursorSource.CustomCursorTemplate;
                }
                else if (this._fallbackCursor != null)
                {
                    resultingSource = CursorSource.Fallback;
                }
                else
                {
                    resultingSource = CursorSource.OriginalElement;
                }
            }

            this.SetCurrentSource(resultingSource);
        }
        #endregion

        private enum CursorSource
        {
            OriginalElement,
            Fallback,
            CustomCursorTemplate,
            CustomCursorFile,
        }

        #region CursorAdorner class
        /// <summary>
        /// Hosts the cursor control in a Decorator aligned top-left and moves it with a
        /// TranslateTransform whose X and Y come from InitializeOffset. The host is measured
        /// unconstrained so the template gets its natural size.
        /// </summary>
        private class CursorAdorner : Adorner
        {
            #region Member Variables
            private UIElement _element;
            private TranslateTransform _transform;
            #endregion

            #region Constructor
            public CursorAdorner(FrameworkElement adornedElement, ContentControl cursorControl)
                : base(adornedElement)
            {
                Decorator cursorHost = new Decorator();
                cursorHost.Child = cursorControl;

                cursorHost.HorizontalAlignment = HorizontalAlignment.Left;
                cursorHost.VerticalAlignment = VerticalAlignment.Top;

                this._element = cursorHost;

                this._transform = new TranslateTransform();
                this._element.RenderTransform = this._transform;

                this.AddVisualChild(this._element);
            }
            #endregion

            #region Properties
            public double OffsetX
            {
                get { return this._transform.X; }
                set { this._transform.X = value; }
            }

            public double OffsetY
            {
                get { return this._transform.Y; }
                set { this._transform.Y = value; }
            }

            protected override int VisualChildrenCount
            {
                get { return 1; }
            }
            #endregion

            #region Member Methods
            protected override Visual GetVisualChild(int index)
            {
                if (index == 0)
                {
                    return this._element;
                }

                return base.GetVisualChild(index);
            }
            #endregion

            #region Overrides
            protected override Size ArrangeOverride(Size finalSize)
            {
                // The host is aligned Left/Top, so arranging it in the full adorner rectangle
                // keeps it at its desired size at the origin before the transform.
                this._element.Arrange(new Rect(finalSize));
                return finalSize;
            }

            protected override Size MeasureOverride(Size constraint)
            {
                this._element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                return this._element.DesiredSize;
            }
            #endregion
        }
        #endregion
    }
}
