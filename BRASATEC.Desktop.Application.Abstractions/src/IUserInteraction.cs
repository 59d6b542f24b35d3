namespace BRASATEC.Desktop.Application.Abstractions
{
    // The WPF library (212) names some members otherwise: Ok, Stop and Exclamation are other words
    // for OK, Error and Warning; Default (Yes, No and Cancel), OKAndCancel and the *Button results
    // are members of their own, as they stand beside the others in one switch. The simulator (240)
    // says NoImage for None, and Unknown (a member of its own) for no option or result chosen.
    public enum UserInteractionOption { AbortRetryIgnore, OK, OKCancel, RetryCancel, YesNo, YesNoCancel, Default, OKAndCancel, Unknown, Ok = OK };
    public enum UserInteractionIcon { None, Question, Information, Warning, Error, Stop = Error, Exclamation = Warning, NoImage = None };
    
    public enum UserInteractionResult { Abort, Cancel, Ignore, No, OK, Retry, Yes, NoButton, YesButton, HelpButton, Unknown, Ok = OK }

    public interface IUserInteraction
    {
        /// <summary>
        /// Shows a message with fixed buttons and icon; the owner window is untyped so any UI
        /// toolkit can pass its own.
        /// </summary>
        UserInteractionResult Present(string message, string caption, UserInteractionOption options = UserInteractionOption.OK,
            UserInteractionIcon icon = UserInteractionIcon.None, object ownerWindow = null);
        /// <summary>
        /// Presents a dialog chosen by a type key, passing it arbitrary data.
        /// </summary>
        UserInteractionResult Present(string dialogType, object data, UserInteractionOption options = UserInteractionOption.OK,
            UserInteractionIcon icon = UserInteractionIcon.None, object ownerWindow = null);
        /// <summary>
        /// Custom choice buttons; the int presumably indexes choiceOptions.
        /// </summary>
        int Present(string message, string caption, params string[] choiceOptions);
        int Present(object ownerWindow, string message, string caption, params string[] choiceOptions);
    }
}
