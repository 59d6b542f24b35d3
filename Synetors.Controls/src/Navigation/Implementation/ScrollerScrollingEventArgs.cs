/*
 * Event data carrying two settable doubles, DeltaX and DeltaY, which stay zero until a sender
 * assigns them.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Navigation.Implementation
{
    [DontObfuscateAttribute]
    internal class ScrollerScrollingEventArgs : EventArgs
    {
        public double DeltaX
        {
            get;
            set;
        }

        public double DeltaY
        {
            get;
            set;
        }

    }
}
