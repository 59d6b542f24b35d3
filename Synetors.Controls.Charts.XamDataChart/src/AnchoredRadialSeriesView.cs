/*
 * Renders an anchored radial series on top of the shared radial view, and adds a radial trend line
 * manager and an anchored bucket calculator, both created in the constructor. AttachUI hooks the
 * trend line polyline onto the root canvas after the base attach. ApplyClipping clips or unclips
 * that canvas according to the series' ClipSeriesToBounds flag. UpdateTrendlineBrush rebinds the
 * effective trend line brush on the model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ShapeRenderingPoint = Synetors.Controls.Charts.RenderingPoint<System.Windows.Shapes.Shape>;
using ShapeRenderingBatch = Synetors.Controls.Charts.RenderingBatch<System.Windows.Shapes.Shape>;
using System.Windows.Data;

namespace Synetors.Controls.Charts
{
    internal class AnchoredRadialSeriesView : RadialBaseView
    {
        #region Properties

        /// <summary>
        /// Typed reference to the same model passed to the base constructor, so members can reach
        /// anchored-series properties such as ValueAxis and the trend line brushes.
        /// </summary>
        public AnchoredRadialSeries AnchoredRadialModel { get; set; }

        #endregion //Properties

        #region Constructor

        public AnchoredRadialSeriesView( AnchoredRadialSeries model )
            : base(model)
        {
            this.AnchoredRadialModel = model;
            this.TrendLineManager = new RadialTrendLineManager();
            // The bucket calculator is handed this view itself rather than the model.
            this.BucketCalculator = new AnchoredRadialBucketCalculator(this);
        }
        
        #endregion //Constructor

        #region TrendLineManager

        internal RadialTrendLineManager TrendLineManager { get; set; }

        #endregion //TrendLineManager

        #region AttachUI(...) Method

        public override void AttachUI( Canvas rootCanvas )
        {
            base.AttachUI(rootCanvas);

            // The trend line polyline goes on the same root canvas as the series, after the base
            // attach has run.
            this.TrendLineManager.AttachPolyLine(rootCanvas, this.Model);
        }
        #endregion //AttachUI(...) Method

        #region ApplyClipping(...)

        internal void ApplyClipping(Rect viewportRect, Rect windowRect, Rect effectiveViewportRect, Rect contentViewport)
        {
            if (this.AnchoredRadialModel.ClipSeriesToBounds)
            {
                GeometryGroup geometry = new GeometryGroup();
                // The value axis fills the empty group with its clip region, computed from the
                // four rectangles.
                this.AnchoredRadialModel.ValueAxis.DefineClipRegion(geometry, viewportRect, windowRect, effectiveViewportRect, contentViewport);               
                
                this.RootCanvas.Clip = geometry;
            }
            else
            {
                // ClearValue is only issued when a clip exists, so turning clipping off does
                // nothing when nothing was clipped.
                if (this.RootCanvas.Clip != null)
                {
                    this.RootCanvas.ClearValue(Canvas.ClipProperty);
                }
            }
        }
        #endregion // ApplyClipping(...)


        #region UpdateTrendlineBrush() Method

        internal void UpdateTrendlineBrush()
        {
            // Clearing first drops any earlier binding before the new one is set.
            this.AnchoredRadialModel.ClearValue(AnchoredRadialSeries.ActualTrendLineBrushProperty);

            // The choice is made once per call: if TrendLineBrush is null now, the trend line
            // follows ActualBrush until this method runs again.
            if (this.AnchoredRadialModel.TrendLineBrush != null)
            {
                this.AnchoredRadialModel.SetBinding(AnchoredRadialSeries.ActualTrendLineBrushProperty, new Binding("TrendLineBrush") { Source = this.AnchoredRadialModel });
            }
            else
            {
                this.AnchoredRadialModel.SetBinding(AnchoredRadialSeries.ActualTrendLineBrushProperty, new Binding("ActualBrush") { Source = this.AnchoredRadialModel });
            }
        }

        #endregion // UpdateTrendlineBrush() Method
    }
}
