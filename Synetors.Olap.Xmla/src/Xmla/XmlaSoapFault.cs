/*
 * Settable holder for a SOAP fault's code, string, actor and detail; the web client reads
 * FaultString and FaultCode from it to build the FaultException it reports.
 */
using System.Xml.Serialization;
using System.ServiceModel; 


namespace Synetors.Olap.Xmla
{
    // Class for YukonServer faults declaration.
    public class XmlaSoapFault 
    {
        public string FaultCode
        {
            get;
            set;
        }

        public string FaultString
        {
            get;
            set;
        }

        public string FaultActor
        {
            get;
            set;
        }

        public FaultDetail FaultDetail
        {
            get;
            set;
        }
       
        public XmlaSoapFault()
        {
        }
    }
}
