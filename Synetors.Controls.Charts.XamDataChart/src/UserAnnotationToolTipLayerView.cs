/*
 * Shows and sizes a single popup tooltip for user annotations on a chart. Its content is either a
 * series callout view or a copy of an axis annotation, the copy built from a backing rectangle, a
 * text block and a badge laid out on a private canvas. OnInit creates the popup with a
 * PointerTooltip child and fills the canvas. OnSeriesViewerChanged then sets the tooltip's content
 * to a ContentControl holding a UserAnnotationToolTipItemLayer, and the configure, size and move
 * methods all cast through that chain, so it must be built before they run. A caller configures
 * the content for a series or an axis, measures it with GetTooltipSize and then places and opens
 * the popup with MoveTooltip, while Activate and Deactivate pass mouse enter and leave on to the
 * model.
 */
namespace Synetors.Controls.Charts
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// View side of the user annotation tooltip layer; it owns one popup and reuses it for every
    /// tooltip rather than creating a popup per annotation.
    /// </summary>
    public class UserAnnotationToolTipLayerView : AnnotationLayerView
    {
        #region Members

        /// <summary>
        /// The only popup this view shows; its child is set to a PointerTooltip in OnInit, and
        /// every later method casts the child back to that type.
        /// </summary>
        private Popup _container = new Popup();
        /// <summary>
        /// Holds the backing, text block and badge in that order and becomes the callout content
        /// only for axis annotations; series tooltips use the callout view instead.
        /// </summary>
        private Canvas _annotationCanvas = new Canvas();
        private TextBlock _textBlock = new TextBlock();
        private Rectangle _backing = new Rectangle();
        /// <summary>
        /// Created in OnInit with the same image loader stored below, so the badge depends on
        /// OnInit having run.
        /// </summary>
        private AnnotationBadge _badge;
        private ImageLoader _imageLoader;
        /// <summary>
        /// Lets Activate and Deactivate act only on a change of state, so repeated calls do not
        /// send repeated mouse enter or leave notifications to the model.
        /// </summary>
        private bool _isActive;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a reference to the model object whose output should be reflected
        /// by this view object.
        /// </summary>
        protected UserAnnotationToolTipLayer UserAnnotationToolTipModel
        { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Instantiates a new instance of the UserAnnotationToolTipLayerView class.
        /// </summary>
        /// <param name="model">The visual model.</param>
        public UserAnnotationToolTipLayerView(UserAnnotationToolTipLayer model)
            : base(model)
        {
            this.UserAnnotationToolTipModel = model;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds the popup, its PointerTooltip child and the badge; the tooltip's content is
        /// filled in later by OnSeriesViewerChanged.
        /// </summary>
        public override void OnInit()
        {
            base.OnInit();
            _imageLoader = new ImageLoader();
            _badge = new AnnotationBadge(_imageLoader);

            _container.IsOpen = false;
            // AllowsTransparency lets the tooltip's rounded corners show without an opaque
            // rectangular popup window behind them.
            _container.AllowsTransparency = true;
            _container.IsHitTestVisible = true;
            _container.Child = new PointerTooltip { IsHitTestVisible = true};

            // The canvas is filled only when it is empty, so later calls leave its existing
            // children in place instead of adding them again.
            if (_annotationCanvas.Children.Count == 0)
            {
                _annotationCanvas.Children.Add(_backing);
                _annotationCanvas.Children.Add(_textBlock);
                _annotationCanvas.Children.Add(_badge);
            }
        }

        #region Handle Template Provided

        /// <summary>
        /// Provides an opportunity to handle any processing needed when the template
        /// becomes available for this view?s element, immediately after the element is
        /// retrieved by the template or via the GetTemplateElement method.
        /// </summary>
        protected internal override void OnTemplateProvided()
        {
            base.OnTemplateProvided();

        }

        #endregion

        #region Major Methods
        /// <summary>
        /// Only the first call after a deactivation has any effect. If the interaction manager does
        /// not already report the mouse as over the layer, the model's OnMouseEnter is called at
        /// the model's CurrentPosition with null arguments, so the model runs its normal hover
        /// handling.
        /// </summary>
        internal void Activate()
        {
            PointerTooltip pointerTooltip = (PointerTooltip)this._container.Child;
            if (this._isActive)
            {
                return;
            }
            this._isActive = true;
            if (!this.Model.SeriesInteractionManager.MouseIsOver)
            {
                this.Model.OnMouseEnter(this.UserAnnotationToolTipModel.CurrentPosition, null, null, false);
            }
        }
        /// <summary>
        /// Mirrors Activate: it does nothing when the view is not active, otherwise it closes the
        /// popup and calls OnMouseLeave only while the manager still reports the mouse as over,
        /// keeping enter and leave calls paired.
        /// </summary>
        internal void Deactivate()
        {
            Popup container = this._container;
            PointerTooltip pointerTooltip = (PointerTooltip)container.Child;
            if (!this._isActive)
            {
                return;
            }
            this._isActive = false;
            container.IsOpen = false;
            if (this.Model.SeriesInteractionManager.MouseIsOver)
            {
                this.Model.OnMouseLeave(this.UserAnnotationToolTipModel.CurrentPosition, null, null);
            }
        }
        /// <summary>
        /// Fills the tooltip with a series callout. The model's tooltip and pointer styles are
        /// copied into new ContentControl and PointerTooltip styles together with the callout's
        /// background, outline and stroke thickness, and the corner radius is taken from the
        /// callout. The pointer arrow is collapsed.
        /// </summary>
        internal object ConfigureTooltipForSeries(Series series, Series itemSeries, object container, DataContext context, CalloutView calloutView, FontInfo calloutFontInfo)
        {
            PointerTooltip pointerTooltip = (PointerTooltip)this._container.Child;
            ContentControl control = (ContentControl)pointerTooltip.Content;
            object obj2 = calloutView;
            Style toolTipStyle = this.UserAnnotationToolTipModel.ToolTipStyle;
            Style style = new Style(typeof(ContentControl));
            PointerTooltipUtils.CopyAndApply(toolTipStyle, style, calloutView.CalloutBackground, calloutView.CalloutOutline, calloutView.CalloutStrokeThickness);
            Style pointerToolTipStyle = this.UserAnnotationToolTipModel.PointerToolTipStyle;
            Style style2 = new Style(typeof(PointerTooltip));
            PointerTooltipUtils.CopyAndApply(pointerToolTipStyle, style2, calloutView.CalloutBackground, calloutView.CalloutOutline, calloutView.CalloutStrokeThickness);
            pointerTooltip.ToolTipStyle = style;
            pointerTooltip.Style = style2;
            pointerTooltip.CornerRadius = new CornerRadius(calloutView.CalloutCornerRadius);
            // The stroke thickness is zeroed only after both CopyAndApply calls have read it;
            // moving this line earlier would pass 0 into the tooltip styles. With the stroke and
            // leader off, the callout itself draws no border or leader line inside the tooltip.
            calloutView.CalloutStrokeThickness = 0;
            calloutView.LeaderVisible = false;
            pointerTooltip.PointerVisibility = Visibility.Collapsed;
            // Reuses the sub-content control from the item layer that OnSeriesViewerChanged
            // installed, and gives it the new data context. A fresh item layer is then built
            // around it with the callout view as its callout content.
            ContentControl itemSubContent = (ContentControl)((UserAnnotationToolTipItemLayer)control.Content).SubContent;
            itemSubContent.DataContext = context;
            FontInfo itemCalloutFontInfo = this.UserAnnotationToolTipModel.GetCachedFontInfo();
            UserAnnotationToolTipItemLayer content = new UserAnnotationToolTipItemLayer
            {
                CalloutContent = obj2,
                SubContent = itemSubContent,
                AnnotationFontSize = (itemCalloutFontInfo.FontSize != null) ? ((double)itemCalloutFontInfo.FontSize) : 12.0,
                AnnotationFontFamily = itemCalloutFontInfo.FontFamily
            };
            // The item series' tooltip is moved only when its current parent is a different
            // control, so repeated calls for the same sub-content skip
            // RemoveToolTipFromCurrentParent.
            if (itemSeries.CurrentToolTipParent != itemSubContent)
            {
                itemSeries.RemoveToolTipFromCurrentParent();
                itemSeries.CurrentToolTipParent = itemSubContent;
            }
            control.Content = content;
            // Returns the sub-content control so the caller can put the series tooltip content
            // into it.
            return itemSubContent;
        }
        /// <summary>
        /// Returns null and changes nothing when there is no label position. Otherwise it copies
        /// the axis annotation's text, badge and backing onto the private canvas, arranges them as
        /// the axis label panel would, styles the tooltip with the annotation's colors and sets the
        /// canvas as the callout content.
        /// </summary>
        internal object ConfigureTooltipForAxis(Series series, object container, DataContext context, Axis axis, TextBlock axisTextBlock, AnnotationBadge axisBadge, LabelPosition axisLabelPosition, Rect axisTextBoxRect, AnnotationBackingArrangedSize axisBackingRect, AxisAnnotation axisAnnotation)
        {
            if (axisLabelPosition == null)
            {
                return null;
            }
            PointerTooltip pointerTooltip = (PointerTooltip)this._container.Child;
            ContentControl control = (ContentControl)pointerTooltip.Content;
            this._annotationCanvas.Visibility = Visibility.Visible;
            this._annotationCanvas.HorizontalAlignment = HorizontalAlignment.Left;
            this._backing.Visibility = Visibility.Visible;
            Canvas.SetLeft(this._backing, 0);
            Canvas.SetTop(this._backing, 0);
            this._textBlock.DataContext = axis.CurrentLabelSettings;
            this._textBlock.Visibility = axisTextBlock.Visibility;
            AxisAnnotationManager.ConfigureAxisAnnotationTextBlock(axisAnnotation, this._textBlock);
            this._badge.Visibility = axisBadge.Visibility;
            // Treats a null or empty text as no text when the badge is configured.
            bool hasText = this._textBlock.Text != null && this._textBlock.Text.Length > 0;
            AxisAnnotationManager.ConfigureAxisAnnotationBadge(axisAnnotation, this._badge, hasText);
            // Centers the badge vertically against the text, clamped at 0 when the badge is
            // taller. For example, a text height of 20 with BadgeSize 12 gives 4, while a text
            // height of 10 with BadgeSize 16 gives -3, which becomes 0. ActualHeight comes from
            // the last layout pass.
            double badgeOffsetY = Math.Max(0, (this._textBlock.ActualHeight - axisAnnotation.BadgeSize) / 2);
            Canvas.SetLeft(this._badge, 0);
            Canvas.SetTop(this._badge, badgeOffsetY);
            double xOffsetLabel = axis.LabelPanel.View.GetLabelLeftMargin();
            double yOffsetLabel = axis.LabelPanel.View.GetLabelTopMargin();
            double rightMargin = axis.LabelPanel.View.GetLabelRightMargin();
            double bottomMargin = axis.LabelPanel.View.GetLabelBottomMargin();
            if (axisAnnotation.IsBadgeEnabled)
            {
                // With a badge, the text starts after the badge, the badge margin and the label's
                // left margin. For example, BadgeSize 16, BadgeMargin 4 and a left margin of 2 put
                // the text at 22.
                Canvas.SetLeft(this._textBlock, axisAnnotation.BadgeSize + axisAnnotation.BadgeMargin + xOffsetLabel);
                // The text is centered against the badge only once it has a measured height;
                // before its first layout it is pinned to the top.
                if (this._textBlock.ActualHeight > 0)
                {
                    double textOffsetY = Math.Max(0, (axisAnnotation.BadgeSize - this._textBlock.ActualHeight) / 2);
                    Canvas.SetTop(this._textBlock, textOffsetY);
                }
                else
                {
                    Canvas.SetTop(this._textBlock, 0);
                }
            }
            else
            {
                Canvas.SetLeft(this._textBlock, 0);
                Canvas.SetTop(this._textBlock, 0);
            }
            // Sets the stacking order of backing, text and badge before the backing is arranged
            // around them.
            AxisAnnotationManager.ConfigureAxisAnnotationZIndex(this._backing, this._textBlock, this._badge, 102);
            // Arrange the backing to the position of the text/badge
            axis.LabelPanel.View.ArrangeBackingToText(this._backing, this._textBlock, this._badge, axisLabelPosition, new Rect(0, 0, axisTextBoxRect.Width, axisTextBoxRect.Height), xOffsetLabel, yOffsetLabel, rightMargin, bottomMargin);
            // Zeroes the badge margin so its place on the canvas comes from the Canvas.Left and
            // Canvas.Top values set above.
            _badge.Margin = new Thickness(0);
            Style toolTipStyle = this.UserAnnotationToolTipModel.ToolTipStyle;
            Style style = new Style(typeof(ContentControl));
            PointerTooltipUtils.CopyAndApply(toolTipStyle, style, axisAnnotation.Background, axisAnnotation.Outline, axisAnnotation.StrokeThickness);
            Style pointerToolTipStyle = this.UserAnnotationToolTipModel.PointerToolTipStyle;
            Style style2 = new Style(typeof(PointerTooltip));
            PointerTooltipUtils.CopyAndApply(pointerToolTipStyle, style2, axisAnnotation.Background, axisAnnotation.Outline, axisAnnotation.StrokeThickness);
            pointerTooltip.ToolTipStyle = style;
            pointerTooltip.Style = style2;
            // A radius of half the text box height gives fully rounded ends, so a height of 20
            // gives a radius of 10.
            pointerTooltip.CornerRadius = new CornerRadius(axisTextBoxRect.Height * .5);
            pointerTooltip.PointerVisibility = Visibility.Collapsed;
            ContentControl itemSubContent = (ContentControl)((UserAnnotationToolTipItemLayer)control.Content).SubContent;
            itemSubContent.DataContext = context;
            FontInfo itemCalloutFontInfo = this.UserAnnotationToolTipModel.GetCachedFontInfo();
            UserAnnotationToolTipItemLayer content = new UserAnnotationToolTipItemLayer
            {
                CalloutContent = _annotationCanvas,
                SubContent = itemSubContent,
                AnnotationFontSize = (itemCalloutFontInfo.FontSize != null) ? ((double)itemCalloutFontInfo.FontSize) : 12.0,
                AnnotationFontFamily = itemCalloutFontInfo.FontFamily
            };
            control.Content = content;
            return itemSubContent;
        }
        /// <summary>
        /// Returns the width and height of the tooltip box for the content configured last. A
        /// closed popup is opened at zero opacity for the measurement and then closed again with
        /// its opacity restored, so the content can be laid out without becoming visible.
        /// </summary>
        internal Size GetTooltipSize(object container, DataContext context, AxisAnnotation axisAnnotation, CalloutView calloutView)
        {
            Popup container2 = (Popup)container;
            PointerTooltip pointerTooltip = (PointerTooltip)container2.Child;
            ContentControl control = (ContentControl)pointerTooltip.Content;
            Size availableSize = new Size(double.PositiveInfinity, double.PositiveInfinity);
            bool flag = !container2.IsOpen;
            if (flag)
            {
                container2.Opacity = 0.0;
                container2.IsOpen = true;
            }
            // For axis annotations the canvas size is set explicitly, because a WPF Canvas reports
            // no desired size from its children. The height is the text height, or the larger of
            // the text height and BadgeSize when the badge is visible.
            if (axisAnnotation != null)
            {
                double textHeight = 0;
                double badgeSize = 0;
                double textWidth = 0;
                if (this._textBlock.Visibility == Visibility.Visible)
                {
                    textWidth = this._textBlock.ActualWidth;
                    textHeight = this._textBlock.ActualHeight;
                }

                if (this._badge.Visibility == Visibility.Visible)
                {
                    badgeSize = axisAnnotation.BadgeSize;
                    textHeight = Math.Max(this._textBlock.ActualHeight, axisAnnotation.BadgeSize);
                }
                double tooltipWidth = 0;
                Axis axis = UserAnnotationToolTipModel.GetCachedAxis();
                double xOffsetLabel = axis.LabelPanel.View.GetLabelLeftMargin();
                double rightMargin = axis.LabelPanel.View.GetLabelRightMargin();
                // With the badge enabled, the width adds the badge, its margin, both label margins
                // and the text. For example, 16 + 4 + 2 + 50 + 2 = 74. Without the badge, only the
                // text width is used.
                if (axisAnnotation.IsBadgeEnabled)
                {
                    tooltipWidth = badgeSize + axisAnnotation.BadgeMargin + xOffsetLabel + textWidth +rightMargin;
                }
                else
                {
                    tooltipWidth = textWidth;
                }
                this._annotationCanvas.Height = textHeight;
                this._annotationCanvas.Width = tooltipWidth;
            }
            pointerTooltip.UpdateLayout();
            pointerTooltip.InvalidateMeasure();
            // Measuring with infinite space lets the content take its natural size. The result is
            // read from the tooltip's box size rather than from its DesiredSize.
            pointerTooltip.Measure(availableSize);
            Size tooltipSize = new Size(pointerTooltip.ActualBoxWidth, pointerTooltip.ActualBoxHeight);
            pointerTooltip.UpdateLayout();
            if (flag)
            {
                container2.IsOpen = false;
                container2.Opacity = 1.0;
            }
            return tooltipSize;
        }
        /// <summary>
        /// Maps a point from the model's coordinates into the root visual's coordinates. It returns
        /// (NaN, NaN) when there is no root visual, when there is no series viewer or when the
        /// transform throws, so callers must check for NaN.
        /// </summary>
        internal Point RelativeToAbsolute(Point pt)
        {
            Popup container = this._container;
            var root = PlatformProxy.GetRootVisual(this.Model);
            Point absolutePosition = new Point(double.NaN, double.NaN);
            try
            {
                if (root != null && this.Model.SeriesViewer != null)
                {
                    absolutePosition = this.Model.TransformToVisual(root).Transform(pt);
                }

            }
            catch
            {

            }
            return absolutePosition;
        }
        /// <summary>
        /// Places the popup relative to the root visual and opens it. The tooltip's own content
        /// padding is subtracted so that the content, rather than the border, lands at x and y. For
        /// example, x 100, content padding left 6 and callout padding left 4 give a horizontal
        /// offset of 98.
        /// </summary>
        internal void MoveTooltip(object container, double x, double y, CalloutView calloutView, AxisAnnotation axisAnnotation, Thickness calloutPadding)
        {
            Popup container2 = this._container;
            PointerTooltip pointerTooltip = (PointerTooltip)container2.Child;
            container2.PlacementTarget = PlatformProxy.GetRootVisual(this.Model);
            Canvas.SetLeft(this._backing, 0);
            Canvas.SetTop(this._backing, 0);
            Thickness paddingOfCalloutOrBorder = pointerTooltip.View.GetContentPadding();

            Canvas.SetLeft(this._badge, 0);
            // A non-null callout view selects the series case; otherwise axisAnnotation is
            // dereferenced and must be non-null.
            if (calloutView != null)
            {
                // Re-centers the badge against the current text height, clamped at 0 in the same
                // way as when the axis tooltip is configured.
                double badgeOffsetY = Math.Max(0, (this._textBlock.ActualHeight - calloutView.BadgeHeight) / 2);
                Canvas.SetTop(this._badge, badgeOffsetY);                
                container2.HorizontalOffset = x - paddingOfCalloutOrBorder.Left + calloutPadding.Left;
                container2.VerticalOffset = y - paddingOfCalloutOrBorder.Top + calloutPadding.Top;
            }
            else
            {
                double badgeOffsetY = Math.Max(0, (this._textBlock.ActualHeight - axisAnnotation.BadgeSize) / 2);
                Canvas.SetTop(this._badge, badgeOffsetY);
                Axis axis = UserAnnotationToolTipModel.GetCachedAxis();
                double xOffsetLabel = axis.LabelPanel.View.GetLabelLeftMargin();
                double yOffsetLabel = axis.LabelPanel.View.GetLabelTopMargin();
                if (axisAnnotation.IsBadgeEnabled)
                {
                    container2.HorizontalOffset = x - paddingOfCalloutOrBorder.Left + calloutPadding.Left;
                    container2.VerticalOffset = y - paddingOfCalloutOrBorder.Top + calloutPadding.Top;
                }
                else
                {
                    // Without a badge, the axis label's left and top margins take the place of the
                    // callout padding.
                    container2.HorizontalOffset = x - paddingOfCalloutOrBorder.Left + xOffsetLabel;
                    container2.VerticalOffset = y - paddingOfCalloutOrBorder.Top + yOffsetLabel;
                }
            }
            container2.IsOpen = true;
        }
        /// <summary>
        /// Returns the popup as the container object that GetTooltipSize casts back to Popup.
        /// </summary>
        public object GetContainer()
        {
            return this._container;
        }
        public void HideContainer(object container)
        {
            Popup container2 = (Popup)container;
        }
        internal void HideTooltips(bool dismissContainers)
        {
        }
        /// <summary>
        /// Points the popup at the root visual with relative placement, or clears the target when
        /// there is no viewer. It then rebuilds the tooltip's content as a ContentControl wrapping
        /// an empty item layer, using the viewer's item template when a viewer is present. The
        /// configure methods read the sub-content from this layer.
        /// </summary>
        internal void OnSeriesViewerChanged()
        {
            var seriesViewer = this.Model.SeriesViewer;
            if (seriesViewer != null)
            {
                this._container.Placement = PlacementMode.Relative;
                this._container.PlacementTarget = PlatformProxy.GetRootVisual(this.Model);                
            }
            else
            {
                this._container.PlacementTarget = null;
            }
            PointerTooltip pointerTooltip = (PointerTooltip)this._container.Child;
            // Clears the old content before the new control is built and assigned.
            pointerTooltip.Content = null;
            ContentControl control2 = new ContentControl
            {
                IsHitTestVisible = true
            };
            if (seriesViewer != null)
            {
                control2.ContentTemplate = seriesViewer.UserAnnotationToolTipItemTemplate;
            }
            control2.Content = new UserAnnotationToolTipItemLayer
            {
                SubContent = new ContentControl { IsHitTestVisible = true },
                CalloutContent = null
            };
            pointerTooltip.Content = control2;
        }
        #endregion //Major Methods
        #endregion //Methods
    }

    /// <summary>
    /// Bindable data object shown through the item template. Each setter raises PropertyChanged
    /// only when the new value differs from the stored one, using the default equality for the
    /// type.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class UserAnnotationToolTipItemLayer : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name. A null name is allowed, and WPF bindings
        /// treat it as a change to every property.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "In some cases it is intentional to pass null.")]
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private object _calloutContent;
        private UIElement _subContent;
        private double _annotationFontSize;
        private FontFamily _annotationFontFamily;

        public UIElement SubContent
        {
            get
            {
                return this._subContent;
            }
            set
            {
                if (this._subContent != value)
                {
                    this._subContent = value;
                    this.OnPropertyChanged("UserContent");
                }
            }
        }
        public object CalloutContent
        {
            get
            {
                return this._calloutContent;
            }
            set
            {
                if (this._calloutContent != value)
                {
                    this._calloutContent = value;
                    this.OnPropertyChanged("CalloutContent");
                }
            }
        }
        /// <summary>
        /// Stays 0 until it is set; both configure methods always set it, falling back to 12.
        /// </summary>
        public double AnnotationFontSize
        {
            get
            {
                return this._annotationFontSize;
            }
            set
            {
                if (this._annotationFontSize != value)
                {
                    this._annotationFontSize = value;
                    this.OnPropertyChanged("AnnotationFontSize");
                }
            }
        }
        public FontFamily AnnotationFontFamily
        {
            get
            {
                return this._annotationFontFamily;
            }
            set
            {
                if (this._annotationFontFamily != value)
                {
                    this._annotationFontFamily = value;
                    this.OnPropertyChanged("AnnotationFontFamily");
                }
            }
        }
        public UserAnnotationToolTipItemLayer()
        {

        }
    }
}
