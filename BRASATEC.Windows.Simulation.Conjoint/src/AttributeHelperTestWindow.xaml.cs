/*
 * Shows a test window whose view model holds a fixed conjoint attribute table and a single concept
 * row, plus a checkbox behavior. The window gets its view model from the static Create factory.
 * Create first fills AttributeInfo from CreateAttributeTable, then reads that table to give the
 * concept one empty entry per attribute. ParentCheckBoxBehavior stands apart and acts on any
 * CheckBox it is attached to.
 */
using System.Windows;
using BRASATEC.Application;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for AttributeHelperTestWindow.xaml
    /// </summary>
    internal partial class AttributeHelperTestWindow : Window
    {
        public AttributeHelperTestWindow()
        {
            InitializeComponent();

            // In the XAML designer the constructor stops here, so no attribute table or view model
            // is built and DataContext stays unset.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            DataContext = AttributeHelperTestViewModel.Create();
        }
    }

    internal class AttributeHelperTestViewModel : Desktop.Wpf.Application.ViewModelBase
    {
        #region Data

        private bool isdirty;

        #endregion Data


        #region Constructor

        /// <summary>
        /// Private so that instances come only from Create, which sets AttributeInfo and Concepts;
        /// SelectedDataItems starts as an empty collection.
        /// </summary>
        private AttributeHelperTestViewModel()
        {
            SelectedDataItems = new System.Collections.ObjectModel.ObservableCollection<Desktop.Wpf.Application.BindableDynamicDictionary>();
        }

        public static AttributeHelperTestViewModel Create()
        {
            AttributeHelperTestViewModel view = new AttributeHelperTestViewModel
            {
                AttributeInfo = CreateAttributeTable()
            };
            var concepts = new System.Collections.ObjectModel.ObservableCollection<Desktop.Wpf.Application.BindableDynamicDictionary>();
            var concept = new Desktop.Wpf.Application.BindableDynamicDictionary();

            // This loop reads AttributeInfo right after the initializer, so the table must already
            // be filled; each attribute adds one key, its label, with an empty string as its
            // starting value.
            for(int iAttrib = 0; iAttrib < view.AttributeInfo.AttributeCount; iAttrib++)
                concept[view.AttributeInfo.GetAttributeLabel(iAttrib)] = string.Empty;

            concepts.Add(concept);

            // The new collection copies the items of the temporary list, so Concepts holds the
            // same single dictionary instance, not a copy of it.
            view.Concepts = new System.Collections.ObjectModel.ObservableCollection<Desktop.Wpf.Application.BindableDynamicDictionary>(concepts);
            return view;
        }

        #endregion Constructor


        /// <summary>
        /// Builds three attributes with three labelled levels each; Size and Price also pass a rank
        /// order, and Price passes a further flag.
        /// </summary>
        static AttributeTable CreateAttributeTable()
        {
            const string strAttribute_Brand = "Brand";
            const string strAttribute_Size = "Size";
            const string strAttribute_Price = "Price";

            AttributeTable table = new AttributeTable();

            var attr = new Data.Conjoint.Attribute(strAttribute_Brand);
            attr.AddLevel(new AttributeLevel() { Label = "BrandA", Value = 1 });
            attr.AddLevel(new AttributeLevel() { Label = "BrandB", Value = 2 });
            attr.AddLevel(new AttributeLevel() { Label = "BrandC", Value = 3 });
            table.AddAttribute(attr);

            attr = new Data.Conjoint.Attribute(strAttribute_Size, AttributeRankOrder.Ascending);
            attr.AddLevel(new AttributeLevel() { Label = "Small", Value = 1 });
            attr.AddLevel(new AttributeLevel() { Label = "Medium", Value = 2 });
            attr.AddLevel(new AttributeLevel() { Label = "Large", Value = 3 });
            table.AddAttribute(attr);

            attr = new Data.Conjoint.Attribute(strAttribute_Price, AttributeRankOrder.Descending, true);
            attr.AddLevel(new AttributeLevel() { Label = "Cheap", Value = 1.10 });
            attr.AddLevel(new AttributeLevel() { Label = "Average", Value = 2.22 });
            attr.AddLevel(new AttributeLevel() { Label = "Expensive", Value = 3.333});
            table.AddAttribute(attr);
            return table;

        }

        #region Properties

        public IAttributeInfo AttributeInfo { get; private set; }

        public System.Collections.ObjectModel.ObservableCollection<Desktop.Wpf.Application.BindableDynamicDictionary> Concepts { get; private set; }

        public bool IsDirty
        {
            get { return this.isdirty; }
            internal set
            {
                this.isdirty = value;
                // Raises change notification on every set, even when the value is unchanged, so
                // bindings to IsDirty refresh.
                this.RaisePropertyChanged("IsDirty");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Desktop.Wpf.Application.BindableDynamicDictionary> SelectedDataItems { get; set; }

        #endregion Properties

    }

    /// <summary>
    /// Keeps a user click from leaving a three-state checkbox in the null state.
    /// The subject has three states: null, false, and true.
    /// </summary>
    internal class ParentCheckBoxBehavior : System.Windows.Interactivity.Behavior<System.Windows.Controls.CheckBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Click += new RoutedEventHandler(Click);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Removing a new delegate still detaches the handler added in OnAttached, because
            // delegates compare equal by target and method.
            this.AssociatedObject.Click -= new RoutedEventHandler(Click);
        }

        private void Click(object sender, RoutedEventArgs e)
        {
            var checkbox = (System.Windows.Controls.CheckBox)sender;
            // WPF raises Click after the toggle has already changed IsChecked, and with
            // IsThreeState a click from true lands on null. Forcing false here makes user clicks
            // alternate between false and true, while code can still set null.
            if (checkbox.IsChecked == null)
            {
                checkbox.IsChecked = false;
            }
        }
    }
}
