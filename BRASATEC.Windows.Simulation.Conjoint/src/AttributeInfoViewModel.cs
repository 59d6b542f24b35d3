/*
 * Lets a dialog edit the attribute labels, level labels, level values and price and continuous
 * flags copied from an IAttributeInfo model, then validates the edits and writes them back. Create
 * builds one nested view model per attribute and per level and hooks their dirty events, so a
 * later edit to any of them marks this view model dirty. The save command's can-execute check runs
 * every validation rule and fills ErrorText, while FromViewModel copies the edited values into a
 * model as a separate call. Expander states are saved and restored per attribute index under keys
 * built from breadcrumbs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Also implements IPersistUIStateInfo so the expanded or collapsed state of each attribute
    /// survives between sessions.
    /// </summary>
    internal class AttributeInfoViewModel : ViewModelBase, IPersistUIStateInfo
    {
        #region Constructor

        /// <summary>
        /// Private so that instances come only from the Create factories, which fill Attributes
        /// before any command can run.
        /// </summary>
        private AttributeInfoViewModel()
            : base()
        {
            this.CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, CanCloseWindowSave);
            this.CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
        }

        /// <summary>
        /// Allows all three kinds of editing, so the result is never read-only, and turns on the
        /// price-attribute rules in CanCloseWindowSave. With three attributes the expanded flags
        /// become true, false, false.
        /// </summary>
        public static AttributeInfoViewModel CreateForFileMenu(IAttributeInfo model)
        {
            AttributeInfoViewModel vm = AttributeInfoViewModel.Create(model, true, true, true);
            vm.IsFileMenuVersion = true;
            for (int i = 0; i < vm.Attributes.Count(); ++i)
                vm.Attributes[i].IsExpanded = (i == 0);
            return vm;
        }

        public static AttributeInfoViewModel Create(IAttributeInfo model, bool allowattlabelediting, bool allowlevellabelediting, bool allowlevelvalueediting)
        {
            AttributeInfoViewModel vm = new AttributeInfoViewModel();

            vm.Attributes = new System.Collections.ObjectModel.ObservableCollection<AttributeViewModel>();
            for (int i = 0; i < model.AttributeCount; ++i)
            {
                // Initializer order matters: IsPrice true forces IsContinuous true, and the
                // following IsContinuous assignment then restores the model's own variable type.
                // These setters also set the child's IsDirty, but the handler that forwards it is
                // attached later, so building the view model does not make the outer IsDirty true.
                AttributeViewModel attvm = new AttributeViewModel()
                {
                    AttributeLabel = model.GetAttributeLabel(i),
                    IsPrice = model.GetAttributeIsPrice(i),
                    IsContinuous = model.GetAttributeVariableType(i) == BRASATEC.Data.VariableDataType.Continuous
                };

                System.Collections.ObjectModel.ObservableCollection<AttributeLevelViewModel> attlevelvm = 
                    new System.Collections.ObjectModel.ObservableCollection<AttributeLevelViewModel>();
                // Levels are paired by index, so the value list must hold at least as many entries
                // as the label list or indexing levelvalues throws.
                List<string> levellabels = model.GetAttributeLevelLabels(i).ToList();
                List<double> levelvalues = model.GetAttributeLevelValues(i, false).ToList();
                for (int l = 0; l < levellabels.Count; ++l)
                {
                    AttributeLevelViewModel levelvm = new AttributeLevelViewModel()
                    {
                        Label = levellabels[l],
                        Value = MiscExtensions.NoScientificNotation(levelvalues[l],
                            SimulatorApp.AppSettings.CurrentCulture)
                    };
                    // The OR only ever raises the outer flag; a child going back to clean never
                    // clears it.
                    levelvm.IsDirtyChanged += (sender, args) => { vm.IsDirty |= levelvm.IsDirty; };

                    attlevelvm.Add(levelvm);
                }

                attvm.Levels = attlevelvm;

                attvm.IsDirtyChanged += (sender, args) => { vm.IsDirty |= attvm.IsDirty; };

                vm.Attributes.Add(attvm);
            }

            vm.AllowAttributeLabelEditing = allowattlabelediting;
            vm.AllowLevelLabelEditing = allowlevellabelediting;
            vm.AllowLevelValueEditing = allowlevelvalueediting;

            // When no editing is allowed, CanCloseWindowSave refuses every save with the read-only
            // message.
            vm.isreadonly = !vm.AllowAttributeLabelEditing && !vm.AllowLevelLabelEditing &&
                !vm.AllowLevelValueEditing;

            return vm;
        }

        /// <summary>
        /// Writes by index, so attinfo must have the same attribute and level counts as this view
        /// model. Continuous levels parse the Value text with the current culture, which throws on
        /// text that CanCloseWindowSave would reject, so validation should pass first. Discrete
        /// levels get their position instead: three levels are written as 1, 2, 3 whatever their
        /// text says.
        /// </summary>
        public void FromViewModel(IAttributeInfo attinfo)
        {
            for (int a = 0; a < this.Attributes.Count; ++a)
            {
                AttributeViewModel attvm = this.Attributes[a];
                attinfo.SetAttributeLabel(a, attvm.AttributeLabel);
                attinfo.SetAttributeVariableType(a, attvm.IsContinuous ? BRASATEC.Data.VariableDataType.Continuous :
                    BRASATEC.Data.VariableDataType.Discrete);
                attinfo.SetAttributeIsPrice(a, attvm.IsPrice);

                for (int l = 0; l < attvm.Levels.Count; ++l)
                {
                    AttributeLevelViewModel levelvm = attvm.Levels[l];
                    attinfo.SetAttributeLevelLabel(a, l, levelvm.Label);
                    attinfo.SetAttributeLevelValue(a, l, attvm.IsContinuous ? Convert.ToDouble(levelvm.Value, 
                        SimulatorApp.AppSettings.CurrentCulture) : (l + 1));
                }
            }
        }

        #endregion

        #region Properties

        public bool AllowAttributeLabelEditing { get; private set; }
        public bool AllowLevelLabelEditing { get; private set; }
        public bool AllowLevelValueEditing { get; private set; }

        public System.Collections.ObjectModel.ObservableCollection<AttributeViewModel> Attributes { get; set; }

        #endregion

        #region Commands

        public BasicCommand CloseWindowSaveCommand { get; private set; }
        /// <summary>
        /// Only closes the window passed as the command parameter; anything other than a Window is
        /// ignored. The command is enabled only while CanCloseWindowSave returns true.
        /// </summary>
        private void CloseWindowSave(object parameter)
        {
            Window dlg = parameter as Window;
            if (dlg != null)
                dlg.Close();
        }

        private string errortext = string.Empty;
        public string ErrorText { get { return errortext; } private set { errortext = value; this.RaisePropertyChanged("ErrorText"); } }
        /// <summary>
        /// Set only by CreateForFileMenu; it enables the two price checks at the end of validation.
        /// </summary>
        public bool IsFileMenuVersion { get; private set; }
        /// <summary>
        /// Consulted only when IsFileMenuVersion is true.
        /// </summary>
        public bool HasNoPriceAttribute { get; set; }
        /// <summary>
        /// Runs the rules in order and stops at the first failure, leaving its message in
        /// ErrorText; success clears the text. Because the uniqueness test comes before the blank
        /// test, two blank attribute labels report "must be unique" rather than "may not be blank".
        /// Labels are compared as exact strings with the default comparer.
        /// </summary>
        private bool CanCloseWindowSave(object parameter)
        {
            if (isreadonly)
            {
                this.ErrorText = "Attribute information is read only.  Changes cannot be saved.";
                return false;
            }
            if (this.Attributes.Count != this.Attributes.GroupBy(v => v.AttributeLabel).Select(grp => grp.First()).Count())
            {
                this.ErrorText = "Attribute Labels must be unique.";
                return false;
            }
            if (this.Attributes.Any(v => string.IsNullOrEmpty(v.AttributeLabel)))
            {
                this.ErrorText = "Attribute Labels may not be blank.";
                return false;
            }
            foreach (var att in this.Attributes)
            {
                if (att.Levels.Count != att.Levels.GroupBy(x => x.Label).Select(grp => grp.First()).Count())
                {
                    // Lists each label that occurs more than once. For level labels A, B, A, C, C
                    // this yields A and C, so the plural message joins them with line breaks.
                    string[] dups = att.Levels.GroupBy(x => x.Label).Where(group => group.Count() > 1).Select(group => group.Key).ToArray();
                    if (dups.Count() == 1)
                        this.ErrorText = string.Format("The following level label was duplicated in the attribute '{0}': '{1}'.",
                            att.AttributeLabel, dups.First());
                    else
                        this.ErrorText = string.Format("The following level labels were duplicated in the attribute '{0}':\n{1}",
                            att.AttributeLabel, string.Join("\n", dups));
                    return false;
                }
                if (att.Levels.Any(y => string.IsNullOrEmpty(y.Label)))
                {
                    this.ErrorText = "Level labels may not be blank.";
                    return false;
                }
                if (att.IsContinuous)
                {
                    double value;
                    // NumberStyles.Any accepts the current culture's own currency symbol, group
                    // separators and exponents, so only text that fails this parse counts as
                    // invalid.
                    if (att.Levels.Any(y => string.IsNullOrEmpty(y.Value) ||
                        !double.TryParse(y.Value, System.Globalization.NumberStyles.Any, SimulatorApp.AppSettings.CurrentCulture, out value)))
                    {
                        // The currency message is chosen when any level of the attribute contains
                        // one of these symbols, not only the level that failed to parse.
                        this.ErrorText = att.Levels.Any(y => y.Value != null && y.Value.IndexOfAny(new char[] { '$', '£', '€' }) != -1)
                            ? "Level Values may not contain currency symbols. " : "Level Values must be decimal numbers.";
                        return false;
                    }
                    // Compares the stored text, not the parsed numbers.
                    if (att.Levels.Count != att.Levels.GroupBy(x => x.Value).Select(grp => grp.First()).Count())
                    {
                        this.ErrorText = "Level Values must be unique.";
                        return false;
                    }
                    // Safe to convert here because every value parsed above; equal neighbours
                    // cannot occur since uniqueness was just checked.
                    if (!ValuesDescendingOrAscending(att.Levels.Select(x => x.Value)))
                    {
                        this.ErrorText = "Level Values must be in ascending or descending order.";
                        return false;
                    }
                }
            }
            // In file-menu mode exactly one of the two must hold: at least one attribute marked as
            // price, or the no-price box checked.
            if(this.IsFileMenuVersion && !HasNoPriceAttribute)
                if (Attributes.All(v => v.IsPrice == false))
                {
                    this.ErrorText = "Select a price attribute or check the box that no price attribute is present to continue.";
                    return false;
                }
            if(IsFileMenuVersion && HasNoPriceAttribute)
            {
                if (Attributes.Any(v => v.IsPrice == true))
                {
                    this.ErrorText = "You have selected price attributes and also checked the box that no price attribute is present.  Uncheck selected price attributes or uncheck \"no price attribute is present\" to continue.";
                    return false;
                }
            }
            this.ErrorText = string.Empty;
            return true;
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }
        /// <summary>
        /// Resets the dirty flag before closing, which also raises IsDirtyChanged for any listener.
        /// </summary>
        private void CloseWindowCancel(object parameter)
        {
            this.IsDirty = false;
            Window dlg = parameter as Window;
            if (dlg != null)
                dlg.Close();
        }

        /// <summary>
        /// Makes two passes over the values, first testing for strictly increasing order, then for
        /// strictly decreasing order. For 1, 2, 3 the first pass succeeds; for 3, 2, 1 it fails at
        /// 2 and the second pass succeeds; for 1, 3, 2 both fail. An empty or single-value sequence
        /// returns true. Each value is converted with the current culture, so non-numeric text
        /// throws.
        /// </summary>
        private bool ValuesDescendingOrAscending(IEnumerable<string> values)
        {
            bool isascending = true;
            double max = double.MinValue;
            foreach (string v in values)
            {
                double d = Convert.ToDouble(v, SimulatorApp.AppSettings.CurrentCulture);
                if (d > max)
                    max = d;
                else
                {
                    isascending = false;
                    break;
                }
            }
            if (isascending)
                return true;

            // The same flag now tracks the descending pass, with min starting above every finite
            // value.
            isascending = true;
            double min = double.MaxValue;
            foreach (string v in values)
            {
                double d = Convert.ToDouble(v, SimulatorApp.AppSettings.CurrentCulture);
                if (d < min)
                    min = d;
                else
                {
                    isascending = false;
                    break;
                }
            }
            return isascending;
        }
        #endregion

        #region AttributeViewModel

        /// <summary>
        /// Holds one level's label and value text for editing. Its own IsDirty flag is what Create
        /// forwards to the outer view model.
        /// </summary>
        internal class AttributeLevelViewModel : ViewModelBase
        {
            #region Fields

            private string label = string.Empty;
            private string value = string.Empty;
            private bool selected = false;

            #endregion

            #region Properties

            public string Label
            {
                get { return this.label; }
                set
                {
                    // Marks the level dirty only on a real change but raises PropertyChanged on
                    // every assignment.
                    if (this.label != value)
                    {
                        this.label = value;
                        this.IsDirty = true;
                    }
                    this.RaisePropertyChanged("Label");
                }
            }
            public string Value
            {
                get { return this.value; }
                set
                {
                    // Text that parses as a number is rewritten without scientific notation before
                    // the comparison, so retyping the same number in another form may not mark the
                    // level dirty. Unparsable text is stored as typed so validation can report it.
                    double dvalue = 0;
                    if (double.TryParse(value, System.Globalization.NumberStyles.Any, SimulatorApp.AppSettings.CurrentCulture, out dvalue))
                        value = MiscExtensions.NoScientificNotation(dvalue, SimulatorApp.AppSettings.CurrentCulture);

                    if (this.value != value)
                    {
                        this.value = value;
                        this.IsDirty = true;
                    }
                    this.RaisePropertyChanged("Value");
                }
            }
            /// <summary>
            /// Gets or sets wether or not this level is selected
            /// </summary>
            public bool Selected
            { 
                get { return this.selected; } 
                set {
                    this.selected = value;
                    this.RaisePropertyChanged("Selected");
                }
            }

            private bool isdirty;
            public event EventHandler IsDirtyChanged;
            /// <summary>
            /// The setter raises IsDirtyChanged on every assignment, even when the value is
            /// unchanged.
            /// </summary>
            public bool IsDirty
            {
                get { return this.isdirty; }
                internal set
                {
                    isdirty = value;
                    this.RaisePropertyChanged("IsDirty");
                    if (this.IsDirtyChanged != null)
                        this.IsDirtyChanged(this, EventArgs.Empty);
                }
            }

            #endregion
        }

        /// <summary>
        /// Holds one attribute's label, flags and level list. Its IsDirty covers its own properties
        /// only, since level changes are forwarded straight to the outer view model.
        /// </summary>
        internal class AttributeViewModel : ViewModelBase
        {
            #region Fields

            private string attributelabel = string.Empty;
            private bool iscontinuous = false;
            private bool isprice = false;
            private bool isexpanded = false;

            #endregion

            #region Properties

            public string AttributeLabel
            {
                get { return this.attributelabel; }
                set
                {
                    if (this.attributelabel != value)
                    {
                        this.attributelabel = value;
                        this.IsDirty = true;
                    }
                    this.RaisePropertyChanged("AttributeLabel");
                }
            }
            public System.Collections.ObjectModel.ObservableCollection<AttributeLevelViewModel> Levels { get; set; }
            public bool IsContinuous
            {
                get { return this.iscontinuous; }
                set
                {
                    if (this.iscontinuous != value)
                    {
                        this.iscontinuous = value;
                        this.IsDirty = true;
                    }
                    this.RaisePropertyChanged("IsContinuous");
                }
            }
            public bool IsPrice
            {
                get { return this.isprice; }
                set
                {
                    if (this.isprice != value)
                    {
                        this.isprice = value;
                        // Marking an attribute as price forces it continuous; clearing the price
                        // flag leaves IsContinuous as it is.
                        if (this.isprice && !this.IsContinuous)
                            this.IsContinuous = true;
                        this.IsDirty = true;
                    }
                    this.RaisePropertyChanged("IsPrice");
                }
            }
            /// <summary>
            /// Only view state: it does not touch IsDirty and is persisted through LoadStateInfo
            /// and SaveStateInfo.
            /// </summary>
            public bool IsExpanded
            {
                get { return this.isexpanded; }
                set
                {
                    this.isexpanded = value;
                    this.RaisePropertyChanged("IsExpanded");
                }
            }

            private bool isdirty;
            public event EventHandler IsDirtyChanged;
            public bool IsDirty
            {
                get { return this.isdirty; }
                internal set
                {
                    isdirty = value;
                    this.RaisePropertyChanged("IsDirty");
                    if (this.IsDirtyChanged != null)
                        this.IsDirtyChanged(this, EventArgs.Empty);
                }
            }

            #endregion
        }
        #endregion

        #region IPersistUIStateInfo Members

        /// <summary>
        /// Fixed by Create from the three editing flags.
        /// </summary>
        private bool isreadonly = false;
        private bool isdirty = false;

        /// <summary>
        /// With breadcrumbs Sim and Attr the key for attribute 0 is
        /// Sim.Attr.AttributeInfoViewModel.Expander0. If any key is found, attributes without a key
        /// keep their current state; the first-only default applies only when no key is found at
        /// all. Stored text must be True or False in the invariant culture, as SaveStateInfo writes
        /// it, or Convert.ToBoolean throws.
        /// </summary>
        void IPersistUIStateInfo.LoadStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs)
        {
            if (breadcrumbs == null || breadcrumbs.Count() == 0)
            {
                // default values
                for (int a = 0; a < this.Attributes.Count(); ++a)
                    this.Attributes[a].IsExpanded = (a == 0);
            }
            else
            {
                // keys: <breadcrumbs>.AttributeInfoViewModel.Expander0 .. <breadcrumbs>.AttributeInfoViewModel.ExpanderN
                string startkey = string.Join(".", breadcrumbs) + ".AttributeInfoViewModel.Expander";
                bool hasuserdefs = false;
                for (int k = 0; k < this.Attributes.Count(); ++k)
                {
                    string key = startkey + k.ToString();
                    if (stateinfostore.ContainsKey(key))
                    {
                        hasuserdefs = true;
                        this.Attributes[k].IsExpanded = Convert.ToBoolean(stateinfostore[key], System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                if (!hasuserdefs)
                {
                    // defaults else...
                    for (int a = 0; a < this.Attributes.Count(); ++a)
                        this.Attributes[a].IsExpanded = (a == 0);
                }
            }
        }

        /// <summary>
        /// Without breadcrumbs nothing is stored. Existing keys are overwritten, and keys for
        /// indexes beyond the current attribute count are left in the store.
        /// </summary>
        void IPersistUIStateInfo.SaveStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs)
        {
            if (breadcrumbs != null && breadcrumbs.Count() > 0)
            {
                string startkey = string.Join(".", breadcrumbs) + ".AttributeInfoViewModel.Expander";
                for (int k = 0; k < this.Attributes.Count(); ++k)
                {
                    string key = startkey + k.ToString();
                    stateinfostore[key] = this.Attributes[k].IsExpanded.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        public event EventHandler IsDirtyChanged;
        /// <summary>
        /// Raised by the child handlers set up in Create and cleared by CloseWindowCancel; the
        /// internal setter keeps outside code from changing it.
        /// </summary>
        public bool IsDirty
        {
            get { return this.isdirty; }
            internal set 
            { 
                this.isdirty = value;
                this.RaisePropertyChanged("IsDirty");
                if (this.IsDirtyChanged != null)
                    this.IsDirtyChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
