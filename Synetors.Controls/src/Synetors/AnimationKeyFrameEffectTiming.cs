using System;

namespace Synetors
{ 
    /// <summary>
    /// A class used to describe how the animation effect should be timed.
    /// </summary>
    internal class AnimationKeyFrameEffectTiming 
    {
        /// <summary>
        /// Duration has no default here and stays 0 unless set; the rest match the documented
        /// defaults.
        /// </summary>
        public AnimationKeyFrameEffectTiming()
        {
            Delay = 0.0;
            Direction = KeyFrameEffectTimingDirection.Normal;
            Easing = KeyFrameEffectEasing.Linear;
            EndDelay = 0.0;
            Fill = KeyFrameAnimationFill.Auto;
            IterationStart = 0.0;
            Iterations = 1.0;
        }

        public event Action OnFinished;

        public event Action OnCanceled;

        /// <summary>
        /// Milliseconds from animation start to effect start.
        /// Default=0
        /// </summary>
        public double Delay { get; set; }

        /// <summary>
        /// Whether or not the iterations should alternate direction
        /// Default=KeyFrameEffectTimingDirection.Normal
        /// </summary>
        public KeyFrameEffectTimingDirection Direction { get; set; }

        /// <summary>
        /// Milliseconds to perform one iteration
        /// </summary>
        public double Duration { get; set; }

        /// <summary>
        /// Determines the easing function of the animation timing.  Not the actual
        /// values, but the animation timing, which is typically expressed as a bezier curve.
        /// Default=KeyFrameEffectEasing.Linear
        /// </summary>
        public KeyFrameEffectEasing Easing { get; set; }

        /// <summary>
        /// If there are >1 iterations, how many milliseconds to pause between them
        /// Default=0
        /// </summary>
        public double EndDelay { get; set; }

        /// <summary>
        /// How to treat the values post animation.
        /// Default=KeyFrameAnimationFill.Auto
        /// </summary>
        public KeyFrameAnimationFill Fill { get; set; }

        /// <summary>
        /// The iteration cycle to start on.
        /// Default=0
        /// </summary>
        public double IterationStart { get; set; }

        /// <summary>
        /// Iteration count of the animation
        /// </summary>
        public double Iterations { get; set; }
    }
}
