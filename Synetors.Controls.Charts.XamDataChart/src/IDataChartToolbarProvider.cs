/*
 * Lets a toolbar ask a data chart for its tool actions, handle executing commands and hear about
 * chart property changes.
 */
using Synetors.Controls.Toolbar;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
using System.Windows;
using System.Windows.Controls;
using Synetors.Shared;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    internal interface IDataChartToolbarProvider
    {
		object Container
        {
            get;
            set;
        }
        ToolActionInfo[] GetDesiredToolbarActions(SeriesViewer target);

        /// <summary>
        /// Returns the execution state so the toolbar learns how the chart handled the command.
        /// </summary>
        ToolCommandExecutionState OnToolCommandExecuting(SeriesViewer target, ToolCommand command);
        void OnTargetPropertyChanged(SeriesViewer target, string propertyName, object oldValue, object newValue);
    }
}
