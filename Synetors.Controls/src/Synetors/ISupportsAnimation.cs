using System;

namespace Synetors;

/// Interface for types that support animation.
internal interface ISupportsAnimation
{
    /// <summary>
    /// Delays work while an animation runs. The version number lets queued actions be tied to one
    /// idle period.
    /// </summary>
    bool IsAnimationActive();

    int GetAnimationIdleVersionNumber();

    void QueueForAnimationIdle(Action action, int version);
}
