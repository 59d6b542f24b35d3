/*
 * Tracks the input method state for one attached text box and, when the IME is on while the box
 * has focus, activates the native window hosting the box. Assigning TextBox moves three keyboard
 * handlers from the old box to the new one. Each handler calls UpdateImeState, which reads the IME
 * state into _currentState. A SecurityException during activation sets a flag that stops later
 * attempts for this helper.
 */
using System.Security;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Grids.Primitives
{
	[SecuritySafeCritical]
	internal class PopupTextBoxHelper
	{
		#region Member Variables

		/// <summary>
		/// Set once activation throws and never cleared, so afterwards UpdateImeState only clears
		/// _currentState.
		/// </summary>
		private bool FocusPopupForImeFailed = false;
		private TextBoxBase _textBox;
		/// <summary>
		/// Null when the box is missing or unfocused. Once it is On, the next UpdateImeState clears
		/// it, so the call after that reads the IME afresh.
		/// </summary>
		private InputMethodState? _currentState;

		#endregion //Member Variables

		#region IME Handling
		internal PopupTextBoxHelper()
		{
		}

		internal TextBoxBase TextBox
		{
			get { return _textBox; }
			set
			{
				if (value != _textBox)
				{
					if (_textBox != null)
					{
						_textBox.RemoveHandler(Keyboard.PreviewGotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(this.OnTextBoxPreviewGotKeyboardFocus));
						_textBox.RemoveHandler(Keyboard.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(this.OnTextBoxLostKeyboardFocus));
						_textBox.RemoveHandler(Keyboard.KeyUpEvent, new KeyEventHandler(this.OnTextBoxKeyUp));
					}

					_textBox = value;

					if (_textBox != null)
					{
						// Passing true makes these handlers run even when the box marks the events
						// handled.
						_textBox.AddHandler(Keyboard.PreviewGotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(this.OnTextBoxPreviewGotKeyboardFocus), true);
						_textBox.AddHandler(Keyboard.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(this.OnTextBoxLostKeyboardFocus), true);
						_textBox.AddHandler(Keyboard.KeyUpEvent, new KeyEventHandler(this.OnTextBoxKeyUp), true);
					}
					// Passing false checks focus against Keyboard.FocusedElement for the newly
					// attached box.
					UpdateImeState(false);	
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FocusPopupForIme()
		{
			HwndSource source = PresentationSource.FromVisual(_textBox) as HwndSource;
			
			// Activation is skipped when the box is not shown in a live HwndSource.
			if (null != source && !(source.IsDisposed))
			{
				Synetors.Windows.Helpers.NativeWindowMethods.SetActiveWindow(source.Handle);
			}
		}

		private void OnTextBoxKeyUp(object sender, KeyEventArgs e)
		{
			this.UpdateImeState(false);
			
			// An Off reading after key-up queues one more check at Input priority, so a state
			// change applied after this handler is still seen.
			if (null != _textBox && _currentState == InputMethodState.Off)
				_textBox.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, (System.Action)delegate { this.UpdateImeState(false); });
		}

		private void OnTextBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			this.UpdateImeState(false);
		}

		private void OnTextBoxPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			// The preview event fires before focus moves, so true skips the FocusedElement test.
			this.UpdateImeState(true);
		}

		private void UpdateImeState(bool assumeHasFocus)
		{
			if (!(null != _textBox && (assumeHasFocus || Keyboard.FocusedElement == _textBox) && !FocusPopupForImeFailed && _currentState != InputMethodState.On))
			{
				_currentState = null;
				return;
			}
			
			_currentState = InputMethod.Current.ImeState;

			if (_currentState == InputMethodState.On)
			{
				// Kept to confirm that the same box is still attached after activation.
				TextBoxBase textBoxOldParent = _textBox;
				
				try
				{
					// If activation left focus on an ancestor of the box, focus is moved back to
					// the box.
					this.FocusPopupForIme();
					
					// restore focus to TextBox
					if (assumeHasFocus == false && _textBox == textBoxOldParent && Keyboard.FocusedElement is FrameworkElement && ((FrameworkElement)Keyboard.FocusedElement).IsAncestorOf(textBoxOldParent))
						textBoxOldParent.Focus();
				}
				catch (SecurityException)
				{ 
					FocusPopupForImeFailed = true;
				}
			}
		}
		#endregion //IME Handling
	}
}
