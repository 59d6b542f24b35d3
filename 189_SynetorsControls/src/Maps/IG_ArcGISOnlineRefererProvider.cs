namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Defines what bits of referer information will be provided to esri arcgis online.
    /// </summary>
    public abstract class BaseArcGISOnlineRefererProvider
    {
        #region CreateRefererParameter
        /// <summary>
        /// Returns the query string parameter for the requesing referer.
        /// </summary>
        public abstract string CreateRefererParameter();
        #endregion // CreateRefererParameter
    }

    /// <summary>
    /// Implements an ArcGISOnlineRefererProvider that returns a specific Referer Uri.
    /// </summary>
    public class ArcGISOnlineRefererUri : BaseArcGISOnlineRefererProvider
    {
        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="ArcGISOnlineRefererUri"/> class.
        /// </summary>
		public ArcGISOnlineRefererUri()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArcGISOnlineRefererUri"/> class.
        /// </summary>
        /// <param name="uri">The URI string to use.</param>
		public ArcGISOnlineRefererUri(string uri)
        {
            // Stored as given; null or empty is accepted here and only matters when the parameter
            // is created.
            this.RefererUri = uri;
        }
        #endregion // Ctor

        #region Overrides
        #region CreateRefererParameter
        /// <summary>
        /// Creates the referer parameter.
        /// </summary>
		public override string CreateRefererParameter()
        {
            return string.Format("client=referer&referer={0}", System.Uri.EscapeDataString(this.RefererUri));
        }
        #endregion // CreateRefererParameter
        #endregion // Overrides

        #region Properties
        #region RefererUri
        /// <summary>
        /// Gets or sets the referer uri.
        /// </summary>
		public string RefererUri
        {
            // Left null by the parameterless constructor until assigned.
            get;
            set;
        }
        #endregion // RefererUri
        #endregion // Properties
    }

    /// <summary>
    /// Implements an ArcGISOnlineRefererProvider that returns a specific Referer IP.
    /// </summary>
    public class ArcGISOnlineRefererIp : BaseArcGISOnlineRefererProvider
    {
        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="ArcGISOnlineRefererIp"/> class.
        /// </summary>
		public ArcGISOnlineRefererIp()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArcGISOnlineRefererIp"/> class.
        /// </summary>
        /// <param name="ip">The ip string to use.</param>
		public ArcGISOnlineRefererIp(string ip)
        {
            // Stored as given; the format of the address is not checked.
            this.Ip = ip;
        }
        #endregion // Ctor

        #region Overrides
        #region CreateRefererParameter
        /// <summary>
        /// Creates the referer parameter.
        /// </summary>
		public override string CreateRefererParameter()
        {
            // Unlike the referer provider, the value is inserted without escaping; a null Ip
            // yields "client=ip&ip=" and any '&' or '=' in the value would become part of the
            // query string.
            return string.Format("client=ip&ip={0}", this.Ip);
        }
        #endregion // CreateRefererParameter
        #endregion // Overrides

        #region Properties
        #region Ip
        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
		public string Ip
        {
            // Left null by the parameterless constructor until assigned.
            get;
            set;
        }
        #endregion // Ip
        #endregion // Properties
    }

    /// <summary>
    /// Implements an ArcGISOnlineRefererProvider that determines the Referer Ip based on the outbound network address.
    /// </summary>
    public class ArcGISOnlineRequestIp : BaseArcGISOnlineRefererProvider
    {
        #region Overrides
        #region CreateRefererParameter
        /// <summary>
        /// Creates the referer parameter.
        /// </summary>
		public override string CreateRefererParameter()
        {
            // No address is sent; the service uses the address the request itself arrives from, so
            // this result does not depend on any instance state.
            return "client=requestip";
        }
        #endregion // CreateRefererParameter
        #endregion // Overrides

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="ArcGISOnlineRequestIp"/> class.
        /// </summary>
		public ArcGISOnlineRequestIp()
        {

        }
        #endregion // ctor
    }
}
