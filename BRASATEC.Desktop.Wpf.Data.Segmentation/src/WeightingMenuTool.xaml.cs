/*
 * Code-behind for a ribbon menu tool holding a filter text box, a settings button and weight radio
 * buttons. Its dependency properties let XAML bind the settings and weights-changed commands with
 * their parameters, plus read-only and items-enabled flags. The click handlers decide whether the
 * drop-down stays open. Clicking the tool closes an open drop-down, while clearing the filter,
 * pressing settings or picking a weight keeps it open.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors.Windows.Ribbon;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    /// <summary>
    /// Interaction logic for WeightingMenuTool.xaml
    /// </summary>
    public partial class WeightingMenuTool : MenuTool
    {
        public WeightingMenuTool()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Registered without metadata, so the command is null until bound.
        /// </summary>
        public static readonly DependencyProperty SettingsCommandProperty = DependencyProperty.Register("SettingsCommand", typeof(System.Windows.Input.ICommand), typeof(WeightingMenuTool));
        public System.Windows.Input.ICommand SettingsCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)this.GetValue(SettingsCommandProperty);
            }
            set
            {
                this.SetValue(SettingsCommandProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata, so the parameter is null until bound.
        /// </summary>
        public static DependencyProperty SettingsCommandParameterProperty = DependencyProperty.Register("SettingsCommandParameter", typeof(object), typeof(WeightingMenuTool));
        public object SettingsCommandParameter
        {
            get
            {
                return this.GetValue(SettingsCommandParameterProperty);
            }
            set
            {
                this.SetValue(SettingsCommandParameterProperty, value);
            }
        }

        public static readonly DependencyProperty WeightsChangedCommandProperty = DependencyProperty.Register("WeightsChangedCommand", typeof(System.Windows.Input.ICommand), typeof(WeightingMenuTool));
        public System.Windows.Input.ICommand WeightsChangedCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)this.GetValue(WeightsChangedCommandProperty);
            }
            set
            {
                this.SetValue(WeightsChangedCommandProperty, value);
            }
        }

        public static DependencyProperty WeightsChangedCommandParameterProperty = DependencyProperty.Register("WeightsChangedCommandParameter", typeof(object), typeof(WeightingMenuTool));
        public object WeightsChangedCommandParameter
        {
            get
            {
                return this.GetValue(WeightsChangedCommandParameterProperty);
            }
            set
            {
                this.SetValue(WeightsChangedCommandParameterProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(WeightingMenuTool), new PropertyMetadata(false));

        public bool IsReadOnly
        {
            get
            {
                return (bool)this.GetValue(IsReadOnlyProperty);
            }
            set
            {
                this.SetValue(IsReadOnlyProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true, so items start enabled.
        /// </summary>
        public static DependencyProperty AreItemsEnabledProperty = DependencyProperty.Register("AreItemsEnabled", typeof(bool), typeof(WeightingMenuTool), new PropertyMetadata(true));

        public bool AreItemsEnabled
        {
            get
            {
                return (bool)this.GetValue(AreItemsEnabledProperty);
            }
            set
            {
                this.SetValue(AreItemsEnabledProperty, value);
            }
        }

        private void WeightMenuTool_OnClick(object sender, RoutedEventArgs e)
        {
            // Only an open drop-down is closed; a closed one is left as is.
            if (this.WeightMenuTool.IsOpen)
            {
                this.WeightMenuTool.IsOpen = false;
            }
        }

        private void ClearFilterButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Reopened first so the click does not dismiss the drop-down.
            this.WeightMenuTool.IsOpen = true;

            // The clicked Button's Tag must hold the filter TextBox; any other sender or Tag gives
            // null, and the following line throws.
            var filterTextBox = (sender as Button).Tag as TextBox;

            filterTextBox.Text = string.Empty;

            // Focus returns to the emptied box so the user can type a new filter at once.
            filterTextBox.Focus();
        }

        private void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // Prevent the weighting menu tool from closing when the settings window is shown.
            this.WeightMenuTool.IsOpen = true;
        }

        private void WeightRadioButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Prevent the weighting menu tool from closing when a weight variable is selected.
            this.WeightMenuTool.IsOpen = true;
        }
    }
}
