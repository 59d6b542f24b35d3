/*
 * Event data carrying one error message, set in the constructor and read-only afterwards.
 */
using System;


namespace BRASATEC.Desktop.Licensing.Core
{
    public class LicensingErrorEventArgs : EventArgs
    {
        public string ErrorMessage { get; private set; }

        public LicensingErrorEventArgs(string errormessage)
        {
            ErrorMessage = errormessage;
        }
    }
}
