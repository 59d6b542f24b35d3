/*
 * Carries the Error array for the detail part of an XmlaSoapFault.
 */
using Synetors.Olap.Xmla.Core.Serializer;
using Synetors.Olap.Core;
using Synetors.Olap.Xmla.Core;
using System.Xml.Serialization;

namespace Synetors.Olap.Xmla
{
    public class FaultDetail
    {
        public Error[] Error { get; set; }
    }
}
