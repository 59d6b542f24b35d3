/*
 * Lets a text editor receive Windows IME input through the legacy IMM API rather than WPF's own
 * input method handling. A hook on the editor's HwndSource routes window messages to WndProc while
 * processing is active. WndProc reads composition and result strings from a private input context
 * and passes them to ProcessCompositionAndResultStrings, which rewrites the uncommitted text in
 * the editor, with per-clause styles, and moves the caret. StartProcessingImeMessages must run
 * before any messages arrive. StopProcessingImeMessages or Dispose later commits any open
 * composition, removes the hook and restores the window's previous input context.
 */
using System;
using System.Linq;
using System.Text;
using Synetors.Windows.Internal;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Security.Permissions;
using System.Security;


namespace Synetors.Windows.Ime
{
	internal class ImeEditorHelper
	{
		#region Constants

		/// <summary>
		/// Win32 window message identifiers that WndProc switches on.
		/// </summary>
		private const int WM_KILLFOCUS = 0x0008;
		private const int WM_INPUTLANGCHANGE = 0x0051;
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_KEYUP = 0x0101;
		private const int WM_IME_STARTCOMPOSITION = 0x010D;
		private const int WM_IME_ENDCOMPOSITION = 0x010E;
		private const int WM_IME_COMPOSITION = 0x010F;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_IME_SETCONTEXT = 0x0281;
		private const int WM_IME_NOTIFY = 0x0282;
		private const int WM_IME_CONTROL = 0x0283;
		private const int WM_IME_COMPOSITIONFULL = 0x0284;
		private const int WM_IME_SELECT = 0x0285;
		private const int WM_IME_CHAR = 0x0286;
		private const int WM_IME_KEYDOWN = 0x0290;
		private const int WM_IME_KEYUP = 0x0291;

		/// <summary>
		/// wParam value of WM_IME_NOTIFY that makes WndProc reposition the candidate window.
		/// </summary>
		private const int IMN_OPENCANDIDATE = 0x0005;

		/// <summary>
		/// Action and value passed to ImmNotifyIME by CompleteComposition.
		/// </summary>
		private const int NI_COMPOSITIONSTR = 0x0015;
		private const int CPS_COMPLETE = 0x0001;

		/// <summary>
		/// Flags tested in the WM_IME_COMPOSITION lParam, also used as the index argument to
		/// ImmGetCompositionString.
		/// </summary>
		private const int GCS_COMPSTR = 0x0008;
		private const int GCS_COMPATTR = 0x0010;
		private const int GCS_COMPCLAUSE = 0x0020;
		private const int GCS_CURSORPOS = 0x0080;
		private const int GCS_DELTASTART = 0x0100;
		private const int GCS_RESULTSTR = 0x0800;

		/// <summary>
		/// Per-character attribute codes in the GCS_COMPATTR buffer; they pick the clause underline
		/// style and decide where the caret may sit.
		/// </summary>
		private const byte ATTR_INPUT = 0x00;
		private const byte ATTR_TARGET_CONVERTED = 0x01;
		private const byte ATTR_CONVERTED = 0x02;
		private const byte ATTR_TARGET_NOTCONVERTED = 0x03;
		private const byte ATTR_INPUT_ERROR = 0x04;
		private const byte ATTR_FIXEDCONVERTED = 0x05;

		/// <summary>
		/// Candidate and composition window form styles used by PositionCandidateWindow and
		/// PositionCompositionWindow.
		/// </summary>
		private const int CFS_DEFAULT = 0x0000;
		private const int CFS_RECT = 0x0001;
		private const int CFS_EXCLUDE = 0x0080;

		/// <summary>
		/// Property query and bits read by GetIsLegacyChineseIME.
		/// </summary>
		private const int IGP_PROPERTY = 0x00000004;
		private const int IME_PROP_AT_CARET = 0x00010000;
		private const int IME_PROP_SPECIAL_UI = 0x00020000;

		#endregion // Constants

		/// <summary>
		/// Created lazily by the HwndSourceHelper property; stays null for good once
		/// _avoidHwndSourceHelper is set.
		/// </summary>
		private HwndSourceHelper _hwndSourceHelper;
		private bool _avoidHwndSourceHelper;
		private bool _avoidTsfThreadManager;

		/// <summary>
		/// True between a successful StartProcessingImeMessages and the matching
		/// StopProcessingImeMessages, so repeated start or stop calls do nothing.
		/// </summary>
		private bool _imeMessageProcessingActive;

		[SecurityCritical]
		private ImeNativeWindowMethods.ITfThreadMgr _tsfThreadManager;

		/// <summary>
		/// -1 means no composition is open; CompositionStartOffset then falls back to the editor's
		/// selection start.
		/// </summary>
		private int _compositionStartOffset = -1;
		/// <summary>
		/// Number of characters of uncommitted composition text now in the editor, starting at
		/// CompositionStartOffset; ClearCompositionInEditor deletes exactly this range.
		/// </summary>
		private int _compositionLength;
		/// <summary>
		/// Context created by GetInputContext; _previousInputContext keeps whatever was associated
		/// with the window before, so ClearInputContext can put it back.
		/// </summary>
		private IntPtr _inputContext;
		private IntPtr _previousInputContext;
		/// <summary>
		/// Caret position relative to the composition start, set by ResolveCaretOffset or
		/// ProcessWmImeChar.
		/// </summary>
		private int _caretOffsetResolved = 0;
		/// <summary>
		/// Reentrancy guard for the two methods that edit text; a nested call while one is running
		/// returns at once.
		/// </summary>
		private bool _imeMessageBeingProcessed = false;
		private PropertyValueTracker _isKeyBoardFocusedTracker;

