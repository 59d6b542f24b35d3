namespace Synetors.Olap.Xmla
{   
    using System;
    using System.Xml.Linq;

    /// <summary>
    /// This class builds a XMLA soap message based on IXmlaSoapMethod instance.
    /// </summary>
    internal class XmlaSoapMessageBuilder
    {
        private const string EnvelopeConstant = "Envelope";
        private const string HeaderConstant = "Header";
        private const string BodyConstant = "Body";
        private const string SoapPrefixConstant = "soap";
        private const string XmlnsEnvelope = "http://schemas.xmlsoap.org/soap/envelope/";
        #region Properties

        #region XmlaMethod

        /// <summary>
        /// Gets or sets the XmlaMethod.
        /// </summary>
        public IXmlaSoapMethod XmlaMethod { get; set; }

        #endregion //XmlaMethod

        #endregion //Properties

        #region Methods

        #region Build

        /// <summary>
        /// Builds a soap request string based on IXmlaSoapMethod.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="T:System.InvalidOperationException">XmlaMethod is not specified.</exception>
        public String Build()
        {
            // Without a method there is nothing to place in the body, so the build fails at once.
            if (this.XmlaMethod == null)
            { 
                throw new InvalidOperationException("XmlaMethod is not specified.");
            }

            // Create a soap namespace.

            XNamespace soapNamespace = XNamespace.Get(XmlnsEnvelope);

            // Construct the XML parameters of the method.
            XmlaMethod.Construct(soapNamespace);

            XElement xDocument = CreateEnvelope();

            // Create a root element node and initialize it with the xml received from the the XmlMethod parameters.
            return xDocument.ToString();
        }

        private XElement CreateEnvelope()
        {
            // Header is added before Body because SOAP requires the header to come first in the
            // envelope.
            XElement soapEnvelope = new XElement(XName.Get(EnvelopeConstant, XmlnsEnvelope));
            AddHeader(soapEnvelope);
            AddBody(soapEnvelope);
            
            return soapEnvelope;
        }

        private void AddHeader(XElement parentElement)
        {
            // The header and body take their namespace from the envelope, so all three share the
            // SOAP envelope namespace.
            XElement soapHeader = new XElement(XName.Get(HeaderConstant, parentElement.Name.Namespace.NamespaceName));
            parentElement.Add(soapHeader);

            foreach (XElement h in this.XmlaMethod.Headers)
            {
                // Adding an element that already has a parent makes a copy of it, so elements can
                // be reused across builds without moving them.
                soapHeader.Add(h);
            }
            
        }

        private void AddBody(XElement parentElement)
        {
            XElement soapBody = new XElement(XName.Get(BodyConstant, parentElement.Name.Namespace.NamespaceName));
            parentElement.Add(soapBody);

            // The method element is named by IXmlaSoapMethod.Name in the XMLA namespace, for
            // example Discover or Execute.
            XElement soapMethod = new XElement(XName.Get(this.XmlaMethod.Name, "urn:schemas-microsoft-com:xml-analysis"));
            soapBody.Add(soapMethod);
            foreach (XElement e in this.XmlaMethod.Parameters)
            {
                soapMethod.Add(e);
            }
        }
        #endregion //Build

        #endregion //Methods
    }
}
