/*
 * Holds the code-behind for the rule management control and its two view models. The manager keeps
 * a list of rule view models, starting with one rule that it selects. Each rule holds a property
 * path, the operations offered for it, the chosen operation and a comparison value. Every setter
 * raises a change notification so bound controls refresh.
 */
using Synetors.Windows.DataPresenter;
using System;
using System.Collections.ObjectModel;

using System.Linq;
using System.Windows.Controls;
using WpfApp3.Operations;

namespace WpfApp3
{
    /// <summary>
    /// Interaction logic for ValidationRuleManagementView.xaml
    /// </summary>
    public partial class ValidationRuleManagementView : UserControl
    {
        public ValidationRuleManagementView()
        {
            InitializeComponent();
        }
    }




    public class ValidationRuleManagementViewModel : ObservableObject
    {
        public ObservableCollection<ValidationRuleViewModel> Rules { get { return rules; } set { rules = value; OnPropertyChanged(); } }
        ObservableCollection<ValidationRuleViewModel> rules
            = new ObservableCollection<ValidationRuleViewModel>();

        public ValidationRuleViewModel SelectedRule { get { return selectedRule; } set { selectedRule = value; OnPropertyChanged(); } }
        ValidationRuleViewModel selectedRule;
  

        public ValidationRuleManagementViewModel()
        {
            // One rule is added before First is called, so First always finds an element and never
            // throws.
            Rules.Add(new ValidationRuleViewModel());
            SelectedRule = Rules.First();
        }
    }

    public class ValidationRuleViewModel : ObservableObject
    {
        public string PropertyPath
        {
            get { return propertyPath; }

            set
            {
                // An unchanged path returns early, so the operators are not rebuilt and no
                // notification is raised.
                if (propertyPath == value) return;
                if (!IsValidPath(propertyPath)) return;
                propertyPath = value;
                // The operators are replaced before the path notification fires, so listeners
                // reacting to the new path already see the new list.
                ChangeOperators();
                OnPropertyChanged();
            }
        }

        public Operators Operators { get { return operators; } set { operators = value; OnPropertyChanged(); } }
        public Operation SelectedOperation { get { return selectedOperation; } set { selectedOperation = value; OnPropertyChanged(); } }
   
        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                OnPropertyChanged();
            }
        }

        Operators operators;
        string propertyPath;
        Operation selectedOperation;
        object value;

        public ValidationRuleViewModel()
        {
            // Building the operators here means Operators is never null, even before any path is
            // set.
            ChangeOperators();
        }

        void ChangeOperators()
        {
            OperatorType operatorType = GetPropertyType();
            // The new list replaces the old one, but SelectedOperation is left as it was. It can
            // therefore still refer to an instance from the previous list.
            Operators = new Operators(operatorType);
        }

        OperatorType GetPropertyType()
        {
            // DateTime is returned for every path, so each rule is offered the six equality and
            // ordering operations.
            return OperatorType.DateTime;          
        }

        bool IsValidPath(string path)
        {
            return true;
        }
    }
}
