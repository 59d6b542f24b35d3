using System.Xml.Linq;
using System.Collections.ObjectModel;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Interface for the XMLA SOAP method.
    /// </summary>
    public interface IXmlaSoapMethod
    {
        /// <summary>
        /// Constructs an xml soap element which will be used as a soap method and adds the name, parameters and properties.
        /// </summary>
        /// <param name="headerNamespace">The namespace URI used for all the soap headers for the current service.</param>
        void Construct(XNamespace headerNamespace);

        /// <summary>
        /// Gets the method name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the strongly typed xmla properties collection for the XMLA SOAP method.
        /// </summary>
        XmlaPropertiesCollection Properties { get; }

        /// <summary>
        /// Gets the method parameters.
        /// </summary>
        ReadOnlyCollection<XElement> Parameters { get; }

        /// <summary>
        /// Gets the SOAP headers for the XMLA SOAP method.
        /// </summary>
        ReadOnlyCollection<XElement> Headers { get; }

        /// <summary>
        /// Merges a <see cref="XmlaSoapMethod"/>'s xmla properties collection with another properties collection.
        /// If a property is missing in the base xmla properties collection and is available in the incoming properties collection then the property is added to the base properties collection.
        /// If a property is present in both the base properties collection and the incoming properties collection then
        /// the value of the property is updated to the value of the one in the incoming properties collection.
        /// </summary>
        /// <param name="properties">The properties collection to be merged.</param>
        void MergeProperties(XmlaPropertiesCollection properties);
    }

    /// <summary>
    /// Interface for the XMLA SOAP method results.
    /// <para>Deserializes the XMLA response body into specific XMLA SOAP method result types. </para>
    /// <para>If a session Id is present in the header, the session Id is set in the SessionId property.</para>  
    /// </summary>
    public interface IXmlaMethodResult
    {
        /// <summary>
        /// Gets the returned result values from the response.
        /// </summary>
        XElement Return { get; }

        /// <summary>
        /// Gets or sets the session Id.
        /// </summary>
        string SessionId { get; set; }
    }
}
