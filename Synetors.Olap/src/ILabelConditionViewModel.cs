using System.Collections.Generic;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
    /// <summary>
    /// An interface exposing the view model for label filter conditions
    /// </summary>
    public interface ILabelConditionViewModel : IViewModel
    {
        /// <summary>
        /// Gets the <see cref="Synetors.Olap.IFilterExpression"/> object associated to the view.
        /// </summary>
        IFilterExpression Expression { get; }

        /// <summary>
        /// Defines whether the associated view is in a state that allows
        /// the capture of the filter information.
        /// </summary>
        bool IsComplete { get; }

        /// <summary>
        /// Gets a collection containing the available condition for label filters.
        /// </summary>
        IEnumerable<LabelFilterConditionWrapper> LabelFilterConditions { get; }

        /// <summary>
        /// Gets a collection of levels containing the available level talbe options.
        /// </summary>
        IEnumerable<ILevel> Levels { get; }

        /// <summary>
        /// Gets and sets the currently selected <see cref="Synetors.Olap.Data.ILevel"/> object.
        /// </summary>
        ILevel SelectedLevel { get; set; }

        /// <summary>
        /// Gets and sets the currently selected <see cref="LabelFilterCondition"/> object.
        /// </summary>
        LabelFilterConditionWrapper SelectedLabelFilterCondition { get; set; }

        /// <summary>
        /// Gets or sets the vlue for the current label filter condition.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Updates the internal <see cref="Expression"/> with the information in the current view.
        /// </summary>
        void UpdateExpression();
    }
}
