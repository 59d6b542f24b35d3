/*
 * Collects the texts passed to the message Present overload instead of showing them, so a batch of
 * operations can run without dialogs and the messages can be shown together afterwards. Callers
 * send errors through Present, call ReportErrors to show one combined box on a window's UI thread,
 * and call ClearErrors to reset. ReportErrors leaves the list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASATEC.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class ErrorAggregatorUserInteraction : IUserInteraction
    {
        /// <summary>
        /// Grows with each message Present call until ClearErrors empties it; Errors hands out this
        /// same list object rather than a copy.
        /// </summary>
        private List<string> lstErrors = new List<string>();

        public IEnumerable<string> Errors { get { return lstErrors; } }

        public UserInteractionResult Present(string strText, string strCaption, UserInteractionOptions options, UserInteractionImage image, object ownerwindow = null)
        {
            // Caption, options, image and owner are ignored and only the text is kept; returning
            // OK lets the caller carry on as if the user had acknowledged the message.
            lstErrors.Add(strText);
            return UserInteractionResult.OK;
        }

        public UserInteractionResult Present(string strType, object objData, UserInteractionOptions options, UserInteractionImage image, object ownerwindow = null)
        {
            throw new NotImplementedException();
        }

        public int Present(string strText, string strCaption, params string[] astrChoiceOptions) => Present(null, strText, strCaption, astrChoiceOptions);

        public int Present(object ownerwindow, string strText, string strCaption, params string[] astrChoiceOptions)
        {
            throw new NotImplementedException();
        }

        public void ClearErrors()
        {
            lstErrors.Clear();
        }

        public void ReportErrors(Window parent)
        {
            // Off the window's thread, the same message is built and shown inside a synchronous
            // Dispatcher.Invoke, so either way this method returns only after the box is closed.
            if (parent.Dispatcher.CheckAccess())
            {
                string strMessage = null;
                // A single error is shown as it is; any other count, including zero, gets the
                // header followed by one error per line, so with no errors the box shows only the
                // header.
                if (lstErrors.Count == 1)
                {
                    strMessage = lstErrors.First();
                }
                else
                {
                    strMessage = "The following errors occurred:\n\n" + string.Join("\n", lstErrors.ToArray());
                }
                MessageBox.Show(parent, strMessage, SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            parent.Dispatcher.Invoke(new Action(() =>
                {
                    string strMessage = null;
                    if (lstErrors.Count == 1)
                    {
                        strMessage = lstErrors.First();
                    }
                    else
                    {
                        strMessage = "The following errors occurred:\n\n" + string.Join("\n", lstErrors.ToArray());
                    }
                    MessageBox.Show(parent, strMessage, SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            ));
        }
    }
}
