/*
 * Holds the editable state of one demographic variable (label, data type, categories, import flag)
 * for data binding, built from and turned back into a DemographicVariable. Create fills it from
 * the model, SetCategories replaces its categories, and ToModel builds a new model from the
 * current values. Each category is a nested view model whose setters rewrite numeric text in the
 * app's current culture before storing it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using BRASATEC.Data;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using System.Globalization;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class DemographicVariableViewModel : ViewModelBase
    {
        #region Private Fields

        private string label = string.Empty;
        private VariableDataType type;
        private ObservableCollection<CategoryViewModel> categories = new ObservableCollection<CategoryViewModel>();
        /// <summary>
        /// Variables start out included in the import unless Create is given false.
        /// </summary>
        private bool includeinimport = true;

        #endregion
        #region Public Properties

        public string Label
        {
            get { return label; }
            set
            {
                if(value != label)
                {
                    label = value;
                    RaisePropertyChanged("Label");
                }
            }
        }
        public VariableDataType Type
        {
            get { return type; }
            set
            {
                if (value != type)
                {
                    type = value;
                    RaisePropertyChanged("Type");
                }
            }
        }
        public ObservableCollection<CategoryViewModel> Categories
        {
            get { return categories; }
            set
            {
                if(value != categories)
                {
                    categories = value;
                    // Each category gets a handler, so any edit to a category's Label or Value is
                    // raised on this object as a "Categories" change.
                    foreach (var c in categories)
                    {
                        c.PropertyChanged += (sender, e) =>
                        {
                            RaisePropertyChanged("Categories");
                        };
                    }
                    RaisePropertyChanged("Categories");
                }
            }
        }
        public bool IncludeInImport
        {
            get { return includeinimport; }
            set
            {
                if(value != includeinimport)
                {
                    includeinimport = value;
                    RaisePropertyChanged("IncludeInImport");
                }
            }
        }

        #endregion
        #region Public Methods

        public static DemographicVariableViewModel Create(DemographicVariable demo, bool include = true)
        {
            var vm = new DemographicVariableViewModel();
            vm.Label = demo.Label.Copy();
            vm.Type = demo.VariableType;
            // With no source categories, the empty collection from the field initializer stays in
            // place, and no handlers are attached.
            if (demo.Categories != null && demo.Categories.Count() > 0)
                vm.Categories = new ObservableCollection<CategoryViewModel>(demo.Categories.Select(c => CategoryViewModel.Create(c.Label.Copy(), c.Value.Copy())));
            vm.IncludeInImport = include;
            return vm;
        }
        /// <summary>
        /// Categories is never null here, so the model always gets an array, which is empty when
        /// there are no categories.
        /// </summary>
        public DemographicVariable ToModel()
        {
            return new DemographicVariable()
            {
                Label = Label.Copy(),
                VariableType = Type,
                Categories = Categories.Select(c => new DemographicVariable.Category() { Label = c.Label.Copy(), Value = c.Value.Copy() }).ToArray()
            };
        }
        /// <summary>
        /// Replaces the categories through the Categories setter, so the new items get change
        /// handlers. If preserveexistinglabels is set, labels the user already gave are kept for
        /// values that still exist. For example, an old category with Value "1" and Label "Male",
        /// followed by new categories (Label "1", Value "1") and (Label "2", Value "2"), gives "1"
        /// the label "Male" while "2" keeps "2".
        /// </summary>
        public void SetCategories(IEnumerable<DemographicVariable.Category> categories, bool preserveexistinglabels)
        {
            if(categories != null && categories.Count() > 0)
            {
                // The value-to-label map must be taken before Categories is replaced; afterwards
                // the old labels are gone.
                Dictionary<string, string> values = preserveexistinglabels ? Categories.ToDictionary(k => k.Value, v => v.Label) : null;
                Categories = new ObservableCollection<CategoryViewModel>(categories.Select(c => CategoryViewModel.Create(c.Label.Copy(), c.Value.Copy())));
                if(values != null && values.Count() > 0)
                {
                    foreach (var value in values.Keys)
                    {
                        // Old and new values were normalized by the same setter, so they compare
                        // as plain strings.
                        var cat = Categories.Where(c => c.Value == value).FirstOrDefault();
                        if (cat != null)
                            cat.Label = values[value];
                    }
                }
            }
            else
            {
                // Null or empty input empties the existing collection in place rather than
                // replacing it.
                Categories.Clear();
            }
        }
        #endregion
        #region CategoryViewModel
        internal class CategoryViewModel : ViewModelBase
        {
            #region Fields
            string label = string.Empty;
            string value = string.Empty;
            #endregion

            #region Properties

            [Description("Category Label")]
            public string Label
            {
                get
                {
                    return label;
                }
                set
                {
                    // Text that parses as a number under NumberStyles.Any and the app culture is
                    // stored as NoScientificNotation formats it, so input like "1e3" is parsed as
                    // 1000 and stored in that form. Other text is stored unchanged.
                    double result = 0;
                    if (double.TryParse(value, System.Globalization.NumberStyles.Any, SimulatorApp.AppSettings.CurrentCulture, out result))
                        value = result.NoScientificNotation(SimulatorApp.AppSettings.CurrentCulture);
                    if(value != label)
                    {
                        label = value;
                        RaisePropertyChanged("Label");
                    }
                }
            }

            [Description("Category Value")]
            public string Value
            {
                get
                {
                    return value;
                }
                set
                {
                    // Normalized the same way as Label, so matching on Value in SetCategories
                    // compares formatted numbers.
                    double result = 0;
                    if (double.TryParse(value, System.Globalization.NumberStyles.Any, SimulatorApp.AppSettings.CurrentCulture, out result))
                        value = result.NoScientificNotation(SimulatorApp.AppSettings.CurrentCulture);
                    if (value != this.value)
                    {
                        this.value = value;
                        RaisePropertyChanged("Value");
                    }
                }
            }

            #endregion

            #region Constructor

            /// <summary>
            /// Private, so instances come only from Create, which sends both fields through the
            /// normalizing setters.
            /// </summary>
            CategoryViewModel() { }

            #endregion
            #region Public Methods

            public static CategoryViewModel Create(string label, string value)
            {
                return new CategoryViewModel()
                {
                    Label= label,
                    Value = value,
                };
            }
            #endregion
        }
        #endregion
    }
}
