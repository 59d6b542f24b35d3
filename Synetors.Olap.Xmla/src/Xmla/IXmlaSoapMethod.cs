using System.Xml.Linq;
using System.Collections.ObjectModel;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents a single XMLA SOAP method.
    /// </summary>
    public interface IXmlaSoapMethod
    {
        /// <summary>
        /// The method name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// A set of XElements that represent parameters of a XMLA SOAP method.
        /// </summary>
        ReadOnlyCollection<XElement> Parameters { get; }

        /// <summary>
        /// A set of XElements that represent headers of a XMLA SOAP method.
        /// </summary>
        ReadOnlyCollection<XElement> Headers { get; }

        /// <summary>
        /// Creates all of necessary XElements that are required for this XMLA SOAP message.
        /// </summary>
        /// <param name="headerNamespace">XNamespace that header parameters should belong to.</param>
        /// <remarks>
        /// After method construct has completed all parameters and headers can be accessed as a ReadOnlyCollection of XElements.
        /// </remarks>
        void Construct(XNamespace headerNamespace);

        /// <summary>
        /// Merges additional custom properties into the existing property list.
        /// </summary>
        /// <param name="properties">Additional custom properties to merge with.</param>
        void MergeProperties(XmlaPropertiesCollection properties);
    }
}
