/*
 * Attaches to a data grid and shows a level-picking editor (AttributeLevelCellAdorner) in an
 * adorner just below the active cell whenever that cell is in edit mode in a column other than the
 * label column. When a field layout is initialized, it rebuilds the grid's columns from the
 * dynamic member names of the data source, giving each one a two-way indexer binding and a
 * placeholder style for the add record. Grid events about cells, records, focus, grouping, sorting
 * and size feed into VerifyAdorner, which creates or hides the editor, or into RelocateAdorner,
 * which repositions an editor that is already showing. Several of these calls are queued on the
 * dispatcher at Background priority so that the grid's pending layout runs first. The Adorner
 * property is the shared state: OnAttached creates it, VerifyAdornerLayer adds it to the grid's
 * adorner layer on first use, and OnDetaching clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Threading;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Desktop.Wpf.SynetorsExtensions;
using Synetors.Controls.Grids;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.Editors;
using Synetors.Windows.Themes;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// The dependency properties set which column is the label column and which options the picker
    /// offers, while the adorner's child is replaced with a new editor each time VerifyAdorner
    /// finds a cell in edit mode.
    /// </summary>
    internal class AttributeLevelCellAdornerBehavior : Behavior<XamDataGrid>
    {
        /// <summary>
        /// Default value of LabelColumnKey. When HasLabelColumn is true, the member with this key
        /// becomes the "Label" column and is edited as plain text rather than through the picker.
        /// </summary>
        public const string DefaultLabelColumnKey = "LABEL@INTERNAL";
        public const string AllLevelsText = "[All levels]";
        public const string NAText = "N/A";

        /// <summary>
        /// Passed to the editor's Initialize call in VerifyAdorner, together with the attribute
        /// index worked out from the active column.
        /// </summary>
        public static readonly DependencyProperty AttributeInfoProperty =
            DependencyProperty.Register("AttributeInfo", typeof(IAttributeInfo), typeof(AttributeLevelCellAdornerBehavior));
        /// <summary>
        /// Defaults to true. When true, the label column gets no picker, and every other column's
        /// field index is lowered by one before it is used as the attribute index.
        /// </summary>
        public static readonly DependencyProperty HasLabelColumnProperty =
            DependencyProperty.Register("HasLabelColumn", typeof(bool), typeof(AttributeLevelCellAdornerBehavior),
                                        new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty LabelColumnKeyProperty =
            DependencyProperty.Register("LabelColumnKey", typeof(string), typeof(AttributeLevelCellAdornerBehavior),
                                        new PropertyMetadata(DefaultLabelColumnKey));
        /// <summary>
        /// AllowNA (default true), AllowAllLevels (default false) and AllowFunctions (default true)
        /// are passed unchanged to the editor's Initialize call.
        /// </summary>
        public static readonly DependencyProperty AllowNAProperty =
            DependencyProperty.Register("AllowNA", typeof(bool), typeof(AttributeLevelCellAdornerBehavior),
                                        new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty AllowAllLevelsProperty =
            DependencyProperty.Register("AllowAllLevels", typeof(bool), typeof(AttributeLevelCellAdornerBehavior),
                                        new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty AllowFunctionsProperty =
            DependencyProperty.Register("AllowFunctions", typeof(bool), typeof(AttributeLevelCellAdornerBehavior),
                                        new FrameworkPropertyMetadata(true));

        public IAttributeInfo AttributeInfo
        {
            get { return (IAttributeInfo)GetValue(AttributeInfoProperty); }
            set { SetValue(AttributeInfoProperty, value); }
        }
        public bool HasLabelColumn 
        {
            get { return (bool)GetValue(HasLabelColumnProperty); }
            set { SetValue(HasLabelColumnProperty, value); }
        }
        public string LabelColumnKey
        {
            get { return (string)GetValue(LabelColumnKeyProperty); }
            set { SetValue(LabelColumnKeyProperty, value); }
        }
        public bool AllowNA
        {
            get { return (bool)GetValue(AllowNAProperty); }
            set { SetValue(AllowNAProperty, value); }
        }
        public bool AllowAllLevels
        {
            get { return (bool)GetValue(AllowAllLevelsProperty); }
            set { SetValue(AllowAllLevelsProperty, value); }
        }
        public bool AllowFunctions
        {
            get { return (bool)GetValue(AllowFunctionsProperty); }
            set { SetValue(AllowFunctionsProperty, value); }
        }

        private UIElementAdorner<Control> Adorner { get; set; }
        /// <summary>
        /// Reads Adorner directly, so it is only meaningful between OnAttached and OnDetaching,
        /// while Adorner is set.
        /// </summary>
        protected bool IsAdornerVisible
        {
            get { return Adorner.Visibility == Visibility.Visible; }
        } 
        
        /// <summary>
        /// The element whose bounds the adorner is kept inside by CalculateAdornerLocation, which
        /// transforms the grid to this element, so it must be an ancestor of the grid. Its size
        /// changes also relocate the adorner.
        /// </summary>
        public static readonly DependencyProperty ParentWindowProperty =
            DependencyProperty.Register("ParentWindow", typeof (FrameworkElement), typeof (AttributeLevelCellAdornerBehavior),
                                        new PropertyMetadata(OnCustomerChangedCallBack));

        public FrameworkElement ParentWindow
        {
            get { return (FrameworkElement) GetValue(ParentWindowProperty); }
            set { SetValue(ParentWindowProperty, value); }
        }


        /// <summary>
        /// Moves the SizeChanged subscription from the old element to the new one, so only the
        /// current ParentWindow triggers relocation.
        /// </summary>
        private static void OnCustomerChangedCallBack(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = sender as AttributeLevelCellAdornerBehavior;
            if (e.OldValue is FrameworkElement)
            {
                ((FrameworkElement)e.OldValue).SizeChanged -= behavior.SizeChanged;
            }
            if (e.NewValue is FrameworkElement)
            {
                ((FrameworkElement)e.NewValue).SizeChanged += behavior.SizeChanged;
            }
        }

        #region OnAttached/OnDetaching

        protected override void OnAttached()
        {
            base.OnAttached();

            // The adorner is created before HookEventHandlers runs so that its own SizeChanged
            // event gets subscribed there.
            Adorner = new UIElementAdorner<Control>(AssociatedObject);

            HookEventHandlers();
            AssociatedObject.FieldLayoutInitialized += FieldLayoutInitialized;
        }
        protected override void OnDetaching()
        {
            base.OnDetaching();

            // Handlers are unhooked before Adorner is cleared, because UnhookEventHandlers needs
            // the adorner instance to remove its SizeChanged handler.
            UnhookEventHandlers();
            AssociatedObject.FieldLayoutInitialized -= FieldLayoutInitialized;

            Adorner = null;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Reads member names from the item template when there is one, otherwise from the first
        /// item. Plain sources are probed only through their first item as a DynamicObject. An
        /// empty collection with no template leaves memberNames null, and the layout is then left
        /// as the grid built it.
        /// </summary>
        private void FieldLayoutInitialized(object sender, FieldLayoutInitializedEventArgs e)
        {
            var dataPresenter = sender as XamDataGrid;
            if (dataPresenter == null || dataPresenter.DataSource == null) return;

            List<string> memberNames = null;
            var isPopulation = false;
            var dataSource = dataPresenter.DataSource;
            if (dataSource is DynamicDictionaryCollection)
            {
                var collection = dataSource as DynamicDictionaryCollection;
                if (collection.ItemTemplate != null)
                {
                    memberNames = collection.ItemTemplate.GetDynamicMemberNames().ToList();
                }
                else if (collection.Count() > 0)
                {
                    memberNames = collection.First().GetDynamicMemberNames().ToList();
                }
            }
            else if (dataSource is ProhibitionRowItemCollection)
            {
                var collection = dataSource as ProhibitionRowItemCollection;
                if (collection.ItemTemplate != null)
                {
                    memberNames = collection.ItemTemplate.GetDynamicMemberNames().ToList();
                }
                else if (collection.Count() > 0)
                {
                    memberNames = collection.First().GetDynamicMemberNames().ToList();
                }

                // For this collection type, the IsFirst, IsLast and GroupColor members are also
                // kept out of the columns.
                isPopulation = true;
            }
            else
            {
                var dataItem = dataPresenter.DataSource.Cast<object>().FirstOrDefault() as DynamicObject;
                if (dataItem != null)
                {
                    memberNames = dataItem.GetDynamicMemberNames().ToList();
                }
            }

            if (memberNames == null) return;

            // Any fields the grid generated are removed, so the columns are exactly the kept
            // member names, in the order they are enumerated.
            e.FieldLayout.Fields.Clear();
            foreach (var memberName in memberNames)
            {
                // "Selected" is dropped for every source type; the other three names are dropped
                // only when isPopulation is set.
                if (memberName == "Selected"
                    || (isPopulation && (memberName == "IsFirst" || memberName == "IsLast" || memberName == "GroupColor"))) continue;

                Field field = null;
                if (HasLabelColumn && memberName == LabelColumnKey)
                {
                    // Column order follows the member list, so the label column stays in its
                    // member position; VerifyAdorner relies on this when it subtracts one from
                    // later field indexes.
                    field = new Field
                    {
                        Name = memberName,
                        Label = "Label",
                        BindingType = BindingType.UseAlternateBinding,
                        AlternateBinding = new Binding(string.Format("[{0}]", memberName.Replace("^", "^^").Replace(",", "^,")))
                                                  {
                                                      Mode = BindingMode.TwoWay
                                                  },
                        DataType = typeof(string)
                    };
                    // The conditions only match when the editor's text is empty and the editor
                    // sits inside the add record, so existing rows never show the placeholder.
                    var trigger = new MultiDataTrigger();
                    trigger.Conditions.Add(new Condition(new Binding
                        {
                            RelativeSource = new RelativeSource(RelativeSourceMode.Self),
                            Path = new PropertyPath("Text")
                        }, String.Empty));
                    trigger.Conditions.Add(new Condition(
                        new Binding
                        {
                            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataRecordPresenter), 1),
                            Path = new PropertyPath("IsAddRecord")
                        }, true));
                    trigger.Setters.Add(new Setter(TextEditorBase.NullTextProperty, "<type a label>"));
                    trigger.Setters.Add(new Setter(Control.FontStyleProperty, FontStyles.Italic));
                    // Together with the italic setter, this shows the placeholder faded to 30%
                    // opacity.
                    trigger.Setters.Add(new Setter(UIElement.OpacityProperty, 0.3));
                    // The style is based on the theme's XamTextEditor style, so adding the trigger
                    // keeps the themed look instead of replacing it.
                    var xamTextEditorStyle = new Style(typeof(XamTextEditor), EditorsResourceSet<Synetors.Windows.Themes.EditorsOffice2013.Locator>.XamTextEditor);
                    xamTextEditorStyle.Triggers.Add(trigger);
                    field.EditorStyle = xamTextEditorStyle;
                }
                else
                {
                    // Non-label columns use the member name as their header, and their placeholder
                    // invites a double click that opens the picker.
                    field = new Field
                    {
                        Name = memberName,
                        Label = memberName,
                        BindingType = BindingType.UseAlternateBinding,
                        AlternateBinding = new Binding(string.Format("[{0}]", memberName.Replace("^", "^^").Replace(",", "^,")))
                                                  {
                                                      Mode = BindingMode.TwoWay
                                                  },
                        DataType = typeof(string)
                    };
                    var trigger = new MultiDataTrigger();
                    trigger.Conditions.Add(new Condition(new Binding
                        {
                            RelativeSource = new RelativeSource(RelativeSourceMode.Self),
                            Path = new PropertyPath("Text")
                        }, String.Empty));
                    trigger.Conditions.Add(new Condition(
                        new Binding
                        {
                            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataRecordPresenter), 1),
                            Path = new PropertyPath("IsAddRecord")
                        }, true));
                    trigger.Setters.Add(new Setter(TextEditorBase.NullTextProperty, "<type or double click to select>"));
                    trigger.Setters.Add(new Setter(Control.FontStyleProperty, FontStyles.Italic));
                    trigger.Setters.Add(new Setter(UIElement.OpacityProperty, 0.3));
                    var xamTextEditorStyle = new Style(typeof(XamTextEditor), EditorsResourceSet<Synetors.Windows.Themes.EditorsOffice2013.Locator>.XamTextEditor);
                    xamTextEditorStyle.Triggers.Add(trigger);
                    field.EditorStyle = xamTextEditorStyle;
                }
                // A click enters edit mode, which raises EditModeStarted; VerifyAdorner then shows
                // the picker for non-label columns.
                field.Settings.CellClickAction = CellClickAction.EnterEditModeIfAllowed;
                field.Width = new FieldLength(1, FieldLengthUnitType.Auto);

                e.FieldLayout.Fields.Add(field);
            }
            e.Handled = true;
        }
        private void DataSourceChanged(object sender, EventArgs e)
        {
            var dataPresenter = sender as XamDataGrid;
            if (dataPresenter == null || dataPresenter.DefaultFieldLayout == null) return;

            dataPresenter.DefaultFieldLayout.Fields.Clear();
        }

        #endregion

        #region Additional event handler hook-ups

        /// <summary>
        /// Every subscription here must have a matching removal in UnhookEventHandlers; otherwise a
        /// detached behavior would keep reacting to the grid.
        /// </summary>
        private void HookEventHandlers()
        {
            AssociatedObject.CellChanged += CellChanged;
            AssociatedObject.CellActivated += CellActivated;
            AssociatedObject.EditModeStarted += EditModeStarted;
            AssociatedObject.GroupByArea.Collapsed += GroupByAreaExpansionStateChanged;
            AssociatedObject.GroupByArea.Expanded += GroupByAreaExpansionStateChanged;
            AssociatedObject.Grouped += Grouped;
            AssociatedObject.IsKeyboardFocusWithinChanged += IsKeyboardFocusWithinChanged;
            AssociatedObject.LostFocus += LostFocus;
            AssociatedObject.LostKeyboardFocus += LostKeyboardFocus;
            AssociatedObject.PreviewKeyDown += PreviewKeyDown;
            AssociatedObject.RecordActivated += RecordActivated;
            AssociatedObject.RecordAdded += RecordAdded;
            AssociatedObject.RecordCollapsed += RecordCollapsed;
            AssociatedObject.RecordExpanded += RecordExpanded;
            AssociatedObject.RecordsInViewChanged += RecordsInViewChanged;
            AssociatedObject.SizeChanged += SizeChanged;
            AssociatedObject.Sorted += Sorted;


            // Adorner is always set by OnAttached before this runs; the check guards other call
            // orders.
            if (Adorner != null)
            {
                Adorner.SizeChanged += SizeChanged;
            }
        }
        private void UnhookEventHandlers()
        {
            AssociatedObject.CellChanged -= CellChanged;
            AssociatedObject.CellActivated -= CellActivated;
            AssociatedObject.EditModeStarted -= EditModeStarted;
            AssociatedObject.GroupByArea.Collapsed -= GroupByAreaExpansionStateChanged;
            AssociatedObject.GroupByArea.Expanded -= GroupByAreaExpansionStateChanged;
            AssociatedObject.Grouped -= Grouped;
            AssociatedObject.IsKeyboardFocusWithinChanged -= IsKeyboardFocusWithinChanged;
            AssociatedObject.LostFocus -= LostFocus;
            AssociatedObject.LostKeyboardFocus -= LostKeyboardFocus;
            AssociatedObject.PreviewKeyDown -= PreviewKeyDown;
            AssociatedObject.RecordActivated -= RecordActivated;
            AssociatedObject.RecordAdded -= RecordAdded;
            AssociatedObject.RecordCollapsed -= RecordCollapsed;
            AssociatedObject.RecordExpanded -= RecordExpanded;
            AssociatedObject.RecordsInViewChanged -= RecordsInViewChanged;
            AssociatedObject.SizeChanged -= SizeChanged;
            AssociatedObject.Sorted -= Sorted;

            if (Adorner != null)
            {
                Adorner.SizeChanged -= SizeChanged;
            }
        }

        #endregion

        #region Event hook-up callbacks

        /// <summary>
        /// Runs VerifyAdorner immediately, so the picker is created or hidden as soon as the cell's
        /// value changes.
        /// </summary>
        private void CellChanged(object sender, CellChangedEventArgs e)
        {
            VerifyAdorner();
        }
        private void CellActivated(object sender, CellActivatedEventArgs e)
        {
            // if the grid's current cell has changed programmatically, we should verify the adorner
            VerifyAdorner();
        }
        private void EditModeStarted(object sender, EditModeStartedEventArgs e)
        {
            // if the edit mode started programmatically, we should verify the adorner
            VerifyAdorner();
        }
        private void GroupByAreaExpansionStateChanged(object sender, RoutedEventArgs e)
        {
            MoveAdornerWhileGroupByAreaExpansionStateChanges();
        }
        /// <summary>
        /// Queued at Background priority because grouping rebuilds record presenters; by the time
        /// VerifyAdorner runs, GetCellValuePresenterForActiveCell can find the new presenter.
        /// </summary>
        private void Grouped(object sender, GroupedEventArgs e)
        {
            VerifyAdornerAsync();
        }
        /// <summary>
        /// Only reacts when keyboard focus returns to the grid element itself and a cell is active,
        /// so focus moving into cell editors or the adorner does not trigger it.
        /// </summary>
        private void IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (AssociatedObject.IsKeyboardFocusWithin && AssociatedObject.ActiveCell != null && Keyboard.FocusedElement == AssociatedObject)
            {
                VerifyAdorner();
            }
        }
        private void LostFocus(object sender, RoutedEventArgs e)
        {
            // if the data grid has lost focus, we should verify the adorner
            VerifyAdorner();
        }
        /// <summary>
        /// Focus moving to nothing or back to the grid is ignored. If the picker is showing and
        /// focus has left the grid, it stays open when focus moves into its own child, either of
        /// the two named grids, or the named button. Focus moving anywhere else closes it and ends
        /// the cell edit.
        /// </summary>
        private void LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.NewFocus == null || e.NewFocus == AssociatedObject) return;

            if (IsAdornerVisible && !AssociatedObject.IsKeyboardFocusWithin)
            {
                if (e.NewFocus == Adorner.Child) return;
                if (e.NewFocus is XamGrid)
                {
                    var newfocuselement = e.NewFocus as XamGrid;
                    if (newfocuselement.Name == "staticgrid" || newfocuselement.Name == "dynamicgrid")
                    {
                        return;
                    }
                }
                if (e.NewFocus is Button)
                {
                    var newfocuselement = e.NewFocus as Button;
                    if (newfocuselement.Name == "varoptionsbutton")
                    {
                        return;
                    }
                }

                HideAdorner();

                var cvp = GetCellValuePresenterForActiveCell();
                if (cvp != null)
                {
                    var editor = cvp.Editor;
                    var editingDp = cvp.DataPresenter;
                    // The comparison ignores case, so changing "Red" to "red" counts as unedited
                    // and is discarded. A value that is not a string becomes null and compares
                    // unequal to any text, so the edit is committed.
                    if (String.Compare(editor.Text, cvp.Value as string, true) != 0)
                    {
                        // if the cell has been edited, then commit the record
                        editingDp.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
                        // if the edited cell is in the special add record, we need to make sure to commit that record as well
                        if (editingDp.ActiveRecord.IsSpecialRecord)
                        {
                            editingDp.RecordManager.CommitAddRecord();
                        }
                    }
                    else
                    {
                        // if the cell hasn't been edited, then just cancel the edit
                        editingDp.ExecuteCommand(DataPresenterCommands.EndEditModeAndDiscardChanges);
                    }
                }
            }
            else
            {
                // check to see if we've got something to adorn
                VerifyAdorner();
            }
        }
        /// <summary>
        /// Marking the event handled stops the grid's own handling of keys that ProcessKeyStroke
        /// consumed, such as Return and Tab.
        /// </summary>
        private void PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = ProcessKeyStroke(e.Key, e.KeyboardDevice);
        }
        private void RecordActivated(object sender, RecordActivatedEventArgs e)
        {
            VerifyAdorner();
        }
        private void RecordAdded(object sender, RecordAddedEventArgs e)
        {
            VerifyAdornerAsync();
        }
        private void RecordCollapsed(object sender, RecordCollapsedEventArgs e)
        {
            VerifyAdornerAsync();
        }
        private void RecordExpanded(object sender, RecordExpandedEventArgs e)
        {
            VerifyAdornerAsync();
        }
        private void RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
            VerifyAdorner();
        }
        /// <summary>
        /// Shared by the grid, the adorner and ParentWindow. It returns early once the behavior has
        /// detached and Adorner is null.
        /// </summary>
        private void SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (Adorner == null) return;
            RelocateAdorner();
        }
        /// <summary>
        /// Deferred until the grid has re-laid out the sorted rows. An existing editor is only
        /// repositioned; otherwise VerifyAdorner may create one if the active cell is in edit mode.
        /// </summary>
        private void Sorted(object sender, SortedEventArgs e)
        {
            AssociatedObject.Dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Action(() =>
            {
                if (Adorner.Child != null)
                {
                    RelocateAdorner();
                }
                else
                {
                    VerifyAdorner();
                }
            }));
        }

        #endregion        

        /// <summary>
        /// Does nothing when the adorner is already collapsed. Clearing Child means the next edit
        /// gets a newly created editor instead of this reset one.
        /// </summary>
        private void HideAdorner()
        {
            if (IsAdornerVisible)
            {
                Adorner.Visibility = Visibility.Collapsed;
                var editor = Adorner.Child as AttributeLevelCellAdorner;
                if (editor != null)
                {
                    editor.Reset();
                }
                Adorner.Child = null;
            }
        }
        /// <summary>
        /// Passing null keeps the current child, which is how relocation moves the same editor. The
        /// method returns false when there is no active cell or its presenter cannot be found.
        /// Otherwise it returns true after setting the offsets, and CalculateAdornerLocation has
        /// then made the adorner visible.
        /// </summary>
        private bool MoveAdornerToActiveCell(Control adorningeditor)
        {
            if (AssociatedObject.ActiveCell == null) return false;

            // only set the child if it's not the same as the child we're about to set it
            if (adorningeditor != null && Adorner.Child != adorningeditor)
            {
                Adorner.Child = adorningeditor;
            }
            // put the adorning page's text editor at the active cell's location and show it...
            var cvp = GetCellValuePresenterForActiveCell();
            if (cvp != null)
            {
                var location = CalculateAdornerLocation(cvp);
                Adorner.SetOffsets(location.X, location.Y);

                return true;
            }

            return false;
        }

        private CellValuePresenter GetCellValuePresenterForActiveCell()
        {
            var cell = AssociatedObject.ActiveCell;

            if (cell == null) return null;

            // we have to reacquire the cell value presenter
            // when the data grid is grouped and records are collapsed and expanded,
            // the row of the active cell will get new data item presenters as necessary
            // and we have to track them down so the active edit item updates its location
            var cvp = CellValuePresenter.FromCell(cell);
            // The presenter is rejected when it belongs to another tree or is not visible, for
            // example when its row is in a collapsed group, so the callers hide or skip the
            // adorner.
            if (cvp == null || !cvp.IsDescendantOf(AssociatedObject) || !cvp.IsVisible) return null;

            return cvp;
        }
        /// <summary>
        /// Places the adorner directly under the cell, then keeps it inside ParentWindow. Example:
        /// parentOffset.X = 10, point.X = 500, adorner width 300 and window width 700 give
        /// rightedge = 110, so X becomes 390.
        /// </summary>
        private Point CalculateAdornerLocation(CellValuePresenter cvp)
        {
            // transform the point based on the cvp's location within the associated object's space
            var xform = cvp.TransformToAncestor(AssociatedObject);
            //// find where we are relative to the parent window in case the attribute viewer pane's borders are visible
            var parentOffset = AssociatedObject.TransformToAncestor(ParentWindow).Transform(new Point(0, 0));

            var point = xform.Transform(new Point(0, 0));
            var location = new Point(point.X, point.Y);

            //// verify that we have the adorner's state setup correctly
            VerifyAdornerMetrics();

            location.Offset(0d, cvp.ActualHeight);

            var rightedge = (parentOffset.X + location.X + Adorner.ActualWidth) - ParentWindow.ActualWidth;
            if (rightedge > 0)
            {
                location.Offset(-rightedge, 0);
            }

            var bottomedge = (parentOffset.Y + location.Y + Adorner.ActualHeight) - ParentWindow.ActualHeight;
            // Flips the adorner above the cell only when there is room above it within the grid.
            // Example: point.Y = 400, cell height 20, adorner height 200, parentOffset.Y = 50 and
            // window height 600 give bottomedge = 70 > 0, and since 400 > 200, Y goes from 420 to
            // 200, ending the adorner at the cell's top.
            if ((bottomedge > 0) && ((point.Y) > Adorner.ActualHeight))
            {
                location.Offset(0, -Adorner.ActualHeight - cvp.ActualHeight);
            }

            return location;
        }
        /// <summary>
        /// Besides making sure the layer exists, this sets the adorner to Visible, and that is the
        /// point where a newly placed editor appears.
        /// </summary>
        private void VerifyAdornerMetrics()
        {
            VerifyAdornerLayer();

            if (!IsAdornerVisible) Adorner.Visibility = Visibility.Visible;
            Adorner.InvalidateMeasure();
            Adorner.UpdateLayout();
        }

        /// <summary>
        /// While the group-by area expands or collapses, a timer repeatedly moves a visible adorner
        /// after the cell. The counter stops it after 500 ticks, and each expand or collapse event
        /// starts its own timer.
        /// </summary>
        private void MoveAdornerWhileGroupByAreaExpansionStateChanges()
        {
            if (!IsAdornerVisible) return;

            var timer = new DispatcherTimer {Interval = TimeSpan.FromMilliseconds(1)};
            var counter = 0;
            timer.Tick += (a, b) =>
                              {
                                  if (++counter > 500)
                                  {
                                      timer.Stop();
                                      timer = null;
                                      return;
                                  }

                                  if (IsAdornerVisible) MoveAdornerToActiveCell(null);
                              };
            timer.Start();
        }
        /// <summary>
        /// Label-column cells are handled first: Return or Tab commits the edit (and the add
        /// record) and moves the active cell, and Escape discards the edit. Otherwise, keys matter
        /// only while the picker is showing. The return value decides whether the grid's default
        /// key handling is suppressed.
        /// </summary>
        private bool ProcessKeyStroke(Key key, KeyboardDevice device)
        {
            if (HasLabelColumn && AssociatedObject.ActiveCell != null && AssociatedObject.ActiveCell.Field.Name == LabelColumnKey)
            {
                var cvp = GetCellValuePresenterForActiveCell();
                var dp = cvp.DataPresenter;

                if (key.IsOneOf(Key.Return, Key.Tab))
                {
                    // same steps as when the active cell's currency lost due to LostKeyboardFocus
                    dp.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
                    // if the edited cell is in the special add record, we need to make sure to commit that record as well
                    if (dp.ActiveRecord.IsSpecialRecord)
                    {
                        dp.RecordManager.CommitAddRecord();
                    }

                    // move the focus down a cell, either to the first cell in the next row
                    // or off the special add record and into the first editable cell in the rows.
                    dp.ExecuteCommand(key == Key.Return ? DataPresenterCommands.CellBelow : DataPresenterCommands.CellRight);

                    return true;
                }
                if (key == Key.Escape)
                {
                    dp.ExecuteCommand(DataPresenterCommands.EndEditModeAndDiscardChanges);

                    return true;
                }
            }
            
            // With no picker showing, every key other than those handled above goes to the grid.
            if (!IsAdornerVisible) return false;

            var editor = Adorner.Child as AttributeLevelCellAdorner;
            bool handled;

            if (key == Key.Escape)
            {
                handled = false; // fall-through to normal behavior when cancelling the edit
                HideAdorner();
            }
            else if (key.IsOneOf(Key.Return, Key.Tab))
            {
                // The editor gets the first chance at Return or Tab. Only if it declines is the
                // cell committed and the picker closed.
                handled = editor != null && editor.ProcessKeyStroke(key);
                if (!handled)
                {
                    // same steps as when the active cell's currency lost due to LostKeyboardFocus
                    var dp = GetCellValuePresenterForActiveCell().DataPresenter;
                    dp.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
                    // if the edited cell is in the special add record, we need to make sure to commit that record as well
                    if (dp.ActiveRecord.IsSpecialRecord)
                    {
                        dp.RecordManager.CommitAddRecord();
                    }

                    // move the focus down a cell, either to the first cell in the next row
                    // or off the special add record and into the first editable cell in the rows.
                    dp.ExecuteCommand(key == Key.Return ? DataPresenterCommands.CellBelow : DataPresenterCommands.CellRight);

                    HideAdorner();
                    handled = true;
                }
            }
            else if (key.IsOneOf(Key.Up, Key.Down))
            {
                // While the cell is in edit mode, Up and Down are kept from the grid so the arrows
                // work within the picker instead of changing rows.
                handled = AssociatedObject.ActiveCell.IsInEditMode;
                if (editor != null)
                {
                    editor.ProcessKeyStroke(key);
                }
            }
            else
            {
                handled = false;
            }

            return handled;
        }
        /// <summary>
        /// Sets the grid scope's logical focused element first to the adorner and then to its
        /// child, so the child ends up as the focused element.
        /// </summary>
        private void GiveFocusToAdorningEditor()
        {
            if (Adorner.Child == null) return;

            FocusManager.SetFocusedElement(AssociatedObject, Adorner);
            FocusManager.SetFocusedElement(AssociatedObject, Adorner.Child);
        }

        private void RelocateAdorner()
        {
            // whenever the adorner location needs to change
            // let's hide it (which sets its child to null and removes any edits)
            // then adjust its position and put the child back
            // and if things can't be reacquired at that point, it'll hide itself again
            if (IsAdornerVisible)
            {
                // if we're in edit mode, we're going to wrestle the focus away temporarily
                // and resume editing after the adorner is relocated
                var resumeediting = false;
                if (Adorner.IsKeyboardFocusWithin)
                {
                    resumeediting = true;
                    AssociatedObject.Focus();
                }

                // Queued at Background priority so the move uses the layout that caused the
                // relocation; focus returns to the editor only if it had keyboard focus before.
                AssociatedObject.Dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Action(() =>
                                                                                          {
                                                                                              MoveAdornerToActiveCell(null);
                                                                                              if (resumeediting)
                                                                                              {
                                                                                                  GiveFocusToAdorningEditor();
                                                                                              }
                                                                                          }));
            }
        }

        /// <summary>
        /// Filter-row cells leave the adorner exactly as it is. Each call for a non-label cell in
        /// edit mode creates and initializes a new editor, and every other case hides the adorner.
        /// </summary>
        private void VerifyAdorner() // verify or create the adorner
        {
            if (AssociatedObject.ActiveCell is FilterCell)
            {
                return;
            }

            VerifyAdornerLayer();

            AttributeLevelCellAdorner adorningeditor = null;
            if (AssociatedObject.ActiveCell != null && AssociatedObject.ActiveCell.IsInEditMode)
            {
                var key = AssociatedObject.ActiveCell.Field.Name;
                if (!HasLabelColumn || key != LabelColumnKey)
                {
                    adorningeditor = new AttributeLevelCellAdorner();
                    adorningeditor.Attach(AssociatedObject);
                    var attributeIndex = AssociatedObject.ActiveCell.Field.Index;
                    if (HasLabelColumn)
                    {
                        // Removes the label column from the count. Example: with a label column,
                        // Field.Index 3 gives attribute index 2.
                        attributeIndex--;
                    }
                    adorningeditor.Initialize(AttributeInfo, attributeIndex, AllowNA, AllowAllLevels, AllowFunctions);
                }
            }

            var moved = false;
            if (adorningeditor != null)
            {
                moved = MoveAdornerToActiveCell(adorningeditor);
            }

            if (!moved) // if nothing was found, we'll just hide the adorner
            {
                HideAdorner();
            }
        }
        /// <summary>
        /// Defers VerifyAdorner to Background priority for events after which the grid still has to
        /// rebuild its record presenters.
        /// </summary>
        private void VerifyAdornerAsync()
        {
            AssociatedObject.Dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Action(VerifyAdorner));
        }
        /// <summary>
        /// Adds the adorner only once; a non-null Parent means it is already in a layer. Returns
        /// false when AdornerLayer.GetAdornerLayer finds no layer above the grid.
        /// </summary>
        private bool VerifyAdornerLayer()
        {
            if (Adorner.Parent != null) return true;
            
            var al = AdornerLayer.GetAdornerLayer(AssociatedObject);
            if (al == null) return false;
            
            al.Add(Adorner);
            return true;
        }
    }
}
