using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// One conditional price table: the price of a price attribute's levels for each combination
    /// of the levels of the other participating attributes. Its rows hold, for each participating
    /// attribute, a level label ("N/A" for a missing level, which follows the levels of each
    /// attribute but the price one), then "Value" and "Displayed Text". The price attribute varies
    /// fastest, so each block of its level count rows is one combination of the others. In the
    /// model a row is a tuple of level numbers from 1 (0 for N/A), in participating order.
    /// </summary>
    internal class ConditionalPricingTableViewModel : ViewModelBase
    {
        public const string NotAvailable = "N/A";
        private const string ValueKey = "Value";
        private const string DisplayedTextKey = "Displayed Text";

        private ConditionalPricingViewModel parent;
        private IAttributeInfo attinfo;
        private bool isdirty;
        private bool isincluded = true;
        private bool usemissinglevels;

        private ConditionalPricingTableViewModel()
        {
            CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, o => Attributes.Any(a => a.IsChecked && a.Index != PriceAttributeIdx));
            CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
            ConditionalPriceRows = new DynamicDictionaryCollection();
            ConditionalPriceRows.DictionaryValueChanged += (sender, e) => IsDirty = true;
        }

        /// <summary>
        /// A table for the add-table window: the user picks the price attribute and the
        /// attributes it depends on, then the rows are made by FillPriceRowsFromScratch.
        /// </summary>
        public static ConditionalPricingTableViewModel CreateNew(ConditionalPricingViewModel parent, IAttributeInfo attinfo)
        {
            var vm = new ConditionalPricingTableViewModel { parent = parent, attinfo = attinfo };
            vm.Attributes = new ObservableCollection<AttributeChoice>(Enumerable.Range(0, attinfo.AttributeCount).Select(a => new AttributeChoice { Index = a, Label = attinfo.GetAttributeLabel(a) }));
            vm.PriceAttributeIdx = Enumerable.Range(0, attinfo.AttributeCount).FirstOrDefault(a => attinfo.GetAttributeIsPrice(a));
            return vm;
        }

        public static ConditionalPricingTableViewModel FromModel(ConditionalPricingViewModel parent, IAttributeInfo attinfo, int priceattidx, int[] indices, int[][] tuples, string[] labels, double[] values, bool enabled)
        {
            var vm = CreateNew(parent, attinfo);
            vm.PriceAttributeIdx = priceattidx;
            foreach (var choice in vm.Attributes)
            {
                choice.IsChecked = indices.Contains(choice.Index);
            }
            vm.FillPriceRowsFromScratch();
            vm.isincluded = enabled;

            var order = vm.ParticipatingAttributeIndices;
            for (int t = 0; t < tuples.Length; t++)
            {
                var row = vm.ConditionalPriceRows.FirstOrDefault(r => order.Select((a, i) => LevelCode(attinfo, a, r[attinfo.GetAttributeLabel(a)] as string)).SequenceEqual(Reorder(indices, tuples[t], order)));
                if (row != null)
                {
                    row[ValueKey] = double.IsNaN(values[t]) ? string.Empty : values[t].ToString(parent?.Locale ?? CultureInfo.CurrentCulture);
                    row[DisplayedTextKey] = labels[t] ?? string.Empty;
                }
            }

            vm.isdirty = false;
            return vm;
        }

        private static int[] Reorder(int[] indices, int[] tuple, int[] order)
        {
            return order.Select(a => tuple[Array.IndexOf(indices, a)]).ToArray();
        }

        private static int LevelCode(IAttributeInfo attinfo, int attribute, string label)
        {
            return label == NotAvailable ? 0 : Array.IndexOf(attinfo.GetAttributeLevelLabels(attribute), label) + 1;
        }

        /// <summary>
        /// The attributes to choose from in the add-table window.
        /// </summary>
        public ObservableCollection<AttributeChoice> Attributes { get; private set; }

        public int PriceAttributeIdx { get; set; }

        /// <summary>
        /// The price attribute and the checked attributes, in attribute order.
        /// </summary>
        public int[] ParticipatingAttributeIndices
        {
            get { return Attributes.Where(a => a.IsChecked || a.Index == PriceAttributeIdx).Select(a => a.Index).ToArray(); }
        }

        public string PricingTableName { get; set; }

        /// <summary>
        /// Set for a table from the exercise's read-only (external) conditional prices.
        /// </summary>
        public bool ExternalReadOnly { get; set; }

        public bool IsIncluded
        {
            get { return isincluded; }
            set
            {
                isincluded = value;
                RaisePropertyChanged("IsIncluded");
                IsDirty = true;
            }
        }

        public bool UseMissingLevels
        {
            get { return usemissinglevels; }
            set
            {
                usemissinglevels = value;
                RaisePropertyChanged("UseMissingLevels");
                IsDirty = true;
            }
        }

        public DynamicDictionaryCollection ConditionalPriceRows { get; private set; }

        public event EventHandler IsDirtyChanged;

        public bool IsDirty
        {
            get { return isdirty; }
            internal set
            {
                isdirty = value;
                RaisePropertyChanged("IsDirty");
                IsDirtyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Makes one blank row for every combination of the participating attributes' levels.
        /// </summary>
        public void FillPriceRowsFromScratch()
        {
            var order = ParticipatingAttributeIndices;
            var levels = order.Select(a => attinfo.GetAttributeLevelLabels(a).Concat(a == PriceAttributeIdx ? new string[0] : new[] { NotAvailable }).ToArray()).ToArray();
            var template = new BindableDynamicDictionary();
            foreach (var a in order)
            {
                template[attinfo.GetAttributeLabel(a)] = string.Empty;
            }
            template[ValueKey] = string.Empty;
            template[DisplayedTextKey] = string.Empty;

            ConditionalPriceRows.Clear();
            ConditionalPriceRows.ItemTemplate = template;
            int price = Array.IndexOf(order, PriceAttributeIdx);
            var others = Enumerable.Range(0, order.Length).Where(i => i != price).ToArray();
            var combination = new int[order.Length];
            while (true)
            {
                for (int l = 0; l < levels[price].Length; l++)
                {
                    combination[price] = l;
                    var row = template.Clone();
                    for (int i = 0; i < order.Length; i++)
                    {
                        row[attinfo.GetAttributeLabel(order[i])] = levels[i][combination[i]];
                    }
                    ConditionalPriceRows.Add(row);
                }

                // Next combination of the other attributes, the last one varying fastest.
                int k = others.Length - 1;
                while (k >= 0 && ++combination[others[k]] == levels[others[k]].Length)
                {
                    combination[others[k--]] = 0;
                }
                if (k < 0)
                {
                    break;
                }
            }
        }

        private IEnumerable<BindableDynamicDictionary> FilledRows
        {
            get { return ConditionalPriceRows.Where(r => !string.IsNullOrWhiteSpace(r[ValueKey] as string) || !string.IsNullOrWhiteSpace(r[DisplayedTextKey] as string)); }
        }

        public int[][] GetTuples()
        {
            var order = ParticipatingAttributeIndices;
            return FilledRows.Select(r => order.Select(a => LevelCode(attinfo, a, r[attinfo.GetAttributeLabel(a)] as string)).ToArray()).ToArray();
        }

        /// <summary>
        /// The rows' values; a row with displayed text only has none (NaN).
        /// </summary>
        public double[] GetValues()
        {
            double value;
            var locale = parent?.Locale ?? CultureInfo.CurrentCulture;
            return FilledRows.Select(r => double.TryParse(r[ValueKey] as string, NumberStyles.Any, locale, out value) ? value : double.NaN).ToArray();
        }

        public string[] GetLabels()
        {
            return FilledRows.Select(r => (r[DisplayedTextKey] as string) ?? string.Empty).ToArray();
        }

        public BasicCommand CloseWindowSaveCommand { get; private set; }

        private void CloseWindowSave(object parameter)
        {
            IsDirty = true;
            (parameter as Window)?.Close();
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }

        private void CloseWindowCancel(object parameter)
        {
            IsDirty = false;
            (parameter as Window)?.Close();
        }

        public class AttributeChoice : ViewModelBase
        {
            private bool ischecked;

            public int Index { get; set; }

            public string Label { get; set; }

            public bool IsChecked
            {
                get { return ischecked; }
                set
                {
                    ischecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }
    }
}
