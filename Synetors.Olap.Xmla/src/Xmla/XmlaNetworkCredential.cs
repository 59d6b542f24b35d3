using System.Net;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// An class representing a Network Credential which can be used in server communication
	/// </summary>
	public class XmlaNetworkCredential : NetworkCredential
	{
		/// <summary>
		/// Constructs an uninitialized instance of XmlaNetworkCredential
		/// </summary>
		public XmlaNetworkCredential() : base() 
		{

		}

		/// <summary>
		/// Constructs an instance of XmlaNetworkCredential with the given username and password
		/// </summary>
		/// <param name="username">The username used by the new instance</param>
		/// <param name="password">The password used by the new instance</param>
		public XmlaNetworkCredential(string username, string password) : base (username, password) 
		{ 
		}

		/// <summary>
		/// Constructs an instance of XmlaNetworkCredential with the given username, password and domain
		/// </summary>
		/// <param name="username">The username used by the new instance</param>
		/// <param name="password">The password used by the new instance</param>
		/// <param name="domain">The domain used by the new instance</param>
		public XmlaNetworkCredential (string username, string password, string domain)
			: base (username, password, domain)
		{
				
		}
	}
}
