using System.Text;
using Synetors.Olap.Core;
using Synetors.Olap.Xmla.Core;
using System.ServiceModel;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Defines the connection used by <see cref="XmlaCommand"/>.
	/// </summary>
	public class XmlaConnection : IOlapConnection, IXmlaConnection
	{
		#region Member variables

		private readonly IConnectionSettings _settings;
		#endregion Member variables

		#region Constructors

		/// <summary>
		/// Runs once per AppDomain before first use and registers the parts so the container can
		/// create a command for this connection type.
		/// </summary>
		static XmlaConnection()
        {
            OlapComposition olapComposition = new OlapComposition();
            olapComposition.AddOlapPart<XmlaCommand>(typeof(XmlaConnection));
            olapComposition.AddOlapPart<XmlaConnection>();

            OlapContainer<XmlaCommand>.Instance.Register(typeof(XmlaConnection), olapComposition);
        }
        /// <summary>
		/// Creates new instance of <see cref="XmlaConnection"/>
		/// </summary>
		public XmlaConnection(IConnectionSettings settings)
		{
			_settings = settings;
		}
		#endregion Constructors

		#region Properties

		#region Public
        public IConnectionSettings ConnectionSettings
        {
            get { return _settings; }
        }

        /// <summary>
        /// Not used when the web client is built; only the settings' own credentials are applied.
        /// </summary>
        public XmlaNetworkCredential Credentials { get; set; }
		#endregion Public

		#region Internal
        
		/// <summary>
		/// Gets the settings used by <see cref="XmlaConnection"/>.
		/// </summary>
        protected internal XmlaConnectionSettings XmlaConnectionSettings
		{
			get
			{
				// Null when the settings are of another IConnectionSettings type.
				return _settings as XmlaConnectionSettings;
			}
		}
		#endregion Internal

		#endregion Properties

		#region Methods
		/// <summary>
		/// Gets the Xmla Soap Web Client.
		/// </summary>
		/// <typeparam name="T">The type of <see cref="IXmlaMethodResult"/> result.</typeparam>
		/// <returns>Instance of the <see cref="XmlaSoapWebClient{T}"/></returns>
		public XmlaSoapWebClient<T> GetXmlaSoapWebClient<T>() where T : class, IXmlaMethodResult
		{
            Encoding encoding = System.Text.Encoding.UTF8;

            // UTF-8 is used only when the settings are not XmlaConnectionSettings.
            if (this.XmlaConnectionSettings != null)
            {
                encoding = this.XmlaConnectionSettings.Encoding;
            }

			// Settings of any other type carry no server address.
			if (this.XmlaConnectionSettings == null)
			{
				throw new System.InvalidOperationException("The connection settings are not XMLA connection settings, so no server address is available.");
			}
			XmlaSoapWebClient<T> xmlaWebClient = new XmlaSoapWebClient<T>(this.XmlaConnectionSettings.ServerUri, encoding);

			// Without credentials the client keeps its own defaults.
			if (this.XmlaConnectionSettings.Credentials != null)
			{
				xmlaWebClient.Credentials = this.XmlaConnectionSettings.Credentials;
			}

			return xmlaWebClient;
		}
        #endregion Methods
	}
}
