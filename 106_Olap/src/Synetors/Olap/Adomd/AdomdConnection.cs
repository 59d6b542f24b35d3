using Microsoft.AnalysisServices.AdomdClient;

using Synetors.Olap.Data;
using Synetors.Olap.Adomd;
using Synetors.Olap.Xmla;

namespace Synetors.Olap.Adomd
{
	/// <summary>
	/// Class AdomdConnection.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	public class AdomdConnection : XmlaConnection
	{
		/// <summary>
		/// Registers this connection and its command type once per AppDomain. This lets the
		/// container resolve an AdomdCommand for this connection type.
		/// </summary>
		static AdomdConnection()
		{
			OlapComposition comp = new OlapComposition();
			comp.AddOlapPart<AdomdCommand>(typeof(XmlaConnection));
			comp.AddOlapPart<AdomdConnection>();

			OlapContainer<XmlaCommand>.Instance.Register(typeof(AdomdConnection), comp);
		}

		private Microsoft.AnalysisServices.AdomdClient.AdomdConnection _conn;

		/// <summary>
		/// Initializes a new instance of the <see cref="AdomdConnection"/> class.
		/// </summary>
		/// <param name="settings">The settings.</param>
		public AdomdConnection(IConnectionSettings settings)
			: base(settings)
		{
		}

		/// <summary>
		/// Gets the connection.
		/// </summary>
		/// <value>The connection.</value>
		new internal Microsoft.AnalysisServices.AdomdClient.AdomdConnection Connection
		{
			get
			{
				// The ADOMD connection is created and opened on first access, then reused for
				// later commands. The settings must be AdomdConnectionSettings, or the cast
				// throws.
				if (_conn == null)
				{
					_conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)base.ConnectionSettings).ConnectionString);
					_conn.Open();
				}
				return this._conn;
			}
		}
	}
}
