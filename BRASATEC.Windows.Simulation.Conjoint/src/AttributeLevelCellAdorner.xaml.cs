/*
 * Shows an editable grid cell's attribute levels in a pop-up list, with a live filtered list of
 * matching levels and a formula-hint panel beside it. Initialize fills the level list, the host
 * forwards keys to ProcessKeyStroke, and a 100 ms timer drives UpdateDynamicElements on the UI
 * thread to refresh both panels from the editor's current text. Static fields keep the last panel
 * visibilities and match list, so the next adorner opens looking the same until Reset clears them.
 * Picking a level, by key or click, writes its Label or Value into the cell, commits or discards
 * the edit, and closes the adorner.
 */
using Synetors.Controls.Grids;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.Editors;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.SynetorsExtensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for AttributeLevelCellAdorner.xaml
    /// </summary>
    internal partial class AttributeLevelCellAdorner : XamDataPresenterFieldAdorner
    {
        /// <summary>
        /// One row of the level lists: Label is the shown text and Value the level value formatted
        /// in the current culture, or the same text for the N/A and All levels entries. The type is
        /// also its own equality comparer; UpdateDynamicElements passes a fresh instance to
        /// CompareTo.
        /// </summary>
        public class LevelInfoItem : IEqualityComparer<LevelInfoItem>
        {
            public string Label { get; set; }
            public string Value { get; set; }

            /// <summary>
            /// Two items count as equal only when both Label and Value match by ordinal string
            /// comparison; the comparer instance's own fields play no part.
            /// </summary>
            public bool Equals(LevelInfoItem x, LevelInfoItem y)
            {
                if(x.Label != y.Label)
                {
                    return false;
                }

                if(x.Value != y.Value)
                {
                    return false;
                }

                return true;
            }

            public int GetHashCode(LevelInfoItem obj)
            {
                return this.Label.GetHashCode() + this.Value.GetHashCode();
            }
        }

        /// <summary>
        /// These are static, so every adorner instance shares them; null means nothing has been
        /// remembered yet.
        /// </summary>
        private static Visibility? functionpanelvisibility = null;
        private static Visibility? dynamicpanelvisibility = null;
        private static List<LevelInfoItem> dynamicmatches = null;

        /// <summary>
        /// Filled by Initialize and then used as the static grid's source, the pool for text
        /// matching and the source of the label-to-number dictionary passed to the formula helper.
        /// </summary>
        private ObservableCollection<LevelInfoItem> levellist = new ObservableCollection<LevelInfoItem>();
        private Timer timer = null;

        /// <summary>
        /// When true, typed text is matched against labels and labels are written to the cell; when
        /// false, values are written. OnLoaded overwrites it from app settings.
        /// </summary>
        private bool matchtolabel = true;
        private bool allowfunctions = true;
        /// <summary>
        /// Set by the first arrow key; from then on Return or Tab commits the highlighted row and
        /// the dynamic match list stays hidden.
        /// </summary>
        private bool manualselection = false;
        private bool iscontinuous = false;

        /// <summary>
        /// Dirty flag set by keystrokes and by OnLoaded and cleared at the end of
        /// UpdateDynamicElements, so timer ticks without new input skip the matching work.
        /// </summary>
        private bool somethinghappened = false;


        static AttributeLevelCellAdorner()
        {
        }

        public AttributeLevelCellAdorner()
        {
            InitializeComponent();

            // Returning here in the designer leaves the timer null.
            if(System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // The System.Timers timer fires on a thread-pool thread, so the handler goes through
            // Dispatcher.Invoke to reach UI controls; exceptions both inside the call and from
            // Invoke itself are swallowed so a failed tick ends quietly.
            timer = new Timer(100);
            timer.Elapsed += (sender, e) =>
            {
                try
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        try
                        {
                            this.UpdateDynamicElements();
                        }
                        catch
                        {
                        }
                    });
                }
                catch
                {
                }
            };

            // Restore whatever the previous adorner left in the shared static state.
            if(AttributeLevelCellAdorner.functionpanelvisibility.HasValue)
            {
                this.functionwrappanel.Visibility = AttributeLevelCellAdorner.functionpanelvisibility.Value;
            }

            if(AttributeLevelCellAdorner.dynamicpanelvisibility.HasValue)
            {
                this.dynamicgridpanel.Visibility = AttributeLevelCellAdorner.dynamicpanelvisibility.Value;
            }

            if(AttributeLevelCellAdorner.dynamicmatches != null)
            {
                this.dynamicgrid.ItemsSource = AttributeLevelCellAdorner.dynamicmatches;
            }
        }

        /// <summary>
        /// Appends to levellist rather than replacing it, so each call adds another full set of
        /// rows. Each value is formatted with the app culture, so 2.5 becomes "2,5" under a culture
        /// that uses a comma decimal separator.
        /// </summary>
        public void Initialize(IAttributeInfo attinfo, int attidx, bool allowna, bool allowalllevels, bool allowfunctions)
        {
            this.iscontinuous = (attinfo.GetAttributeVariableType(attidx) == BRASATEC.Data.VariableDataType.Continuous);

            for(int i = 0; i < attinfo.GetAttributeLevelCount(attidx); i++)
            {
                this.levellist.Add(new LevelInfoItem
                {
                    Label = attinfo.GetAttributeLevelLabel(attidx, i),
                    Value = attinfo.GetAttributeLevelValue(attidx, i, false).ToString(SimulatorApp.AppSettings.CurrentCulture)
                });
            }

            // The pseudo-entries go after the real levels, with Value equal to Label.
            if(allowna)
            {
                this.levellist.Add(new LevelInfoItem
                {
                    Label = "N/A",
                    Value = "N/A"
                });
            }

            if(allowalllevels)
            {
                this.levellist.Add(new LevelInfoItem
                {
                    Label = "[All levels]",
                    Value = "[All levels]"
                });
            }

            this.allowfunctions = allowfunctions;

            this.staticgrid.ItemsSource = this.levellist;
        }

        /// <summary>
        /// Returns true when the key was consumed: arrow keys always, and Return or Tab only when a
        /// value was written. False lets the host handle the key.
        /// </summary>
        public bool ProcessKeyStroke(Key key)
        {
            this.somethinghappened = true;

            if(key == Key.Down || key == Key.Up)
            {
                this.manualselection = true;

                if(this.staticgrid.SelectionSettings.SelectedRows != null)
                {
                    if(this.staticgrid.SelectionSettings.SelectedRows.Count == 0)
                    {
                        // With nothing selected, the first arrow press in either direction selects
                        // the first row.
                        this.staticgrid.SelectionSettings.SelectedRows.Add(this.staticgrid.Rows[0]);
                    }
                    else
                    {
                        var currindex = this.staticgrid.SelectionSettings.SelectedRows[0].Index;

                        if(key == Key.Down)
                        {
                            // Moves are clamped: with 3 rows and row 2 selected, 3 <= 2 fails and
                            // Down changes nothing; Up on row 0 likewise does nothing.
                            if((currindex + 1) <= (this.staticgrid.Rows.Count - 1))
                            {
                                this.staticgrid.SelectionSettings.SelectedRows.Clear();
                                this.staticgrid.SelectionSettings.SelectedRows.Add(this.staticgrid.Rows[currindex + 1]);
                            }
                        }
                        else
                        {
                            if((currindex - 1) >= 0)
                            {
                                this.staticgrid.SelectionSettings.SelectedRows.Clear();
                                this.staticgrid.SelectionSettings.SelectedRows.Add(this.staticgrid.Rows[currindex - 1]);
                            }
                        }
                    }
                }

                return true;
            }
            else if(key == Key.Return || key == Key.Tab)
            {
                // Both actions end the edit and then move to the cell below for Return or to the
                // right for Tab. Commit also calls CommitAddRecord when the active record is a
                // special record.
                var dp = this.AdornedCell.DataPresenter;
                Action closeaction = () =>
                {
                    dp.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
                    if(dp.ActiveRecord.IsSpecialRecord)
                    {
                        dp.RecordManager.CommitAddRecord();
                    }

                    dp.ExecuteCommand(key == Key.Return ? DataPresenterCommands.CellBelow : DataPresenterCommands.CellRight);
                };
                Action cancelaction = () =>
                {
                    dp.ExecuteCommand(DataPresenterCommands.EndEditModeAndDiscardChanges);
                    dp.ExecuteCommand(key == Key.Return ? DataPresenterCommands.CellBelow : DataPresenterCommands.CellRight);
                };

                if(this.manualselection)
                {
                    var selectedrows = this.staticgrid.SelectionSettings.SelectedRows;
                    if(selectedrows != null && selectedrows.Count() > 0)
                    {
                        var selecteditem = selectedrows[0].Data as LevelInfoItem;

                        this.SetValueAndClose(selecteditem, closeaction, cancelaction);

                        return true;
                    }
                }
                else
                {
                    // Label matching is tried first as a case-insensitive substring test, then
                    // value matching, and either way the first hit's Label is written. With levels
                    // Low/1 and High/2, typing "ig" writes "High", and typing "2" matches no label
                    // but matches value 2, so it also writes "High".
                    if(!this.iscontinuous && this.matchtolabel)
                    {
                        var editor = (CellValuePresenter.FromCell(this.AdornedCell) as ValuePresenter).Editor as ValueEditor;
                        var partialtext = editor.Text;

                        if(!string.IsNullOrEmpty(partialtext))
                        {
                            var q1 = this.levellist.Where(x => x.Label.Contains(partialtext, StringComparison.InvariantCultureIgnoreCase));
                            if(q1.Count() > 0)
                            {
                                this.SetValueAndClose(q1.First().Label, closeaction, cancelaction);

                                return true;
                            }
                            else
                            {
                                var q2 = this.levellist.Where(x => x.Value.Contains(partialtext, StringComparison.InvariantCultureIgnoreCase));
                                if(q2.Count() > 0)
                                {
                                    this.SetValueAndClose(q2.First().Label, closeaction, cancelaction);

                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // Continuous attributes, value-only mode, empty text or no match all fall through
            // here, so the host processes Return or Tab itself.
            return false;
        }

        /// <summary>
        /// Clears only the shared static memory; the next adorner then opens with the visibilities
        /// and source set in its XAML.
        /// </summary>
        public void Reset()
        {
            AttributeLevelCellAdorner.functionpanelvisibility = null;
            AttributeLevelCellAdorner.dynamicpanelvisibility = null;
            AttributeLevelCellAdorner.dynamicmatches = null;
        }

        /// <summary>
        /// Runs on the UI thread once per timer tick.
        /// </summary>
        private void UpdateDynamicElements()
        {
            if(this.AdornedCell == null || !this.somethinghappened)
            {
                return;
            }

            var editor = (CellValuePresenter.FromCell(this.AdornedCell) as ValuePresenter).Editor as ValueEditor;
            var partialtext = editor.Text;

            // The panel stays collapsed unless the helper returns at least one non-null part; any
            // exception in the block also collapses it.
            var functionpanentvisibility = Visibility.Collapsed;

            try
            {
                if(this.allowfunctions)
                {
                    if(!string.IsNullOrWhiteSpace(partialtext))
                    {
                        // A value that can't be parsed as a number, or two levels sharing a label,
                        // throws here, and the catch then collapses the panel.
                        var dict = this.levellist.Where(x => x.Value != "N/A").ToDictionary(k => k.Label, v => Convert.ToDouble(v.Value, SimulatorApp.AppSettings.CurrentCulture));
                        // The result is read as three parts shown in the pre, highlight and post
                        // text blocks; a null part hides its block.
                        var matches = FormulaHelpers.GetHelperHighlighting(FormulaHelpers.HelperTexts, partialtext, FormulaHelpers.NoMatchText, dict, SimulatorApp.AppSettings.CurrentCulture);

                        Trace.WriteLine($"highlighting <{matches[0] ?? "null"}>,<{matches[1] ?? "null"}>,<{matches[2] ?? "null"}>");

                        if(matches != null)
                        {
                            if(matches.Any(x => x != null))
                            {
                                this.prefunctiontextblock.Text = matches[0];
                                this.prefunctiontextblock.Visibility = (matches[0] != null) ? Visibility.Visible : Visibility.Collapsed;
                                this.highlightfunctiontextblock.Text = matches[1];
                                this.highlightfunctiontextblock.Visibility = (matches[1] != null) ? Visibility.Visible : Visibility.Collapsed;
                                this.postfunctiontextblock.Text = matches[2];
                                this.postfunctiontextblock.Visibility = (matches[2] != null) ? Visibility.Visible : Visibility.Collapsed;

                                functionpanentvisibility = Visibility.Visible;
                            }
                        }
                    }                    
                }
            }
            catch
            {
                functionpanentvisibility = Visibility.Collapsed;
            }
            finally
            {
                // Visibility and its static copy are written only on a change, so the shared state
                // always mirrors the last change shown.
                if(this.functionwrappanel.Visibility != functionpanentvisibility)
                {
                    this.functionwrappanel.Visibility = functionpanentvisibility;
                    AttributeLevelCellAdorner.functionpanelvisibility = functionpanentvisibility;

                    Trace.WriteLine($"functionpanelvisibility:{functionpanentvisibility}");
                }
            }

            // The match list shows only when there's no arrow selection, label matching is on, the
            // function panel is hidden, the text isn't blank, and at least one label contains that
            // text.
            var dynamicpanelvisibility = Visibility.Collapsed;
            if(!this.manualselection)
            {
                if(this.matchtolabel)
                {
                    if(functionwrappanel.Visibility == Visibility.Collapsed)
                    {
                        if(!string.IsNullOrWhiteSpace(partialtext))
                        {
                            // matches is a lazy query over levellist; the grid binds to the query
                            // while the static copy is materialized with ToList.
                            var matches = this.levellist?.Where(x => !string.IsNullOrWhiteSpace(x.Label) && x.Label.Contains(partialtext, StringComparison.InvariantCultureIgnoreCase));
                            if(matches != null && matches.Count() > 0)
                            {
                                // The grid is rebound only when the match set differs from the
                                // remembered one, so an unchanged set keeps the grid's current
                                // binding.
                                if(!matches.CompareTo(AttributeLevelCellAdorner.dynamicmatches, new LevelInfoItem()))
                                {
                                    this.dynamicgrid.ItemsSource = matches;

                                    AttributeLevelCellAdorner.dynamicmatches = matches.ToList();
                                }

                                dynamicpanelvisibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }

            if(this.dynamicgridpanel.Visibility != dynamicpanelvisibility)
            {
                this.dynamicgridpanel.Visibility = dynamicpanelvisibility;
                AttributeLevelCellAdorner.dynamicpanelvisibility = dynamicpanelvisibility;
            }

            // Reached only when the method runs through, so an exception earlier in the method
            // leaves the flag set and the next tick tries again.
            this.somethinghappened = false;
        }

        /// <summary>
        /// The setting selects label matching only when it's exactly "Default" or missing; any
        /// other value means values are entered. Setting the flag forces a first update on the next
        /// tick.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if(SimulatorApp.AppSettings.AdditionalSettings.ContainsKey("ScenarioEntryMethod"))
            {
                this.matchtolabel = SimulatorApp.AppSettings.AdditionalSettings["ScenarioEntryMethod"] == "Default";
            }
            else
            {
                this.matchtolabel = true;
            }

            this.timer.Start();
            this.somethinghappened = true;
            this.usepatternmatching.IsChecked = this.matchtolabel;

            Trace.WriteLine("adorner loaded");
        }

        /// <summary>
        /// Stopping here ends the ticks; OnLoaded starts the timer again if the adorner is
        /// reloaded.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.timer.Stop();
        }

        private void OnCellClicked(object sender, CellClickedEventArgs e)
        {
            this.SelectActiveItem(sender as XamGrid);
        }

        private void UsePatternMatching_Click(object sender, EventArgs e)
        {
            // The choice is written back to the shared settings as the same "Default" or
            // "LevelValuesOnly" text that OnLoaded reads, so later adorners start in this mode.
            this.matchtolabel = (bool)usepatternmatching.IsChecked;
            SimulatorApp.AppSettings.AdditionalSettings["ScenarioEntryMethod"] = (this.matchtolabel) ? "Default" : "LevelValuesOnly";
        }

        /// <summary>
        /// A click in a list writes that grid's active item into the cell.
        /// </summary>
        private void SelectActiveItem(XamGrid xamgrid)
        {
            var item = xamgrid.ActiveItem as LevelInfoItem;

            this.SetValueAndClose(item);
        }

        /// <summary>
        /// The label is used, falling back to the value, when label matching is on and the
        /// attribute isn't continuous; otherwise the value is used, falling back to the label. A
        /// continuous level labelled "Medium" with value 5 writes "5".
        /// </summary>
        private void SetValueAndClose(LevelInfoItem item)
        {
            string text = null;
            if(this.matchtolabel && !this.iscontinuous)
            {
                text = item.Label ?? item.Value;
            }
            else
            {
                text = item.Value ?? item.Label;
            }

            this.SetValueAndClose(text);
        }

        /// <summary>
        /// Same choice as the overload above, but it keeps the key-specific actions that also move
        /// to the next cell.
        /// </summary>
        private void SetValueAndClose(LevelInfoItem item, Action closeaction, Action cancelaction)
        {
            string text = null;

            if(this.matchtolabel && !this.iscontinuous)
            {
                text = item.Label ?? item.Value;
            }
            else
            {
                text = item.Value ?? item.Label;
            }

            this.SetValueAndClose(text, closeaction, cancelaction);
        }

        /// <summary>
        /// The click path commits or discards without moving to another cell.
        /// </summary>
        private void SetValueAndClose(string text)
        {
            var dp = this.AdornedCell.DataPresenter;
            Action closeaction = () =>
            {
                dp.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
                if(dp.ActiveRecord.IsSpecialRecord)
                {
                    dp.RecordManager.CommitAddRecord();
                }
            };
            Action cancelaction = () =>
            {
                dp.ExecuteCommand(DataPresenterCommands.EndEditModeAndDiscardChanges);
            };

            this.SetValueAndClose(text, closeaction, cancelaction);
        }

        /// <summary>
        /// A null or different cell value is replaced and the edit committed; an equal value runs
        /// the cancel action, leaving the record unchanged. Dispatcher.Invoke runs the action
        /// synchronously, and the adorner closes in every case.
        /// </summary>
        private void SetValueAndClose(string text, Action closeaction, Action cancelaction)
        {
            var grid = this.AdornedCell.DataPresenter;

            if(this.AdornedCell.Value == null || text != (string)this.AdornedCell.Value)
            {
                this.AdornedCell.Value = text;

                this.Dispatcher.Invoke(closeaction);
            }
            else if(text == (string)this.AdornedCell.Value)
            {
                this.Dispatcher.Invoke(cancelaction);
            }

            this.Close();
        }
    }
}
