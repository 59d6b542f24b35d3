/*
 * Shows interaction requests as WPF message boxes, turning the application's option and image
 * enums into MessageBox values and the clicked result back through UserInteractionExtensions.
 */
using System;
using System.Windows;
using BRASATEC.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class MessageBoxUserInteraction : IUserInteraction
    {
        public UserInteractionResult Present(string strText, string strCaption, UserInteractionOptions options, UserInteractionImage image, object ownerwindow = null)
        {
            var parent = ownerwindow as Window;
            // The owner window is used only when the call comes from another thread; the box is
            // then shown on that window's dispatcher and owned by it.
            if (parent != null && !parent.Dispatcher.CheckAccess())
            {
                var result = UserInteractionResult.OK;
                // Invoke runs synchronously, so the closure has already stored the user's choice
                // in result by the time it is returned.
                parent.Dispatcher.Invoke(new Action(() =>
                {
                    result = MessageBox.Show(parent, strText, strCaption, options.ToMessageBoxButtons(), image.ToMessageBoxIcon()).ToInteractionResult();
                }));
                return result;
            }
            // Reached on the UI thread, or when ownerwindow is null or not a Window; the box is
            // then shown without an owner.
            return MessageBox.Show(strText, strCaption, options.ToMessageBoxButtons(), image.ToMessageBoxIcon()).ToInteractionResult();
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
    }
}