		static ImeEditorHelper()
		{
			// Runs once for the type, before the first instance is created.
			ImeDebugHelpers.SetImeDebugOn();
		}

		internal ImeEditorHelper(IImeEditor imeEditor)
		{
			// Throws when imeEditor is null, before anything is stored or hooked.
			CoreUtilities.ValidateNotNull(imeEditor, "imeEditor");

			ImeEditor = imeEditor;

			// Suspends WPF's own input method for the element so that only this helper reacts to
			// IME input.
			SetInputMethodProperties();

			// If the ImeMessageHookMode is ImeMessageHookModeAutomaticOnKeyboardFocus, then start
			// processing IME messages when the element gets keyboard focus and stop processing them
			// when it loses keyboard focus (refer to OnImeEditorElementIsKeyboardFocusedChanged).
			if ( ImeMessageHookMode.ImeMessageHookModeAutomaticOnKeyboardFocus == imeEditor.ImeMessageHookMode
				&& imeEditor is UIElement )
			{
				// The tracker watches IsKeyboardFocused on EditorElement, while the events below
				// are attached to imeEditor itself cast to UIElement; Dispose removes the same
				// four handlers under the same condition.
				_isKeyBoardFocusedTracker = new PropertyValueTracker( this.ImeEditor.EditorElement,
					UIElement.IsKeyboardFocusedProperty, this.OnImeEditorElementIsKeyboardFocusedChanged );
				( (UIElement)imeEditor ).GotKeyboardFocus += this.OnImeEditorElementGotKeyboardFocus;
				( (UIElement)imeEditor ).LostKeyboardFocus += this.OnImeEditorElementLostKeyboardFocus;
				( (UIElement)imeEditor ).GotFocus += this.OnImeEditorElementGotFocus;
				( (UIElement)imeEditor ).LostFocus += this.OnImeEditorElementLostFocus;
			}
		}

		#region EventHandlers

		private void OnImeEditorElementGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			ImeDebugHelpers.WriteImeDebugMessage("====   OnGotKeyboardFocus", this.ImeEditor.DebugId);

			// Safe to call on every focus gain because StartProcessingImeMessages does nothing
			// while processing is already active.
			this.StartProcessingImeMessages();
		}

