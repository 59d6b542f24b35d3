/*
 * Keeps each attribute level's Selected flag in step with the rows selected in its grid, and
 * expands the enclosing expander when a continuous or price checkbox is ticked; the continuous box
 * also shows or hides the grid's Value column. The popup and timer fields are shared by the
 * help-icon handlers. Mouse enter closes any open popup and disposes the pending timer, then opens
 * the popup held in the icon's Tag. Mouse leave starts a one-shot two-second timer whose callback
 * closes that popup on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for AttributeInfoView.xaml
    /// </summary>
    internal partial class AttributeInfoView : UserControl
    {
        private Timer timer;
        private Popup popup;

        public AttributeInfoView()
        {
            InitializeComponent();
        }

        [Obsolete("Refactor this somehow")]
        private void DataPresenterBase_OnSelectedItemsChanged(object sender, Synetors.Windows.DataPresenter.Events.SelectedItemsChangedEventArgs e)
        {
            var grid = (Synetors.Windows.DataPresenter.XamDataGrid) sender;
            // The grid must be bound to an ObservableCollection of level view models, and a null
            // source ends the handler early.
            var dataSource = (ObservableCollection<AttributeInfoViewModel.AttributeLevelViewModel>) grid.DataSource;

            if (dataSource == null)
            {
                return;
            }

            // Record positions in the grid are matched against item positions in the source: with
            // records 0 and 2 selected, items 0 and 2 get Selected true and item 1 gets false.
            var selectedItemIndexes = new List<int>();
            for (var i = 0; i < grid.SelectedItems.Records.Count; i++)
            {
                selectedItemIndexes.Add(grid.SelectedItems.Records[i].Index);
            }

            for (var i = 0; i < dataSource.Count; i++)
            {
                dataSource[i].Selected = selectedItemIndexes.Contains(i);
            }
        }

        private void IsContinuous_Clicked(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            // The checkbox must sit directly in a Grid inside an Expander, or these casts throw
            // InvalidCastException.
            var parentPanel = (Expander)((Grid)checkBox.Parent).Parent;

            // if no such literal, just ignore clicking this box
            if (parentPanel.HasContent)
            {
                // Unchecking leaves the expander as it is; only checking opens it.
                if (checkBox.IsChecked == true)
                {
                    parentPanel.IsExpanded = true;
                }
                // The level grid is the first child of the first child grid inside the expander's
                // content grid.
                var levelLabels = (((Grid)((Grid)parentPanel.Content).Children[0]).Children[0]);
                ((Synetors.Windows.DataPresenter.XamDataGrid)levelLabels).FieldLayouts[0].Fields["Value"].Visibility = checkBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void IsPrice_Clicked(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            var parentPanel = (Expander)((Grid)checkBox.Parent).Parent;

            // If no such literal, just ignore clicking this box
            if (parentPanel.HasContent)
            {
                if (checkBox.IsChecked == true)
                {
                    parentPanel.IsExpanded = true;
                }
            }
        }

        private void FrameworkElement_OnInitialized(object sender, EventArgs e)
        {
            var checkBox = (CheckBox) sender;
            // Turning an initially checked box off and back on raises its Unchecked and Checked
            // notifications; unchecked or indeterminate boxes are left alone.
            if (checkBox.IsChecked == true)
            {
                checkBox.IsChecked = false;
                checkBox.IsChecked = true;
            }
        }

        private void PriceHelpIconMouseEnter(object sender, MouseEventArgs e)
        {
            if (popup != null)
            {
                popup.IsOpen = false;
                if (timer != null) timer.Dispose();
            }

            popup = (Popup)((Image)sender).Tag;
            popup.IsOpen = true;
        }

        private void PriceHelpIconMouseLeave(object sender, MouseEventArgs e)
        {
            // A period of 0 makes the timer fire once, 2000 ms after the pointer leaves, on a
            // thread-pool thread.
            timer = new Timer(TimerProc, timer, 2000, 0);
        }

        private void TimerProc(object state)
        {
            // When called off the UI thread, the popup and timer work is marshalled through
            // Dispatcher.Invoke, because popup state may only be changed on the UI thread.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    if (popup != null) popup.IsOpen = false;
                    if (timer != null) timer.Dispose();
                }));
            }
            else
            {
                if (popup != null) popup.IsOpen = false;
                if (timer != null) timer.Dispose();
            }
        }

        private void Hyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            BRASATEC.Desktop.Wpf.Application.HelpProvider.ShowHelpTopic("PriceAttributesAndRFC");
        }
    }
}
