using System.Linq;
using System.Windows;

namespace Synetors.Controls.Editors
{
    #region ClipboardManager

    /// <summary>
    /// Gets and sets text from the Clipboard.
    /// Wraps the call to the Clipboard class with try/catch blocks.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Normally you don't see try/catch blocks around calls to the Clipboard class, but this is done
    /// to ensure the XamSyntaxEditor works with partially-trusted applications. In the event the
    /// user calls Clipboard methods but the app does not have permissions to perform those operations
    /// then we retain that text in memory and fake the results of retrieving the data from the
    /// Clipboard, but just from the in memory store instead.
    /// </para>
    /// </remarks>
    internal class ClipboardManager
    {
        #region Member Variables

        /// <summary>
        /// Once set, it is never cleared, so every later call goes straight to the in-memory text
        /// for the lifetime of this instance.
        /// </summary>
        private bool _exceptionThrownWhenAccessingClipboard;
        /// <summary>
        /// Starts empty rather than null so ContainsText reports no text and GetText returns an
        /// empty string before anything is copied.
        /// </summary>
        private string _privateClipboardText = string.Empty;

        #endregion // Member Variables

        #region Constructor

        internal ClipboardManager()
        {
        }

        #endregion // Constructor

        #region Methods

        #region Internal Methods

        internal bool ContainsText()
        {
            if (_exceptionThrownWhenAccessingClipboard == false)
            {
                try
                {
                    // Either plain or Unicode text counts, since SetText writes both formats.
                    return Clipboard.ContainsText(TextDataFormat.Text) || Clipboard.ContainsText(TextDataFormat.UnicodeText);
                }
                catch (System.Security.SecurityException)
                {
                    // Only a SecurityException switches to the in-memory store; any other
                    // clipboard exception propagates to the caller.
                    _exceptionThrownWhenAccessingClipboard = true;
                }
            }

            // Reached on the first denied access and on every call after it.
            return string.IsNullOrEmpty(_privateClipboardText) == false;
        }

        internal string GetText()
        {
            if (_exceptionThrownWhenAccessingClipboard == false)
            {
                try
                {
                    return Clipboard.GetText(TextDataFormat.UnicodeText);
                }
                catch (System.Security.SecurityException)
                {
                    _exceptionThrownWhenAccessingClipboard = true;
                }
            }

            return GetTextPrivate();
        }

        internal void SetText(string text)
        {
            if (_exceptionThrownWhenAccessingClipboard == false)
            {
                try
                {
                    // Both formats are written so readers asking for either one find the text.
                    Clipboard.SetText(text, TextDataFormat.Text);
                    Clipboard.SetText(text, TextDataFormat.UnicodeText);
                    return;
                }
                catch (System.Security.SecurityException)
                {
                    _exceptionThrownWhenAccessingClipboard = true;
                }
            }

            // Text copied while access is denied stays only in this instance and is not visible to
            // other applications.
            SetTextPrivate(text);
        }

        #endregion // Internal Methods

        #region Private Methods

        private string GetTextPrivate()
        {
            return _privateClipboardText;
        }

        private void SetTextPrivate(string text)
        {
            _privateClipboardText = text;
        }

        #endregion // Private Methods

        #endregion // Methods
    }

    #endregion // ClipboardManager
}
