using System.Linq;

using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Specifies location of the labels on the angle axis.
    /// </summary>
    [DontHide]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum AngleAxisLabelLocation
    {
        /// <summary>
        /// Labels are positioned outside, towards top.
        /// </summary>
        OutsideTop,

        /// <summary>
        /// Labels are positioned outside, towards bottom.
        /// </summary>
        OutsideBottom,

        /// <summary>
        /// Labels are positioned inside, towards top.
        /// </summary>
        InsideTop,

        /// <summary>
        /// Labels are positioned inside, towards bottom.
        /// </summary>
        InsideBottom,

        /// <summary>
        /// Label placement is computed automatically, based on configuration.
        /// </summary>
        Auto
    }

    /// <summary>
    /// Specifies how to adjust the appearance of <see cref="DataAnnotationItem">DataAnnotationItems</see> that are not selected. 
    /// </summary>
    [JAVADontHide]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [HybridJavaWidget]
    public enum AnnotationAppearanceMode
    {
        /// <summary>
        /// The appearance of each <see cref="DataAnnotationItem.Appearance"/> value is driven by its <see cref="DataAnnotationItem.Appearance"/> value.
        /// </summary>
        /// <remarks>
        /// The automatic appearance uses brightness shift for <see cref="DataAnnotationAppearance.Positive"/> and 
        /// <see cref="DataAnnotationAppearance.Negative"/> items, dash pattern for <see cref="DataAnnotationAppearance.Indeterminate"/> items, and 
        /// opacity shift for <see cref="DataAnnotationAppearance.Neutral"/> items. 
        /// </remarks>
        Auto = 0,

        /// <summary>
        /// Adjust colors based on <see cref="DataAnnotationItem.Appearance"/> by changing their brightness.
        /// </summary>
        BrightnessShift = 1,

        /// <summary>
        /// Adjust colors based on <see cref="DataAnnotationItem.Appearance"/> by changing their saturation.
        /// </summary>
        SaturationShift = 2,

        /// <summary>
        /// Adjust stroke patterns based on <see cref="DataAnnotationItem.Appearance"/>.
        /// </summary>
        DashPattern = 3,

        /// <summary>
        /// Adjust opacity based on <see cref="DataAnnotationItem.Appearance"/>.
        /// </summary>
        OpacityShift = 4
    }
    /// <summary>
    /// Specifies whether and when the XamDataChart should automatically update the layout in response to certain events, such as changes in its total size or
    ///  changes in the zoomed region.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    public enum AutoMarginsAndAngleUpdateMode
    {
        /// <summary>
        /// Never automatically update the layout due to change in size or zoom.
        /// </summary>
        None,

        /// <summary>
        /// Automatically update layout due to when the control is resized.
        /// </summary>
        SizeChanging,

        /// <summary>
        /// Automatically update layout when the control is resized or the region is changed via interactive zooming or  
        ///  <see cref="XamDataChart.ZoomableAxes">XamAxes.ZoomableAxes</see> / <see cref="XamDataChart.ZoomToFitRange">XamAxes.ZoomToFitRange</see>
        /// </summary>
        SizeChangingAndZoom
    }
    /// <summary>
    /// Specifies how the callouts should appear on the chart.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    public enum AutoCalloutVisibilityMode
    {
        /// <summary>
        /// Callout appearance is chosen depending on the configuration of the overlap modes.
        /// </summary>
        Auto,

        /// <summary>
        /// Callout appears in normal mode over the content of the <see cref="XamDataChart">XamDataChart</see>.
        /// </summary>
        Normal,

        /// <summary>
        /// Callout appears in special lanes below the plotting area.
        /// </summary>
        DedicatedLanes
    }

    /// <summary>
    /// Specifies why an axis was created automatically.
    /// </summary>
    internal enum AutomaticAxisPurpose
    {
        /// <summary>
        /// The axis is a custom axis.
        /// </summary>
        CustomAxis,

        /// <summary>
        /// The axis is a companion axis.
        /// </summary>
        CompanionAxis,
    }

    /// <summary>
    /// Specifies why a series was created automatically.
    /// </summary>
    internal enum AutomaticSeriesPurpose
    {
        /// <summary>
        /// These members have no explicit values, so each one's number is its position in the list
        /// starting at zero. Inserting or reordering entries renumbers every member after that
        /// point, which changes any stored or numerically compared purpose.
        /// </summary>
        ToolbarCrosshairs,
        ToolbarMaxValueLayer,
        ToolbarMinValueLayer,
        ToolbarAvgValueLayer,
        ToolbarSeriesAvgLayer,
        ToolbarCallouts,
        ToolbarFinalValue,
        ToolbarTrendLineLayerExponential,
        ToolbarTrendLineLayerLinear,
        ToolbarTrendLineLayerLogarithmic,
        /// <summary>
        /// The user annotation purposes follow the toolbar ones in the same implicit numbering. New
        /// toolbar entries added above this line shift all of these values.
        /// </summary>
        UserAnnotationLayer,
        UserAnnotationToolTipLayer,
        UserSliceAnnotationLayer,
        UserStripAnnotationLayer,
        UserPointAnnotationLayer,
    }

    /// <summary>
    /// Specifies how the labels should appear on the axis.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    public enum AxisAngleLabelMode
    {
        /// <summary>
        /// The label mode is chosen depending on <see cref="AxisRange">AxisRange</see> and <see cref="AngleAxisRange">AngleAxisRange</see>.
        /// </summary>
        Auto,

        /// <summary>
        /// Labels are always centered above radius height / 2. Effectively, this mode spreads <see cref="LabelSettings.Extent">label extents</see> around the corresponding <see cref="RadiusAxisBase">radius axes</see> into central column which is than positioned
        /// above the axes. Individual line segments are aligned to this column using their <see cref="IAngleAxis.AngleAxisLabelLocation">label location</see>.
        /// </summary>
        Center,

        /// <summary>
        /// Labels are placed on the angle axis in a circular manner, that is each label is placed in between line segments of respectively labeled axes.
        /// </summary>
        ClosestPoint
    }
    /// <summary>
    /// Specifies how this kind of axis's <see cref="AxisBase.Extent">Extent</see> or <see cref="AxisRange.Extent">AxisRange.Extent</see> is interpreted.
    /// </summary>
    [JAVADontHide]
    [SwiftWidget]
    [KotlinWidget]
    [XamWidget]
    [UwpWidget]
    public enum AxisExtentType
    {
        /// <summary>
        /// Specifies that the extent or window extent is interpreted using "device-independent pixels" (where 1 "pixel" is equal to 1/96th of an inch).
        /// For axes whose <see cref="AxisBase.Orientation">orientation</see> is <see cref="AxisOrientation.Angular"/> or <see cref="AxisOrientation.Radial"/>,
        /// this specifies the extent in degrees. Note this is the synetors convention, which differs from the usual convention in most systems that 0 degrees refers to the top of
        /// the circle (i.e. at 12:00). We use the usual mathematical convention that 0 degrees is at 3:00, and degrees are increasing clockwise.
        /// </summary>
        Pixel,

        /// <summary>
        /// Specifies that the extent or window extent is interpreted as a percentage of the "appropriate" viewport dimension -- if the axis' <see cref="AxisBase.Orientation">orientation</see> is 
        /// horizontal, this is evaluated as a percentage of the total viewport width. If the orientation is vertical , this is evaluated as a percentage of the total viewport height.
        /// </summary>
        Percent
    }
    /// <summary>
    /// Specifies the location of labels on the axis.
    /// </summary>
    [JAVADontHide]
    [SwiftWidget]
    [KotlinWidget]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum AxisLabelsLocation
    {
        /// <summary>
        /// Labels are placed above the content of the chart's plot area. If the axis is {@link synetors.dvcontrols.AxisBase#}Horizontal</a>,
        /// this is literal; otherwise, if the axis is vertical, the labels are placed to the left of the chart's content instead.
        /// </summary>
        OutsideTop,

        /// <summary>
        /// Labels are placed below the content of the chart's plot area. If the axis is {@link synetors.dvcontrols.AxisBase#}Horizontal</a>,
        /// this is literal; otherwise, if the axis is vertical, the labels are placed to the right of the chart's content instead.
        /// </summary>
        OutsideBottom,

        /// <summary>
        /// Labels are placed at left of the content of the chart's plot area. If the axis is {@link synetors.dvcontrols.AxisBase#}Horizontal</a>,
        /// this is not meaningful, label may appear clipped in the output.
        /// </summary>
        OutsideLeft,

        /// <summary>
        /// Labels are placed at the right of the content of the chart's plot area. If the axis is {@link synetors.dvcontrols.AxisBase#}Horizontal</a>,
        /// this is not meaningful, label may appear clipped in the output.
        /// </summary>
        OutsideRight,

        /// <summary>
        /// Labels are placed on top of it's plot area. This mode is also applied to {@link synetors.dvcontrols.AxisBase#}Angular</a> axis where it correspond to
        /// upper semicival.
        /// </summary>
        InsideTop,

        /// <summary>
        /// Labels are placed at the bottom of it's plot area. This mode is also applied to {@link synetors.dvcontrols.AxisBase#}Angular</a> axis where it correspond to
        /// lower semicival.
        /// </summary>
        InsideBottom,

        /// <summary>
        /// Labels are placed to the left of it's plot area.
        /// </summary>
        InsideLeft,

        /// <summary>
        /// Labels are placed at the right of it's plot area.
        /// </summary>
        InsideRight,

        
    
    }

    /// <summary>
    /// Defines types of axis orientations.
    /// </summary>
    [SwiftWidget]
    [KotlinWidget]
    [WFWidget]
    [JAVADontHide]
    public enum AxisOrientation
    {
        /// <summary>
        /// Specifies that the axis is horizontal. This is typically used for the Y axis, but can be used on the X axis if the chart is transposed.
        /// </summary>
        Horizontal,

        /// <summary>
        /// Specifies that the axis is vertical. This is typically used for the X axis, but can be used on the Y axis if the chart is transposed.
        /// </summary>
        Vertical,

        /// <summary>
        /// Specifies that the axis is angular, i.e. an angular coordinate will be passed to it during rendering.
        /// </summary>
        Angular,

        /// <summary>
        /// Specifies that the axis is radial, i.e. a radial coordinate will be passed to it during rendering.
        /// </summary>
        Radial
    }

    /// <summary>
    /// Specifies the rule used to determine the buffers to apply to an axis when rendering.
    /// </summary>
    [JAVADontHide]
    [SwiftWidget]
    [KotlinWidget]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum AxisRangeBufferMode
    {
        /// <summary>
        /// Specifies that an appropriate method will be determined to establish the buffers.
        /// </summary>
        Auto,

        /// <summary>
        /// Specifies that the buffers should be rendered with around the total, or "series contents"  min and max of the axis. If an
        /// axis has both series affecting the minimum value and series affecting the maximum value, the buffers are applied
        /// independently.
        /// </summary>
        Series,

        /// <summary>
        /// Specifies that the buffers should be computed with respect to the minimum value of the axis and should be subtracted from the min.
        /// This means that if the axis affecting the maximum has no buffer, the rendered max may be the same or very close to the
        /// axis maximum value.
        /// </summary>
        SeriesMinimum,

        /// <summary>
        /// Specifies that the buffers should be computed with respect to the maximum value of the axis, and should be added to the max.
        /// This means that if the axis affecting the minimum  has no buffer, the rendered min may be the same or very close to the
        /// axis minimum value.
        /// </summary>
        SeriesMaximum,

        /// <summary>
        /// Specifies that no buffers are applied when rendering the axis extremes.
        /// </summary>
        None,
    }

    /// <summary>
    /// Defines locations for titles relative to the corresponding axis.
    /// </summary>
    [JAVADontHide]
    [SwiftWidget]
    [KotlinWidget]
    [XamWidget]
    [UwpWidget]
    [HybridJavaWidget]
    [WFWidget]
    public enum AxisTitlePosition
    {
        /// <summary>
        /// Specifies that the title will be rendered according to the orientation of the axis. If the axis is <see cref="AxisOrientation.Horizontal">horizontal, the title will be rendered 
        /// to the <see cref="Left"/> of it. If the axis is vertical, the title will be rendered <see cref="Top"/> of it.
        /// </summary>
        Auto,

        /// <summary>
        /// Specifies that title will be rendered to the left of the axis.
        /// </summary>
        Left,

        /// <summary>
        /// Specifies that title will be rendered to the right of the axis.
        /// </summary>
        Right,

        /// <summary>
        /// Specifies that title will be rendered to the top of the axis.
        /// </summary>
        Top,

        /// <summary>
        /// Specifies that title will be rendered to the bottom of the axis.
        /// </summary>
        Bottom,
    };
    /// <summary>
    /// Specifies how the brushes give individual markers different color.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [JAVADontHide]
    [KotlinWidget]
    [HybridJavaWidget]
    [SwiftWidget]
    public enum BrushSelectionMode
    {
        /// <summary>
        /// Give markers the next brush in the <see cref="DataToolTipLayer.Brushes">Brushes</see> collection so that they are closer in appearance from another.
        /// </summary>
        Select,

        /// <summary>
        /// Give markers a brush interpolated from the <see cref="DataToolTipLayer.Brushes">Brushes</see> collection.
        /// </summary>
        Interpolate,
    }
    /// <summary>
    /// Specifies the position of the tooltip near the chart.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    public enum CalloutPlacementPositions
    {
        /// <summary>
        /// Specifies that the callout will be rendered above the graph.
        /// </summary>
        Top,

        /// <summary>
        /// Specifies that the callout will be rendered at the left of the graph.
        /// </summary>
        Left,

        /// <summary>
        /// Specifies that the callout will be rendered at the right of the graph.
        /// </summary>
        Right,

        /// <summary>
        /// Specifies that the callout will be rendered at the bottom of the graph.
        /// </summary>
        Bottom,

        /// <summary>
        /// Specifies that the callout will be rendered at the top left of the graph.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Specifies that the callout will be rendered at the top right of the graph.
        /// </summary>
        TopRight,

        /// <summary>
        /// Specifies that the callout will be rendered at the bottom left of the graph.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Specifies that the callout will be rendered at the bottom right of the graph.
        /// </summary>
        BottomRight,
    }
    /// <summary>
    /// Specifies the algorithm used to determine the collision avoidance for the chart.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    [HybridJavaWidget]
    public enum CollisionAvoidanceType
    {
        /// <summary>
        /// Specifies that label collision avoidance will not be performed.
        /// </summary>
        None,

        /// <summary>
        /// Specifies that label collision avoidance will be performed.  Overlapping labels will be removed.
        /// </summary>
        Omit,

        /// <summary>
        /// Specifies that label collision avoidance will be performed.  Overlapping labels will fade-in/fade-out into view.
        /// </summary>
        Fade,

        /// <summary>
        /// Specifies that label collision avoidance will be performed.  Overlapping labels will be removed; otherwise, labels will be shifted up to the amount allowed by the <see cref="ChartBase.AllowLabelShifting"/>
        /// </summary>
        OmitAndShift,

        /// <summary>
        /// Specifies that label collision avoidance will be performed.  Overlapping labels will fade-in/fade-out into view; otherwise, labels will be shifted up to the amount allowed by the <see cref="ChartBase.AllowLabelShifting"/>
        /// </summary>
        FadeAndShift
    }

    /// <summary>
    /// Defines available interpolation modes.
    /// </summary>
    [TSWidget]
    [HybridJavaWidget]
    public enum ColorScaleInterpolationMode
    {
        /// <summary>
        /// Instead of interpolating colors from the numeric value, rounds down so a subset of the palette is chosen.
        /// </summary>
        Select,

        /// <summary>
        /// Interpolates colors from palette between two surrounding entries. All four scalars of the RGBA color interpolate linearly.
        /// </summary>
        InterpolateRGB,

        /// <summary>
        /// Interpolates colors from palette between two surrounding entries. Alpha, saturation, and value are interpolated linearly, but hue transitions
        /// from one color to another by rotating the color wheel.
        /// </summary>
        InterpolateHSV,
    }

    /// <summary>
    /// Specifies how the chart will compute the <see cref="XamDataChart.ViewportRect">ViewportRect</see> property.
    /// </summary>
    [JAVADontHide]
    [SwiftWidget]
    [KotlinWidget]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum ComputedPlotAreaMarginMode
    {
        /// <summary>
        /// Margins are calculated automatically based on elements in the chart.2
        /// </summary>
        Auto,

        /// <summary>
        /// Only accounts for series. Axes are not accounted for.
        /// </summary>
        Series,

        /// <summary>
        /// Margins are not calculated. They are always the same size as the full view rect of the chart.
        /// </summary>
        None,
    }

    /// <summary>
    /// Specifies the behavior of the "items" properties that are publicly exposed from the result of an index-based hit test
    /// into a consolidated item, and thus the behavior of the <see cref="ChartSeriesEventArgs.TryGetSeriesItems">TryGetSeriesItems</see> method.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    public enum ConsolidatedItemHitTestBehavior
    {
        /// <summary>
        /// The consolidated item is the artifact of a single index from one or more series. The hit test will return the item at the specific
        /// index given. Because the item may be consolidated, this single index query may return multiple isolated items back. This is the default behavior.
        /// </summary>
        Basic,

        /// <summary>
        /// The consolidated item is the artifact of a single index from one or more series. The hit test will return the item at the specific
        /// index given and the callout will treat the item at this  index as a node that does not span across multiple indices which may have been
        /// condensed when rendering the chart.
        /// </summary>
        NearestY
    }

    /// <summary>
    /// Defines the position of consolidated items.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum ConsolidatedItemsPosition
    {
        /// <summary>
        /// Specifies that consolidated items should be positioned at the minimum value.
        /// </summary>
        Minimum,

        /// <summary>
        /// Specifies that consolidated items should be positioned at the maximum value.
        /// </summary>
        Maximum,

        /// <summary>
        /// Specifies that consolidated items should be positioned at the median point of the minimum and maximum values.
        /// </summary>
        Median,

        /// <summary>
        /// Specifies that consolidated items should use the relative minimum coordinate.
        /// </summary>
        RelativeMinimum,

        /// <summary>
        /// Specifies that consolidated items should use the relative maximum coordinate.
        /// </summary>
        RelativeMaximum,
    }

    /// <summary>
    /// Specifies how to show the crosshairs for specific orientation when the mouse hovers over the chart.
    /// </summary>
    [DontHide]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum CrosshairsDisplayMode
    {
        /// <summary>
        /// The crosshairs display mode is chosen depending on the configuration of the chart.
        /// </summary>
        Auto,

        /// <summary>
        /// Do not display any crosshairs.
        /// </summary>
        None,

        /// <summary>
        /// Display horizontal crosshairs.
        /// </summary>
        Horizontal,

        /// <summary>
        /// Display vertical crosshairs.
        /// </summary>
        Vertical,

        /// <summary>
        /// Display both vertical and horizontal crosshairs.
        /// </summary>
        Both
    }

    /// <summary>
    /// Defines available position for the data tooltip layer relative to the plot area.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    [TSWidget]
    public enum DataToolTipLayerPosition
    {
        /// <summary>
        /// Specifies that the tooltip layer position is automatically determined (default).
        /// </summary>
        Auto,

        /// <summary>
        /// Specifies that the tooltip layer should be positioned outside of the start of the series.
        /// </summary>
        OutsideStart,

        /// <summary>
        /// Specifies that the tooltip layer should be positioned inside of the start of the series.
        /// </summary>
        InsideStart,

        /// <summary>
        /// Specifies that the tooltip layer should be positioned inside of the end of the series.
        /// </summary>
        InsideEnd,

        /// <summary>
        /// Specifies that the tooltip layer should be positioned outside of the end of the series.
        /// </summary>
        OutsideEnd,
    }
}
