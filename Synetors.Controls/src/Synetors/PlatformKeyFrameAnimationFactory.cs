using Synetors.Controls;
using System.Windows.Threading;

namespace Synetors
{
	/// <summary>
	/// An animation factory that provides a particular set of platform-specific implementations of KeyFrameAnimationFactory, such as ticking and deferred execution.
	/// </summary>
	internal class PlatformKeyFrameAnimationFactory : KeyFrameAnimationFactory
	{
		private ITickProvider _tickProvider;
        private IExecutionContext _executionContext;

		/// <summary>
		/// Creates a new instance of <see cref="PlatformKeyFrameAnimationFactory"/>.
		/// </summary>
        public PlatformKeyFrameAnimationFactory(Dispatcher dispatcher)
		{
			this._tickProvider = new AnimationXamlTickProvider();
            this._executionContext = new WPFExecutionContext(dispatcher);
		}

		/// <summary>
		/// An object that is capable of providing the concept of ticks for the duration of an animation using this animation factory.
		/// </summary>
        public override ITickProvider TickProvider
        {
			get { return this._tickProvider; }
		}

		/// <summary>
		/// Returns an object implementing IExecutionContext that should be used when deferring requests from sub systems.
		/// </summary>
        public override IExecutionContext ExecutionContext
        {
            get { return this._executionContext; }
        }

	}

}
