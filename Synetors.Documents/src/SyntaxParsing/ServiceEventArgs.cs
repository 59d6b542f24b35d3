using System;

namespace Synetors.SyntaxParsing
{
	/// <summary>
	/// Event args for a service registered or unregistered in a <see cref="ServicesManager"/> by type.
	/// </summary>
	public class CoreServiceEventArgs : EventArgs
	{
		public CoreServiceEventArgs(Type serviceType, object service)
		{
			this.ServiceType = serviceType;
			this.Service = service;
		}

		public Type ServiceType { get; private set; }

		public object Service { get; private set; }
	}

	/// <summary>
	/// Event args for a service registered or unregistered in a <see cref="ServicesManager"/> by key.
	/// </summary>
	public class NonCoreServiceEventArgs : EventArgs
	{
		public NonCoreServiceEventArgs(string serviceKey, object service)
		{
			this.ServiceKey = serviceKey;
			this.Service = service;
		}

		public string ServiceKey { get; private set; }

		public object Service { get; private set; }
	}
}
