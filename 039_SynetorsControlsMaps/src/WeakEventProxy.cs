/*
 * Forwards events to an instance that is held only through a WeakReference, so the subscription
 * doesn't keep it alive. Once the instance is collected, the next event runs CleanAction instead
 * of EventAction.
 */
using System;
namespace Synetors.Controls.Maps
{
	internal class WeakEventProxy<TInstance, TSource, TEventArgs> where TInstance : class
	{
		private WeakReference _instance;
		internal Action<TInstance, TSource, TEventArgs> EventAction {get;set;}
		internal Action<WeakEventProxy<TInstance, TSource, TEventArgs>> CleanAction{get;set;}

		internal WeakEventProxy(TInstance instance)
		{
			if(instance == null)
				throw new ArgumentNullException("instance");
			this._instance = new WeakReference(instance);
		}

		public void EventHandling(TSource source, TEventArgs eventArgs)
		{
            TInstance target = _instance.Target as TInstance;
            if (target != null)
            {
                if (EventAction != null)
                    EventAction(target, source, eventArgs);
            }
            else
            {
                this.Disconnect();
            }
		}

		/// <summary>
		/// CleanAction runs at most once, since it is cleared right after the call.
		/// </summary>
		public void Disconnect()
		{
			if(CleanAction != null)
			{
				CleanAction(this);
				CleanAction = null;
			}
		}
	}
}
