/*
 * Sign-in event data where Success is derived: a null or empty message means success, and any
 * other text means failure.
 */
using System;


namespace BRASATEC.Desktop.Licensing.Core
{
    public class SignInEventArgs : EventArgs
    {
        public bool Success { get; private set; }

        public string ErrorMessage { get; private set; }

        public SignInEventArgs(string errormessage)
        {
            Success = string.IsNullOrEmpty(errormessage);
            ErrorMessage = errormessage;
        }
    }
}
