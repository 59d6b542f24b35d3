using System;
using System.Collections.Generic;

namespace Synetors.Controls.Charts.Messaging
{
	internal class ServiceProvider
	{
		private Dictionary<string, Object> _dict = new Dictionary<string, Object>();

		/// <summary>
		/// Indexer assignment means that adding under an existing key replaces the old service
		/// instead of throwing.
		/// </summary>
		public void AddService(string key, Object service)
		{
			_dict[key] = service;
		}

		public Object GetService(string key)
		{
			// This throws KeyNotFoundException for an unknown key rather than returning null.
			return _dict[key];
		}
	}
}
