namespace Synetors.Olap.Xmla
{
    using System;
    using System.Xml.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// This class builds DISCOVER soap message.
    /// </summary>
    public sealed class XmlaSoapMethodDiscover : XmlaSoapMethod
    {
        #region Private Members

        private Dictionary<string, object> _restrictions;
        private const string MethodName = "Discover";
        private const string RequestTypeConstant = "RequestType";
        private const string RestrictionsConstant = "Restrictions";
        private const string RestrictionListConstant = "RestrictionList";
        private const string SessionIdConstant = "SessionId";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaSoapMethodDiscover"/> class.
        /// </summary>
        /// <param name="requestType">The request type.</param>
        public XmlaSoapMethodDiscover(string requestType)
        {
            // HeaderType and SessionId are stored here, but Construct shown below does not use
            // them.
            this.HeaderType = XmlaSoapMessageHeader.None;
            this.RequestType = requestType;
            this._restrictions = new Dictionary<string, object>();
        }

        #endregion Constructors
        #endregion Private Members

        #region Public Members

        #region Properties

        #region Restrictions

        /// <summary>
        /// Gets all the discover method restrictions in a dictionary object.
        /// </summary>
        public Dictionary<string, object> Restrictions
        {
            get { return this._restrictions; }
        }

        #endregion //Restrictions
        #region Request Type

        /// <summary>
        /// Gets the type of the request.
        /// </summary>
        public string RequestType { get; private set; }
        #endregion //Request Type
        #region Name

        /// <summary>
        /// Gets the name of the DISCOVER method.
        /// </summary>
        public override string Name
        {
            get { return MethodName; }
        }

        #endregion //Name
        /// <summary>
        /// Gets or sets the type of the header.
        /// </summary>
        public XmlaSoapMessageHeader HeaderType { get; set; }

        public string SessionId { get; set; }

        #endregion //Properties
        #region Methods

        /// <summary>
        /// Creates an xml representation of the DISCOVER method parameters.
        /// </summary>
        /// <param name="headersNamespace">Headers namespace</param>
        public override void Construct(XNamespace headersNamespace)
        {
            XNamespace xmlaNamespace = XNamespace.Get("urn:schemas-microsoft-com:xml-analysis");
            
            XElement requestType = new XElement(XName.Get(RequestTypeConstant, xmlaNamespace.NamespaceName));
            requestType.Value = this.RequestType;

            // Properties and PropertyList are always sent, even when empty, so the request keeps
            // the shape the server expects.
            XElement properties = new XElement(XName.Get(PropertiesConstant, "urn:schemas-microsoft-com:xml-analysis"));
            XElement propertyList = new XElement(XName.Get(PropertyListConstant, properties.Name.Namespace.NamespaceName));
            properties.Add(propertyList);

            XElement restrictions = new XElement(XName.Get(RestrictionsConstant, "urn:schemas-microsoft-com:xml-analysis"));
            XElement restrictionList = new XElement(XName.Get(RestrictionListConstant, restrictions.Name.Namespace.NamespaceName));
            restrictions.Add(restrictionList);

            foreach (XmlaQueryProperty p in this.Properties)
            {        
                propertyList.Add(new XElement(XName.Get(p.PropertyName, "urn:schemas-microsoft-com:xml-analysis"), p.Value));
            }
            foreach (KeyValuePair<string, object> pair in _restrictions)
            {
                // Restriction elements go in the XMLA namespace, like properties.
                restrictionList.Add(new XElement(XName.Get(pair.Key, "urn:schemas-microsoft-com:xml-analysis"), pair.Value));
            }
            
            // Parameters are emitted in the order RequestType, Restrictions, Properties, matching
            // the element order of the XMLA Discover request.
            this.ParametersList.Add(requestType);
            this.ParametersList.Add(restrictions);
            this.ParametersList.Add(properties);
        }
        #endregion //Methods
        #endregion //Public Members

    }
}
