/*
 * Event data for an asynchronous position-index lookup, carrying the resolved index along with the
 * standard error, cancellation and user state.
 */
using System;
using System.ComponentModel;

namespace Synetors.Olap.Core
{
    public class GetPositionIndexCompletedEventArgs : AsyncCompletedEventArgs
    {
        public GetPositionIndexCompletedEventArgs(int positionIndex, Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
        {
            this.PositionIndex = positionIndex;
        }

        public int PositionIndex { get; private set; }
    }
}
