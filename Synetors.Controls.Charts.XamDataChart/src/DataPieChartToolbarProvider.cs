/*
 * Gives the DataPieChart toolbar a ShowGridlines checkbox that shows or hides the angle axis
 * gridlines by setting AngleAxisMajorStroke to a brush or to null. The checkbox reads as checked
 * whenever that stroke is non-null, and is updated again when the property changes on the chart.
 * Hiding the gridlines keeps the current brush, so showing them again restores it. If no brush was
 * kept, the chart's default axis stroke is used instead.
 */
using Synetors.Controls.Toolbar;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Charts;

internal class DataPieChartToolbarProvider : DomainChartToolbarProvider
{

    #region Members

    /// <summary>
    /// Brush taken off the chart when gridlines were last hidden; null until the first hide.
    /// </summary>
    Brush _xAxisMajorStrokeBrush;

    #endregion

    #region ToolActions

    protected override void ConfigureActionStateOverride(IDomainChartLike target, ToolActionInfo info)
    {
        var chart = (DataPieChart)target;

        switch (info.Name) {
            case "ShowGridlines":
                ((ToolActionCheckboxInfo)info).IsChecked = chart.AngleAxisMajorStroke != null;
                break;
        }
    }
    protected override void OnTargetPropertyChangedOverride(IDomainChartLike target, string propertyName, object oldValue, object newValue)
    {
        var chart = (DataPieChart)target;

        switch (propertyName) {
            case "AngleAxisMajorStroke":
                this.NotifyCommandChanged("ShowGridlines", ToolCommandStateType.CheckedChanged, (object)(chart.AngleAxisMajorStroke != null));
                break;
        }
    }

    #endregion

    #region ToolGridActions

    protected override void OnGridCommand(IDomainChartLike target, ToolCommand command)
    {
        var chart = (DataPieChart)target;

        if (IsCommandEnabled(command, "ShowGridlines")) {
            if (chart.AngleAxisMajorStroke == null) {
                if (_xAxisMajorStrokeBrush != null) {
                    chart.AngleAxisMajorStroke = _xAxisMajorStrokeBrush;
                }
                else {
                    // Nothing has been kept yet, so fall back to the chart's default axis major
                    // stroke.
                    chart.AngleAxisMajorStroke = chart.DataChart.DefaultAxisMajorStroke;
                }
            }
        }
        else {
            if (chart.AngleAxisMajorStroke != null) {

                // Keep the brush before clearing it so that a later show restores the same look.
                _xAxisMajorStrokeBrush = chart.AngleAxisMajorStroke;
                chart.AngleAxisMajorStroke = null;
            }
        }
    }
    #endregion



}
