/*
 * Reads and writes plain text on the system clipboard. Once any clipboard call throws
 * SecurityException, it switches for good to a string held inside the manager. The
 * _exceptionThrownWhenAccessingClipboard flag is shared by all three methods, so the first failure
 * in any of them sends every later call, in any method, to the private text.
 */
using System.Security;
using System.Windows;

namespace Synetors.Controls.Editors {
    /// <summary>
    /// Encapsulates functionality used to access and manipulate system text data objects. 
    /// </summary>
    internal class ClipboardManager {

        #region Member Variables

        private bool _exceptionThrownWhenAccessingClipboard;
        /// <summary>
        /// Starts empty, so after the switch ContainsText reports false until SetText stores
        /// something non-empty. Text that was on the system clipboard before the failure is not
        /// copied here.
        /// </summary>
        private string _privateClipboardText = string.Empty;

        #endregion Member Variables

        #region Constructors

        internal ClipboardManager() { }

        #endregion Constructors

        #region Internal Methods

        #region ContainsText

        internal bool ContainsText() {
            if (_exceptionThrownWhenAccessingClipboard)
                return !string.IsNullOrEmpty(_privateClipboardText);

            try {
                // Either the ANSI or the Unicode text format counts as text.
                return Clipboard.ContainsText(TextDataFormat.Text) || Clipboard.ContainsText(TextDataFormat.UnicodeText);
            } catch (SecurityException) {
                _exceptionThrownWhenAccessingClipboard = true;
                return !string.IsNullOrEmpty(_privateClipboardText);
            }
        }
        #endregion ContainsText

        #region GetText
        internal string GetText() {
            if (_exceptionThrownWhenAccessingClipboard)
                return this.GetTextPrivate();

            try {
                // Unicode text is preferred; the ANSI format is read only when no Unicode text is
                // present.
                if (Clipboard.ContainsText(TextDataFormat.UnicodeText))
                    return Clipboard.GetText(TextDataFormat.UnicodeText);
                else
                    return Clipboard.GetText(TextDataFormat.Text);
            } catch (SecurityException) {
                _exceptionThrownWhenAccessingClipboard = true;
                return this.GetTextPrivate();
            }
        }
        #endregion GetText

        #region SetText
        internal void SetText(string text) {
            if (_exceptionThrownWhenAccessingClipboard) {
                this.SetTextPrivate(text);
                return;
            }

            // Only SecurityException is caught; any other clipboard exception propagates to the
            // caller.
            try {
                Clipboard.SetText(text, TextDataFormat.Text);
                Clipboard.SetText(text, TextDataFormat.UnicodeText);
            } catch (SecurityException) {
                _exceptionThrownWhenAccessingClipboard = true;
                // The text is kept even if the first format had already been written, so a later
                // GetText after the switch returns it.
                this.SetTextPrivate(text);
            }
        }
        #endregion SetText

        #endregion Internal Methods

        #region Private Methods

        #region GetTextPrivate
        private string GetTextPrivate() {
            return _privateClipboardText;
        }
        #endregion GetTextPrivate

        #region SetTextPrivate
        private void SetTextPrivate(string text) {
            _privateClipboardText = text;
        }
        #endregion SetTextPrivate

        #endregion Private Methods
    }
}
