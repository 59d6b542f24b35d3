namespace Synetors.Olap.Xmla
{    
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Xml.Linq;
    using System.ServiceModel;
    using Synetors.Olap.Xmla.Core.Serializer;
    using System.Xml.Serialization;
    using System.IO;

    /// <summary>
    /// Abstract XmlaSoapWebClient class.
    /// </summary>
    public abstract class XmlaSoapWebClient
    {
        private static List<string> _registeredPrefixes;

        static XmlaSoapWebClient()
        {
            _registeredPrefixes = new List<string>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaSoapWebClient"/> class.
        /// </summary>
        protected XmlaSoapWebClient()
        {
        }
    }

    /// <summary>
    /// XmlaSoapWebClient is a generic implementation of a yukon soap web client.
    /// It can be used with any kind of SOAP message with any kind of return type.
    /// </summary>
    public class XmlaSoapWebClient<T> : XmlaSoapWebClient
        where T: class, IXmlaMethodResult
    {
        #region Private members

        /// <summary>
        /// One WebClient is reused for every request, and a WebClient runs only one upload at a
        /// time, so callers must wait for RequestCompleted before sending again.
        /// </summary>
        private WebClient _webClient;
        /// <summary>
        /// This is set once the first reply arrives and is never cleared, so it does not track
        /// later requests on the same client.
        /// </summary>
        private bool _requestCompleted;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaSoapWebClient&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="serverUri">The server URI.</param>
        /// <param name="encoding">The encoding.</param>
        public XmlaSoapWebClient(Uri serverUri, System.Text.Encoding encoding)
        {
            this._webClient = new WebClient();
            this._webClient.Encoding = encoding;
            // The handler is attached once here, so every upload from this client reports through
            // RequestAsyncCompleted.
            this._webClient.UploadStringCompleted += new UploadStringCompletedEventHandler(this.RequestAsyncCompleted);
            this.ServerUri = serverUri;
        }  
      
        #endregion Constructors

        #endregion Private members

        #region Public members

        #region Events
        #region RequestCompleted

        /// <summary>
        /// Occurs when async request to yukon server is completed.
        /// </summary>
        public event EventHandler<RequestCompletedEventArgs<T>> RequestCompleted;

        #endregion //RequestCompleted
        #endregion //Events

        #region Methods
        #region RequestAsync

        #region Credentials
        NetworkCredential _credentials;

        /// <summary>
        /// Gets or sets the credentials.
        /// </summary>
        public NetworkCredential Credentials
        {
            get { return _credentials; }
            set { _credentials = value; }
        }
        #endregion //Credential
        #region ServerUri

        /// <summary>
        /// Gets or sets the xmla provider uri.
        /// </summary>
        public Uri ServerUri { get; private set; }

        #endregion //ServerUri
        /// <summary>
        /// Sends yukon server soap request async.
        /// </summary>
        public void RequestAsync(IXmlaSoapMethod xmlaSoapMethod)
        {
            this.RequestAsync(xmlaSoapMethod, null);
        }

        /// <summary>
        /// Sends yukon server soap request async.
        /// </summary>
        public void RequestAsync(IXmlaSoapMethod xmlaSoapMethod, object userData)
        {
            // Build calls Construct, which appends to the method's parameter lists, so sending the
            // same method object twice repeats its parameters.
            XmlaSoapMessageBuilder msgBuilder = new XmlaSoapMessageBuilder();
            msgBuilder.XmlaMethod = xmlaSoapMethod;

            String body = msgBuilder.Build(); 
            if (this.Credentials != null)
            {
                this._webClient.Credentials = this.Credentials;
            }
            else
            {
                // Credentials are reset on every call so that clearing the Credentials property
                // also drops the ones set by an earlier request.
                this._webClient.Credentials = null;
                this._webClient.UseDefaultCredentials = true;
            }
            // The header collection persists on the WebClient, so the content type is set again
            // before each upload.
            this._webClient.Headers["Content-Type"] = "text/xml";
            // userData comes back as UserState in the completion event, so a caller can match
            // replies to requests.
            this._webClient.UploadStringAsync(this.ServerUri, "POST", body, userData);
        }
        #endregion //RequestAsync

        /// <summary>
        /// Indicates whether the yukon server request is completed or not.
        /// </summary>
        /// <value><c>true</c> if if request is completed; otherwise, <c>false</c>.</value>
        public bool IsCompleted
        {
            get
            {
                return this._requestCompleted;
            }
        }

        #region Protectedp methods

        #region OnException
        /// <summary>
        /// Raises the <see cref="RequestCompleted"/> event.
        /// </summary>
        /// <param name="args">The <see cref="RequestCompletedEventArgs&lt;T&gt;"/> instance containing the event data.</param>
        protected virtual void OnRequestCompleted(RequestCompletedEventArgs<T> args)
        {
            if (this.RequestCompleted != null)
            {
                this.RequestCompleted(this, args);
            }
        }
        #endregion //OnException

        #endregion //Protected methods
        #endregion //Methods
        #endregion //Public members

        #region Private methods

        private void RequestAsyncCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            // The flag is set before the event is raised, so handlers already see IsCompleted as
            // true.
            this._requestCompleted = true;
            this.OnRequestCompletedImpl(e);
        }

        private void OnRequestCompletedImpl(UploadStringCompletedEventArgs e)
        {
            T result = default(T);
            Exception exception = null;
            Exception handledException = null;

            // Parsing is skipped on a transport error or cancellation because Result cannot be
            // read then, and those errors are reported as they are.
            if (!e.Cancelled && e.Error == null)
            {
                try
                {
                    // parse the string and initialize the result
                    XDocument inputDoc = XDocument.Parse(e.Result);

                    // Check if the response is valid
                    XElement soapEnvelope = inputDoc.Element(XName.Get("Envelope", "http://schemas.xmlsoap.org/soap/envelope/"));
                    // A reply with no Envelope or Body gives a null here, and the following
                    // Element call throws, which the catch reports as the request error.
                    XElement soapBody = soapEnvelope.Element(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/"));


                    // Look for a fault
                    XElement fault = soapBody.Element(XName.Get("Fault", "http://schemas.xmlsoap.org/soap/envelope/"));
                    
                    // Initialize the result value, if there is no error.
                    if (fault != null) // Construct a FaultException generic object.
                    {
                        XmlaSoapFaultXmlTypeSerializer serializer = new XmlaSoapFaultXmlTypeSerializer();
                        XmlaSoapFault soapFault = serializer.Deserialize(fault);
                        // A SOAP fault becomes a FaultException that carries the parsed fault, so
                        // callers can read the server's code and reason from it.
                        handledException = new FaultException<XmlaSoapFault>(soapFault, new FaultReason(soapFault.FaultString), new FaultCode(soapFault.FaultCode), null);
                    }
                    else  // Construct an object to hold the result.
                    {
                        // DISCOVER method specific
                        if (typeof(T) == typeof(DiscoverResponseResult))
                        {

                            XElement response = soapBody.Element(XName.Get("DiscoverResponse", "urn:schemas-microsoft-com:xml-analysis"));
                            XElement returning = response.Element(XName.Get("return", "urn:schemas-microsoft-com:xml-analysis"));
                            XElement root = returning.Element(XName.Get("root", "urn:schemas-microsoft-com:xml-analysis:rowset"));
                            DiscoverResponseResult _result = new DiscoverResponseResult();
                            _result.Return = root;
                            // The double cast is needed because T is generic; it always succeeds
                            // because T was just compared to this exact type.
                            result = (T)(object)_result;
                        }
                        // EXECUTE method specific
                        if (typeof(T) == typeof(ExecuteResponseResult))
                        {
                            XElement response = soapBody.Element(XName.Get("ExecuteResponse", "urn:schemas-microsoft-com:xml-analysis"));
                            XElement returning = response.Element(XName.Get("return", "urn:schemas-microsoft-com:xml-analysis"));
                            XElement root = returning.Element(XName.Get("root", "urn:schemas-microsoft-com:xml-analysis:mddataset"));
                            ExecuteResponseResult _result = new ExecuteResponseResult();
                            _result.Return = root;
                            result = (T)(object)_result;
                        }

                        // GET SESSION ID
                        Session session = null; ;
                        // The Session element is looked up in the SOAP header of the envelope.
                        XElement soapHeader = soapEnvelope.Element(XName.Get("Header", "http://schemas.xmlsoap.org/soap/envelope/"));
                        XElement sessionElement = (soapHeader == null) ? null : soapHeader.Element(XName.Get("Session", "urn:schemas-microsoft-com:xml-analysis"));
                        if (sessionElement != null)
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(Session));
                            session = (Session)serializer.Deserialize(new StringReader(sessionElement.ToString()));
                        }

                        if (session != null)
                        {
                            // Result stays null when T is neither Discover nor Execute result, and
                            // this line would then throw into the catch.
                            result.SessionId = session.SessionId;
                        }
                    }

                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            }
            // A parse exception is kept ahead of a fault; otherwise a transport error takes
            // priority over a SOAP fault.
            if (exception == null)
            {
                exception = (e.Error == null) ? handledException : e.Error;
            }
            RequestCompletedEventArgs<T> args = new RequestCompletedEventArgs<T>(result, exception, e.Cancelled, e.UserState);
            this.OnRequestCompleted(args);
        }

        #endregion //Private Methods
    }
}
