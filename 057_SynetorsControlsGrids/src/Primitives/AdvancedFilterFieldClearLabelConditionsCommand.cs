using System;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Defines a command that clears all label conditions.
    /// </summary>
    public class AdvancedFilterFieldClearLabelConditionsCommand : CommandBase
    {
        #region Methods

        #region Public

        /// <summary>
        /// Returns a Boolean indicating if the command can be executed based
        /// on the specific parameter value.
        /// </summary>
        /// <param name="parameter">The data to be used by the command.</param>
        /// <returns>True if the command can be executed; otherwise, false.</returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Invoked when the underlying element fires an event that invokes
        /// the command.
        /// </summary>
        /// <param name="parameter">The data to be used by the command.</param>
        public override void Execute(object parameter)
        {
            AdvancedFilterFieldControl target = parameter as AdvancedFilterFieldControl;
            // A parameter that is not the filter control is ignored.
            if (target != null)
            {
                target.ClearLabelConditions();
            };

            // Always marks the source as handled, even when nothing was cleared.
            this.CommandSource.Handled = true;
            base.Execute(parameter);
        }

        #endregion // Public

        #endregion // Methods
    }
}
