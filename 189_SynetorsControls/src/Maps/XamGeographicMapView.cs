/*
 * Supplies the map control's view. It binds the plot-area background presenter to the map's
 * background content, reports that zoombars are not supported, and hands out default brushes for
 * series. It also ties the background imagery's window rectangle to the map's actual window
 * rectangle. Each brush getter creates a new SolidColorBrush and lets the map prepare it before
 * returning it.
 */
using System.Windows;
using Synetors;
using System.Windows.Media;

using System.Windows.Controls;
using Synetors.Controls.Charts;
using Synetors.Controls.Maps;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Maps.AutomationPeers;
using System.Windows.Automation.Peers;
using Synetors.Controls;
using Synetors.Collections;
using Synetors.Shared;
using System.Linq;
using System.Windows.Data;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents view of map.
    /// </summary>
    public class XamGeographicMapView : SeriesViewerView
    {
        // *** PUBLIC CONSTRUCTOR ***
        public XamGeographicMapView(XamGeographicMap model)
            : base(model)
        {
            this.MapModel = model;
        }

        // *** PROTECTED PROPERTY ***
        protected XamGeographicMap MapModel { get; set; }

        // *** PUBLIC OVERRIDES ***

        // *** OnTemplateProvided method from SeriesViewerView
        public override void OnTemplateProvided()
        {
            base.OnTemplateProvided();
            // The presenter shows the model's BackgroundContent through a binding, so later
            // changes to that property reach the plot area without this method running again.
            this.PlotAreaBackgroundPresenter.SetBinding(ContentPresenter.ContentProperty, new Binding("BackgroundContent") { Source = this.Model });

        }

        // *** PROTECTED OVERRIDES ***

        // ZoombarsSupported method from SeriesViewerView
        protected override bool ZoombarsSupported()
        {
            // Returning false tells the base view that this map offers no zoombars.
            return false;
        }

        // *** PUBLIC METHODS ***

        // GetMarkerBrushByIndex method
        public Brush GetMarkerBrushByIndex(int index)
        {
            SolidColorBrush brush = new SolidColorBrush(Color.FromArgb((byte)255, (byte)0, (byte)0, (byte)0));
            this.MapModel.PrepareBrush(brush);

            return brush;
        }

        // GetMarkerOutlineByIndex method
        public Brush GetMarkerOutlineByIndex(int index)
        {
            SolidColorBrush brush = new SolidColorBrush(Colors.White);
            this.MapModel.PrepareBrush(brush);
            return brush;
        }

        // GetBrushByIndex method
        public Brush GetBrushByIndex(int index)
        {
            // An alpha of 50 out of 255 is about 20 percent opacity, so the default fill is a
            // faint dark gray.
            SolidColorBrush brush = new SolidColorBrush(Color.FromArgb((byte)50, (byte)50, (byte)50, (byte)50));
            this.MapModel.PrepareBrush(brush);
            return brush;
        }

        internal void PixelScalingRatioChanged(object actualPixelScalingRatio)
        {
        }

        // GetOutlineByIndex method
        public Brush GetOutlineByIndex(int index)
        {
            SolidColorBrush brush = new SolidColorBrush(Colors.White);
            this.MapModel.PrepareBrush(brush);
            return brush;
        }

        // GetViewport method
        public Rect GetViewport()
        {

            // The viewport starts at the origin and spans the rendered size, so a map rendered at
            // 800 by 600 gives Rect(0, 0, 800, 600). Before layout, RenderSize is zero.
            return new Rect(0, 0, this.MapModel.RenderSize.Width, this.MapModel.RenderSize.Height);
        }


        // *** INTERNAL METHODS ***

        internal void BackgroundContentNeedsRefresh()
        {
            // With no background imagery set there is nothing to refresh, so the request is
            // dropped.
            if (this.MapModel.BackgroundImagery != null)
                this.MapModel.BackgroundImagery.NeedsRefresh();
        }

        internal void ActualWindowRectUpdated(Rect actualWindowRect)
        {
        }

        internal void OnBackgroundImageryProvided(GeographicMapImagery oldImagery, GeographicMapImagery newImagery)
        {
            // Reads the map's current BackgroundImagery rather than the parameters and binds its
            // WindowRect to the map's ActualWindowRect, so each change of that rectangle reaches
            // the imagery.
            if (this.MapModel.BackgroundImagery != null)
                (this.MapModel.BackgroundImagery as GeographicMapImagery).SetBinding(GeographicMapImagery.WindowRectProperty, new Binding("ActualWindowRect") { Source = this.MapModel });
        }

        public void TilesDirty()
        {
        }
    }
}
