/*
 * Shows messages with the WPF message box, converting the option and icon values to message box
 * settings and the pressed button back to an interaction result. When the owner window belongs to
 * another thread, the box is shown through that window's dispatcher; the remaining overloads throw
 * NotSupportedException.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using BRASATEC.Desktop.Application.Abstractions;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    public class MessageBoxUserInteraction : IUserInteraction
    {
        /// <summary>
        /// The owner window is used only when the caller is off its dispatcher thread; otherwise
        /// the box is shown without any owner.
        /// </summary>
        public UserInteractionResult Present(string message, string caption, UserInteractionOption options, UserInteractionIcon icon, object ownerWindow = null)
        {
            // some times this is used as a background process... and there is no dispatcher
            if (ownerWindow is Window window && !window.Dispatcher.CheckAccess())
            {
                // OK is only a starting value: Invoke blocks until the box closes, so the answer
                // assigned inside is returned.
                var result = UserInteractionResult.OK;

                window.Dispatcher.Invoke(() =>
                {
                    result = MessageBox.Show(window, message, caption, options.ToMessageBoxButtons(), icon.ToMessageBoxIcon()).ToInteractionResult();
                });
                
                return result;
            }
                
            return MessageBox.Show(message, caption, options.ToMessageBoxButtons(), icon.ToMessageBoxIcon()).ToInteractionResult();
        }

        /// <summary>
        /// A message box has no dialogs by type and no buttons of the caller's own wording.
        /// </summary>
        public UserInteractionResult Present(string dialogType, object data, UserInteractionOption options = UserInteractionOption.OK, UserInteractionIcon icon = UserInteractionIcon.None, object ownerWindow = null)
        {
            throw new System.NotSupportedException();
        }

        public int Present(string message, string caption, params string[] choiceOptions)
        {
            throw new System.NotSupportedException();
        }

        public int Present(object ownerWindow, string message, string caption, params string[] choiceOptions)
        {
            throw new System.NotSupportedException();
        }
    }
}
