using System;
using System.Linq;

using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Specifies the type of series displayed by a category chart.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum CategoryChartType
    {
        /// <summary>
        /// Line series.
        /// </summary>
        Line,

        /// <summary>
        /// Area series.
        /// </summary>
        Area,

        /// <summary>
        /// Column series.
        /// </summary>
        Column,

        /// <summary>
        /// Point series.
        /// </summary>
        Point,

        /// <summary>
        /// Step line series.
        /// </summary>
        StepLine,

        /// <summary>
        /// Step area series.
        /// </summary>
        StepArea,

        /// <summary>
        /// Spline series.
        /// </summary>
        Spline,

        /// <summary>
        /// Spline area series.
        /// </summary>
        SplineArea,

        /// <summary>
        /// Waterfall series.
        /// </summary>
        Waterfall,

        /// <summary>
        /// The series type is chosen automatically.
        /// </summary>
        Auto,
    }

    /// <summary>
    /// Specifies how columns are rendered depending on whether an associated category on the <see cref="CategoryAxisBase"/> is not found on one or more other <see cref="CategorySeries"/> objects.
    /// </summary>
    [DontHide]
    [XamWidget]
    [SwiftWidget]
    public enum CategoryCollisionMode
    {
        /// <summary>
        /// Specifies that regardless of an missing categories the columns on each series should be rendered as if every series did have one of each category.
        /// </summary>
        WholeColumn,

        /// <summary>
        /// Specifies that column height can differ from whole column if category can not be found on another series.
        /// </summary>
        MatchHeight,
    }

    #region AngularCategoryMode enum

    /// <summary>
    /// Defines angular category modes.
    /// </summary>
    internal enum CategoryMode
    {
        /// <summary>
        /// Angular categorical scale where each category is placed on its own column with no or equal space between them.
        /// </summary>
        Mode0,

        /// <summary>
        /// Angular categorical axis scale where each category is placed in the center of column's width and the last category
        /// is placed at the angular minimum.
        /// </summary>
        Mode1,

        /// <summary>
        /// This member has no explicit value, so it is 2 by position. Adding a member before it
        /// changes that number.
        /// </summary>
        Mode2,
    }

    #endregion // AngularCategoryMode enum

    /// <summary>
    /// Specifies the different modes in which the series markers could be highlighted when the 'highlight' effect is applied.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    public enum CategoryItemHighlightType
    {
        /// <summary>
        /// This mode will set the auto highlight mode based on the CategoryStyle on the series.
        /// </summary>
        Auto,
        /// <summary>
        /// This mode will show the markers as being highlighted when the mouse is hovering over them.
        /// </summary>
        Marker,

        /// <summary>
        /// This mode will show the shape portion of the series as being highlighted when the mouse is hovering over them.
        /// </summary>
        Shape
    }
    /// <summary>
    /// Defines how category series markers avoid colliding with each other.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    public enum CategorySeriesMarkerCollisionAvoidance
    {
        /// <summary>
        /// Do not apply any collision avoidance.
        /// </summary>
        None,
        /// <summary>
        /// Avoid overlapping by deleting colliding markers or shifting them if possible.
        /// </summary>
        Omit
    }

    /// <summary>
    /// Defines available position for the category tooltip relative to the plot area.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    public enum CategoryTooltipLayerPosition
    {
        /// <summary>
        /// Automatically place the tooltip layer.
        /// </summary>
        Auto,

        /// <summary>
        /// Place the tooltip layer outside the series (i.e. beyond the zero coordinate of the <see cref="CategorySeries.ValueAxis"/>).
        /// </summary>
        OutsideStart,

        /// <summary>
        /// Place the tooltip layer inside the series (i.e. toward the zero coordinate of the <see cref="CategorySeries.ValueAxis"/>).
        /// </summary>
        InsideStart,

        /// <summary>
        /// Place the tooltip layer inside the far end of the series (i.e. away from the zero coordinate of the <see cref="CategorySeries.ValueAxis"/>).
        /// </summary>
        InsideEnd,

        /// <summary>
        /// Place the tooltip layer outside the far end of the series (i.e. away from the zero coordinate of the <see cref="CategorySeries.ValueAxis"/>).
        /// </summary>
        OutsideEnd
    }

    /// <summary>
    /// Specifies how the series is animated when it is first rendered.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JAVADontHide]
    [WFWidget]
    public enum CategoryTransitionInMode
    {
        /// <summary>
        /// Select the animation automatically.
        /// </summary>
        Auto,

        /// <summary>
        /// Animate the series from the axis zero crossing, using <see cref="TransitionInSecondsPerItem"/> or equal time for each item.
        /// </summary>
        FromZero,

        /// <summary>
        /// Reveal the plot area from left to right.
        /// </summary>
        SweepFromLeft,

        /// <summary>
        /// Reveal the plot area from right to left.
        /// </summary>
        SweepFromRight,

        /// <summary>
        /// Reveal the plot area from top to bottom.
        /// </summary>
        SweepFromTop,

        /// <summary>
        /// Reveal the plot area from bottom to top.
        /// </summary>
        SweepFromBottom,

        /// <summary>
        /// Reveal the plot area from center horizontal (left and right sides at the same time), using <see cref="TransitionInSecondsPerItem"/> or equal time for each item.
        /// </summary>
        SweepFromCenter,

        /// <summary>
        /// Reveal the plot area from left to right.
        /// </summary>
        AccordionFromLeft,

        /// <summary>
        /// Reveal the plot area from right to left.
        /// </summary>
        AccordionFromRight,

        /// <summary>
        /// Reveal the plot area from top to bottom.
        /// </summary>
        AccordionFromTop,

        /// <summary>
        /// Reveal the plot area from bottom to top.
        /// </summary>
        AccordionFromBottom,

        /// <summary>
        /// Animate the series so that each part grows from the zero crossing, like <see cref="FromZero"/>-- in addition, the thickness of the markers or columns
        /// will grow from zero to normal thickness from first to last, with <see cref="TransitionInSecondsPerItem"/> or equal time for each item.
        /// </summary>
        Expand,

        /// <summary>
        /// Reveal the plot area starting from the minimum of the category axis.
        /// </summary>
        SweepFromCategoryAxisMinimum,

        /// <summary>
        /// Reveal the plot area starting from the maximum of the category axis.
        /// </summary>
        SweepFromCategoryAxisMaximum,

        /// <summary>
        /// Reveal the plot area starting from the minimum of the value axis.
        /// </summary>
        SweepFromValueAxisMinimum,

        /// <summary>
        /// Reveal the plot area starting from the maximum of the value axis.
        /// </summary>
        SweepFromValueAxisMaximum,

        /// <summary>
        /// Reveal the plot area in accordion fashion starting from the minimum of the category axis.
        /// </summary>
        AccordionFromCategoryAxisMinimum,

        /// <summary>
        /// Reveal the plot area in accordion fashion starting from the maximum of the category axis.
        /// </summary>
        AccordionFromCategoryAxisMaximum,

        /// <summary>
        /// Reveal the plot area in accordion fashion starting from the minimum of the value axis.
        /// </summary>
        AccordionFromValueAxisMinimum,

        /// <summary>
        /// Reveal the plot area in accordion fashion starting from the maximum of the value axis.
        /// </summary>
        AccordionFromValueAxisMaximum,

        /// <summary>
        /// Animate the series so that each part moves from the corresponding marker or column on a parent series.
        /// </summary>
        FromParent,
    }

    #region ChartContentType Enum

    /// <summary>
    /// Type of UI element make up the chart.
    /// </summary>
    internal enum ChartContentType
    {
        /// <summary>
        /// Series content.
        /// </summary>
        Series,

        /// <summary>
        /// Axis content.
        /// </summary>
        Axis,

        /// <summary>
        /// Background. This represents the chart's pane background.
        /// </summary>
        Background,
    }

    #endregion // ChartContentType Enum

    /// <summary>
    /// Specifies the way in which the chart will perform hit testing.
    /// </summary>
    [JAVADontHide]
    [SwiftWidget]
    [KotlinWidget]
    [XamWidget]
    [UwpWidget]
    [HybridJavaWidget]
    [WFWidget]
    public enum ChartHitTestMode
    {
        /// <summary>
        /// The hit testing will be performed automatically by the chart, in a mixed fashion.
        /// </summary>
        Auto,

        /// <summary>
        /// Hit testing will be performed using geometric calculations and "closest point" logic.
        /// </summary>
        Computational,

        /// <summary>
        /// Hit testing will be performed using a color-encoded picking approach that maintains a color key in offscreen memory.
        /// </summary>
        ColorEncoded,

        /// <summary>
        /// Hit testing will be performed using both color-encoded and computational methods, preferring the results of the color encoded method.
        /// </summary>
        Mixed,

        /// <summary>
        /// Hit testing will be performed using both computational and color-encoded methods, preferring the results of the computational method.
        /// </summary>
        MixedFavoringComputational,
    }

    /// <summary>
    /// Specifies which text is displayed by a data annotation label.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [JAVADontHide]
    public enum DataAnnotationDisplayMode
    {
        /// <summary>
        /// Use the same mode for each text label as it would have normally been used by <see cref="TextComponentRenderSettings.Mode">Mode</see> setting.
        /// </summary>
        Auto,

        /// <summary>
        /// Display the data value as a text label.
        /// </summary>
        DataValue,

        /// <summary>
        /// Display the data label as a text label.
        /// </summary>
        DataLabel,

        /// <summary>
        /// Display the axis value (and unit, if present) as the text label.
        /// </summary>
        AxisValue,

        /// <summary>
        /// Display the pixel value (and unit, if present) as the text label.
        /// </summary>
        PixelValue,

        /// <summary>
        /// Display the percentage of window value (as a percentage or raw fraction depending on the <see cref="TextComponentRenderSettings.PercentDisplayMode">PercentDisplayMode</see>) as the text label.
        /// </summary>
        WindowValue,

        /// <summary>
        /// Do not display the text label.
        /// </summary>
        Hidden
    }
    /// <summary>
    /// Specifies how the axes that a <see cref="DataAnnotationLayer">DataAnnotationLayer</see> should target are chosen.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [JAVADontHide]
    public enum DataAnnotationTargetMode
    {
        /// <summary>
        /// Target axes based on the types of axis to which the data source targets.
        /// </summary>
        Auto,

        /// <summary>
        /// Target all axes.
        /// </summary>
        DataSourceAxes,

        /// <summary>
        /// Target all horizontal axes.
        /// </summary>
        HorizontalAxes,

        /// <summary>
        /// Target all vertical axes.
        /// </summary>
        VerticalAxes,

        /// <summary>
        /// Target all <see cref="TimeXAxis">TimeXAxes</see> and <see cref="TimeYAxis">TimeYAxes</see>.
        /// </summary>
        TimeAxes,

        /// <summary>
        /// Target all <see cref="CategoryXAxis">CategoryXAxes</see>.
        /// </summary>
        CategoryXAxes,

        /// <summary>
        /// Target all <see cref="CategoryYAxis">CategoryYAxes</see>.
        /// </summary>
        CategoryYAxes,

        /// <summary>
        /// Target all axes with <see cref="AxisBase.IsCompanionAxis">IsCompanionAxis</see> set to true and that are <see cref="AxisOrientation.Angular">Angular</see> or <see cref="AxisOrientation.Horizontal">Horizontal</see>.
        /// </summary>
        CompanionXAxes,

        /// <summary>
        /// Target all axes with <see cref="AxisBase.IsCompanionAxis">IsCompanionAxis</see> set to true and that are <see cref="AxisOrientation.Radial">Radial</see> or <see cref="AxisOrientation.Vertical">Vertical</see>.
        /// </summary>
        CompanionYAxes,

        /// <summary>
        /// Target all axes with <see cref="AxisBase.IsCompanionAxis">IsCompanionAxis</see> set to false and that are <see cref="AxisOrientation.Angular">Angular</see> or <see cref="AxisOrientation.Horizontal">Horizontal</see>.
        /// </summary>
        PrimaryXAxes,

        /// <summary>
        /// Target all axes with <see cref="AxisBase.IsCompanionAxis">IsCompanionAxis</see> set to false and that are <see cref="AxisOrientation.Radial">Radial</see> or <see cref="AxisOrientation.Vertical">Vertical</see>.
        /// </summary>
        PrimaryYAxes,

        /// <summary>
        /// Target all axes with <see cref="NumericXAxisBase">NumericXAxes</see> that <see cref="AxisBase.IsCompanionAxis">IsCompanionAxis</see> set to false.
        /// </summary>
        NumericXAxes,

        /// <summary>
        /// Target all axes with <see cref="NumericYAxisBase">NumericYAxes</see> that <see cref="AxisBase.IsCompanionAxis">IsCompanionAxis</see> set to false.
        /// </summary>
        NumericYAxes,

        /// <summary>
        /// Do not target any axes.
        /// </summary>
        None,
    }
    /// <summary>
    /// Specifies the type of a data pie chart.
    /// </summary>
    [Widget]
    public enum DataPieChartType
    {
        /// <summary>
        /// Chose by library appropriate mode from other properties.
        /// </summary>
        Auto,

        /// <summary>
        /// Pie chart can have only one data series and data is placed around circumference.
        /// </summary>
        PieSingleRing
    }
}
