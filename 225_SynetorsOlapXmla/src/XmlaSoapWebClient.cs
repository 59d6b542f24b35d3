/*
 * Sends an XML for Analysis SOAP request over HTTP and turns the reply into a typed result raised
 * through an event. RequestAsync builds the envelope with XmlaSoapMessageBuilder, sets credentials
 * and headers on a single WebClient and posts UTF-8 bytes asynchronously. When the upload
 * finishes, RequestDataAsyncCompleted decompresses or decodes the body into an XDocument.
 * OnRequestCompletedImpl then finds the SOAP body and either maps a Fault to a FaultException or
 * extracts the DiscoverResponse or ExecuteResponse root. It also reads any session id from the
 * header and raises RequestCompleted. Because the WebClient instance is reused, and WebClient does
 * not allow overlapping operations, one client handles one request at a time.
 */
using System;
using System.Net;
using System.Text;
using System.Xml.Linq;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Xml.Serialization;
using Synetors.Olap.Xmla.Core.Serializer;

namespace Synetors.Olap.Xmla
{
	public abstract class XmlaSoapWebClient
	{
		// Methods
		static XmlaSoapWebClient()
		{
			_registeredPrefixes = new List<string>();
		}

		protected XmlaSoapWebClient()
		{
		}

		// Fields
		private static List<string> _registeredPrefixes;
	}

	public class XmlaSoapWebClient<T> : XmlaSoapWebClient where T : class, IXmlaMethodResult
	{
		// Methods
		public XmlaSoapWebClient(Uri serverUri, Encoding encoding)
		{
			// The WebClient is created once per client and its completion handler is wired here,
			// so every upload from this instance ends in RequestDataAsyncCompleted.
			this._webClient = new WebClient();
			this._webClient.Encoding = encoding;
            this._webClient.UploadDataCompleted += new UploadDataCompletedEventHandler(this.RequestDataAsyncCompleted);
			this.ServerUri = serverUri;
		}

		// Events
		public event EventHandler<RequestCompletedEventArgs<T>> RequestCompleted;

		// Fields
		private bool _requestCompleted;
		private WebClient _webClient;

		// Properties
		public ICredentials Credentials { get; set; }
		public Uri ServerUri { get; private set; }
		/// <summary>
		/// Becomes true inside the completion handler, before RequestCompleted is raised.
		/// </summary>
		public bool IsCompleted
		{
			get { return _requestCompleted; }
		}



		public void RequestAsync(IXmlaSoapMethod xmlaSoapMethod)
		{
			this.RequestAsync(xmlaSoapMethod, null);
		}

		public void RequestAsync(IXmlaSoapMethod xmlaSoapMethod, object userData)
		{
			XmlaSoapMessageBuilder builder = new XmlaSoapMessageBuilder();
			builder.XmlaMethod = xmlaSoapMethod;
			string str = builder.Build();
			// Without explicit credentials the request falls back to the process's default
			// credentials. Setting Credentials to null first clears any credentials left from an
			// earlier call.
			if (this.Credentials != null)
			{
				this._webClient.Credentials = this.Credentials;
			}
			else
			{
				this._webClient.Credentials = null;
				this._webClient.UseDefaultCredentials = true;
			}

			this._webClient.Headers["UserAgent"] = "XmlaClient";
			this._webClient.Headers["SOAPAction"] = "urn:schemas-microsoft-com:xml-analysis:Execute";
			this._webClient.Headers["Content-Type"] = "text/xml";

			// The response handler reads this same header back from the server. When the fifth
			// comma-separated value there is "1", the body is treated as compressed.
			this._webClient.Headers["X-Transport-Caps-Negotiation-Flags"] = "1,0,0,0,1";
			// The body is encoded as UTF-8 without a byte order mark, whatever Encoding was passed
			// to the constructor. userData is passed through to the event as UserState.
			this._webClient.UploadDataAsync(this.ServerUri, 
				"POST", 
				(new UTF8Encoding(false)).GetBytes(str),
				userData);
		}

		/// <summary>
		/// Virtual so that a derived client can intercept results. When there are no subscribers,
		/// the result is dropped.
		/// </summary>
		protected virtual void OnRequestCompleted(RequestCompletedEventArgs<T> args)
		{
			if (this.RequestCompleted != null)
			{
				this.RequestCompleted(this, args);
			}
		}

