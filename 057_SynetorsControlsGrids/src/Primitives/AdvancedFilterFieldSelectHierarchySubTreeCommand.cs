using System;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Command that triggers the selection of ALL items in the set defined by
    /// viewModel.Items whose Caption contains the the defined SearchText.
    /// </summary>
    public class AdvancedFilterFieldSelectHierarchySubTreeCommand : CommandBase
    {
        #region Properties

        /// <summary>
        /// Text to search.
        /// </summary>
        public string SearchText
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
            // Every link in the chain is checked, so a control without a view model or filter view
            // model does nothing. The SearchText is passed on unchanged and may be null.
            if (target != null &&
                target.ViewModel != null &&
                target.ViewModel.FilterViewModel != null )
            {
                target.ViewModel.FilterViewModel.SelectMatchingFilterMembers(this.SearchText);
            };

            // The event is consumed even when no selection happened.
            this.CommandSource.Handled = true;
            base.Execute(parameter);
        }

        #endregion // Public

        #endregion // Methods
    }
}
