/*
 * Drives keyframe animations from one shared tick loop. A lazily created factory builds the
 * platform tick provider and execution context, wires them into a single KeyFrameAnimationTimeline
 * and hands each new animation that timeline. The timeline keeps the active animations in start
 * order. It subscribes to ticks when the first one starts and drops the subscription when the last
 * one stops. On each tick it freezes the current time, ticks every animation and removes those
 * that are no longer running. It also reports each start and stop to GlobalAnimationState.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Linq;
using Synetors.Controls;
using Synetors.Collections;

namespace Synetors
{
    internal abstract class KeyFrameAnimationFactory
    {
        #region properties

        public static Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Lazy singleton. The first get builds the platform factory from the static Dispatcher, so
        /// Dispatcher must be assigned before that; later changes to Dispatcher do not affect the
        /// existing instance. The same execution context goes both to the timeline and to
        /// GlobalAnimationState.
        /// </summary>
        public static KeyFrameAnimationFactory Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new PlatformKeyFrameAnimationFactory(
                        KeyFrameAnimationFactory.Dispatcher);
                    _instance.Timeline = new KeyFrameAnimationTimeline(
                        _instance.TickProvider,
                        _instance.ExecutionContext);

                    GlobalAnimationState.Instance.SetExecutionContext(_instance.ExecutionContext);
                }
                return _instance;
            }
        }

        public KeyFrameAnimationTimeline Timeline { get; private set; }
        public abstract ITickProvider TickProvider { get; }
        public abstract IExecutionContext ExecutionContext { get; }

        #endregion

        #region methods

        public virtual IKeyFrameAnimation CreateAnimation(
            AnimationKeyFrameEffect effect)
        {
            // Every animation shares the factory's single Timeline, so all of them advance in the
            // same tick loop.
            return new KeyFrameAnimationDirect(
                effect,
                this.Timeline);
        }


        #endregion

        #region privates

        static KeyFrameAnimationFactory _instance;
        AnimationKeyFrameEffect _effect;

        #endregion
    }


    internal class KeyFrameAnimationTimeline
    {
        #region privates

        /// <summary>
        /// Three views of one set. The Id map lets Start reject duplicates, the node map lets Stop
        /// unlink in constant time, and the linked list fixes the tick order, which is start order.
        /// </summary>
        private Dictionary<string, IKeyFrameAnimation> _activeAnimationsById = new Dictionary<string, IKeyFrameAnimation>();
        private Dictionary<IKeyFrameAnimation, LinkedListNode<IKeyFrameAnimation>> _activeAnimationNodes = new Dictionary<IKeyFrameAnimation, LinkedListNode<IKeyFrameAnimation>>();
        private LinkedList<IKeyFrameAnimation> _activeAnimations = new LinkedList<IKeyFrameAnimation>();
        private ITickProvider _tickProvider;
        private IExecutionContext _executionContext;
        private DateTime _startTime;
        private int _animationCount;
        /// <summary>
        /// -1 means there is no tick subscription. StopTicking checks for it, so tearing down a
        /// second time does nothing.
        /// </summary>
        private int _tickId = -1;
        internal IExecutionContext ExecutionContext { get { return _executionContext; } }

        private bool _useFrameTime;
        double _frameTime;

        #endregion


        #region properties

        /// <summary>
        /// Milliseconds since the timeline was constructed, read from wall-clock DateTime.Now.
        /// While Tick runs it returns the frozen frame time instead, so every animation in one
        /// frame sees the same value.
        /// </summary>
        public double CurrentTime
        {
            get 
            {
                if (_useFrameTime)
                {
                    return _frameTime;
                }

                return (DateTime.Now - _startTime).TotalMilliseconds;
            }
        }

        #endregion

        #region construction


        public KeyFrameAnimationTimeline(ITickProvider tickProvider, IExecutionContext executionContext)
        {
            _tickProvider = tickProvider;
            _executionContext = executionContext;
            _startTime = DateTime.Now;
        }

        #endregion

        #region methods

        internal void Start(IKeyFrameAnimation animation)
        {
            // A second Start with an Id that is already active is ignored, which keeps the count
            // and the global start/end notifications balanced.
            if (_activeAnimationsById.ContainsKey(animation.Id))
            {
                return;
            }

            _activeAnimations.AddLast(animation);
            var node = _activeAnimations.Last;
            _activeAnimationNodes.Add(animation, node);
            _activeAnimationsById.Add(animation.Id, animation);

            bool shouldStartTicking = false;

            // Ticking begins only on the move from zero to one active animation; later starts join
            // the loop that is already running.
            if (_animationCount == 0)
            {
                shouldStartTicking = true;
            }
            _animationCount += 1;

            if (shouldStartTicking)
            {
                StartTicking();
            }

            GlobalAnimationState.Instance.NotifyAnimationStart();
        }

        internal void Stop(IKeyFrameAnimation animation)
        {
            // Stopping an animation that is not active does nothing and sends no end notification.
            if (!_activeAnimationNodes.ContainsKey(animation))
            {
                return;
            }

            var node = _activeAnimationNodes[animation];
            _activeAnimations.Remove(node);
            _activeAnimationsById.Remove(animation.Id);
            _activeAnimationNodes.Remove(animation);

            bool shouldStopTicking = false;

            _animationCount -= 1;
            // When the last animation leaves, the tick subscription is torn down.
            if (_animationCount == 0)
            {
                shouldStopTicking = true;
            }

            if (shouldStopTicking)
            {
                StopTicking();
            }

            GlobalAnimationState.Instance.NotifyAnimationEnd();
        }

        #endregion

        #region privates

        void StopTicking()
        {
            if (_tickId >= 0)
            {
                _tickProvider.TeardownTicking(_tickId);
                _tickId = -1;
            }
        }

        void StartTicking()
        {
            _tickId = _tickProvider.SetupTicking(Tick);
            _tickProvider.RequestFrame(_tickId);
        }

        [System.Runtime.CompilerServices.WeakAttribute]
        void Tick()
        {
            double newFrameTime = CurrentTime;
            _frameTime = newFrameTime;
            try
            {
                _useFrameTime = true;

                var node = _activeAnimations.First;

                // An empty list ends the loop without asking for another frame.
                if (node == null)
                {
                    // stop ticking
                    this.StopTicking();
                    _useFrameTime = false;
                    return;
                }

                while (node != null)
                {
                    var animation = node.Value;
                    // Next is captured before ticking because Stop below unlinks the current node,
                    // and its link would otherwise be lost.
                    var nextNode = node.Next;
                    // An animation that is no longer Running still gets one last Tick so it can
                    // apply its final state; after that it is removed from the timeline.
                    if (animation.PlayState == KeyFrameAnimationPlayState.Running)
                    {
                        animation.Tick();
                    }
                    else
                    {
                        animation.Tick();
                        // removing animation from playstate
                        this.Stop(node.Value);
                    }
                    node = nextNode;
                }

                // Each pass asks for the next frame, which keeps the loop going while animations
                // remain.
                _tickProvider.RequestFrame(_tickId);
            }
            finally
            {
                // The finally block restores wall-clock time even if an animation's Tick throws.
                _useFrameTime = false;
            }
        }

        #endregion
    }
}
