/*
 * Owns the WPF visuals a radial gauge draws into. These are five fixed paths for backing, scale,
 * underlay, needle and overlay, a hidden text block used for measuring, and three canvases holding
 * pooled labels, tickmark paths and range paths. The canvases exist from construction, so the
 * create, activate, deactivate and destroy methods can run before a template arrives. Nothing
 * shows until OnTemplateProvided attaches everything to the template's RootCanvas in a fixed
 * drawing order, and Ready reports whether that has happened. ExportViewShapes later reads the
 * same visuals back into a GaugeVisualData snapshot.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Synetors.Controls.Gauges
{
    using System.Linq;
    using Synetors.Controls.Gauges.VisualData;
    using System.Windows.Media;

    public class XamRadialGaugeView
    {
        private Path _needlePath = new Path();
        private Path _scalePath = new Path();
        private Path _backingPath = new Path();
        private Path _overlayPath = new Path();
        private Path _underlayPath = new Path();
        /// <summary>
        /// Kept fully transparent and out of hit testing so it can sit in the visual tree purely as
        /// a measuring surface for GetLabelSize.
        /// </summary>
        private TextBlock _hiddenText = new TextBlock() { IsHitTestVisible = false, Opacity = 0 };

        public XamRadialGaugeView( XamRadialGauge gauge )
        {
            LabelCanvas = new Canvas();
            PathCanvas = new Canvas();
            RangeCanvas = new Canvas();
            Gauge = gauge;
        }

        protected XamRadialGauge Gauge { get; set; }

        public void LabelActivate(TextBlock tb)
        {
            tb.Visibility = Visibility.Visible;
        }
        public void LabelDeactivate(TextBlock tb)
        {
            // Collapsed labels stay in LabelCanvas for reuse and take no layout space; only
            // LabelDestroy removes them.
            tb.Visibility = Visibility.Collapsed;
        }
        public void LabelDestroy(TextBlock tb)
        {
            LabelCanvas.Children.Remove(tb);
        }
        /// <summary>
        /// The new label is added to LabelCanvas at once, so it has a parent and GetLabelSize
        /// measures it directly rather than through the hidden text block.
        /// </summary>
        public TextBlock LabelCreate()
        {
            var tb = new TextBlock();
            LabelCanvas.Children.Add(tb);
            return tb;
        }

        public void PathActivate(Path p)
        {
            p.Visibility = Visibility.Visible;
        }
        public void PathDeactivate(Path p)
        {
            p.Visibility = Visibility.Collapsed;
        }
        public void PathDestroy(Path p)
        {
            PathCanvas.Children.Remove(p);
        }
        /// <summary>
        /// The path and range path pools mirror the label pool: create adds to the owning canvas,
        /// deactivate collapses, and destroy removes from that canvas.
        /// </summary>
        public Path PathCreate()
        {
            var p = new Path();
            PathCanvas.Children.Add(p);
            return p;
        }
        public void RangePathActivate(Path p)
        {
            p.Visibility = Visibility.Visible;
        }
        public void RangePathDeactivate(Path p)
        {
            p.Visibility = Visibility.Collapsed;
        }
        public void RangePathDestroy(Path p)
        {
            RangeCanvas.Children.Remove(p);
        }
        public Path RangePathCreate()
        {
            var p = new Path();
            RangeCanvas.Children.Add(p);
            return p;
        }

        internal Canvas RootCanvas { get; set; }

        /// <summary>
        /// May run for each new template. The fixed visuals are detached first because a WPF
        /// element that already has a parent cannot be added to another panel. If the template has
        /// no RootCanvas part, nothing is attached and Ready stays false.
        /// </summary>
        public virtual void OnTemplateProvided(System.Func<string, System.Windows.DependencyObject> getTemplateChild)
        {
            RootCanvas = getTemplateChild("RootCanvas") as System.Windows.Controls.Canvas;

            if (null != RootCanvas)
            {
                _hiddenText.Detach();
                _backingPath.Detach();
                _scalePath.Detach();
                _underlayPath.Detach();
                RangeCanvas.Detach();
                _needlePath.Detach();
                _overlayPath.Detach();
                PathCanvas.Detach();
                LabelCanvas.Detach();

                // Children added later draw above earlier ones of equal ZIndex, so the order runs
                // backing, scale, ranges, tickmarks, labels, underlay, needle, overlay; moving a
                // line changes what covers what.
                RootCanvas.Children.Add(_hiddenText);
                RootCanvas.Children.Add(_backingPath);
                RootCanvas.Children.Add(_scalePath);
                // RangeCanvas also needs to be after _scalePath.
                RootCanvas.Children.Add(RangeCanvas);
                //PathCanvas also needs to be after _scalePath.
                RootCanvas.Children.Add(PathCanvas);
                RootCanvas.Children.Add(LabelCanvas);
                RootCanvas.Children.Add(_underlayPath);

                RootCanvas.Children.Add(_needlePath);

                RootCanvas.Children.Add(_overlayPath);

                _needlePath.StrokeLineJoin = PenLineJoin.Round;
            }
        }

        private Canvas LabelCanvas { get; set; }
        private Canvas RangeCanvas { get; set; }
        private Canvas PathCanvas { get; set; }
        
        public bool Ready()
        {
            return null != RootCanvas;
        }

        public System.Windows.Shapes.Path GetNeedlePath()
        {
            return _needlePath;
        }

        public System.Windows.Shapes.Path GetScalePath()
        {
            return _scalePath;
        }

        /// <summary>
        /// An unparented label is measured through _hiddenText, which receives only its Text, so
        /// that size reflects _hiddenText's own font settings. Measuring against infinite space
        /// gives the natural unwrapped size.
        /// </summary>
        public System.Windows.Size GetLabelSize(System.Windows.Controls.TextBlock tb)
        {
            if (tb.Parent == null)
            {
                _hiddenText.Text = tb.Text;
                tb = _hiddenText;
            }
            tb.InvalidateMeasure();
            tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Size size = tb.DesiredSize;
            return size;
        }

        public void OnInit()
        {

        }

        /// <summary>
        /// Only invalidates; the gauge's arrange runs on the next layout pass.
        /// </summary>
        public void ScheduleArrange()
        {
            Gauge.InvalidateArrange();
        }

        /// <summary>
        /// Coordinates are the label's top-left corner inside LabelCanvas.
        /// </summary>
        internal void PositionLabel(System.Windows.Controls.TextBlock tb, double x, double y)
        {
            System.Windows.Controls.Canvas.SetLeft(tb, x);
            System.Windows.Controls.Canvas.SetTop(tb, y);
        }

        public void ArrangeComplete()
        {

        }

        /// <summary>
        /// ZIndex equals list position within RangeCanvas, so later ranges in the list draw on top
        /// of earlier ones.
        /// </summary>
        public void SetRangeRenderOrder(List<Path> ranges)
        {
            for ( var i = 0; i < ranges.Count; i++ )
            {
                Panel.SetZIndex(ranges[i], i);
            }
        }

        public Path GetBackingPath()
        {
            return _backingPath;
        }

        public Path GetUnderlayPath()
        {
            return _underlayPath;
        }

        public Path GetOverlayPath()
        {
            return _overlayPath;
        }

        /// <summary>
        /// A null brush clears the local Foreground so the text falls back to its inherited or
        /// styled color instead of being set to null.
        /// </summary>
        internal void SetTextBrush(TextBlock tb, Brush b)
        {
            if (null != b)
            {
                tb.Foreground = b;
            }
            else
            {
                tb.ClearValue(TextBlock.ForegroundProperty);
            }
        }

        /// <summary>
        /// The needle's RenderTransform must be a TransformGroup whose first child is a
        /// RotateTransform, otherwise the casts throw.
        /// </summary>
        protected internal virtual void ExportViewShapes(GaugeVisualData gauge)
        {
            gauge.ScalePath = new PathVisualData( "Scale", this._scalePath );
            gauge.NeedlePath = new PathVisualData("Needle", this._needlePath);

            var pt = (RotateTransform)((TransformGroup)this._needlePath.RenderTransform).Children[0];
            var angle = pt.Angle;
            
            gauge.Needle.Angle = angle;

            gauge.BackingPath = new PathVisualData( "Backing", this._backingPath );
            gauge.OverlayPath = new PathVisualData("Overlay", this._overlayPath);
            gauge.UnderlayPath = new PathVisualData( "Underlay", this._underlayPath );


            // Children are enumerated regardless of Visibility, so collapsed pooled labels,
            // tickmarks and ranges are exported too. A label that was never positioned reports NaN
            // from Canvas.GetLeft and GetTop.
            foreach ( var tb in this.LabelCanvas.Children.OfType<TextBlock>() )
            {
                if (tb != _hiddenText)
                {
                    var fontInfo = FontUtil.GetFontInfo(tb, null);
                    var labelPair = new ScaleLabelVisualData();
                    labelPair.LabelValue = tb.Text;
                    labelPair.LabelPosition = new Point( System.Windows.Controls.Canvas.GetLeft( tb ), System.Windows.Controls.Canvas.GetTop( tb ) );
                    // Each label here has a parent, so GetLabelSize measures it directly.
                    labelPair.LabelSize = this.GetLabelSize(tb);
                    labelPair.Appearance = AppearanceHelper.FromTextElement(tb, fontInfo);
                    gauge.ScaleLabels.Add(labelPair);
                }
            }

            foreach ( var s in this.PathCanvas.Children.OfType<Path>() )
            {
                var tickmark = new ScaleTickmarkVisualData();
                tickmark.TickPath = new PathVisualData("tickmarks", s);
                gauge.ScaleTickmarks.Add(tickmark);
            }

            foreach ( var s in this.RangeCanvas.Children.OfType<Path>() )
            {
                var rangeData = new RangeVisualData();
                var pVisData = new PathVisualData("range", s);
                rangeData.RangePath = pVisData;
                gauge.Ranges.Add(rangeData);
            }
        }

        internal void OnBrushChanged(string propertyName, object oldValue, object newValue)
        {
            
        }

        internal void OnRangeBrushesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
            
        }

        internal void OnRangeOutlinesChanged(BrushCollection brushCollection1, BrushCollection brushCollection2)
        {
            
        }
    }
}
