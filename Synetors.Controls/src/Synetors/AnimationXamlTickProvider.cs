using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Synetors
{
	/// <summary>
	/// Provides the ability to provide a tick count for Xaml applications using the CompositionTarget.Rendering event.
	/// </summary>
	internal class AnimationXamlTickProvider : ITickProvider
	{
		private Dictionary<int, Action> _tickingCallbacks = new Dictionary<int, Action>();
		private bool _ticking = false;
		private int _currentID = 0;
		private List<Action> _toCall = new List<Action>();
		/// <summary>
		/// Create the callbacks for ticking.
		/// </summary>
 		public int SetupTicking(Action callback)
        {
			var key = this._currentID;
			this._currentID++;

			this._tickingCallbacks[key] = callback;
			if (!this._ticking)
			{
				CompositionTarget.Rendering += CompositionTarget_Rendering;
				this._ticking = true;
			}

			return key;
		}

		private void CompositionTarget_Rendering(object sender, EventArgs e)
		{
			// Callbacks are copied first so that they may call SetupTicking or TeardownTicking
			// without changing the dictionary mid-enumeration.
			this._toCall.Clear();
			foreach (var item in this._tickingCallbacks.Values)
			{
				this._toCall.Add(item);
			}
			for (int i = 0; i < this._toCall.Count; i++)
			{
				this._toCall[i]();
			}
			this._toCall.Clear();
		}

		/// <summary>
		/// When called, request a new frame sometime in the near future.
		/// </summary>
		public void RequestFrame(int id)
		{
			// do nothing as we're using the rendering event. It will happen whenever it happens.
		}

		/// <summary>
		/// Once animation has stopped, there is no need for the callbacks to live any longer.  Tear this down to remove the callbacks.
		/// </summary>
		public void TeardownTicking(int id)
		{
            this._tickingCallbacks.Remove(id);

			// Leaving the static event once idle stops per-frame calls and releases this provider.
			if (this._tickingCallbacks.Count == 0 && this._ticking)
			{
				this._ticking = false;
				CompositionTarget.Rendering -= CompositionTarget_Rendering;
			}
		}
	}
}
