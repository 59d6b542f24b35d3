/*
 * IUserInteraction that collects messages instead of showing them, so several failures can later
 * be shown together in one dialog. Only the plain message overload is supported: it records the
 * message and answers Ok, while the dialog-type and choice overloads throw NotSupportedException.
 * ReportErrors shows what was gathered on the parent window's UI thread; it does not empty the
 * list, so ClearErrors must be called between batches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using BRASATEC.Desktop.Application.Abstractions;

namespace BRASATEC.Desktop.Wpf.Application
{
    // Simple helper for displaying a list of errors in a modal dialog box.
    [ExcludeFromCodeCoverage] // Not applicable for the application being covered by tests
    public class ErrorAggregatorUserInteraction : IUserInteraction
    {
        readonly List<string> _errors = new List<string>();

        public IEnumerable<string> Errors
        {
            get
            {
                return _errors;
            }
        }

        public UserInteractionResult Present(string message, string caption, UserInteractionOption options, UserInteractionIcon icon, object ownerWindow = null)
        {
            // Caption, options, icon and owner are dropped; duplicates are kept in arrival order.
            _errors.Add(message);
            return UserInteractionResult.Ok;
        }

        public UserInteractionResult Present(string dialogType, object data, UserInteractionOption options = UserInteractionOption.Ok, UserInteractionIcon icon = UserInteractionIcon.None, object ownerWindow = null)
        {
            throw new NotSupportedException();
        }

        public int Present(string message, string caption, params string[] choiceOptions)
        {
            throw new NotSupportedException();
        }

        public int Present(object ownerWindow, string message, string caption, params string[] choiceOptions)
        {
            throw new NotSupportedException();
        }

        public void ClearErrors()
        {
            _errors.Clear();
        }

        public void ReportErrors(Window parent, string caption)
        {
            if (parent.Dispatcher.CheckAccess())
            {
                string message = null;

                // One error is shown as is; two or more are listed one per line under a heading,
                // e.g. "A" and "B" give the heading, a blank line, then A and B. With no errors
                // the heading appears alone.
                if (_errors.Count == 1)
                {
                    message = _errors.First();
                }
                else
                {
                    message = $"The following errors occurred:\n\n{string.Join("\n", _errors.ToArray())}";
                }

                MessageBox.Show(parent, message, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                // Need to invoke if this is being called from a non-UI thread.
                parent.Dispatcher.Invoke(new Action(() =>
                    {
                        // Dispatcher.Invoke blocks the calling thread until the box is closed; the
                        // message is built here on the UI thread from the same list.
                        string message = null;

                        if (_errors.Count == 1)
                        {
                            message = _errors.First();
                        }
                        else
                        {
                            message = $"The following errors occurred:\n\n{string.Join("\n", _errors.ToArray())}";
                        }

                        MessageBox.Show(parent, message, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }));
            }
        }
    }
}
