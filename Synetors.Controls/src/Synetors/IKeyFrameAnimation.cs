/*
 * Internal contract for one keyframe animation. It combines playback controls (Play, Pause,
 * Reverse, Finish and Cancel) with settable time and rate values. Completion is signalled by the
 * Finished and Ready tasks and by the OnFinished and OnCanceled events.
 */
using System;
using System.Threading.Tasks;

namespace Synetors;

internal interface IKeyFrameAnimation
{
    double CurrentTime { get; set; }
    AnimationKeyFrameEffect Effect { get; set; }
    Task Finished { get; }
    Task Ready { get; }
    string Id { get; set; }
    KeyFrameAnimationPlayState PlayState { get; }
    double PlaybackRate { get; set; }
    double StartTime { get; set; }

    void CommitStyles();

    event Action OnFinished;

    event Action OnCanceled;

    void Cancel();

    void Finish();

    void Pause();

    void Play();

    void Reverse();

    void UpdatePlaybackRate(double newRate);
}
