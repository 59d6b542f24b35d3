/*
 * Lets a piece of text be edited in place. A double-click enters edit mode when AllowEdit is true.
 * Return, losing focus, or keyboard focus leaving the text box ends editing and keeps the current
 * Text; Escape ends editing and restores the Text saved when edit mode was entered. Text and
 * IsInEditMode bind two-way by default, so the bound source follows both the edited value and the
 * mode. The other dependency properties carry label and text box styling, the text box's
 * validation error state and the edit permission.
 */
namespace BRASATEC.Windows.Simulation.Conjoint
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.ComponentModel;

    /// <summary>
    /// Interaction logic for EditableTextBlock.xaml
    /// </summary>
    internal partial class EditableTextBlock : UserControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EditableTextBlock), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty IsInEditModeProperty = DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(EditableTextBlock), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty LabelFontWeightProperty = DependencyProperty.Register("LabelFontWeight", typeof(FontWeight), typeof(EditableTextBlock), new PropertyMetadata(FontWeights.Normal));
        public static readonly DependencyProperty LabelForegroundProperty = DependencyProperty.Register("LabelForeground", typeof(Brush), typeof(EditableTextBlock), new PropertyMetadata(null));
        public static readonly DependencyProperty TextBoxForegroundProperty = DependencyProperty.Register("TextBoxForeground", typeof(Brush), typeof(EditableTextBlock), new PropertyMetadata(null));
        public static readonly DependencyProperty HasValidationErrorProperty = DependencyProperty.Register("HasValidationError", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false));
        public static readonly DependencyProperty AllowEditProperty = DependencyProperty.Register("AllowEdit", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(true));

        /// <summary>
        /// Snapshot taken only when IsInEditMode is set to true through the CLR setter; a binding
        /// that sets the dependency property directly bypasses that setter and takes no snapshot.
        /// </summary>
        private string oldtext = null;

        public EditableTextBlock()
        {
            this.InitializeComponent();

            // In the designer the control skips focus setup and event wiring.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.Focusable = true;
            // A null FocusVisualStyle hides the dashed focus rectangle around the now focusable
            // control.
            this.FocusVisualStyle = null;

            this.MouseDoubleClick += (s, e) => { if (AllowEdit) this.IsInEditMode = true; };
            // LostFocus is routed, so focus leaving any child also ends edit mode and keeps the
            // text.
            this.LostFocus += new RoutedEventHandler(this.TextBox_LostFocus);
        }

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public bool IsInEditMode
        {
            get { return (bool)this.GetValue(IsInEditModeProperty); }
            set
            {
                if (value) oldtext = this.Text;//设置为编辑状态保存一份备份旧数据
                this.SetValue(IsInEditModeProperty, value);
            }
        }

        public FontWeight LabelFontWeight
        {
            get { return (FontWeight)this.GetValue(LabelFontWeightProperty); }
            set { this.SetValue(LabelFontWeightProperty, value); }
        }

        public Brush LabelForeground
        {
            get { return (Brush)this.GetValue(LabelForegroundProperty); }
            set { this.SetValue(LabelForegroundProperty, value); }
        }

        public Brush TextBoxForeground
        {
            get { return (Brush)this.GetValue(TextBoxForegroundProperty); }
            set { this.SetValue(TextBoxForegroundProperty, value); }
        }

        public bool HasValidationError
        {
            get { return (bool)this.GetValue(HasValidationErrorProperty); }
            set { this.SetValue(HasValidationErrorProperty, value); }
        }

        public bool AllowEdit
        {
            get { return (bool)this.GetValue(AllowEditProperty); }
            set { this.SetValue(AllowEditProperty, value); }
        }

        public string FormattedText
        {
            get
            {
                if (string.IsNullOrEmpty(this.Text))
                {
                    return string.Empty;
                }

                // Doubles each underscore so an access-key aware element shows it literally; for
                // example "a_b" becomes "a__b".
                return this.Text.Replace("_", "__");
            }
        }

        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox source = sender as TextBox;
            // Focusing and selecting everything when the editor loads lets typing replace the
            // whole text at once.
            source.Focus();
            source.SelectAll();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.IsInEditMode = false;
                // Marking the key handled stops Return from being routed on to ancestor elements.
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                this.IsInEditMode = false;
                // Writes back the snapshot, which through the two-way binding also reverts the
                // bound source.
                this.Text = oldtext;//恢复数据
                e.Handled = true;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.IsInEditMode = false;
        }

        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.IsInEditMode = false;
        }

        private void TextBox_Error(object sender, ValidationErrorEventArgs e)
        {
            TextBox source = sender as TextBox;
            // Reading Validation.GetHasError instead of the event's action keeps the flag correct
            // when the last error is removed.
            this.HasValidationError = Validation.GetHasError(source);
        }
    }
}
