using System;
using System.Collections.Generic;

namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// Maps each exact message type to a single handler. Messages of other types are ignored
	/// without any error.
	/// </summary>
	internal class MessageHandler
	{
		#region Member Variables

		private Dictionary<Type, MessageHandlerEventHandler> _dictionary = new Dictionary<Type, MessageHandlerEventHandler>();
		#endregion Member Variables

		#region Methods
		public void AddHandler(Type messageType, MessageHandlerEventHandler handler)
		{
			// Dictionary.Add throws on a duplicate type, so each type can have only one handler.
			_dictionary.Add(messageType, handler);
		}

		public void MessageReceived(Message m)
		{
			MessageHandlerEventHandler handler;
			// The lookup uses the exact runtime type, so a handler registered for a base class
			// does not receive messages of subclasses.
			if (_dictionary.TryGetValue(m.GetType(), out handler) == true)
			{
				handler(m);
			}
		}

		#endregion Methods
	}
}
