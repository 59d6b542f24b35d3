using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Synetors.Windows.Licensing;
using Synetors.Windows;
using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;
using Synetors.Controls;
using Synetors.Controls.Charts.VisualData;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// A map control that renders a world map and allows users to set markers, polylines, and polygons calculated from geographical coordinates (latitude and longitude).
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The <b>XamGeographicMap</b> is a data visualization control that is capable of rendering a geographic map that can accept coordinates in latitude and longitude 
    /// format. The geographic map has a built-in projection system that projects the spherical latitude and longitude data into a two 
    /// dimensional value that can be used on a flat surface like a computer monitor or printed paper. The control is built upon a series viewer 
    /// framework that can be extended to add new series types that plot geographic data on the map. The XamGeographicMap by default uses 
    /// OpenStreetMap as a data background. OpenStreetMap is a free and open source online mapping resource that provides a rich and detailed map of the world. 
    /// </para>
    /// <para class="body">
    /// <b>XamGeographicMap</b> supports main series types that can be found in the <see cref="XamDataChart"/> and some series types exclusive for Map. 
    /// Currently supported <b>XamGeographicMap</b> series types are: 
    /// <see cref="GeographicSymbolSeries"/><br />
    /// <see cref="GeographicSymbolMarkerSeries"/><br />
    /// <see cref="GeographicPolylineSeries"/><br />
    /// <see cref="GeographicPolygonSeries"/><br />
    /// </para>
    /// <para class="body">
    /// The following example demonstrates a 
    /// very basic use of the map and shows the XAML that is used to declare the control.
    /// </para>
    /// <b>XAML Sample:</b>
    /// <para class="body">
    /// <code language="xaml">
    /// &lt;map:XamGeographicMap x:Name="xamGeographicMap"&gt;
    ///	&lt;/map:XamGeographicMap&gt;
    /// </code>
    /// </para>
    /// <para class="body">
    /// The following example demonstrates how to show a marker series in <b>XamGeographicMap</b>
    /// </para>
    /// <b>XAML Sample:</b>
    /// <para class="body">
    /// <code language="xaml">
    /// &lt;map:XamGeographicMap x:Name="xamGeographicMap"&gt;
    ///     &lt;map:XamGeographicMap.Series&gt;
    ///         &lt;map:GeographicSymbolMarkerSeries &gt;
    ///             &lt;map:GeographicSymbolMarkerSeries.Markers&gt;
    ///                 &lt;map:GeographicMapMarker Latitude="21.3" Longitude="-157.8" /&gt;
    ///                 &lt;map:GeographicMapMarker Latitude="28" Longitude="-82.5" /&gt;
    ///             &lt;/map:GeographicSymbolMarkerSeries.Markers&gt;
    ///         &lt;/map:GeographicSymbolMarkerSeries&gt;
    ///     &lt;/map:XamGeographicMap.Series&gt;
    /// &lt;/map:XamGeographicMap&gt;
    /// </code>
    /// </para>
    /// <para class="body">
    /// The following example demonstrates how to show markers in the geographic map with data in <b>XamGeographicMap</b>
    /// </para>
    /// <b>XAML Sample:</b>
    /// <para class="body">
    /// <code language="xaml">
    /// &lt;igMap:XamGeographicMap x:Name="map"&gt;
    ///     &lt;igMap:XamGeographicMap.Series&gt;
    ///         &lt;igMap:GeographicSymbolMarkerSeries &gt;
    ///         &lt;igMap:GeographicSymbolMarkerSeries.Markers&gt;
    ///             &lt;local:Story Latitude="{Binding Latitude}" Longitude="{Binding Longitude}" Title="{Binding Title}" &gt;
    ///                 &lt;local:Story.Content&gt;
    ///                     &lt;Image Source="{Binding Content}" MaxWidth="300" MaxHeight="300" /&gt;
    ///                 &lt;/local:Story.Content&gt;
    ///             &lt;/local:Story&gt;
    ///         &lt;/igMap:GeographicSymbolMarkerSeries.Markers&gt;
    ///         &lt;/igMap:GeographicSymbolMarkerSeries&gt;
    ///     &lt;/igMap:XamGeographicMap.Series&gt;
    /// &lt;/igMap:XamGeographicMap&gt;
    /// </code>
    /// </para>
    /// <para class="body">
    /// The following example demonstrates how to show map with polyline series are <b>XamGeographicMap</b>
    /// </para>
    /// <b>XAML Sample:</b>
    /// <para class="body">
    /// <code language="xaml">
    /// &lt;map:XamGeographicMap x:Name="xamGeographicMap"&gt;
    ///     &lt;map:XamGeographicMap.Series&gt;
    ///         &lt;map:GeographicPolylineSeries>
    ///             &lt;map:GeographicPolylineSeries.Markers>
    ///                 &lt;map:GeographicMapMarker Latitude="26.17118" Longitude="-80.13420" />
    ///                 &lt;map:GeographicMapMarker Latitude="26.17118" Longitude="-80.13418" />
    ///             &lt;/map:GeographicPolylineSeries.Markers>
    ///         &lt;/map:GeographicPolylineSeries>
    ///     &lt;/map:XamGeographicMap.Series>
    /// &lt;/map:XamGeographicMap&gt;
    /// </code>
    /// </para>
    /// <para class="body">
    /// The following example demonstrates how to show map with polygon series are <b>XamGeographicMap</b>
    /// </para>
    /// <b>XAML Sample:</b>
    /// <para class="body">
    /// <code language="xaml">
    /// &lt;map:XamGeographicMap x:Name="xamGeographicMap"&gt;
    ///     &lt;map:XamGeographicMap.Series&gt;
    ///         &lt;map:GeographicPolygonSeries >
    ///             &lt;map:GeographicPolygonSeries.Markers>
    ///                 &lt;map:GeographicMapMarker Latitude="26.17118" Longitude="-80.13420" />
    ///                 &lt;map:GeographicMapMarker Latitude="26.17118" Longitude="-80.13418" />
    ///             &lt;/map:GeographicPolygonSeries.Markers>
    ///         &lt;/map:GeographicPolygonSeries>
    ///     &lt;/map:XamGeographicMap.Series>
    /// &lt;/map:XamGeographicMap&gt;
    /// </code>
    /// </para>
    /// </remarks>
    /// <seealso cref="XamGeographicMapView"/>
    /// <seealso cref="Synetors.Controls.Maps.GeographicSeries"/>
    /// <seealso cref="Synetors.Controls.Maps.GeographicSymbolSeries"/>
    /// <seealso cref="Synetors.Controls.Maps.GeographicSymbolMarkerSeries"/>
    /// <seealso cref="Synetors.Controls.Maps.GeographicPolylineSeries"/>
    /// <seealso cref="Synetors.Controls.Maps.GeographicPolygonSeries"/>
    /// <seealso cref="Synetors.Controls.Maps.GeographicMapMarker"/>
    /// <seealso cref="NumericXAxis"/>
    /// <seealso cref="NumericYAxis"/>
    ///
    [WidgetModule("GeographicMap")]
    [MainWidget("Map")]
    [System.ComponentModel.LicenseProvider(typeof(UltraLicenseProvider))]
    [UltraLicense("XamGeographicMap", UltraLicenseAttribute.WpfProductType.Full)]
    public class XamGeographicMap : SeriesViewer, IMapRenderDeferralHandler
    {

        private const string WorldRectPropertyName = "WorldRect";
        internal const string ActualWorldRectPropertyName = "ActualWorldRect";
        internal const string BackgroundContentPropertyName = "BackgroundContent";

        /// <summary>
        /// The default world spans all longitudes and the latitudes where spherical Mercator maps
        /// to a square, so its projected height equals its width in projected units and the full
        /// world fills a square viewport.
        /// </summary>
        internal static Rect _defaultWorldRect = new Rect(new Point(-180.0, -85.05112878), new Point(180.0, 85.05112878));

        private static Rect _unitRect = new Rect(0.0, 0.0, 1.0, 1.0);

        /// <summary>
        /// Identifies the <see cref="WorldRect"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WorldRectProperty = DependencyProperty.Register("WorldRect", typeof(Rect), typeof(XamGeographicMap),
            new PropertyMetadata(_defaultWorldRect, (sender, e) =>
                {
                    ((XamGeographicMap)sender).RaisePropertyChanged(WorldRectPropertyName, e.OldValue, e.NewValue);
                }));


        internal double _defaultWorldRect_projectedHeight;
        private Rect _actualWorldRect;
        private UIElement _backgroundContent;
        /// <summary>
        /// Constructs the map
        /// </summary>
        public XamGeographicMap()
        {
            // Cached projected height of the default world, the reference shape that
            // PadGeographicRect stretches any other world rect to match; it must be set before
            // InvalidateActualWorldRect runs below.
            _defaultWorldRect_projectedHeight = SphericalMercatorVerticalScaler.GetProjectedValue(_defaultWorldRect.Bottom) - SphericalMercatorVerticalScaler.GetProjectedValue(_defaultWorldRect.Top);
            Utilities.ValidateLicense(typeof(XamGeographicMap), this);

            this.DefaultStyleKey = typeof(XamGeographicMap);

            this.GetChartRoot().FlowDirection = FlowDirection.LeftToRight;

            // The background is assigned before the axes exist, so the property-change handling
            // for BackgroundContent must cope with null axes at this point.
            this.BackgroundContent = new OpenStreetMapImagery();
            // Both axes are disabled and get spherical Mercator scalers, so the map positions
            // values through projection instead of drawing visible chart axes.
            this.XAxis = new NumericXAxis { SeriesViewer = this, IsDisabled = true };
            this.XAxis.Scaler = new SphericalMercatorHorizontalScaler() as NumericScaler;
            this.YAxis = new NumericYAxis { SeriesViewer = this, IsDisabled = true };
            this.YAxis.Scaler = new SphericalMercatorVerticalScaler() as NumericScaler;
            // ActualWorldRect must be computed before UpdateAxisRange, because the axis minimum
            // and maximum are read from it.
            this.InvalidateActualWorldRect();
            this.UpdateAxisRange();
        }

        /// <summary>
        /// Gets or sets the full world rect that will be shown at a zoom ratio of 1. The x-units represent longitude, and the y-units represents latitude.
        /// </summary>
        public Rect WorldRect
        {
            get { return (Rect)GetValue(WorldRectProperty); }
            set { SetValue(WorldRectProperty, value); }
        }

        /// <summary>
        /// Returns WorldRect property, but padded to fill the entire screen's ratio.
        /// </summary>
        public Rect ActualWorldRect
        {
            get
            {
                return this._actualWorldRect;
            }
            private set
            {
                var changed = this._actualWorldRect != value;
                if (changed)
                {
                    var oldValue = this._actualWorldRect;
                    this._actualWorldRect = value;
                    this.RaisePropertyChanged(ActualWorldRectPropertyName, oldValue, value);
                }
            }
        }
        /// <summary>
        /// An empty WorldRect leaves ActualWorldRect unchanged, so the axes keep their previous
        /// range.
        /// </summary>
        private void InvalidateActualWorldRect()
        {
            if (this.WorldRect.IsEmpty)
            {
                return;
            }
            this.ActualWorldRect = PadGeographicRect(this.WorldRect);

        }

        /// <summary>
        /// Grows the rect in one direction only, so that its projected shape matches the default
        /// world's proportions; the input is kept centred and only the short side is widened.
        /// </summary>
        private Rect PadGeographicRect(Rect input)
        {
            double new_top = input.Top;
            double new_left = input.Left;
            double new_width = input.Width;
            double new_height = input.Height;

            double projectedBottom = SphericalMercatorVerticalScaler.GetProjectedValue(input.Bottom);
            double projectedTop = SphericalMercatorVerticalScaler.GetProjectedValue(input.Top);
            double projectedHeight = projectedBottom - projectedTop;

            // Width as a fraction of the full 360 degrees; for example, a 90 degree wide rect
            // gives a ratio of 0.25.
            double ratio = input.Width / _defaultWorldRect.Width;
            // Projected height expressed at full-world width, so it can be compared directly with
            // the default projected height.
            double projectedRatio = projectedHeight / ratio;

            if (projectedRatio > _defaultWorldRect_projectedHeight)
            {
                // if the ratio is more vertical than the default, increase the width
                var multip = projectedRatio / _defaultWorldRect_projectedHeight;
                // multip is the factor by which the width must grow; half of the extra
                // width is added on each side, which keeps the centre longitude fixed.
                var diffwidth = multip * ratio - ratio;
                new_left -= (diffwidth / 2) * _defaultWorldRect.Width;
                new_width = multip * input.Width;
            }
            else if (projectedRatio < _defaultWorldRect_projectedHeight)
            {
                // if the ratio is wider than the default, increase the height
                var newProjectedHeight = this._defaultWorldRect_projectedHeight * ratio;
                // The padding is split evenly in projected space rather than in degrees, because
                // Mercator stretches latitude unevenly; equal halves in degrees would shift the
                // visual centre.
                var newWorldRect_Height = newProjectedHeight - projectedHeight;
                var newProjectedTop = projectedTop - newWorldRect_Height / 2.0;
                var newProjectedBottom = projectedBottom + newWorldRect_Height / 2.0;
                // Converts back to degrees, so the returned rect stays in latitude and longitude
                // and is not projected.
                new_top = SphericalMercatorVerticalScaler.GetUnprojectedValue(newProjectedTop);
                new_height = SphericalMercatorVerticalScaler.GetUnprojectedValue(newProjectedBottom) - new_top;
            }


            return new Rect(new_left, new_top, new_width, new_height);
        }

        /// <summary>
        /// Gets or sets the content that renders as the background to the map.
        /// </summary>
        public UIElement BackgroundContent
        {
            get
            {
                return this._backgroundContent;
            }
            set
            {
                var changed = value != this.BackgroundContent;
                if (changed)
                {
                    var oldValue = this._backgroundContent;
                    this._backgroundContent = value;
                    this.RaisePropertyChanged(BackgroundContentPropertyName, oldValue, value);
                }
            }
        }

        internal const string XAxisPropertyName = "XAxis";
        private NumericXAxis _xAxis;
        /// <summary>
        /// Gets or sets the x axis used by the map. NOTE: This is a low level property which is not intended to be used by the end user, but 
        /// it is still public to allow developers to create new series types.
        /// </summary>
        public NumericXAxis XAxis
        {
            get
            {
                return this._xAxis;
            }
            set
            {
                var changed = value != this.XAxis;
                if (changed)
                {
                    var oldValue = this._xAxis;
                    this._xAxis = value;
                    this.RaisePropertyChanged(XAxisPropertyName, oldValue, value);
                }
            }
        }

        internal const string YAxisPropertyName = "YAxis";
        private NumericYAxis _yAxis;
        /// <summary>
        /// Gets or sets the y axis used by the map. NOTE: This is a low level property which is not intended to be used by the end user, but 
        /// it is still public to allow developers to create new series types.
        /// </summary>
        public NumericYAxis YAxis
        {
            get
            {
                return this._yAxis;
            }
            set
            {
                var changed = value != this.YAxis;
                if (changed)
                {
                    var oldValue = this._yAxis;
                    this._yAxis = value;
                    this.RaisePropertyChanged(YAxisPropertyName, oldValue, value);
                }
            }
        }

        internal GeographicMapImagery BackgroundImagery { get; set; }


        /// <summary>
        /// Given a geographical rectangle, generates a normalized 0-1 zoom rectangle centered in the middle.
        /// </summary>
        public Rect GetZoomFromGeographic(Rect geographic)
        {
            // The rect is padded first, so the zoom keeps the map's fixed aspect and the requested
            // area ends up centred.
            var geo = this.PadGeographicRect(geographic);

            NumericXAxis xAxis = this.XAxis;
            NumericYAxis yAxis = this.YAxis;
            // Scaling against the unit window gives pixel positions for the unzoomed view;
            // dividing by the viewport size below turns them into 0-1 window fractions.
            ScalerParams xParams = new ScalerParams(XamGeographicMap._unitRect, this.ViewportRect, xAxis.IsInverted);
            xParams.EffectiveViewportRect = base.EffectiveViewport;
            ScalerParams yParams = new ScalerParams(XamGeographicMap._unitRect, this.ViewportRect, yAxis.IsInverted);
            yParams.EffectiveViewportRect = base.EffectiveViewport;
            double left = this.XAxis.GetScaledValue(geo.Left, xParams);
            double right = this.XAxis.GetScaledValue(geo.Right, xParams);
            double top = this.YAxis.GetScaledValue(geo.Top, yParams);
            double bottom = this.YAxis.GetScaledValue(geo.Bottom, yParams);


            double normalizedLeft = left / this.ViewportRect.Width;
            // The bottom latitude is used as the rect origin because Rect normalises a negative
            // height; the vertical axis maps higher latitudes to smaller screen values.
            double normalizedBottom = bottom / this.ViewportRect.Height;
            double normalizedWidth = (right - left) / this.ViewportRect.Width;
            double normalizedHeight = (top - bottom) / this.ViewportRect.Height;


            Rect toReturn = new Rect(normalizedLeft, normalizedBottom, normalizedWidth, normalizedHeight);
            // The result is clamped to the unit rect; an area that lies entirely outside the map
            // falls back to showing the whole map.
            toReturn.Intersect(XamGeographicMap._unitRect);
            if (toReturn.IsEmpty)
            {
                toReturn = XamGeographicMap._unitRect;
            }
            return toReturn;
        }

        /// <summary>
        /// Gets a normalized Rect for zooming that will fit the given upper left and lower corners.
        /// </summary>
        /// <param name="northWest"></param>
        /// <param name="southEast"></param>
        public Rect GetZoomFromGeographic(Point northWest, Point southEast)
        {
            double left = northWest.X;
            double bottom = southEast.Y;
            double width = southEast.X - northWest.X;
            double height = northWest.Y - southEast.Y;
            // Rejects a north-west corner that lies east of or south of the south-east corner,
            // showing the whole map rather than building an inverted rect.
            if (width < 0 || height < 0)
            {
                return XamGeographicMap._unitRect;
            }

            // The rect origin is taken as (left, south), so its Bottom property holds the northern
            // edge in this latitude-up convention.
            Rect geographic = new Rect(
                left, bottom,
                width, height);

            return this.GetZoomFromGeographic(geographic);
        }

        /// <summary>
        /// Given a normalized rectangle between 0 and 1, gets the corresponding geographical coordinates of the box.
        /// </summary>
        /// <param name="windowRect"></param>
        public Rect GetGeographicFromZoom(Rect windowRect)
        {


            NumericXAxis xAxis = this.XAxis;
            NumericYAxis yAxis = this.YAxis;
            ScalerParams xScaler = new ScalerParams(windowRect, this.ViewportRect, xAxis.IsInverted);
            xScaler.EffectiveViewportRect = base.EffectiveViewport;
            ScalerParams yScaler = new ScalerParams(windowRect, this.ViewportRect, yAxis.IsInverted);
            yScaler.EffectiveViewportRect = base.EffectiveViewport;
            // The corners of the effective square viewport, not of the full control, are unscaled,
            // so any letterbox area at the sides is excluded.
            double geoLeft = xAxis.GetUnscaledValue(this.EffectiveViewport.Left, xScaler);
            double geoTop = yAxis.GetUnscaledValue(this.EffectiveViewport.Top, yScaler);
            double geoRight = xAxis.GetUnscaledValue(this.EffectiveViewport.Right, xScaler);
            double geoBottom = yAxis.GetUnscaledValue(this.EffectiveViewport.Bottom, yScaler);
            double geoWidth = geoRight - geoLeft;
            double geoHeight = geoTop - geoBottom;


            Rect geographicRect = new Rect(
                geoLeft, geoBottom,
                geoWidth, geoHeight);

            // Clamped to the Mercator world limits; if there is no overlap, the whole default
            // world is returned.
            geographicRect.Intersect(XamGeographicMap._defaultWorldRect);
            if (geographicRect.IsEmpty)
            {
                geographicRect = XamGeographicMap._defaultWorldRect;
            }
            return geographicRect;


        }

        /// <summary>
        /// Given a coordinate in window space (same coordinates as series), returns a geographical point in degrees.
        /// </summary>
        /// <param name="windowCoordinate"></param>
        /// <returns></returns>
        public Point GetGeographicPoint(Point windowCoordinate)
        {
            double x = ((NumericAxisBase)this.XAxis).UnscaleValue(windowCoordinate.X);
            double y = ((NumericAxisBase)this.YAxis).UnscaleValue(windowCoordinate.Y);
            return new Point(x, y);
        }

        /// <summary>
        /// Given a geographic point, gets the corresponding window coordinate of the point.
        /// </summary>
        public Point GetWindowPoint(Point geographicCoordinate)
        {
            double x = this.XAxis.ScaleValue(geographicCoordinate.X);
            double y = this.YAxis.ScaleValue(geographicCoordinate.Y);
            return new Point(x, y);
        }

        /// <summary>
        /// Prepares a brush in the coloring stage
        /// </summary>
        /// <param name="b"></param>
        internal void PrepareBrush(Brush b)
        {
            // Brushes are frozen only when the viewer requests it and the brush allows it; a
            // frozen brush can no longer be modified by the caller.
            if (this.ShouldFreezeBrushesCached && b.CanFreeze)
            {
                b.Freeze();
            }
        }

        /// <summary>
        /// Gets the marker brush that will be used for a series at a certain index. This is a low level method that is intended 
        /// to be called from series implementations. 
        /// </summary>
        /// <remarks>
        /// The series implementation for the map must call this method to get their marker brush if they want to use the brushes 
        /// for series and markers for showing highlight effect when the corresponding legend item is clicked.
        /// </remarks>
        /// <param name="index">The index of the series.</param>
        /// <returns>A <see cref="Brush"/> used for styling the corresponding marker depending on its index.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Brush GetMarkerBrushByIndex(int index)
        {
            return this.XamGeographicMapView.GetMarkerBrushByIndex(index);
        }

        /// <summary>
        /// Gets the marker outline that will be used for a series at a certain index. This is a low level method that is intended 
        /// to be called from series implementations. 
        /// </summary>
        /// <remarks>
        /// The series implementation for the map must call this method to get their marker brush if they want to use the outlines 
        /// for series and markers for showing highlight effect when the corresponding legend item is clicked.
        /// </remarks>
        /// <param name="index">The index of the series.</param>
        /// <returns>A <see cref="Brush"/> used for styling the corresponding outlines depending on its index.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Brush GetMarkerOutlineByIndex(int index)
        {
            return this.XamGeographicMapView.GetMarkerOutlineByIndex(index);
        }


        /// <summary>
        /// Called when the template gets applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Returns true if the SeriesViewerView should force a ratio of 1, and disable that functionality.
        /// </summary>
        /// <returns></returns>
        public override bool UseFixedAspectZoom()
        {
            // Always true: Mercator tiles must keep equal horizontal and vertical scale, otherwise
            // the map would look stretched.
            return true;
        }

        /// <summary>
        /// Used by the reposition map method. This should be the geographic degree at the top left of the screen.
        /// </summary>
        protected Point _geographicTopLeftPeg = new Point(double.NaN, double.NaN);

        /// <summary>
        /// Updates the geographic peg of the map.
        /// </summary>
        protected void UpdateGeographicPeg()
        {
            // Records the latitude and longitude shown at the top-left of the viewport, so a later
            // resize can keep that spot in place.
            double geoLeft = XAxis.UnscaleValue(this.ViewportRect.Left);
            double geoTop = YAxis.UnscaleValue(this.ViewportRect.Top);
            this._geographicTopLeftPeg = new Point(geoLeft, geoTop);
        }

        /// <summary>
        /// The scale tileset rect uses the world rect to update it's values in the OpenStreetMapImagery tileset.
        /// </summary>
        protected Rect _scaleTilesetRect;

        /// <summary>
        /// Slides the actual window rect, used when the screen size chances, to the appropriate location to be in the same place it was.
        /// </summary>
        protected void SlideActualWindowRectToGeographicPeg()
        {
            // A NaN peg means no position has been recorded yet, so one is taken from the current
            // view.
            if (double.IsNaN(this._geographicTopLeftPeg.X) || double.IsNaN(this._geographicTopLeftPeg.Y))
            {
                this.UpdateGeographicPeg();
            }
            double geoLeft = this._geographicTopLeftPeg.X;
            double geoTop = this._geographicTopLeftPeg.Y;


            if (!(double.IsNaN(geoLeft) || double.IsNaN(geoTop)))
            {
                double awLeft = this.ActualWindowRect.Left;
                double awTop = this.ActualWindowRect.Top;
                double awWidth = this.ActualWindowRect.Width;
                double awHeight = this.ActualWindowRect.Height;
                // Repositioning applies only when the window fits inside the tile area; a window
                // larger than the map keeps its position.
                if (awWidth <= this._scaleTilesetRect.Width)
                {
                    var scaleParams = new ScalerParams(XamGeographicMap._unitRect, this.ViewportRect, this.XAxis.IsInverted);
                    scaleParams.EffectiveViewportRect = this.EffectiveViewport;
                    double leftScaled = this.XAxis.GetScaledValue(geoLeft, scaleParams);
                    awLeft = leftScaled / this.ViewportRect.Width;
                    // After sliding to the peg, the window is clamped so that it does not go past
                    // the tile area edges.
                    if (awLeft + awWidth> _scaleTilesetRect.Right)
                    {
                        awLeft = _scaleTilesetRect.Right - awWidth;
                    }
                    else if (awLeft < _scaleTilesetRect.Left)
                    {
                        awLeft = _scaleTilesetRect.Left;
                    }
                }

                if (awHeight <= this._scaleTilesetRect.Height)
                {
                    var scaleParams = new ScalerParams(XamGeographicMap._unitRect, this.ViewportRect, this.YAxis.IsInverted);
                    scaleParams.EffectiveViewportRect = this.EffectiveViewport;
                    double topScaled = this.YAxis.GetScaledValue(geoTop, scaleParams);
                    awTop = topScaled / this.ViewportRect.Height;
                    if (awTop + awHeight > _scaleTilesetRect.Bottom)
                    {
                        awTop = _scaleTilesetRect.Bottom - awHeight;
                    }
                    else if (awTop < _scaleTilesetRect.Top)
                    {
                        awTop = _scaleTilesetRect.Top;
                    }
                }

                // Only the position changes; the width and height stay the same, so the zoom level
                // survives a resize.
                this.ActualWindowRect = new Rect(awLeft, awTop, awWidth, awHeight);
            }
        }


        /// <summary>
        /// Calculates the actual window rect, the normalized value. This method also calculates the scale tileset rect,
        /// the area that the OpenStreetMapTilesets should scale. The actual window rect now follows the world rect
        /// so you really do have a geographic map viewer.
        /// </summary>
        protected override Rect CalculateActualWindowRect()
        {
            // Without both axes the projection cannot be scaled, so the base result is used
            // unchanged.
            Rect baseActual = base.CalculateActualWindowRect();
            if (this.XAxis == null || this.YAxis == null)
            {
                return baseActual;
            }

            var xParams = new ScalerParams(XamGeographicMap._unitRect, this.ViewportRect, this.XAxis.IsInverted);
            xParams.EffectiveViewportRect = this.EffectiveViewport;
            var yParams = new ScalerParams(XamGeographicMap._unitRect, this.ViewportRect, this.YAxis.IsInverted);
            yParams.EffectiveViewportRect = this.EffectiveViewport;

            var scaledLeft = this.XAxis.GetScaledValue(XamGeographicMap._defaultWorldRect.Left, xParams);
            var scaledRight = this.XAxis.GetScaledValue(XamGeographicMap._defaultWorldRect.Right, xParams);
            var scaledTop = this.YAxis.GetScaledValue(XamGeographicMap._defaultWorldRect.Top, yParams);
            var scaledBottom = this.YAxis.GetScaledValue(XamGeographicMap._defaultWorldRect.Bottom, yParams);


            // The normalised window area covered by the Mercator world; the clamping below and
            // SlideActualWindowRectToGeographicPeg both rely on it.
            _scaleTilesetRect = new Rect(
                    scaledLeft / this.ViewportRect.Width,
                    scaledBottom / this.ViewportRect.Height,
                    (scaledRight - scaledLeft) / this.ViewportRect.Width,
                    (scaledTop - scaledBottom) / this.ViewportRect.Height);




            double left = baseActual.Left;
            double top = baseActual.Top;


            // A window wider than the map is centred on 0.5 rather than clamped; otherwise it is
            // kept inside the tile area edges.
            if (this.WindowRect.Width > this._scaleTilesetRect.Width)
            {
                left = 0.5 - this.WindowRect.Width / 2;
            }
            else if (left + baseActual.Width > this._scaleTilesetRect.Right)
            {
                left = _scaleTilesetRect.Right - this.WindowRect.Width;
            }
            else if (left < _scaleTilesetRect.Left)
            {
                left = _scaleTilesetRect.Left;
            }

            
            // The vertical direction follows the same rules independently of the horizontal one.
            if ( this.WindowRect.Height > this._scaleTilesetRect.Height)
            {
                top = 0.5 - this.WindowRect.Height / 2;
            }
            else if (top + this.WindowRect.Height > _scaleTilesetRect.Bottom)
            {
                top = _scaleTilesetRect.Bottom - this.WindowRect.Height;
            }
            else if (top < _scaleTilesetRect.Top)
            {
                top = _scaleTilesetRect.Top;
            }


            return new Rect(left,
                top,
                baseActual.Width,
                baseActual.Height);
        }

        /// <summary>
        /// Computes the effective dynamic geographic viewport from the current viewport Rect.
        /// </summary>
        /// <param name="viewportRect">The current viewport.</param>
        /// <returns>A <see cref="Rect"/> that represents the dynamic geographical viewport.</returns>
        protected override Rect ComputeEffectiveViewport(Rect viewportRect)
        {
            // An empty viewport, for example before layout, yields an empty effective viewport.
            if (viewportRect.IsEmpty)
            {
                return Rect.Empty;
            }

            Rect toReturn;
            // The largest centred square inside the viewport, so projected distances are equal on
            // both axes; for 800x600 this is a 600x600 square at x = 100.
            if (viewportRect.Width > viewportRect.Height)
            {
                // The offset is truncated to whole pixels, so odd size differences leave the
                // square up to half a pixel off centre.
                int xDelta = (int)((viewportRect.Width - viewportRect.Height)) / 2;
                toReturn = new Rect(
                    viewportRect.Left + xDelta,
                    viewportRect.Top,
                    viewportRect.Height,
                    viewportRect.Height);
            }
            else
            {
                int yDelta = (int)((viewportRect.Height - viewportRect.Width)) / 2;
                toReturn = new Rect(
                viewportRect.Left,
                    viewportRect.Top + yDelta,
                    viewportRect.Width,
                    viewportRect.Width);
            }

            return toReturn;
        }

        internal Rect GetEffectiveViewport(Rect viewportRect)
        {

            return this.ComputeEffectiveViewport(viewportRect);
        }

        /// <summary>
        /// Creates and returns an instance that derives from the XamGeographicMapView class.
        /// </summary>
        /// <remarks>
        /// Overrides to give the base class a XamGeographicMapView instance.
        /// </remarks>
        protected override SeriesViewerView CreateView()
        {
            return new XamGeographicMapView(this);
        }



        /// <summary>
        /// This function determines the fill for a generic series based on the location of the series in the series collection.
        /// </summary>
        /// <param name="index">The integer location of the series in the collection of the map's series.</param>
        /// <remarks>
        /// When the control gets initially instatiated, the series collection is empty, however if there are any pre-populated series, 
        /// the index will be the 1-based index of the series in the collection.
        /// </remarks>
        /// <returns>The actual brush used for the generic series.</returns>
        protected override Brush GetBrushByIndex(int index)
        {
            return this.XamGeographicMapView.GetBrushByIndex(index);
        }

        /// <summary>
        /// This function determines the outline for a generic series based on the location of the series in the series collection.
        /// </summary>
        /// <param name="index">The integer location of the series in the collection of the map's series.</param>
        /// <remarks>
        /// When the control gets initially instatiated, the series collection is empty, however if there are any pre-populated series,
        /// the index will be the 1-based index of the series in the collection.
        /// </remarks>
        /// <returns>The actual brush used for the outline of a generic series.</returns>
        protected override Brush GetOutlineByIndex(int index)
        {
            return this.XamGeographicMapView.GetOutlineByIndex(index);
        }
        void InitializeAxis(Axis axis)
        {
            if (axis != null)
            {
                axis.SeriesViewer = this;
            }
        }
        /// <summary>
        /// Notified when the view for the XamGeographicMap has been instantiated.
        /// </summary>
        /// <param name="view"></param>
        protected override void OnViewCreated(SeriesViewerView view)
        {
            base.OnViewCreated(view);
            this.XamGeographicMapView = (XamGeographicMapView)view;
        }

        /// <summary>
        /// Called when the size of the plot area changes.
        /// </summary>
        /// <param name="oldGridAreaRect"></param>
        /// <param name="newGridAreaRect"></param>
        protected override void ProcessPlotAreaSizeChanged(Rect oldGridAreaRect, Rect newGridAreaRect)
        {
            base.ProcessPlotAreaSizeChanged(oldGridAreaRect, newGridAreaRect);
            // Axes are brought up to date with the new plot size before the window is slid, since
            // the slide scales through them.
            this.UpdateAxisViewport(this.XAxis);
            this.UpdateAxisViewport(this.YAxis);

            // The window is moved only when the plot size really changed, to preserve the visible
            // geographic area.
            if (oldGridAreaRect != newGridAreaRect)
            {
                this.SlideActualWindowRectToGeographicPeg();
            }
        }

        /// <summary>
        /// Notifies the map that something has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="propertyName"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {

            if (propertyName == "WindowRect")
            {
                // The peg is recorded before base processing, so it reflects the new WindowRect
                // before any follow-up updates run.
                this.UpdateGeographicPeg();
            }
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            switch (propertyName)
            {
                case BackgroundContentPropertyName:
                    {
                        // Handlers are detached from the old imagery's tiles so that the old
                        // imagery stops forwarding tile events to this map.
                        if (this.BackgroundImagery != null && this.BackgroundImagery.MultiScaleImage != null)
                        {
                            var msi = this.BackgroundImagery.MultiScaleImage;
                            msi.DeferralHandler = null;
                            msi.ImageTilesReady -= new System.EventHandler<EventArgs>(msi_ImageTilesReady);
                        }
                        this.BackgroundImagery = this.BackgroundContent as GeographicMapImagery;
                        if (this.BackgroundImagery != null && this.BackgroundImagery.MultiScaleImage != null)
                        {
                            var msi = this.BackgroundImagery.MultiScaleImage;
                            msi.DeferralHandler = this;
                            msi.ImageTilesReady += new EventHandler<EventArgs>(msi_ImageTilesReady);
                        }
                        // Called even when the new content is not imagery; the view binds only
                        // when BackgroundImagery is set.
                        this.XamGeographicMapView.OnBackgroundImageryProvided(oldValue as GeographicMapImagery, newValue as GeographicMapImagery);
                        if (this.BackgroundImagery != null)
                        {
                            this.BackgroundImagery.GeographicMap = this;
                            this.XamGeographicMapView.ActualWindowRectUpdated(this.ActualWindowRect);
                        }
                        break;
                    }

                case XAxisPropertyName:
                case YAxisPropertyName:
                    {
                        this.UnInitializeAxis((Axis)oldValue);
                        this.InitializeAxis((Axis)newValue);
                        break;
                    }

                case WorldRectPropertyName:
                    {
                        // Changing the world resets the zoom to the whole map; the steps below
                        // must run in order: world rect, axis range, peg, then window.
                        base.WindowRect = _unitRect;
                        this.InvalidateActualWorldRect();
                        this.UpdateAxisRange();
                        this.UpdateGeographicPeg();
                        this.ActualWindowRect = CalculateActualWindowRect();

                        this.XamGeographicMapView.BackgroundContentNeedsRefresh();

                        break;
                    }

                case "ActualWindowRect":
                    {
                        this.XamGeographicMapView.ActualWindowRectUpdated(this.ActualWindowRect);
                        break;
                    }

                case ActualWorldRectPropertyName:
                    {
                        // The projection changed, so every series is redrawn against the new axis
                        // range.
                        foreach (Series s in this.Series)
                        {
                            s.RenderSeries(false);
                        }
                        break;
                    }
            }
        }

        void msi_ImageTilesReady(object sender, EventArgs e)
        {
            if (this.ImageTilesReady != null)
            {
                this.ImageTilesReady(this, new EventArgs());
            }
        }

        /// <summary>
        /// Occurs when any of the background multi scale image's images have rendered as an optional indicator to 
        /// show that the ui thread is done rendering for a bit. This event will be called AFTER the first image rendered.
        /// </summary>
        public event EventHandler<EventArgs> ImageTilesReady;


        void UnInitializeAxis(Axis axis)
        {
            if (axis != null)
            {
                axis.SeriesViewer = null;
            }
        }


        private void UpdateAxisRange()
        {
            if (this.XAxis != null)
            {
                ((NumericAxisBase)this.XAxis).MinimumValue = this.ActualWorldRect.Left;
                ((NumericAxisBase)this.XAxis).MaximumValue = this.ActualWorldRect.Right;
            }
            if (this.YAxis != null)
            {
                ((NumericAxisBase)this.YAxis).MinimumValue = this.ActualWorldRect.Top;
                ((NumericAxisBase)this.YAxis).MaximumValue = this.ActualWorldRect.Bottom;
            }

            // Both axes are dereferenced here without a null check, unlike the range assignments
            // above.
            this.XAxis.UpdateRange(true);
            this.YAxis.UpdateRange(true);
        }

        internal XamGeographicMapView XamGeographicMapView { get; set; }

        #region IMapRenderDeferralHandler Members


        /// <summary>
        /// Registers a geographic map image with the map so it can delay the refresh of the map.
        /// </summary>
        public void Register(DependencyObject source, Action<bool> handler)
        {
            base.RegisterBackgroundContent(source, handler);
        }

        /// <summary>
        /// Unregisters a geogrpahic map image from the map.
        /// </summary>
        /// <param name="source">The source object to unregister.</param>
        public void UnRegister(DependencyObject source)
        {
            base.UnRegisterBackgroundContent(source);
        }

        /// <summary>
        /// Indicates the map should refresh all of its content now.
        /// </summary>
        public void DeferredRefresh()
        {
            base.DeferBackgroundRefresh();
        }

        #endregion

        /// <summary>
        /// Exports the entire map's visual data.
        /// </summary>
        /// 
        public ChartVisualData ExportVisualData()
        {
            ChartVisualData returnChartData = new ChartVisualData();

            AxisVisualData xAxisVisualData = XAxis.ExportVisualData();
            AxisVisualData yAxisVisualData = YAxis.ExportVisualData();

            returnChartData.Axes.Add(xAxisVisualData);
            returnChartData.Axes.Add(yAxisVisualData);

            for (int index = 0; index < Series.Count; index++)
            {
                SeriesVisualData currentSeries = Series[index].ExportVisualData();
                returnChartData.Series.Add(currentSeries);
            }


            returnChartData.Name = Name;

            return returnChartData;

        }
    }

}
