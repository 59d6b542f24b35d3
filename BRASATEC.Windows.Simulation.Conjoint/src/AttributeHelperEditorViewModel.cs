/*
 * Supplies the pick list shown while a cell of a conjoint scenario grid is being edited. When the
 * grid raises its edit-mode-started event, the bound command maps the cell's column to an
 * attribute index and builds an AttributeHelperInfo from the exercise and the row's current
 * values. It then publishes the attribute's continuity flag and a flat list of choices to the
 * view. The choices are either the attribute's plain levels or, for a price attribute under
 * conditional pricing, the prices that match the other values in the same row, followed by
 * optional extra entries. The preview key is kept while editing and cleared when editing ends.
 */
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint;
using System.Windows;
using System.Collections;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class AttributeHelperEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Computes, for one attribute and one scenario row, the level items and the extra text
        /// entries the editor offers; everything is done once in the constructor and exposed
        /// read-only.
        /// </summary>
        public class AttributeHelperInfo
        {
            public const string AllLevelsText = "[All levels]";

            public bool IsContinuous { get; private set; }
            public IEnumerable<LevelInfoItem> Levels { get; private set; }
            public IEnumerable<string> AdditionalItems { get; private set; }

            /// <summary>
            /// The exercise-level ConditionalPriceInfo is checked before LocalConditionalPriceInfo,
            /// so when both enable the attribute the exercise-level one wins. Without either, the
            /// plain levels from AttributeInfo are used.
            /// </summary>
            public AttributeHelperInfo(IConjointExerciseInfo exercise, int att, BindableDynamicDictionary bddConditionalValues, bool bShowSearchFunctions, bool bShowNALevel, bool bShowAllLevelsOption)
            {
                List<LevelInfoItem> lsLevelInfoItems = new List<LevelInfoItem>();
                bool bHasConditionalPriceInfo = false;
                IConditionalPriceInfo conditionalPriceInfo = null;
                if (exercise != null && exercise.ConditionalPriceInfo != null && exercise.ConditionalPriceInfo.EnabledPriceAttributes.Contains(att))
                {
                    bHasConditionalPriceInfo = true;
                    conditionalPriceInfo = exercise.ConditionalPriceInfo;
                }
                else if (exercise != null && exercise.LocalConditionalPriceInfo != null
                    && exercise.LocalConditionalPriceInfo.EnabledPriceAttributes.Contains(att))
                {
                    bHasConditionalPriceInfo = true;
                    conditionalPriceInfo = exercise.LocalConditionalPriceInfo;
                }
                if (bHasConditionalPriceInfo)
                {
                    List<int> lsPriceAttsInConditionalPrice = conditionalPriceInfo.PriceAttributes.ToList();
                    // Starts at the first slot holding att in PriceAttributes, then moves forward
                    // to a later slot for the same attribute until IsTableEnabled accepts the
                    // index used for the lookup.
                    int iAttInConditionalPrice = conditionalPriceInfo.PriceAttributes.IndexOf(v => v == att);
                    while (!conditionalPriceInfo.IsTableEnabled(iAttInConditionalPrice))
                    {
                        for (int idx = iAttInConditionalPrice + 1; idx < lsPriceAttsInConditionalPrice.Count; idx++)
                        {
                            if (lsPriceAttsInConditionalPrice[idx] == att)
                            {
                                iAttInConditionalPrice = idx;
                                break;
                            }
                        }
                    }
                    // Builds one string per attribute, keyed by attribute label, from the row's
                    // values; missing or null entries become empty strings.
                    string[] strTuple = new string[exercise.AttributeInfo.AttributeCount];
                    for (int idx = 0; idx < strTuple.Length; idx++)
                    {
                        string strKey = exercise.AttributeInfo.GetAttributeLabel(idx);
                        strTuple[idx] = bddConditionalValues != null && bddConditionalValues.ContainsKey(strKey) && bddConditionalValues[strKey] != null ? bddConditionalValues[strKey].ToString() : string.Empty;
                        // Cells holding a Range(...) or DefaultValue(...) search formula are
                        // blanked, so they do not take part in the match.
                        if (RangeFormula.IsMatch(strTuple[idx]))
                        {
                            strTuple[idx] = string.Empty;
                        }
                        else if (DefaultValueFormula.IsMatch(strTuple[idx]))
                        {
                            strTuple[idx] = string.Empty;
                        }

                    }

                    int[][] matchedIndices = null;
                    double[] matchedValues = null;
                    string[] matchedLabels = null;
                    // The row values are wrapped in a throwaway ScenarioOption with an empty label
                    // only so they can be turned into a conditional tuple for att; a null tuple
                    // leaves the level list empty.
                    var tuple = ConditionalPriceExtensions.ToConditionalTuple(
                        new ScenarioOption() { Label = string.Empty, Variables = strTuple }, att,
                        exercise, SimulatorApp.AppSettings.CurrentCulture);

                    if (tuple != null)
                    {
                        conditionalPriceInfo.GetTupleMatches(iAttInConditionalPrice, tuple,
                            ref matchedIndices, ref matchedValues, ref matchedLabels);
                    }
                    if (tuple != null && matchedIndices != null && matchedIndices.Length > 0)
                    {
                        for (int jdx = 0; jdx < matchedValues.Length; jdx++)
                        {
                            // Matches whose value equals Double.Epsilon are left out of the list.
                            // An empty matched label falls back to the value's text.
                            if (matchedValues[jdx] != Double.Epsilon)
                            {
                                lsLevelInfoItems.Add(new LevelInfoItem()
                                {
                                    Label = string.IsNullOrEmpty(matchedLabels[jdx]) ? matchedValues[jdx].ToString() : matchedLabels[jdx],
                                    Value = matchedValues[jdx].ToString(SimulatorApp.AppSettings.CurrentCulture)
                                });
                            }
                        }
                    }
                }
                else
                {
                    // Without conditional pricing, every defined level of the attribute becomes an
                    // item, with its value formatted in the application culture.
                    for (int iLevel = 0; iLevel < exercise.AttributeInfo.GetAttributeLevelCount(att); iLevel++)
                    {
                        lsLevelInfoItems.Add(new LevelInfoItem()
                        {
                            Label = exercise.AttributeInfo.GetAttributeLevelLabel(att, iLevel),
                            Value = exercise.AttributeInfo.GetAttributeLevelValue(att, iLevel, false).ToString(SimulatorApp.AppSettings.CurrentCulture)
                        });
                    }
                }

                IsContinuous = exercise.AttributeInfo.GetAttributeVariableType(att) == BRASATEC.Data.VariableDataType.Continuous;
                Levels = lsLevelInfoItems;

                // Extra entries are added in a fixed order: all-levels, then N/A, then the two
                // search-function templates, each only when its flag is set.
                List<string> lsAdditionalItems = new List<string>();
                if (bShowAllLevelsOption)
                {
                    lsAdditionalItems.Add(AllLevelsText);
                }
                if (bShowNALevel)
                {
                    lsAdditionalItems.Add("N/A");
                }
                if (bShowSearchFunctions)
                {
                    // The culture's list separator joins the template arguments; with "," this
                    // reads "Range(start_level, end_level, [step_size], [default_value])".
                    string strRange = string.Format("Range(start_level{0} end_level{0} [step_size]{0} [default_value])",
                        SimulatorApp.AppSettings.CurrentCulture.TextInfo.ListSeparator);
                    lsAdditionalItems.Add(strRange);
                    lsAdditionalItems.Add("DefaultValue(value)");
                }

                AdditionalItems = lsAdditionalItems.ToArray();
            }

            /// <summary>
            /// One row in the drop-down; GetItems uses an item with both properties null as a
            /// separator, and extra entries carry a null Value.
            /// </summary>
            public class LevelInfoItem
            {
                public string Label { get; set; }

                public string Value { get; set; }
            }
        }



        /// <summary>
        /// Settings fixed by Create that decide the column-to-attribute mapping and which extra
        /// entries each helper list gets.
        /// </summary>
        IConjointExerciseInfo exercise;
        private bool bViewHasLabelColumn = false;
        private bool bShowSearch = false;
        private bool bShowNA = false;
        private bool bShowAllLevels = false;
        private string strCharTyped = string.Empty;

        /// <summary>
        /// Only reachable through Create; the constructor just wires both commands to their
        /// handlers.
        /// </summary>
        private AttributeHelperEditorViewModel()
        {
            EditModeStartedEventCommand = new BasicCommand(EditModeStartedEvent);
            EditModeEndingEventCommand = new BasicCommand(EditModeEndingEvent);
        }

        public static AttributeHelperEditorViewModel Create(IConjointExerciseInfo exercise, bool viewhaslabelcolumn,
            bool showsearch, bool showna, bool showalllevels)
        {
            return new AttributeHelperEditorViewModel()
            {
                exercise = exercise,
                bViewHasLabelColumn = viewhaslabelcolumn,
                bShowSearch = showsearch,
                bShowNA = showna,
                bShowAllLevels = showalllevels
            };
        }

        public IAttributeInfo AttributeInfo
        {
            get
            {
                return exercise.AttributeInfo;
            }
        }

        private bool iscontinuous = false;
        public bool IsContinuous
        {
            get { return iscontinuous; }
            private set { iscontinuous = value; RaisePropertyChanged("IsContinuous"); }
        }

        private ObservableCollection<AttributeHelperInfo.LevelInfoItem> levelinfoitems;
        public ObservableCollection<AttributeHelperInfo.LevelInfoItem> LevelInfoItems
        {
            get { return levelinfoitems; }
            set { levelinfoitems = value; RaisePropertyChanged("LevelInfoItems"); }
        }

        /// <summary>
        /// The setter raises PropertyChanged, but EditModeEndingEvent writes the backing field
        /// directly and so does not notify.
        /// </summary>
        public string PreviewKey
        {
            get
            {
                return strCharTyped;
            }
            set
            {
                strCharTyped = value;
                RaisePropertyChanged("PreviewKey");
            }
        }

        public BasicCommand EditModeStartedEventCommand { get; private set; }

        private void EditModeStartedEvent(object parameter)
        {
            Trace.WriteLine("Edit mode started");

            // Neither args nor coreArgs is checked for null, so the handler relies on the grid
            // always supplying EditModeStartedEventArgs.
            EventToCommandArgs args = parameter as EventToCommandArgs;
            // The parameter is expected to carry Synetors EditModeStartedEventArgs from the
            // grid's edit-mode-started event.
            var coreArgs = args.Arguments as EditModeStartedEventArgs;

            // grab chosen column
            int iAttIndex = coreArgs.Cell.Field.Index;
            // With a label column in front, grid field 0 is that column, so for example field 2
            // maps to attribute 1, and field 0 maps to -1, which is skipped below.
            if (bViewHasLabelColumn)
                iAttIndex--; // above was zero based, so just shift by one

            // didn't click the thumb column
            if (iAttIndex >= 0)
            {
                // grab info about the attribute in that column
                AttributeHelperInfo helperInfo = new AttributeHelperInfo(exercise, iAttIndex, (BindableDynamicDictionary)coreArgs.Cell.Record.DataItem, bShowSearch, bShowNA, bShowAllLevels);

                // Both properties are replaced for each edited cell, so the list always reflects
                // the attribute and row of the latest edit.
                IsContinuous = AttributeInfo.GetAttributeVariableType(iAttIndex) == VariableDataType.Continuous;
                LevelInfoItems = new ObservableCollection<AttributeHelperInfo.LevelInfoItem>(GetItems(helperInfo));
            }

            // The cell's current value is used only when no preview key is set; an empty string is
            // kept as it is.
            strCharTyped = strCharTyped ?? (string)(coreArgs.Cell.Value);
        }

        /// <summary>
        /// Flattens the helper into a single list: levels first, then a blank separator item, then
        /// the extra entries. For example, three levels plus N/A gives five items. The separator is
        /// added only when there are both levels and extra entries.
        /// </summary>
        private IEnumerable<AttributeHelperInfo.LevelInfoItem> GetItems(AttributeHelperInfo vm)
        {
            List<AttributeHelperInfo.LevelInfoItem> lsItems = new List<AttributeHelperInfo.LevelInfoItem>();
            lsItems.AddRange(vm.Levels);
            if (vm.AdditionalItems.Count() > 0)
            {
                if (lsItems.Count() > 0)
                {
                    lsItems.Add(new AttributeHelperInfo.LevelInfoItem()); // add in separator
                }
                // Extra entries get a null Value, which tells them apart from real levels, whose
                // Value is a formatted number.
                lsItems.AddRange(vm.AdditionalItems.Select((v) => new AttributeHelperInfo.LevelInfoItem() { Label = v, Value = null }));
            }
            return lsItems;
        }

        public BasicCommand EditModeEndingEventCommand { get; private set; }

        private void EditModeEndingEvent(object parameter)
        {
            Trace.WriteLine("Edit mode finished");

            // Resetting to empty before the next edit means the next edit-start keeps this empty
            // key instead of taking the cell's value.
            strCharTyped = string.Empty;
        }
    }
}
