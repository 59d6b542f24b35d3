/*
 * Converts between the WPF MessageBox enums and the application's UserInteraction enums, in both
 * directions, for buttons, icons and results. In this file MessageBoxOptions is an alias for
 * UserInteractionOption, not the WPF type of the same name. Each method is a plain switch and
 * throws a general Exception for any value it does not list. Some mappings are many-to-one, so a
 * value converted there and back can change.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using BRASATEC.Desktop.Application.Abstractions;
using MessageBoxOptions = BRASATEC.Desktop.Application.Abstractions.UserInteractionOption;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    public static class UserInteractionExtensions
    {
        public static MessageBoxOptions ToInteractionOption(this MessageBoxButton buttons)
        {
            switch (buttons)
            {
                case MessageBoxButton.OK:
                    return MessageBoxOptions.OK;
                case MessageBoxButton.OKCancel:
                    return MessageBoxOptions.OKCancel;
                case MessageBoxButton.YesNo:
                    return MessageBoxOptions.YesNo;
                case MessageBoxButton.YesNoCancel:
                    return MessageBoxOptions.YesNoCancel;
            }

            throw new Exception("Unknown option type");
        }

        /// <summary>
        /// Default becomes YesNoCancel, and OKAndCancel shares OKCancel. After a round trip through
        /// ToInteractionOption, Default therefore comes back as YesNoCancel and OKAndCancel as
        /// OKCancel.
        /// </summary>
        public static MessageBoxButton ToMessageBoxButtons(this MessageBoxOptions options)
        {
            switch (options)
            {
                case MessageBoxOptions.Default:
                    return MessageBoxButton.YesNoCancel;
                case MessageBoxOptions.OK:
                    return MessageBoxButton.OK;
                case MessageBoxOptions.OKCancel:
                    return MessageBoxButton.OKCancel;
                case MessageBoxOptions.OKAndCancel:
                    return MessageBoxButton.OKCancel; // Not used in MessageBox.Show, for backward compatibility
                case MessageBoxOptions.YesNo:
                    return MessageBoxButton.YesNo;
                case MessageBoxOptions.YesNoCancel:
                    return MessageBoxButton.YesNoCancel;
            }

            throw new Exception("Unknown option type");
        }

        /// <summary>
        /// Several MessageBoxImage names share values: Error and Stop equal Hand, Warning equals
        /// Exclamation, and Information equals Asterisk. Those names are handled by these cases
        /// too.
        /// </summary>
        public static UserInteractionIcon ToInteractionImage(this MessageBoxImage icon)
        {
            switch (icon)
            {
                case MessageBoxImage.Hand:
                    return UserInteractionIcon.Stop;
                case MessageBoxImage.Asterisk:
                    return UserInteractionIcon.Information;
                case MessageBoxImage.None:
                    return UserInteractionIcon.None;
                case MessageBoxImage.Question:
                    return UserInteractionIcon.Question;
                case MessageBoxImage.Exclamation:
                    return UserInteractionIcon.Exclamation;
            }

            throw new Exception("Unknown icon type");
        }

        /// <summary>
        /// This is the reverse of ToInteractionImage. The five icons map one-to-one, so converting
        /// an icon there and back returns the same value.
        /// </summary>
        public static MessageBoxImage ToMessageBoxIcon(this UserInteractionIcon image)
        {
            switch (image)
            {
                case UserInteractionIcon.Stop:
                    return MessageBoxImage.Hand;
                case UserInteractionIcon.Information:
                    return MessageBoxImage.Asterisk;
                case UserInteractionIcon.None:
                    return MessageBoxImage.None;
                case UserInteractionIcon.Question:
                    return MessageBoxImage.Question;
                case UserInteractionIcon.Exclamation:
                    return MessageBoxImage.Exclamation;
            }

            throw new Exception("Unknown icon type");
        }

        /// <summary>
        /// MessageBoxResult.None is not listed, so it throws. Yes and No map to the Button-suffixed
        /// members, not to UserInteractionResult.Yes and No.
        /// </summary>
        public static UserInteractionResult ToInteractionResult(this MessageBoxResult result)
        {
            switch (result)
            {
                case MessageBoxResult.Cancel:
                    return UserInteractionResult.Cancel;
                case MessageBoxResult.No:
                    return UserInteractionResult.NoButton;
                case MessageBoxResult.OK:
                    return UserInteractionResult.OK;
                case MessageBoxResult.Yes:
                    return UserInteractionResult.YesButton;
            }

            throw new Exception("Unknown result type");
        }

        /// <summary>
        /// The plain and Button-suffixed forms of Yes and No each collapse to one WPF result, and
        /// HelpButton is reported as Cancel. As a result, No comes back as NoButton after
        /// ToInteractionResult, and HelpButton comes back as Cancel.
        /// </summary>
        public static MessageBoxResult ToDialogResult(this UserInteractionResult result)
        {
            switch (result)
            {
                case UserInteractionResult.HelpButton:
                    return MessageBoxResult.Cancel;
                case UserInteractionResult.Cancel:
                    return MessageBoxResult.Cancel;
                case UserInteractionResult.No:
                    return MessageBoxResult.No;
                case UserInteractionResult.NoButton:
                    return MessageBoxResult.No;
                case UserInteractionResult.OK:
                    return MessageBoxResult.OK;
                case UserInteractionResult.Yes:
                    return MessageBoxResult.Yes;
                case UserInteractionResult.YesButton:
                    return MessageBoxResult.Yes;
            }

            throw new Exception("Unknown result type");
        }
    }
}
