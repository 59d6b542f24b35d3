using System;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Defines a command that adds a label condition.
    /// </summary>
    public class AdvancedFilterFieldAddLabelConditionCommand : CommandBase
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
            // Does nothing when the parameter is not the filter control, but still marks the
            // source as handled.
            AdvancedFilterFieldControl target = parameter as AdvancedFilterFieldControl;
            if (target != null)
            {
                target.AddLabelCondition();
            };

            // Marked handled before the base call, whether or not any work was done.
            this.CommandSource.Handled = true;
            base.Execute(parameter);
        }

        #endregion // Public

        #endregion // Methods
    }
}
