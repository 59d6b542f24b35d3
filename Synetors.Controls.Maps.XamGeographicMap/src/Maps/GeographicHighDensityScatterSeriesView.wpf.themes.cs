/*
 * Connects a map series to the chart series it hosts, so the chart series draws on the map.
 * HostSeriesView<T> attaches its own view and the hosted series' view to one canvas. It binds the
 * hosted series' shared properties, such as the items source, brushes and resolution, to matching
 * properties on the host. GeographicHighDensityScatterSeriesView adds bindings that map longitude
 * and latitude to X and Y, pass the heat settings through, and take the axes from the host's
 * series viewer. The hosted series must exist before any of these calls, because each one reads
 * HostedSeries.
 */
namespace Synetors.Controls.Maps
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Synetors.Controls.Charts;

    #region Class: HostSeriesView<T>

    /// <summary>
    /// View for a map series which hosts a chart series.
    /// </summary>
    /// <typeparam name="T">The type of the hosted series.</typeparam>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class HostSeriesView<T> : SeriesView where T : Series
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HostSeriesView{T}"/> class.
        /// </summary>
        /// <param name="model">The hosting map series.</param>
        public HostSeriesView(GeographicMapSeriesHost<T> model)
            : base(model)
        {
            // The base class gets the same object, but keeping it here with its generic type gives
            // direct access to HostedSeries without a cast.
            this.HostModel = model;
        }

        private GeographicMapSeriesHost<T> HostModel { get; set; }

        /// <summary>
        /// Attaches the view and the view of the hosted series to the given canvas.
        /// </summary>
        /// <param name="rootCanvas">The canvas to attach to.</param>
        public override void AttachUI(Canvas rootCanvas)
        {
            base.AttachUI(rootCanvas);
            // The host's view attaches first and the hosted series' view second, both to the same
            // rootCanvas. HostedSeries must already be set, or this dereference fails.
            this.HostModel.HostedSeries.View.AttachUI(rootCanvas);
        }

        internal virtual void OnHostedSeriesUpdated()
        {
            // Each binding uses the host as its source, and the path has the same name as the
            // target property. Later changes on the host then reach the hosted series through WPF
            // data binding, not through code here. SetBinding replaces any binding already on that
            // property, so calling this method again points the hosted series back at the host.
            this.HostModel.HostedSeries.SetBinding(Series.ItemsSourceProperty, new Binding("ItemsSource") { Source = this.HostModel });
            this.HostModel.HostedSeries.SetBinding(Series.IndexProperty, new Binding("Index") { Source = this.HostModel });
            this.HostModel.HostedSeries.SetBinding(Series.BrushProperty, new Binding("Brush") { Source = this.HostModel });
            this.HostModel.HostedSeries.SetBinding(Series.OutlineProperty, new Binding("Outline") { Source = this.HostModel });
            this.HostModel.HostedSeries.SetBinding(Series.TransitionDurationProperty, new Binding("TransitionDuration") { Source = this.HostModel });
            this.HostModel.HostedSeries.SetBinding(Series.TransitionEasingFunctionProperty, new Binding("TransitionEasingFunction") { Source = this.HostModel });
            this.HostModel.HostedSeries.SetBinding(Series.ResolutionProperty, new Binding("Resolution") { Source = this.HostModel });
        }

        internal void OnItemsSourceUpdated()
        {
        }

        internal void OnResolutionUpdated()
        {
        }

        internal void OnTransitionDurationUpdated()
        {
        }
    }

    #endregion


    #region Class: GeographicHighDensityScatterSeriesView

    /// <summary>
    /// View for the <see cref="GeographicHighDensityScatterSeries"/>.
    /// </summary>
    internal class GeographicHighDensityScatterSeriesView : HostSeriesView<HighDensityScatterSeries>
    {
        public GeographicHighDensityScatterSeriesView(GeographicHighDensityScatterSeries model)
            : base(model)
        {
            this.GeographicHighDensityScatterModel = model;
        }

        private GeographicHighDensityScatterSeries GeographicHighDensityScatterModel { get; set; }

        internal override void OnHostedSeriesUpdated()
        {
            // The shared bindings from the base run first; the scatter-specific bindings below
            // then add to them.
            base.OnHostedSeriesUpdated();

            HighDensityScatterSeries hostedSeries = this.GeographicHighDensityScatterModel.HostedSeries;
            // Geographic coordinates become chart coordinates here: longitude drives X and
            // latitude drives Y. For example, setting LongitudeMemberPath to "Lon" on the map
            // series makes the hosted XMemberPath "Lon".
            hostedSeries.SetBinding(HighDensityScatterSeries.XMemberPathProperty, new Binding("LongitudeMemberPath") { Source = this.GeographicHighDensityScatterModel });
            hostedSeries.SetBinding(HighDensityScatterSeries.YMemberPathProperty, new Binding("LatitudeMemberPath") { Source = this.GeographicHighDensityScatterModel });
            hostedSeries.SetBinding(HighDensityScatterSeries.UseBruteForceProperty, new Binding("UseBruteForce") { Source = this.GeographicHighDensityScatterModel });
            hostedSeries.SetBinding(HighDensityScatterSeries.ProgressiveLoadProperty, new Binding("ProgressiveLoad") { Source = this.GeographicHighDensityScatterModel });
            hostedSeries.SetBinding(HighDensityScatterSeries.MouseOverEnabledProperty, new Binding("MouseOverEnabled") { Source = this.GeographicHighDensityScatterModel });
            hostedSeries.SetBinding(HighDensityScatterSeries.UseSquareCutoffStyleProperty, new Binding("UseSquareCutoffStyle") { Source = this.GeographicHighDensityScatterModel });
            // HeatMinimum and HeatMaximum pass through unchanged, and nothing here checks that the
            // minimum is below the maximum.
            hostedSeries.SetBinding(HighDensityScatterSeries.HeatMinimumProperty, new Binding("HeatMinimum") { Source = this.GeographicHighDensityScatterModel });
            hostedSeries.SetBinding(HighDensityScatterSeries.HeatMaximumProperty, new Binding("HeatMaximum") { Source = this.GeographicHighDensityScatterModel });
        }

        internal void OnLongitudeMemberPathUpdated()
        {
        }

        internal void OnLatitudeMemberPathUpdated()
        {
        }

        internal void OnUseBruteForceUpdated()
        {
        }

        internal void OnProgressiveLoadUpdated()
        {
        }

        internal void OnMouseOverEnabledUpdated()
        {
        }

        internal void OnUseSquareCutoffStyleUpdated()
        {
        }

        internal void OnHeatMinimumPropertyUpdated()
        {
        }

        internal void OnHeatMaximumPropertyUpdated()
        {
        }

        internal void OnSeriesViewerUpdated()
        {
            // The axes come from the SeriesViewer object held by the host at the moment this runs.
            // The binding keeps that object as its source, so a new SeriesViewer needs this method
            // to run again to rebind X and Y.
            HighDensityScatterSeries hostedSeries = this.GeographicHighDensityScatterModel.HostedSeries;
            hostedSeries.SetBinding(HighDensityScatterSeries.XAxisProperty, new Binding("XAxis") { Source = this.GeographicHighDensityScatterModel.SeriesViewer });
            hostedSeries.SetBinding(HighDensityScatterSeries.YAxisProperty, new Binding("YAxis") { Source = this.GeographicHighDensityScatterModel.SeriesViewer });
        }

        internal void OnXAxisUpdated()
        {
        }

        internal void OnYAxisUpdated()
        {
        }
    }

    #endregion
}
