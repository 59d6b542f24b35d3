using System;
using Synetors.Olap;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Defines a command that removes a label condition.
    /// </summary>
    public class AdvancedFilterFieldRemoveLabelConditionCommand : CommandBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets which condition will be removed when the command is executed.
        /// </summary>
        public ILabelConditionViewModel ConditionToRemove
        { 
            get; 
            set;
        }

        #endregion // Properties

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
            // Both a target and a condition are needed. A missing condition makes the command do
            // nothing.
            if (target != null &&
                this.ConditionToRemove != null)
            {
                target.RemoveLabelCondition(this.ConditionToRemove);
            };

            // Marked handled even when nothing was removed.
            this.CommandSource.Handled = true;
            base.Execute(parameter);
        }

        #endregion // Public

        #endregion // Methods
    }
}