		private void OnImeEditorElementLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			ImeDebugHelpers.WriteImeDebugMessage("====   OnLostKeyboardFocus", this.ImeEditor.DebugId);
		}

		// Refer to the note in the constructor for more information.
		private void OnImeEditorElementIsKeyboardFocusedChanged( )
		{
			// Only a change to false stops processing; gaining focus is handled by
			// OnImeEditorElementGotKeyboardFocus.
			if ( !this.ImeEditor.EditorElement.IsKeyboardFocused )
				this.StopProcessingImeMessages( );
		}

		private void OnImeEditorElementGotFocus(object sender, RoutedEventArgs e)
		{
			ImeDebugHelpers.WriteImeDebugMessage("====   OnGotFocus", this.ImeEditor.DebugId);
		}

		private void OnImeEditorElementLostFocus(object sender, RoutedEventArgs e)
		{
			ImeDebugHelpers.WriteImeDebugMessage("====   OnLostFocus", this.ImeEditor.DebugId);
		}

		private void OnCurrentInputLanguageChanged(object sender, InputLanguageEventArgs e)
		{
			ImeDebugHelpers.WriteImeDebugMessage("&&&&&&&  >>>>>  InputLanguage Changed from '" + e.PreviousLanguage.Name + "' to '" + e.NewLanguage.Name + "' !!!", this.ImeEditor.DebugId);
		}

		private void OnCurrentInputLanguageChanging(object sender, InputLanguageEventArgs e)
		{
			ImeDebugHelpers.WriteImeDebugMessage("&&&&&&&  >>>>>  InputLanguage Changing from '" + e.PreviousLanguage.Name + "' to '" + e.NewLanguage.Name + "' !!!", this.ImeEditor.DebugId);
		}

		private void ImeEditorElement_LostFocus(object sender, RoutedEventArgs e)
		{
			ImeDebugHelpers.WriteImeDebugMessage("====   OnLostFocus", this.ImeEditor.DebugId);
		}
		#endregion

		private IImeEditor ImeEditor { get; set; }

		private ImeEditorHelperState ImeState
		{
			get { return this.ImeEditor.ImeEditorHelperState; }
		}

		private HwndSourceHelper HwndSourceHelper
		{
			get
			{
				// Creation is tried at most once after a SecurityException; from then on the
				// property returns null and Start/StopProcessingImeMessages skip all work.
				if (null == this._hwndSourceHelper && false == this._avoidHwndSourceHelper)
				{
					HwndSourceHook hook = new HwndSourceHook(this.WndProc);
	  
					try
					{
						this._hwndSourceHelper = new HwndSourceHelper(hook);
					}
					catch (SecurityException)
					{   
						this._avoidHwndSourceHelper = true;
					}
				}

				return this._hwndSourceHelper;
			}
		}

		private int CompositionStartOffset
		{
			get
			{
				// Sentinel check: with no open composition the editor's current selection start is
				// treated as the composition start.
				if (this._compositionStartOffset == -1)
					return this.ImeEditor.SelectionStart;
				else
					return this._compositionStartOffset;
			}
		}

		private bool IsInputContextValid
		{
			get
			{
				// GetInputContext creates and associates a context when none exists, so this check
				// can have that side effect.
				return IntPtr.Zero != GetInputContext();
			}
		}
		#region WndProc

		[SecuritySafeCritical]
		private IntPtr WndProc(IntPtr hwnd, int message, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// WPF passes the message on to the window's default processing unless a case sets
			// handled to true; the return value is always IntPtr.Zero.
			handled = false;
			string msg = ImeDebugHelpers.GetWinMessageAsString(hwnd, message, wParam, lParam);

			switch (message)
			{
				case WM_KILLFOCUS:
					ImeDebugHelpers.WriteImeDebugMessage(msg, this.ImeEditor.DebugId);
					break;
				case WM_INPUTLANGCHANGE:
				case WM_IME_CONTROL:
				case WM_IME_COMPOSITIONFULL:
				case WM_IME_SELECT:
				case WM_IME_KEYDOWN:
				case WM_IME_KEYUP:
					ImeDebugHelpers.WriteImeDebugMessage(msg, this.ImeEditor.DebugId);
					break;
				case WM_KEYDOWN:
					ImeDebugHelpers.WriteImeDebugMessage(msg, this.ImeEditor.DebugId);
					// Keeps the candidate window next to the composition as keys are typed.
					this.PositionCandidateWindow();
					break;
				case WM_KEYUP:
					ImeDebugHelpers.WriteImeDebugMessage(msg, this.ImeEditor.DebugId);
					break;
				case WM_IME_STARTCOMPOSITION:
				case WM_IME_ENDCOMPOSITION:
					ImeDebugHelpers.WriteImeDebugMessage(msg, this.ImeEditor.DebugId);
					this.PositionCandidateWindow();
					// For IMEs that GetIsLegacyChineseIME flags, start/end composition messages
					// are left unhandled so the IME's own default processing still runs.
					if (this.GetIsLegacyChineseIME())
						break;
					handled = true;
					break;
				case WM_IME_COMPOSITION:
					ImeDebugHelpers.WriteImeDebugMessage(msg, this.ImeEditor.DebugId);
					// Handled only when the composition was read and applied; legacy Chinese IMEs
					// and a missing input context leave it unhandled.
					handled = this.ProcessWmImeComposition(wParam, lParam);
					break;
				case WM_LBUTTONDOWN:
					// Clicking in the window commits any open composition; the click itself is not
					// marked handled.
					this.CompleteComposition();
					break;
				case WM_IME_SETCONTEXT:
					ImeDebugHelpers.WriteImeDebugMessage(msg, this.ImeEditor.DebugId);
					// Clears only the highest bit of lParam before the message is passed to
					// ImmIsUIMessage; the message is then marked handled.
					uint deselect = 0x7FFFFFFF;
					uint d = (uint)lParam.ToInt64();
					d = d & deselect;
					lParam = new IntPtr(d);
					ImeNativeWindowMethods.ImmIsUIMessage(IntPtr.Zero, message, wParam, lParam);
					handled = true;
					break;
				case WM_IME_NOTIFY:
					ImeDebugHelpers.WriteImeDebugMessage(msg, this.ImeEditor.DebugId);
					if (wParam.ToInt64() == IMN_OPENCANDIDATE)
						this.PositionCandidateWindow();
					break;
				case WM_IME_CHAR:
					ImeDebugHelpers.WriteImeDebugMessage(msg, this.ImeEditor.DebugId);
					// wParam carries the character; ProcessWmImeChar always reports it as handled.
					handled = this.ProcessWmImeChar(wParam, lParam);
					break;

				default:
					break;
			}

			return IntPtr.Zero;
		}

		#endregion // WndProc

		[SecuritySafeCritical]
		internal void CompleteComposition(bool compositionDiscarded = false)
		{
			// May create and associate a new context if none exists; callers such as Dispose later
			// release it with ClearInputContext.
			IntPtr hwnd = GetInputContext();

			if (hwnd != IntPtr.Zero)
			{
				// Asks the IME to finish its composition string.
				ImeNativeWindowMethods.ImmNotifyIME(hwnd,
							NI_COMPOSITIONSTR,
							CPS_COMPLETE,
						0);
			}

			// State is reset and the editor is notified even when there is no input context to
			// notify.
			this._compositionStartOffset = -1;
			this._compositionLength = 0;
			this.ImeEditor.ImeEditorHelperState.IsInComposition = false;
			this.ImeEditor.OnCompositionEnding(compositionDiscarded);
		}

		internal void Dispose()
		{
			// Unhook the focus events hooked in the constructor.
			if ( ImeMessageHookMode.ImeMessageHookModeAutomaticOnKeyboardFocus == this.ImeEditor.ImeMessageHookMode
				&& this.ImeEditor is UIElement )
			{
				( (UIElement)this.ImeEditor ).GotKeyboardFocus -= this.OnImeEditorElementGotKeyboardFocus;
				( (UIElement)this.ImeEditor ).LostKeyboardFocus -= this.OnImeEditorElementLostKeyboardFocus;
				( (UIElement)this.ImeEditor ).GotFocus -= this.OnImeEditorElementGotFocus;
				( (UIElement)this.ImeEditor ).LostFocus -= this.OnImeEditorElementLostFocus;
			}

			// Must run before CompleteComposition: that call sets _compositionStartOffset to -1,
			// after which ClearCompositionInEditor deletes nothing and the uncommitted text would
			// stay in the editor.
			ClearCompositionInEditor();
			this.CompleteComposition();
			StopProcessingImeMessages();
			ClearInputContext();
			this.ImeEditor.ImeEditorHelperState.ResetState();
		}

		[SecuritySafeCritical]
		internal void StartProcessingImeMessages()
		{            
			ImeDebugHelpers.WriteImeDebugMessage("====   In StartProcessingImeMessages", this.ImeEditor.DebugId);
			if (this._imeMessageProcessingActive == false && null != this.HwndSourceHelper)
			{	
				// Re-suspends WPF input method handling each time processing starts.
				SetInputMethodProperties();

				// The return value is unused; the call makes sure a private input context is
				// created and associated with the window before the hook is added.
				IntPtr hwnd = GetInputContext();

				this.HwndSourceHelper.AddElement(this.ImeEditor.EditorElement);
				ImeDebugHelpers.WriteImeDebugMessage("====       Added Message Hook", this.ImeEditor.DebugId);

				this._imeMessageProcessingActive = true;

				// The first start creates the TSF thread manager; later starts only call
				// SetFocus(IntPtr.Zero) on it, unless creation failed earlier.
				if (this._tsfThreadManager == null)
					this.InitializeTsfThreadManager();
				else
					if (!this._avoidTsfThreadManager)
						this._tsfThreadManager.SetFocus(IntPtr.Zero);

				this.PositionCandidateWindow();
			}
		}

		[SecuritySafeCritical]
		internal void StopProcessingImeMessages()
		{
			ImeDebugHelpers.WriteImeDebugMessage("====   In StopProcessingImeMessages", this.ImeEditor.DebugId);
			if (this._imeMessageProcessingActive == true && null != this.HwndSourceHelper)
			{
				// The open composition is committed before the hook goes away, so no half-finished
				// state is left behind.
				CompleteComposition();

				this.HwndSourceHelper.RemoveElement(this.ImeEditor.EditorElement);

				this._imeMessageProcessingActive = false;

				ImeDebugHelpers.WriteImeDebugMessage("====       Removed Message Hook", this.ImeEditor.DebugId);

				// Restores the context the window had before GetInputContext replaced it.
				ClearInputContext();
			}
		}

		[SecuritySafeCritical]
		private void InitializeTsfThreadManager()
		{
			if (!this._avoidTsfThreadManager)
			{
				if (this._tsfThreadManager == null)
				{
					ImeNativeWindowMethods.TF_CreateThreadMgr(out this._tsfThreadManager);
					if (this._tsfThreadManager == null)
					{
						// A failed creation is remembered, so the thread manager is never
						// requested again for this instance.
						this._avoidTsfThreadManager = true;
						return;
					}
				}

				this._tsfThreadManager.SetFocus(IntPtr.Zero);
			}
		}

		[SecuritySafeCritical]
		private bool ProcessWmImeComposition(IntPtr wParam, IntPtr lParam)
		{
			bool ret = false;
			IntPtr hwnd = GetInputContext();
			int bufferSize;
			int caretOffset = 0;
			int deltaStart = 0;
			char[] resultChars = null;
			char[] compositionChars = null;
			int[] clauseData = null;
			byte[] clauseCharAttrs = null;

			this.PositionCandidateWindow();

			// Legacy Chinese IMEs keep their own composition handling; returning false leaves the
			// message unhandled.
			if (GetIsLegacyChineseIME())
				return false;

			if (!this.IsInputContextValid)
				return false;

			// Each part is read only when its flag is set in lParam; parts that are not read stay
			// null or zero.
			if ((lParam.ToInt64() & GCS_RESULTSTR) != 0)
			{
				// A call with a null buffer and zero length returns the needed size in bytes; the
				// second call fills the buffer. With UTF-16 characters, 6 bytes gives a
				// 3-character array.
				bufferSize = ImeNativeWindowMethods.ImmGetCompositionString(hwnd, GCS_RESULTSTR, IntPtr.Zero, 0);
				if (bufferSize > 0)
				{
					resultChars = new char[bufferSize / Marshal.SizeOf(typeof(short))];
					ImeNativeWindowMethods.ImmGetCompositionString(hwnd, GCS_RESULTSTR, resultChars, bufferSize);
				}
			}

			if ((lParam.ToInt64() & GCS_COMPSTR) != 0)
			{
				bufferSize = ImeNativeWindowMethods.ImmGetCompositionString(hwnd, GCS_COMPSTR, IntPtr.Zero, 0);

				if (bufferSize > 0)
				{
					compositionChars = new char[bufferSize / Marshal.SizeOf(typeof(short))];
					ImeNativeWindowMethods.ImmGetCompositionString(hwnd, GCS_COMPSTR, compositionChars, bufferSize);

					// Caret, delta start, clauses and attributes are read only when a composition
					// string exists.
					if ((lParam.ToInt64() & GCS_CURSORPOS) != 0)
					{
						caretOffset = ImeNativeWindowMethods.ImmGetCompositionString(hwnd, GCS_CURSORPOS, IntPtr.Zero, 0);
					}

					if ((lParam.ToInt64() & GCS_DELTASTART) != 0)
					{
						deltaStart = ImeNativeWindowMethods.ImmGetCompositionString(hwnd, GCS_DELTASTART, IntPtr.Zero, 0);
					}

					if ((lParam.ToInt64() & GCS_COMPCLAUSE) != 0)
					{
						bufferSize = ImeNativeWindowMethods.ImmGetCompositionString(hwnd, GCS_COMPCLAUSE, IntPtr.Zero, 0);

						if (bufferSize > 0)
						{
							// Clause data is a list of 4-byte offsets into the composition string,
							// e.g. 12 bytes gives three offsets such as 0, 2, 5.
							clauseData = new int[bufferSize / Marshal.SizeOf(typeof(int))];
							ImeNativeWindowMethods.ImmGetCompositionString(hwnd, GCS_COMPCLAUSE, clauseData, bufferSize);
						}
					}

					if ((lParam.ToInt64() & GCS_COMPATTR) != 0)
					{
						bufferSize = ImeNativeWindowMethods.ImmGetCompositionString(hwnd, GCS_COMPATTR, IntPtr.Zero, 0);

						if (bufferSize > 0)
						{
							// One attribute byte per composition character.
							clauseCharAttrs = new byte[bufferSize / Marshal.SizeOf(typeof(byte))];
							ImeNativeWindowMethods.ImmGetCompositionString(hwnd, GCS_COMPATTR, clauseCharAttrs, bufferSize);
						}
					}
				}
			}

			// These two builders only feed the debug message below.
			System.Text.StringBuilder sb1 = new System.Text.StringBuilder();

			if (null != clauseData)
			{
				for (int i = 0; i < clauseData.Length; i++)
				{
					sb1.Append(clauseData[i]);
					sb1.Append(",");
				}
			}

			System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
			if (null != clauseCharAttrs)
			{
				for (int j = 0; j < clauseCharAttrs.Length; j++)
				{
					sb2.Append(clauseCharAttrs[j]);
					sb2.Append(",");
				}
			}
			// new string on a null char array gives an empty string, so missing parts print as
			// empty quotes.
			ImeDebugHelpers.WriteImeDebugMessage("====       ProcessWM_IME_COMPOSITION: about to call ProcessCompositionAndResultStrings result: '" + new string(resultChars) + "', composition: '" + new string(compositionChars) + "', clauseInfo: '" + sb1.ToString() + "', attribs: '" + sb2.ToString() + "'", this.ImeEditor.DebugId);
			this.ProcessCompositionAndResultStrings(resultChars, compositionChars, caretOffset, deltaStart, clauseData, clauseCharAttrs);
			ret = true;

			return ret;
		}

		[SecuritySafeCritical]
		private bool ProcessWmImeChar(IntPtr wParam, IntPtr lParam)
		{
			if (this._imeMessageBeingProcessed)
				return false;

			this._imeMessageBeingProcessed = true;

			try
			{
				int resultLength = 0;
				// The single character is treated as a composition string with no result part.
				string combinedString = this.GetCombinedResultAndCompositionString(null, new char[] { (char)(int)wParam }, out resultLength);

				if (combinedString == null)
				{
					CompleteComposition();
				}
				else
				{
					// Inserted at the composition start, and the caret is placed one character
					// after it.
					this.ImeEditor.InsertText(this.CompositionStartOffset, combinedString, false, ImeClauseAdornmentStyle.None);
					this._caretOffsetResolved = 1;
					this.ImeEditor.SetSelection(this.CompositionStartOffset + this._caretOffsetResolved, 0);
				}

			}
			finally
			{
				this._imeMessageBeingProcessed = false;
			}

			// Only IMEs that GetIsLegacyChineseIME flags get their composition window moved to the
			// editor's preferred rectangle.
			if (this.GetIsLegacyChineseIME())
			{
				this.PositionCompositionWindow();
			}

			return true;
		}


		private void ProcessCompositionAndResultStrings(char[] resultChars, char[] compositionChars, int caretOffset, int deltaStart, int[] clauseOffsets, byte[] clauseCharsAttributes)
		{
			// Guard against reentry from editor calls made inside this method; the finally block
			// always clears it.
			if (this._imeMessageBeingProcessed)
				return;
			this._imeMessageBeingProcessed = true;
			bool compositionInEditor = false;

			try
			{
				int resultLength = 0;
				string combinedString = GetCombinedResultAndCompositionString(resultChars, compositionChars, out resultLength);

				// Both strings empty: text already shown for an open composition is removed and
				// the end is reported as discarded; otherwise the composition is only closed.
				if (combinedString == null)
				{
					if (this.ImeEditor.ImeEditorHelperState.IsInComposition)
					{
						this.ClearCompositionInEditor();
						this.CompleteComposition(true);
					}
					else
						this.CompleteComposition();
					return;
				}

				// The caret is resolved against the whole combined length, before any result text
				// is split off below.
				this.ResolveCaretOffset(caretOffset, clauseCharsAttributes, combinedString.Length);

				bool completeComposition = false;

				IImeEditor imeEditor = this.ImeEditor;

				if (imeEditor.ImeEditorHelperState.IsInComposition == false)
				{
					imeEditor.OnCompositionStarting();
					imeEditor.ImeEditorHelperState.IsInComposition = true;
					// A new composition begins at the caret; later messages keep using this offset
					// until CompleteComposition resets it.
					this._compositionStartOffset = imeEditor.SelectionStart;
				}
				else if (resultChars != null)
				{
					// When a result string and a composition string arrive together, the result is
					// committed to the editor and the composition string becomes the new composition.
					if (compositionChars != null)
					{
						ImeDebugHelpers.WriteImeDebugMessage("====       ProcessCompositionAndResultStrings: About to clear composition in editor (start: '" + this.CompositionStartOffset + "', length: '" + this._compositionLength + "'", this.ImeEditor.DebugId);
						// Removes the old composition text before the result is committed at the
						// same offset.
						this.ClearCompositionInEditor();
						compositionInEditor = true;

						string resultString = new string(resultChars);
						imeEditor.InsertText(this.CompositionStartOffset, resultString, false, ImeClauseAdornmentStyle.None);
						imeEditor.OnCompositionEnding(false);
						imeEditor.OnCompositionStarting();
						// Moves the composition start past the committed text. With start 10 and
						// result "AB", "AB" goes at 10 and the new composition is drawn from 12.
						this._compositionStartOffset += resultString.Length;

						// From here on only the composition part is drawn as uncommitted text.
						resultChars = null;
						combinedString = new string(compositionChars);
					}
					else
					{
						// A result with no composition ends the composition after the result is
						// inserted below.
						completeComposition = true;
						ImeDebugHelpers.WriteImeDebugMessage("====       ProcessCompositionAndResultStrings: Composition is ending!!  ('"
							+ (null == resultChars) + "," + (null == compositionChars) + ", combinedstring: " + combinedString + "'", this.ImeEditor.DebugId);
					}
				}

				// Skipped when the clear already ran above; running it again after the start
				// offset moved would delete text at the new offset.
				if (compositionInEditor == false)
				{
					ImeDebugHelpers.WriteImeDebugMessage("====       ProcessCompositionAndResultStrings: About to clear composition in editor (start: '" + this.CompositionStartOffset + "', length: '" + this._compositionLength + "'", this.ImeEditor.DebugId);
					this.ClearCompositionInEditor();
				}


				imeEditor.ImeEditorHelperState.CurrentCompositionClauses = null;

				if (clauseOffsets != null && clauseCharsAttributes != null)
				{
					int currentOffset = 0;
					int counter = this.CompositionStartOffset;
					string composition = new string(compositionChars);
					// The last clause offset marks the end of the composition, so n+1 offsets give
					// n clauses.
					ImeClauseInfo[] clouseArray = new ImeClauseInfo[clauseOffsets.Length - 1];
					ImeClauseAdornmentStyle currentStyle = ImeClauseAdornmentStyle.None;


					for (int i = 0; i < clauseOffsets.Length - 1; i++)
					{
						// A clause's style comes from the attribute of its first character. For
						// unknown, input-error and fixed-converted attributes currentStyle keeps
						// the previous clause's value, starting from None.
						switch (clauseCharsAttributes[clauseOffsets[i]])
						{
							case ATTR_INPUT:
								currentStyle = ImeClauseAdornmentStyle.DottedLine;
								break;
							case ATTR_TARGET_CONVERTED:
								currentStyle = ImeClauseAdornmentStyle.SolidThickLine;
								break;
							case ATTR_CONVERTED:
								currentStyle = ImeClauseAdornmentStyle.SolidLine;
								break;
							case ATTR_TARGET_NOTCONVERTED:
								currentStyle = ImeClauseAdornmentStyle.SolidLine;
								break;
							case ATTR_FIXEDCONVERTED:
								// unhandled
								break;
							case ATTR_INPUT_ERROR:
								// fall-through
							default:
								break;
						}

						// With offsets 0, 2, 5 and start 10, the clauses are 2 characters at 10
						// and 3 characters at 12.
						int currentClauseLength = clauseOffsets[i + 1] - clauseOffsets[i];
						string currentClauseString = composition.Substring(currentOffset, currentClauseLength);
						imeEditor.InsertText(counter, currentClauseString, false, currentStyle);

						clouseArray[i] = new ImeClauseInfo(currentClauseString, currentStyle, counter, currentClauseLength);

						currentOffset += currentClauseLength;
						counter += currentClauseLength;
					}
					this._compositionLength = composition.Length;

					// The caret is placed relative to the composition start using the offset from
					// ResolveCaretOffset.
					int selectionStart = this.CompositionStartOffset + this._caretOffsetResolved;
					imeEditor.SetSelection(selectionStart, 0);

					ImeDebugHelpers.WriteImeDebugMessage("====       ProcessCompositionAndResultStrings: Set caret offset.  CompStart: '" + this.CompositionStartOffset + "', caretOffsetResolved: '" + this._caretOffsetResolved + "'", this.ImeEditor.DebugId);
					imeEditor.ImeEditorHelperState.CurrentCompositionClauses = clouseArray;
				}
				else
				{
					if (combinedString.Length > 0)
					{
						imeEditor.InsertText(this.CompositionStartOffset, combinedString, false, ImeClauseAdornmentStyle.None);

						this._compositionLength = combinedString.Length;
						int selectionStart = this.CompositionStartOffset + this._caretOffsetResolved;
						imeEditor.SetSelection(selectionStart, 0);
						// A result made only of whitespace with no composition ends the
						// composition after it is inserted.
						if (combinedString.Trim().Length == 0 && resultChars != null && compositionChars == null)
							completeComposition = true;

						ImeDebugHelpers.WriteImeDebugMessage("====       ProcessCompositionAndResultStrings: Set caret offset to '" + selectionStart + "'", this.ImeEditor.DebugId);
					}
					else
					{
						if (imeEditor.ImeEditorHelperState.IsInComposition)
						{
							completeComposition = true;
							ImeDebugHelpers.WriteImeDebugMessage("====       ProcessCompositionAndResultStrings: Composition is ending!!  ('"
								+ (null == resultChars) + "," + (null == compositionChars) + ", combinedstring: " + combinedString + "'", this.ImeEditor.DebugId);
						}
						else
						{
							ImeDebugHelpers.WriteImeDebugMessage("====       ProcessCompositionAndResultStrings: NO COMPOSITION STRINGS OR CLAUSES!", this.ImeEditor.DebugId);
						}
					}
				}

				// Runs after the text and caret are set, so the editor sees the final text before
				// OnCompositionEnding.
				if (completeComposition)
					CompleteComposition();
			}
			finally
			{
				this._imeMessageBeingProcessed = false;
			}
		}

		private void ResolveCaretOffset(int caretOffset, byte[] clauseCharsAttributes, int compositionLength)
		{
			// Without attribute data the caret goes to the end of the composition.
			if (clauseCharsAttributes == null)
			{
				this._caretOffsetResolved = compositionLength;
			}
			else
			{
				// 0xff matches no attribute code, so an out-of-range caret index falls to the
				// default branches.
				byte attribute1 = 0xff;
				byte attribute2 = 0xff;

				if (caretOffset >= 0 && caretOffset < clauseCharsAttributes.Length)
					attribute1 = clauseCharsAttributes[caretOffset];

				if (caretOffset > 0 && caretOffset - 1 < clauseCharsAttributes.Length)
					attribute2 = clauseCharsAttributes[caretOffset - 1];

				// we can attach caret to left or right char
				switch (attribute1)
				{
					case ATTR_INPUT:
						// fall through
					case ATTR_TARGET_NOTCONVERTED:
						// fall through
					case ATTR_CONVERTED:
						// fall through
					case ATTR_TARGET_CONVERTED:
						this._caretOffsetResolved = caretOffset;
						break;

					default:
						switch (attribute2)
						{
							case ATTR_INPUT:
								// fall through
							case ATTR_TARGET_NOTCONVERTED:
								// fall through
							case ATTR_CONVERTED:
								// fall through
							case ATTR_TARGET_CONVERTED:
								this._caretOffsetResolved = caretOffset;
								break;
							default:
								this._caretOffsetResolved = compositionLength;
								break;
						}

						break;
				}
			}
			ImeDebugHelpers.WriteImeDebugMessage("====       ResolveCaretOffset: '" + this._caretOffsetResolved + "'", this.ImeEditor.DebugId);
		}

		private string GetCombinedResultAndCompositionString(char[] resultChars, char[] compositionChars, out int resultLength)
		{
			// A null array gives an empty string, so null and empty inputs behave the same here.
			string resultString = new string(resultChars);
			string compositionString = new string(compositionChars);
			int compositionLength = compositionString.Length;
			resultLength = resultString.Length;
			string combinedString = null;
			if (string.IsNullOrEmpty(resultString))
			{
				combinedString = compositionString;
			}
			else
				if (string.IsNullOrEmpty(compositionString))
				{
					combinedString = resultString;
				}
				else
				{
					// Result text comes before composition text, e.g. "AB" and "c" give "ABc".
					combinedString = resultString + compositionString;
				}

			// Null rather than an empty string signals to callers that there is nothing to show.
			if ((combinedString != null) && (combinedString.Length >= 1))
				return combinedString;
			else
				return null;
		}


		[SecuritySafeCritical]
		private IntPtr GetInputContext()
		{
			if (IntPtr.Zero == this._inputContext)
			{
				// A fresh context is created and associated with the editor's window. When the
				// element has no HwndSource, GetHwnd returns IntPtr.Zero for the window handle.
				this._inputContext = ImeNativeWindowMethods.ImmCreateContext();

				this._previousInputContext = ImeNativeWindowMethods.ImmAssociateContext(GetHwnd(), _inputContext);
				ImeDebugHelpers.WriteImeDebugMessage("====       Creating and associating InputContext", this.ImeEditor.DebugId);
			}

			return this._inputContext;
		}

		[SecuritySafeCritical]
		private void ClearInputContext()
		{
			if (this._inputContext != IntPtr.Zero)
			{
				// Reassociates the saved context before destroying the private one, then resets
				// both fields so the next GetInputContext creates a new one.
				ImeNativeWindowMethods.ImmAssociateContext(this.GetHwnd(), this._previousInputContext);
				ImeNativeWindowMethods.ImmDestroyContext(this._inputContext);
				this._inputContext = IntPtr.Zero;
				this._previousInputContext = IntPtr.Zero;
				ImeDebugHelpers.WriteImeDebugMessage("====       Cleared InputContext", this.ImeEditor.DebugId);
			}
		}

		[SecuritySafeCritical]
		public void PositionCandidateWindow()
		{
			if (this.IsInputContextValid)
			{
				ImeNativeWindowMethods.CANDIDATEFORM candidate = new ImeNativeWindowMethods.CANDIDATEFORM();

				// Legacy Chinese IMEs get the default style with an empty area, so the IME places
				// its own candidate window.
				if (this.GetIsLegacyChineseIME())
				{
					candidate.dwIndex = 0;
					candidate.dwStyle = CFS_DEFAULT;
					candidate.rcArea.left = 0;
					candidate.rcArea.right = 0;
					candidate.rcArea.top = 0;
					candidate.rcArea.bottom = 0;
					candidate.ptCurrentPos = new ImeNativeWindowMethods.POINT(0, 0);
				}
				else
				{
					// The area to keep clear spans the composition range in the editor, so the
					// candidate list does not cover the text being edited.
					Rect rect = this.ImeEditor.GetCandidateWindowExclusionRect(this.CompositionStartOffset, this.CompositionStartOffset + this._compositionLength);
					candidate.dwIndex = 0;
					candidate.dwStyle = CFS_EXCLUDE;
					// Convert.ToInt32 rounds to the nearest integer, ties to even, so 10.5 becomes
					// 10 and 11.5 becomes 12.
					candidate.rcArea.left = Convert.ToInt32(rect.Left);
					candidate.rcArea.right = Convert.ToInt32(rect.Right);
					candidate.rcArea.top = Convert.ToInt32(rect.Top);
					candidate.rcArea.bottom = Convert.ToInt32(rect.Bottom);
					candidate.ptCurrentPos = new ImeNativeWindowMethods.POINT(Convert.ToInt32(rect.Left), Convert.ToInt32(rect.Top));
					ImeDebugHelpers.WriteImeDebugMessage("====       Setting CandidateWindowPosition rect: " + rect.ToString() + "'", this.ImeEditor.DebugId);
				}

				bool setCandidateWindowSuccessful = ImeNativeWindowMethods.ImmSetCandidateWindow(this.GetInputContext(), ref candidate);
				if (!setCandidateWindowSuccessful)
				{
					ImeDebugHelpers.WriteImeDebugMessage("XXXX       ImmSetCandidateWindow FAILED!! ", this.ImeEditor.DebugId);
				}
			}
		}

		[SecuritySafeCritical]
		private IntPtr GetHwnd()
		{
			HwndSource hwndSource = GetHwndSource();
			if (hwndSource != null)
				return hwndSource.Handle;
			else
				return IntPtr.Zero;
		}

		[SecuritySafeCritical]
		private HwndSource GetHwndSource()
		{
			// Null when the element is not connected to an HwndSource.
			return (HwndSource.FromVisual(this.ImeEditor.EditorElement) as HwndSource);
		}

		[SecuritySafeCritical]
		private void ClearCompositionInEditor()
		{
			// Deletes nothing while no composition is open or none of its text has been inserted.
			if (this._compositionStartOffset != -1 && this._compositionLength > 0)
				this.ImeEditor.DeleteRange(this.CompositionStartOffset, this._compositionLength);
		}

		[SecuritySafeCritical]
		private bool PositionCompositionWindow()
		{
			ImeNativeWindowMethods.COMPOSITIONFORM formStruct = new ImeNativeWindowMethods.COMPOSITIONFORM();
			formStruct.dwStyle = CFS_RECT;
			Rect r = this.ImeEditor.PreferredCompositionWindowRect;
			formStruct.rcArea = ImeNativeWindowMethods.RECT.FromRectangle(r);
			// The position uses (int) casts, which truncate toward zero, unlike the
			// Convert.ToInt32 rounding in PositionCandidateWindow.
			formStruct.ptCurrentPos = new ImeNativeWindowMethods.POINT((int)r.Left, (int)r.Top);
			return (this.IsInputContextValid && ImeNativeWindowMethods.ImmSetCompositionWindow(this.GetInputContext(), ref formStruct));
		}

		[SecuritySafeCritical]
		private bool GetIsLegacyChineseIME()
		{
			// GetKeyboardLayout(0) gives the current thread's layout, so the result follows
			// whichever IME is active right now.
			int prop = ImeNativeWindowMethods.ImmGetProperty(new HandleRef(this, ImeNativeWindowMethods.GetKeyboardLayout(0)), IGP_PROPERTY);

			// True when the IME lacks the at-caret property or has the special-UI bit. With prop
			// 0x00010000 it is false, and with 0x00030000 or 0 it is true.
			return ((prop & IME_PROP_AT_CARET) == 0 || (prop & IME_PROP_SPECIAL_UI) != 0);
		}

		private void SetInputMethodProperties()
		{
			// Called from the constructor and again on every StartProcessingImeMessages.
			InputMethod.SetIsInputMethodSuspended(this.ImeEditor.EditorElement, true);
		}
	}
}
