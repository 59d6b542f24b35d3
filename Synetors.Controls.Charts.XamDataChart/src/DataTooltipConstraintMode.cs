using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Enumeration of available modes for DataTooltipConstraintMode property.
    /// </summary>
    [JAVADontHideAttribute]
    [SwiftWidgetAttribute]
    [KotlinWidgetAttribute]
    [XamWidgetAttribute]
    [UwpWidgetAttribute]
    [WFWidget]
    public enum DataTooltipConstraintMode
    {
        /// <summary>
        /// Constrains DataTooltips to the PlotArea in the default style and template. In a customized Template, it constrains to the ChartArea.
        /// </summary>
        Auto,

        /// <summary>
        /// Will continue to show DataToolTips beyond the chart bounds.
        /// </summary>
        Application,

        /// <summary>
        /// Does not constrain DataToolTips inside of the PlotArea but instead constrains them to their ChartArea.
        /// </summary>
        Chart,

        /// <summary>
        /// DataTooltips are constrained to the PlotArea with customized template.
        /// </summary>
        PlotArea,
        /// <summary>
        /// DataTooltips have no constraints and appear within the bounds.
        /// </summary>
        None
    }
}
