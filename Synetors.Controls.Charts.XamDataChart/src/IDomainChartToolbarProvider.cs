/*
 * Supplies toolbar actions for domain-chart-like targets, handles command execution and reports
 * command state through CommandChanged.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Toolbar;

namespace Synetors.Controls.Charts
{
    internal interface IDomainChartToolbarProvider
    {
        object Container
        {
            get;
            set;
        }

        Action<ToolCommandStateChanged> CommandChanged
        {
            get;
            set;
        }

        /// <summary>
        /// Receives existing action infos and a set of context accessors along with the target, and
        /// returns the actions to show.
        /// </summary>
        ToolActionInfo[] GetDesiredToolbarActions(IDomainChartLike target, ToolActionInfo[] infos, HashSet<IToolbarContextAccessor> accessors);

        ToolCommandExecutionState OnToolCommandExecuting(IDomainChartLike target, ToolCommand command);
        void OnTargetPropertyChanged(IDomainChartLike target, string propertyName, object oldValue, object newValue);
    }
}
