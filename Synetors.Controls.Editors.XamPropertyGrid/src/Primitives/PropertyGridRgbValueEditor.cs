using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using Synetors.Windows;
using System.ComponentModel;
using System.Windows.Markup;
using System.Threading;
using Synetors.Controls.Editors;

namespace Synetors.Controls.Editors.Primitives
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DesignTimeVisible(false)]
	public class PropertyGridRgbValueEditor : TextBox
	{
		#region Private Members

		/// <summary>
		/// The last text that parsed inside the range; text that is out of range is put back to
		/// this value.
		/// </summary>
		private string _lastText = String.Empty;
		private bool _valueSetDuringOnTextChanged = false;
		private int _minValue;
		private int _maxValue;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor that set the default text value to 0.
		/// </summary>
		public PropertyGridRgbValueEditor()
		{
			Text = "0";
			// Handles its own TextChanged to check every edit, including text set in code.
			base.TextChanged += OnValueChanged;

			this._minValue = 0;
			this._maxValue = 255;
		}

		#endregion Constructor
	
		#region Event Handling

		/// <summary>
		/// Checks to see if the entered value is valid, if it's invalid it will be reset to the existing value.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnValueChanged(object sender, TextChangedEventArgs e)
		{
			int newVal;
			// Text that does not parse, such as an empty box, is left as it is and Value is not
			// changed; it becomes "0" only when focus is lost or Return is pressed.
			if(Int32.TryParse(Text, out newVal))
			{
                if (newVal < this._minValue)
                {
                    // Putting the old text back would move the caret, so its position is saved and
                    // restored.
                    int index = SelectionStart;
                    Text = _lastText;
                    SelectionStart = index;
                }
				else if (newVal > this._maxValue)
				{
					int index = SelectionStart;
					Text = this._lastText;
					SelectionStart = index;
				}
				else
				{
					_lastText = Text;
					// The flag stops the Value change callback from writing Text again while the
					// user is typing.
					_valueSetDuringOnTextChanged = true;
					this.Value = newVal;
					_valueSetDuringOnTextChanged = false;
					this.RaiseValueChanged();
				}
			}			
		}

		/// <summary>
		/// Overrides the OnGotFocus function and selects all the text in the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(RoutedEventArgs e)
		{
			base.OnGotFocus(e);
			SelectAll();
		}

		/// <summary>
		/// Overrides the OnGotKeyboardFocus function and selects all the text in the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			SelectAll();
		}

		/// <summary>
		/// Overrides the key down event to only accept numeric entries
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The key filter is only for the keyboard; pasted text is still checked by
			// OnValueChanged.
			if( (e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||
				(e.Key == Key.Back) || (e.Key == Key.Delete) || (e.Key == Key.Left) || (e.Key == Key.Right) || (e.Key == Key.Insert) || (e.Key == Key.Tab)
			  )
				base.OnKeyDown(e);
			else
				e.Handled = true;

			// Return is marked handled above but still fills an empty box with "0".
			if (e.Key == Key.Return)
			{
				ResolveTextIfEmpty();
			}
			
			
		}

		/// <summary>
		/// Checks to see if the text is empty and sets it properly.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLostFocus(RoutedEventArgs e)
		{
			base.OnLostFocus(e);
			ResolveTextIfEmpty();
		}

		/// <summary>
		/// Checks to see if the text is empty and sets it properly.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnLostKeyboardFocus(e);
			ResolveTextIfEmpty();
		}

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			PropertyGridRgbValueEditor sender = d as PropertyGridRgbValueEditor;
			// Text set from code raises TextChanged, which checks the range; an out-of-range Value
			// puts back the last valid text instead.
			if (!sender._valueSetDuringOnTextChanged)
			{
				sender.Text = e.NewValue.ToString();
			}
		}
		#endregion Event Handling
	
		#region Properties

		/// <summary>
		/// Identifies <see cref="Value"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueProperty =
			DependencyPropertyUtilities.Register("Value",
									typeof(int),
									typeof(PropertyGridRgbValueEditor),
									DependencyPropertyUtilities.CreateMetadata(
										0, OnValueChanged)
								 );

		/// <summary>
		/// Sets or returns the control's value (converted from the text)
		/// </summary>
		public int Value
		{
			get
			{
				return (int)GetValue(ValueProperty);
			}
			set
			{
				SetValue(ValueProperty, value);
			}
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Checks to see if the text is empty and sets it to the default value in case it is.
		/// </summary>
		private void ResolveTextIfEmpty()
		{
			if (Text == "")
				Text = "0";
		}
		#endregion Methods

		#region Custom Events
		private EventHandler __valueChanged;

		/// <summary>
		/// Raised when the value of the control has changed.
		/// </summary>
		internal event EventHandler ValueChanged
		{
			// Lock-free add: retry CompareExchange until no other thread replaced the delegate in
			// the meantime.
			add
			{
				EventHandler handler = this.__valueChanged;
				EventHandler expected;
				do
				{
					expected = handler;
					EventHandler updated = (EventHandler)Delegate.Combine(expected, value);
					handler = Interlocked.CompareExchange<EventHandler>(ref this.__valueChanged, updated, expected);
				}
				while (handler != expected);
			}
			remove
			{
				EventHandler handler = this.__valueChanged;
				EventHandler expected;
				do
				{
					expected = handler;
					EventHandler updated = (EventHandler)Delegate.Remove(expected, value);
					handler = Interlocked.CompareExchange<EventHandler>(ref this.__valueChanged, updated, expected);
				}
				while (handler != expected);
			}
		}
		private void RaiseValueChanged()
		{
			// With no handlers the field is null, so the event is only raised when there are
			// subscribers.
			if (this.__valueChanged != null)
			{
				this.__valueChanged(this, EventArgs.Empty);
			}
		}

		#endregion// Custom Events
	}
}
