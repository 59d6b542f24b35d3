using System;

namespace Synetors
{
	/// <summary>
	/// An event handler that holds its listener weakly, so the event source does not keep the
	/// listener alive. Once the listener is collected, the next event detaches the handler.
	/// </summary>
	internal class WeakEventHandler<TInstance, TSource, TArgs>
		where TInstance : class
		where TSource : class
	{
		private readonly WeakReference _instance;
		private readonly WeakReference _source;
		private Action<TInstance, object, TArgs> _onEvent;
		private Action<WeakEventHandler<TInstance, TSource, TArgs>, TSource> _detach;

		internal WeakEventHandler(TInstance instance, TSource source,
			Action<TInstance, object, TArgs> onEvent,
			Action<WeakEventHandler<TInstance, TSource, TArgs>, TSource> detach)
		{
			_instance = new WeakReference(instance);
			_source = new WeakReference(source);
			_onEvent = onEvent;
			_detach = detach;
		}

		public void OnEvent(object sender, TArgs e)
		{
			TInstance instance = _instance.Target as TInstance;

			if (instance != null)
			{
				if (_onEvent != null)
					_onEvent(instance, sender, e);
			}
			else
				this.Detach();
		}

		public void Detach()
		{
			TSource source = _source.Target as TSource;

			if (source != null && _detach != null)
				_detach(this, source);

			_detach = null;
			_onEvent = null;
		}
	}
}
