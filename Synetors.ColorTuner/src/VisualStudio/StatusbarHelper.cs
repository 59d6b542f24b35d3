/*
 * Forwards progress updates to the Visual Studio status bar service, which is fetched once at
 * construction; updates are skipped whenever the bar is frozen or unavailable.
 */
using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Synetors.ColorTuner.VisualStudio
{
    internal sealed class StatusbarHelper
    {
        private readonly IVsStatusbar _statusBar;
        /// <summary>
        /// Constructor.
        /// </summary>
        public StatusbarHelper()
        {
            this._statusBar = Package.GetGlobalService(typeof(SVsStatusbar)) as IVsStatusbar;
        }

        private bool IsFrozen
        {
            get
            {
                // Treated as frozen unless the service exists, IsFrozen returns S_OK, and it
                // reports zero.
                bool isFrozen = true;
                int pfFrozen;
                if ((null != this._statusBar) && (0 == _statusBar.IsFrozen(out pfFrozen)) && pfFrozen == 0)
                {
                    isFrozen = false;
                }
                return isFrozen;
            }
        }

        public void Progress(ref uint pdwCookie, int fInProgress, string pwszLabel, uint nComplete, uint nTotal)
        {
            // When the bar counts as frozen, the cookie passed by ref is left unchanged.
            if (!this.IsFrozen)
            {
                this._statusBar.Progress(ref pdwCookie, fInProgress, pwszLabel, nComplete, nTotal);
            }
        }
    }
}