		private void RequestDataAsyncCompleted(object sender, UploadDataCompletedEventArgs e)
		{
			XDocument resultDocument = null;
			// Parsing runs only when the transport reported no error, and any decompression or XML
			// failure becomes the error that is passed on.
			Exception error = e.Error;
			_requestCompleted = true;
			
			if (e.Error == null)
			{
				string flagsHeader = null;
				if (_webClient.ResponseHeaders != null)
				{
					flagsHeader = _webClient.ResponseHeaders["X-Transport-Caps-Negotiation-Flags"];
				}

				string[] flags = null;
				if (flagsHeader != null)
				{
					flags = flagsHeader.Split(new char[] { ',' });
				}

				try
				{
					// For example, a header of 1,0,0,0,1 splits into five fields whose last is
					// "1", so the bytes go through XmlaCompression.Decompress. A value of
					// 1,0,0,0,0, or a missing header, makes them be read as UTF-8 text.
					if (flags != null && flags.Length == 5 && flags[4] == "1")
					{
						using (Stream responseStream = XmlaCompression.Decompress(e.Result))
						{
							resultDocument = XDocument.Load(responseStream);
						}
					}
					else
					{
						resultDocument = XDocument.Parse(Encoding.UTF8.GetString(e.Result));
					}
				}
				catch (Exception ex)
				{
					error = ex;
				}
			}

			this.OnRequestCompletedImpl(resultDocument, error, e.Cancelled, e.UserState);
		}

		private void RequestStringAsyncCompleted(object sender, UploadStringCompletedEventArgs e)
		{
			this._requestCompleted = true;

			XDocument resultDocument = XDocument.Parse(e.Result);

			this.OnRequestCompletedImpl(resultDocument, e.Error, e.Cancelled, e.UserState);
		}
		
		private void OnRequestCompletedImpl(XDocument resultDocument, Exception errorObj, bool cancelled, object userState)
		{
			T arg = default(T);
			Exception faultException = null;
			Exception error = null;

			// Only a transfer that completed without error or cancellation is inspected. A missing
			// Envelope or Body throws NullReferenceException, which the catch below turns into the
			// reported error.
			if (cancelled == false && errorObj == null)
			{
				try
				{
					XElement bodyNode = resultDocument
						.Element(XName.Get("Envelope", "http://schemas.xmlsoap.org/soap/envelope/"))
						.Element(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/"));

					XElement faultNode = bodyNode.Element(
						XName.Get("Fault", "http://schemas.xmlsoap.org/soap/envelope/"));
					if (faultNode != null)
					{
						XmlaSoapFaultXmlTypeSerializer serializer = new XmlaSoapFaultXmlTypeSerializer();
						XmlaSoapFault faultDetail = serializer.Deserialize(faultNode);

						// The fault's string and code become the FaultReason and FaultCode, and
						// the deserialized fault travels as the exception's Detail.
						faultException = new
							FaultException<XmlaSoapFault>(
							faultDetail,
							new FaultReason(faultDetail.FaultString),
							new FaultCode(faultDetail.FaultCode));
					}
					else
					{
						XElement propertyNode;

						// first detect type
						if (typeof(T) == typeof(DiscoverResponseResult))
						{
							propertyNode = bodyNode
								.Element(XName.Get(
								"DiscoverResponse",
								"urn:schemas-microsoft-com:xml-analysis"))
								.Element(XName.Get("return", "urn:schemas-microsoft-com:xml-analysis"))
								.Element(XName.Get("root", 
								"urn:schemas-microsoft-com:xml-analysis:rowset"));

							arg = new DiscoverResponseResult() { Return = propertyNode } as T;							
						}

						if (typeof(T) == typeof(ExecuteResponseResult))
						{
							propertyNode = bodyNode
								.Element(XName.Get(
								"ExecuteResponse",
								"urn:schemas-microsoft-com:xml-analysis"))
								.Element(XName.Get("return", "urn:schemas-microsoft-com:xml-analysis"))
								.Element(XName.Get("root",
								"urn:schemas-microsoft-com:xml-analysis:mddataset"));

							arg = new ExecuteResponseResult() { Return = propertyNode } as T;
						}

						Session session = null;
						// The Session element is looked up in the SOAP header.
						XElement headerNode = resultDocument
							.Element(XName.Get("Envelope", "http://schemas.xmlsoap.org/soap/envelope/"))
							.Element(XName.Get("Header", "http://schemas.xmlsoap.org/soap/envelope/"));
						// If the Header or the Session element is missing, the session id stays
						// unset. Otherwise it is read from the Session element's SessionId
						// attribute.
						XElement sessionNode = headerNode == null ? null : headerNode
							.Element(XName.Get(
								"Session",
								"urn:schemas-microsoft-com:xml-analysis"));

						if (sessionNode != null)
						{
							session = new Session() { SessionId = (string)sessionNode.Attribute("SessionId") };
						}
						
						if (session != null)
							arg.SessionId = session.SessionId;
					}
				}

				catch (Exception ex)
				{
					error = ex;
				}
			}

			// An exception thrown while reading the reply takes precedence, then the transport
			// error, then the SOAP fault. A fault reply therefore arrives with a null result and
			// the FaultException as its error.
			if (error == null )
				error = errorObj != null ? errorObj : faultException;

			// The event is raised on success, failure and cancellation alike, so the result may be
			// null.
			RequestCompletedEventArgs<T> args = new RequestCompletedEventArgs<T>(arg, error, cancelled, userState);
			this.OnRequestCompleted(args);
		}
	}

	
	/// <summary>
	/// Internal carrier for the session id read from the response header.
	/// </summary>
	class Session
	{
		public string SessionId { get; set; }
	}
}
