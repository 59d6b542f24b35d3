using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Synetors.Olap;
using Synetors.Olap.Data;
using Synetors.Shared;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Represents a control that can be used to filter field values.
    /// </summary>
    [TemplateVisualState(Name = "TopCount", GroupName = "ValueFilters")]
    public class AdvancedFilterFieldControl : Control, ICommandTarget
    {
        #region Members

        /// <summary>
        /// Identifies the <see cref="ViewModel"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register("ViewModel", typeof(IAdvancedFilterViewModel), typeof(AdvancedFilterFieldControl), new PropertyMetadata(null));

        #endregion // Members

        #region Constructors

        /// <summary>   
        /// Class constructor.
        /// </summary>
        public AdvancedFilterFieldControl()
        {
            // Tells WPF to look up this control's default template by its own type.
            this.DefaultStyleKey = typeof(AdvancedFilterFieldControl);
        }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the set of data that is represented by the <see cref="AdvancedFilterFieldControl"/>.
        /// </summary>
        public IAdvancedFilterViewModel ViewModel
        {
            get { return (IAdvancedFilterViewModel)this.GetValue(AdvancedFilterFieldControl.ViewModelProperty); }
            set { this.SetValue(AdvancedFilterFieldControl.ViewModelProperty, value); }
        }

        #endregion // Properties

        #region Methods

        #region Public

        /// <summary>
        /// Adds a new <see cref="ILabelConditionViewModel"/> to the control.
        /// </summary>
        public void AddLabelCondition()
        {
            // Throws when ViewModel has not been set. The commands pass the control without
            // checking its ViewModel.
            this.ViewModel.AddLabelCondition();
        }

        /// <summary>
        /// Removes a <see cref="ILabelConditionViewModel"/> from the control.
        /// </summary>
        /// <param name="labelCondition">The label condition to remove.</param>
        public void RemoveLabelCondition(ILabelConditionViewModel labelCondition)
        {
            this.ViewModel.RemoveLabelCondition(labelCondition);
        }

        /// <summary>
        /// Clears the <see cref="ILabelConditionViewModel"/> from the control.
        /// </summary>
        public void ClearLabelConditions()
        {
            this.ViewModel.ClearLabelConditions();
        }

        #region ICommandTarget Members

        /// <summary>
        /// Returns a value that indicates whether this object supports a specific command.
        /// </summary>
        /// <param name="command">The command to search for.</param>
        /// <returns>
        /// True if this object supports the specified command; otherwise, false.
        /// </returns>
        bool ICommandTarget.SupportsCommand(ICommand command)
        {
            // Only these four commands are handled here. All other commands go to other targets.
            if (command is AdvancedFilterFieldAddLabelConditionCommand ||
                command is AdvancedFilterFieldRemoveLabelConditionCommand ||
                command is AdvancedFilterFieldClearLabelConditionsCommand || 
                command is AdvancedFilterFieldSelectHierarchySubTreeCommand)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a parameter for a specific command.
        /// </summary>
        /// <param name="source">The source of the command.</param>
        /// <returns>
        /// The parameter for the specified command; otherwise, false.
        /// </returns>
        object ICommandTarget.GetParameter(CommandSource source)
        {
            if (source.Command is AdvancedFilterFieldAddLabelConditionCommand ||
                source.Command is AdvancedFilterFieldRemoveLabelConditionCommand ||
                source.Command is AdvancedFilterFieldClearLabelConditionsCommand || 
                source.Command is AdvancedFilterFieldSelectHierarchySubTreeCommand)
            {
                // Each of these commands receives the control itself and casts it back in Execute.
                return this;
            }

            // Returns false rather than null for commands that are not supported.
            return false;
        }

        #endregion // ICommandTarget Members

        #endregion // Public

        #endregion // Methods
    }
}
