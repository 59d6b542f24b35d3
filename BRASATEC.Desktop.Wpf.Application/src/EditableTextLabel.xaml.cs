/*
 * Code-behind for a label that turns into an editable text box on double click when AllowEdit is
 * true, exposing the text, edit mode, styles, a validation provider and the current validation
 * error state as dependency properties. The text box handlers remember the text when the editor
 * loads, commit on Return, restore the remembered text on Escape, and leave edit mode on focus
 * loss only when WPF validation reports no error; otherwise focus is pushed back into the text
 * box. HasValidationError is refreshed from Validation.GetHasError on key presses, focus loss and
 * validation errors.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    public partial class EditableTextLabel : UserControl
    {
        /// <summary>
        /// Holds the Text as it was when the editor last opened, which Escape restores.
        /// </summary>
        string _oldText;

        public EditableTextLabel()
        {
            InitializeComponent();

            // Ignore design time events
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                // In the designer the control stays a plain label, with no focus settings and no
                // double-click or focus handlers attached.
                return;
            }

            // Focusable lets the control itself take focus; the null FocusVisualStyle hides the
            // dashed focus rectangle.
            this.Focusable = true;
            this.FocusVisualStyle = null;

            this.MouseDoubleClick += (s, e) =>
            {
                if (AllowEdit)
                    IsInEditMode = true;          
            };

            this.LostFocus += TextBox_LostFocus;
        }

        /// <summary>
        /// Binds two-way by default, so edits flow back to the bound source without setting Mode in
        /// XAML; the default is an empty string.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
                DependencyProperty.Register("Text", typeof(string), typeof(EditableTextLabel),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextPropertyChanged));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is EditableTextLabel editableTextLabel)
            {
                // The first value is recorded here; entering edit mode records the current value.
                if (editableTextLabel._oldText == null)
                    editableTextLabel._oldText = (string)e.NewValue;
                // Once TextBox_Loaded has stored a snapshot, this callback no longer changes
                // _oldText unless Text was null at that moment.
                Trace.WriteLine($"{nameof(EditableTextLabel)}._oldText = {editableTextLabel._oldText}");
            }
        }

        /// <summary>
        /// Two-way by default, so a view model can both open the editor and see when Return, Escape
        /// or focus loss closes it.
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty =
                DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(EditableTextLabel),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool IsInEditMode
        {
            get { return (bool)GetValue(IsInEditModeProperty); }
            set { SetValue(IsInEditModeProperty, value); }
        }

        public static readonly DependencyProperty LabelStyleProperty =
                DependencyProperty.Register("LabelStyle", typeof(Style), typeof(EditableTextLabel));

        public Style LabelStyle
        {
            get { return (Style)GetValue(LabelStyleProperty); }
            set { SetValue(LabelStyleProperty, value); }
        }

        public static readonly DependencyProperty TextBoxStyleProperty = DependencyProperty.Register("TextBoxStyle", typeof(Style), typeof(EditableTextLabel));

        public Style TextBoxStyle
        {
            get { return (Style)GetValue(TextBoxStyleProperty); }
            set { SetValue(TextBoxStyleProperty, value); }
        }

        public static readonly DependencyProperty HasValidationErrorProperty = DependencyProperty.Register("HasValidationError", typeof(bool), typeof(EditableTextLabel),
            new PropertyMetadata(false));

        public bool HasValidationError
        {
            get { return (bool)GetValue(HasValidationErrorProperty); }
            set { SetValue(HasValidationErrorProperty, value); }
        }

        public static readonly DependencyProperty AllowEditProperty = DependencyProperty.Register("AllowEdit", typeof(bool), typeof(EditableTextLabel),
            new PropertyMetadata(true));

        public bool AllowEdit
        {
            get 
            { 
                return (bool) GetValue(AllowEditProperty);
            }
            set { SetValue(AllowEditProperty, value); }
        }

        public static readonly DependencyProperty ValidationProviderProperty = DependencyProperty.Register(nameof(ValidationProvider), typeof(object), typeof(EditableTextLabel));

        public object ValidationProvider
        {
            get { return GetValue(ValidationProviderProperty); }
            set { SetValue(ValidationProviderProperty, value); }
        }

        /// <summary>
        /// The snapshot is taken before the user types so Escape can restore it; focusing and
        /// selecting all lets typing replace the whole text at once.
        /// </summary>
        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                _oldText = Text;
                textBox.Focus();
                textBox.SelectAll();
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // Read on every key, before the Return check, so the flag reflects validation as
                // it stands at that key press.
                HasValidationError = Validation.GetHasError(textBox);

                if (e.Key == Key.Return)
                {
                    // Return closes the editor only when there is no validation error; with an
                    // error IsInEditMode stays true. Handled stops the key from routing further.
                    IsInEditMode = HasValidationError;
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape)
                {
                    // Escape puts the snapshot back into Text and closes the editor whether or not
                    // validation currently fails.
                    this.Text = _oldText;
                    Trace.WriteLine("Resetting the old text = " + this.Text);
                    IsInEditMode = false;
                    e.Handled = true;
                }
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // With a validation error the editor stays open and focus is forced back, so the
                // user cannot leave until the text is valid or Escape is pressed.
                HasValidationError = Validation.GetHasError(textBox);
                if (!HasValidationError)
                    IsInEditMode = false;
                else
                    textBox.Focus();
            }
        }

        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // Keyboard focus can move while logical focus stays, for example into another
                // focus scope, so the same rule is applied here too.
                HasValidationError = Validation.GetHasError(textBox);
                if (!HasValidationError)
                    IsInEditMode = false;
                else
                    textBox.Focus();
            }
        }

        private void TextBox_Error(object sender, ValidationErrorEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // Keeps HasValidationError current whenever a validation error event reaches the
                // text box, not only on keys and focus changes.
                HasValidationError = Validation.GetHasError(textBox);
                Trace.WriteLine($"{nameof(HasValidationError)} = {HasValidationError}");
            }
        }
    }
}
