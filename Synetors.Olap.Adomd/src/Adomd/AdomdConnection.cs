using System.Security;
using Synetors.Olap.Xmla;

namespace Synetors.Olap.Adomd
{
    /// <summary>
    /// AdomdConnection object represents a connection to a SQL Server Analysis Services database. 
    /// </summary>
    /// <seealso cref="Synetors.Olap.Xmla.XmlaConnection" />
    [SecuritySafeCritical]
    public class AdomdConnection : XmlaConnection
    {
        #region Constructors
        /// <summary>
        /// Runs once before first use of the type and registers AdomdCommand as the command to
        /// build for this connection type.
        /// </summary>
        static AdomdConnection()
        {
            OlapComposition composition = new OlapComposition();
            composition.AddOlapPart<AdomdCommand>(typeof(XmlaConnection));
            composition.AddOlapPart<AdomdConnection>();

            OlapContainer<XmlaCommand>.Instance.Register(typeof(AdomdConnection), composition);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AdomdConnection"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public AdomdConnection(IConnectionSettings settings)
            : base(settings)
        {
        }
        #endregion

        private Microsoft.AnalysisServices.AdomdClient.AdomdConnection _conn;
        /// <summary>
        /// Opened lazily on first access and cached; later callers get the same open connection.
        /// Settings of a different type make the cast throw.
        /// </summary>
        internal Microsoft.AnalysisServices.AdomdClient.AdomdConnection Connection
        {
            get
            {
                if (_conn == null)
                {
                    var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)ConnectionSettings).ConnectionString);
                    // If Open throws, _conn stays null and the next access tries to open
                    // a new connection.
                    conn.Open();
                    _conn = conn;
                }

                return _conn;
            }
        }
    }
}
