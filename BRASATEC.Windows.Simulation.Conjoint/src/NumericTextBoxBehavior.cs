/*
 * Filters what can be typed, spaced or pasted into a TextBox so that the text it would hold
 * afterwards is still a number in the application's current culture. Each handler builds the
 * prospective text with GetText, checks it with IsValidInput, and on failure beeps and cancels the
 * edit. OnAttached hooks the handlers and OnDetaching removes them. AllowDecimal and AllowNegative
 * decide which numbers pass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

using System.Media;

using BRASATEC.Data;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Restricts the input of an attached TextBox to numeric values.
    /// </summary>
    class NumericTextBoxBehavior : System.Windows.Interactivity.Behavior<TextBox>
    {
        public static readonly DependencyProperty AllowDecimalProperty =
            DependencyProperty.Register("AllowDecimal", typeof(bool), typeof(NumericTextBoxBehavior)
            , new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty AllowNegativeProperty =
            DependencyProperty.Register("AllowNegative", typeof(bool), typeof(NumericTextBoxBehavior)
            , new FrameworkPropertyMetadata(false));

        #region Constructors/Descructors
        /// <summary>
        /// The metadata defaults are false, but this constructor sets AllowDecimal to true on each
        /// instance, so decimals pass unless markup turns them off.
        /// </summary>
        public NumericTextBoxBehavior() { AllowDecimal = true; AllowNegative = false; }

        #endregion

        #region Properties
        public bool AllowDecimal
        {
            get { return (bool)GetValue(AllowDecimalProperty); }
            set { SetValue(AllowDecimalProperty, value); }
        }

        public bool AllowNegative
        {
            get { return (bool)GetValue(AllowNegativeProperty); }
            set { SetValue(AllowNegativeProperty, value); }
        }

        #endregion

        #region Core Behavior Implementation

        protected override void OnAttached()
        {
            base.OnAttached();

            //Setup events handlers
            this.AssociatedObject.PreviewTextInput += AssociatedObjectPreviewTextInput;
            // Space is checked on key down because a TextBox does not raise PreviewTextInput for
            // it.
            this.AssociatedObject.PreviewKeyDown += AssociatedObjectPreviewKeyDown;
            // Pasted text arrives through the clipboard command rather than PreviewTextInput, so
            // it needs its own check.
            DataObject.AddPastingHandler(this.AssociatedObject, Pasting);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            //discard event handlers
            this.AssociatedObject.PreviewTextInput -= AssociatedObjectPreviewTextInput;
            this.AssociatedObject.PreviewKeyDown -= AssociatedObjectPreviewKeyDown;
            DataObject.RemovePastingHandler(this.AssociatedObject, Pasting);
        }

        #endregion

        #region Event Handling
        /// <summary>
        /// Preview Text Input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AssociatedObjectPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The whole prospective text is validated, not just the typed characters: typing "5"
            // with the caret after "1.2" tests "1.25".
            if( !IsValidInput( GetText(e.Text) ) )
            {
                SystemSounds.Beep.Play();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Preview Key Down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AssociatedObjectPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if( e.Key == Key.Space )
            {
                if( !IsValidInput( GetText(" ") ) )
                {
                    SystemSounds.Beep.Play();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Paste command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Data with no string form is always rejected.
            if( e.DataObject.GetDataPresent(typeof(String)) )
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                if( !IsValidInput( GetText(text ))) 
                {
                    SystemSounds.Beep.Play();
                    e.CancelCommand();
                }
            }
            else
            {
                SystemSounds.Beep.Play();
                e.CancelCommand();
            }
        }
        #endregion


        #region String/Conversion Helpers
        /// <summary>
        /// Clamps the selection and the caret to the current text length, removes the selected
        /// text, then inserts the input at the caret. The caret index is applied after removal: in
        /// "123" with start 1, length 1 and caret 2, typing "9" gives "13" and then "139".
        /// </summary>
        private string GetText(string input)
        {
            TextBox textBox = this.AssociatedObject;
            int selectionStart = textBox.SelectionStart;
            if( textBox.Text.Length < selectionStart ) selectionStart = textBox.Text.Length;
            int selectionLength = textBox.SelectionLength;
            if( textBox.Text.Length < selectionStart + selectionLength ) selectionLength = textBox.Text.Length - selectionStart;
            var oPreInput = textBox.Text.Remove(selectionStart, selectionLength);
            int caretIndex = textBox.CaretIndex;
            if( oPreInput.Length < caretIndex ) caretIndex = oPreInput.Length;
            return oPreInput.Insert(caretIndex, input);
        }

        private bool IsValidInput(string input)
        {
            NumberFormatInfo oNumberInfo = SimulatorApp.AppSettings.CurrentCulture.NumberFormat;
            string strDecimalSeparator = oNumberInfo.NumberDecimalSeparator;
            string strNegativeSign = oNumberInfo.NegativeSign;

            //Partial, "valid" entries
            if( input == strDecimalSeparator || (this.AllowNegative && (input == strNegativeSign || input == string.Format(@"{0}{1}", strNegativeSign, strDecimalSeparator ) ) ) )
            {
                return true;
            }

            //Invalid; not a number at all
            if( !input.IsNumber(SimulatorApp.AppSettings.CurrentCulture, false) ) return false;

            //Invalid; decimal not allowed
            if( !this.AllowDecimal && ! input.IsInteger() ) return false;

            //Invalid; negatives not allowed
            if( !this.AllowNegative && Convert.ToDouble(input, SimulatorApp.AppSettings.CurrentCulture ) < 0.0 ) return false;

            //Valid
            return true;
        }

        #endregion
    }

}
