using Synetors.Olap;
using System.Windows.Input;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Command source that resolves the commands of the <see cref="AdvancedFilterFieldControl"/>.
    /// </summary>
    public class AdvancedFilterFieldCommandSource : CommandSource
    {
        #region Properties

        /// <summary>
        /// Gets or sets the type of the command to resolve.
        /// </summary>
        public AdvancedFilterFieldCommandType CommandType
        {
            get;
            set;
        }

        #endregion // Properties

        #region Methods. Private

        /// <summary>
        /// Creates the command that matches the <see cref="CommandType"/>.
        /// </summary>
        /// <returns>The resolved command, or null if the type is not known.</returns>
        protected override ICommand ResolveCommand()
        {
            switch (this.CommandType)
            {
                case AdvancedFilterFieldCommandType.AddLabelCondition:
                    return new AdvancedFilterFieldAddLabelConditionCommand();
                case AdvancedFilterFieldCommandType.RemoveLabelCondition:
                    // The condition to remove is taken from the DataContext of the source element,
                    // for example a row in a template. When it is not an ILabelConditionViewModel,
                    // it becomes null and the command does nothing.
                    object target = this.SourceElement != null ? this.SourceElement.DataContext : null;
                    return new AdvancedFilterFieldRemoveLabelConditionCommand()
                    {
                        ConditionToRemove = target as ILabelConditionViewModel
                    };
                case AdvancedFilterFieldCommandType.ClearLabelConditions:
                    return new AdvancedFilterFieldClearLabelConditionsCommand();
                case AdvancedFilterFieldCommandType.SelectHierarchySubTree:
                    string targetText = null;
                    // The search text is read only when the source is a TextBox. Otherwise it
                    // stays null.
                    System.Windows.Controls.TextBox targetControl = this.SourceElement as System.Windows.Controls.TextBox;
                    if( targetControl != null )
                    {
                        targetText = targetControl.Text;
                    }
                    return new AdvancedFilterFieldSelectHierarchySubTreeCommand()
                    {
                        SearchText = targetText
                    };
                default:
                    // Any unknown CommandType leaves the source without a command.
                    return null;
            }
        }

        #endregion // Methods
    }
}
