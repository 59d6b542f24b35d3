/*
 * Internal contract that pairs an input version number with actions queued under a version.
 */
using System;

namespace Synetors
{
    internal interface ISupportsInput
    {
        int GetOnInputVersionNumber();
        void QueueForOnInput(Action action, int version);
    }
}
