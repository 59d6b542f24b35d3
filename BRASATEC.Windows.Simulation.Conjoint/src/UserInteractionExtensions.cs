/*
 * Extension methods that convert between WPF MessageBox enums and the application's interaction
 * enums for buttons, icons and results. The message box presenter uses the MessageBox direction to
 * build a dialog and ToInteractionResult to report the click back. Several mappings fold two
 * values into one, so converting there and back does not always return the starting value. Any
 * value without a case throws a plain Exception instead of falling back to a default.
 */
using System;
using System.Windows;
using BRASATEC.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal static class UserInteractionExtensions
    {
        public static UserInteractionOptions ToInteractionOption(this MessageBoxButton buttons)
        {
            // MessageBoxButton has exactly these four members, so the default case is reached only
            // by a value cast from an undefined number.
            switch (buttons) {
            case MessageBoxButton.OK:
            return UserInteractionOptions.OK;
            case MessageBoxButton.OKCancel:
            return UserInteractionOptions.OKCancel;
            case MessageBoxButton.YesNo:
            return UserInteractionOptions.YesNo;
            case MessageBoxButton.YesNoCancel:
            return UserInteractionOptions.YesNoCancel;
            default:
            throw new Exception("Unknown option type");
            }
        }

        public static MessageBoxButton ToMessageBoxButtons(this UserInteractionOptions options)
        {
            switch (options) {
            // Unknown and RetryCancel have no WPF counterpart and become YesNoCancel and OKCancel;
            // for example, RetryCancel becomes OKCancel, which ToInteractionOption turns back into
            // OKCancel.
            case UserInteractionOptions.Unknown:
            return MessageBoxButton.YesNoCancel;
            case UserInteractionOptions.OK:
            return MessageBoxButton.OK;
            case UserInteractionOptions.OKCancel:
            return MessageBoxButton.OKCancel;
            case UserInteractionOptions.RetryCancel:
            return MessageBoxButton.OKCancel;
            case UserInteractionOptions.YesNo:
            return MessageBoxButton.YesNo;
            case UserInteractionOptions.YesNoCancel:
            return MessageBoxButton.YesNoCancel;
            default:
            throw new Exception("Unknown option type");
            }
        }

        public static UserInteractionImage ToInteractionImage(this MessageBoxImage icon)
        {
            // In WPF, Error and Stop share Hand's value, Information shares Asterisk's and Warning
            // shares Exclamation's, so those aliases land in these cases too.
            switch (icon) {
            case MessageBoxImage.Hand:
            return UserInteractionImage.Error;
            case MessageBoxImage.Asterisk:
            return UserInteractionImage.Information;
            case MessageBoxImage.None:
            return UserInteractionImage.NoImage;
            case MessageBoxImage.Question:
            return UserInteractionImage.Question;
            case MessageBoxImage.Exclamation:
            return UserInteractionImage.Warning;
            default:
            throw new Exception("Unknown icon type");
            }
        }

        public static MessageBoxImage ToMessageBoxIcon(this UserInteractionImage image)
        {
            // Inverse of ToInteractionImage: each image maps to its own icon, so converting an
            // image to an icon and back returns the same image.
            switch (image) {
            case UserInteractionImage.Error:
            return MessageBoxImage.Hand;
            case UserInteractionImage.Information:
            return MessageBoxImage.Asterisk;
            case UserInteractionImage.NoImage:
            return MessageBoxImage.None;
            case UserInteractionImage.Question:
            return MessageBoxImage.Question;
            case UserInteractionImage.Warning:
            return MessageBoxImage.Exclamation;
            default:
            throw new Exception("Unknown icon type");
            }
        }

        public static UserInteractionResult ToInteractionResult(this MessageBoxResult result)
        {
            // MessageBoxResult.None has no case here and throws.
            switch (result) {
            case MessageBoxResult.Cancel:
            return UserInteractionResult.Cancel;
            case MessageBoxResult.No:
            return UserInteractionResult.No;
            case MessageBoxResult.OK:
            return UserInteractionResult.OK;
            case MessageBoxResult.Yes:
            return UserInteractionResult.Yes;
            default:
            throw new Exception("Unknown result type");
            }
        }

        public static MessageBoxResult ToDialogResult(this UserInteractionResult result)
        {
            // Values with no WPF counterpart are folded: Unknown to Cancel, Ignore to No and Retry
            // to Yes, so Retry passed back through ToInteractionResult comes out as Yes.
            switch (result) {
            case UserInteractionResult.Unknown:
            return MessageBoxResult.Cancel;
            case UserInteractionResult.Cancel:
            return MessageBoxResult.Cancel;
            case UserInteractionResult.Ignore:
            return MessageBoxResult.No;
            case UserInteractionResult.No:
            return MessageBoxResult.No;
            case UserInteractionResult.OK:
            return MessageBoxResult.OK;
            case UserInteractionResult.Retry:
            return MessageBoxResult.Yes;
            case UserInteractionResult.Yes:
            return MessageBoxResult.Yes;
            default:
            throw new Exception("Unknown result type");
            }
        }
    }
}
