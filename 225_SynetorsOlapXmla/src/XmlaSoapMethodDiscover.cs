/*
 * Builds the parameter elements for the two XML for Analysis SOAP methods, Discover and Execute,
 * and defines the base shape of a parsed method reply. Each method class takes its inputs through
 * its constructor and properties. Construct then turns them into elements in the
 * urn:schemas-microsoft-com:xml-analysis namespace and appends them to the inherited
 * ParametersList. XmlaSoapMethodResult holds the reply's return element and session id, which the
 * web client fills in after it parses a response.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla
{
	public sealed class XmlaSoapMethodDiscover : XmlaSoapMethod
	{
		// Methods
		public XmlaSoapMethodDiscover(string requestType)
		{
			// A Discover request starts with no session header, and callers may change HeaderType
			// afterwards.
			this.HeaderType = XmlaSoapMessageHeader.None;
			this.RequestType = requestType;
			// Callers fill Restrictions before Construct runs. Each key becomes an element name,
			// so XName.Get throws if a key is not a valid XML name.
			this._restrictions = new Dictionary<string, object>();
		}

		private const string MethodName = "Discover";
		private const string RequestTypeConstant = "RequestType";
		private const string RestrictionsConstant = "Restrictions";
		private const string RestrictionListConstant = "RestrictionList";
		private const string SessionIdConstant = "SessionId";

		// Fields
		private Dictionary<string, object> _restrictions;

		/// <summary>
		/// Returns the live dictionary rather than a copy, so whatever the caller adds is what
		/// Construct writes out.
		/// </summary>
		public Dictionary<string, object> Restrictions
		{
			get
			{
				return this._restrictions;
			}
		}

		// Properties
		public string RequestType { get; private set; }
		
		public override string Name
		{
			get { return MethodName; }
		}

		public XmlaSoapMessageHeader HeaderType { get; set; }
		
		public string SessionId { get; set; }

		public override void Construct(XNamespace headerNamespace)
		{
			XNamespace xNamespace = XNamespace.Get("urn:schemas-microsoft-com:xml-analysis");

			XElement requestType = new XElement(XName.Get(RequestTypeConstant, xNamespace.NamespaceName));
			// XElement.Value rejects null, so a null request type makes Construct throw here.
			requestType.Value = RequestType;

			XElement properties = new XElement(
				XName.Get(PropertiesConstant, "urn:schemas-microsoft-com:xml-analysis"));

			XElement propertyList = new XElement(
				XName.Get(PropertyListConstant, properties.Name.Namespace.NamespaceName));
			properties.Add(propertyList);

			XElement restrictions = new XElement(
				XName.Get(RestrictionsConstant, "urn:schemas-microsoft-com:xml-analysis"));
			XElement restrictionList = new XElement(
				XName.Get(RestrictionListConstant, restrictions.Name.Namespace.NamespaceName));
			restrictions.Add(restrictionList);

			// Each query property becomes one child of PropertyList, named by PropertyName and
			// holding its value as content. With no properties the list stays empty.
			foreach (XmlaQueryProperty property in this.Properties)
			{
				propertyList.Add(new XElement(
					XName.Get(property.PropertyName, "urn:schemas-microsoft-com:xml-analysis"), 
					property.Value));
			}

			// Restriction children are created in the analysis namespace, like property children.
			foreach (KeyValuePair<string, object> item in this._restrictions)
			{
				// A restriction whose value is null produces an empty element with that key's
				// name.
				restrictionList.Add(new XElement(
					XName.Get(item.Key, xNamespace.NamespaceName), 
					item.Value));
			}

			// The parameters are appended in the order RequestType, Restrictions, Properties, and
			// that is the order they take in the Discover body.
			this.ParametersList.Add(requestType);
			this.ParametersList.Add(restrictions);
			this.ParametersList.Add(properties);
			
		}
		

	}

	public class XmlaSoapMethodExecute : XmlaSoapMethod
	{
		// Methods
		public XmlaSoapMethodExecute(string statement)
		{
			this.Statement = statement;
		}

		private const string MethodName = "Execute";
		private const string CommandConstant = "Command";
		private const string StatementConstant = "Statement";

		// Properties
		public override string Name
		{
			get { return MethodName; }
		}

		public string Statement { get; private set; }

		public override void Construct(XNamespace headerNamespace)
		{
			XNamespace xNamespace = XNamespace.Get("urn:schemas-microsoft-com:xml-analysis");

			XElement command = new XElement(XName.Get(CommandConstant, xNamespace.NamespaceName));
			XElement statement = new XElement(XName.Get(StatementConstant, xNamespace.NamespaceName));
			// The same null rule as for the request type applies: a null statement throws when it
			// is assigned.
			statement.Value = Statement;
			command.Add(statement);

			XElement properties = new XElement(
				XName.Get(PropertiesConstant, "urn:schemas-microsoft-com:xml-analysis"));

			XElement propertyList = new XElement(
				XName.Get(PropertyListConstant, properties.Name.Namespace.NamespaceName));
			properties.Add(propertyList);

			foreach (XmlaQueryProperty property in this.Properties)
			{
				propertyList.Add(new XElement(
					XName.Get(property.PropertyName, "urn:schemas-microsoft-com:xml-analysis"),
					property.Value));
			}


			// Execute sends only Command, which wraps Statement, and then Properties.
			this.ParametersList.Add(command);
			this.ParametersList.Add(properties);
		}
	}

	/// <summary>
	/// Base type for replies. The web client fills it with the extracted root element and, when the
	/// response header carries one, the session id.
	/// </summary>
	public abstract class XmlaSoapMethodResult : IXmlaMethodResult
	{
		// Methods
		protected XmlaSoapMethodResult()
		{
		}
		
		private const string ReturnPropertyName = "return";

		// Fields
		private XElement _returnField;

		// Properties
		[System.Xml.Serialization.XmlElement(ElementName = ReturnPropertyName, Order = 0)]
		public XElement Return
		{
			get
			{
				return this._returnField;
			}
			set
			{
				this._returnField = value;
			}
		}

		/// <summary>
		/// XmlSerializer writes return first and SessionId second, following the Order values.
		/// </summary>
		[System.Xml.Serialization.XmlElement(Order = 1)]
		public string SessionId { get; set; }
	}

}
