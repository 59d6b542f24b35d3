/*
 * Abstract base giving every entity a NetSuiteId string, serialized in the NetSuiteEntities
 * contract namespace.
 */
using System.Runtime.Serialization;

namespace NetSuiteEntities
{
    [DataContract(Namespace = "NetSuiteEntities")]
    public abstract class NsEntity
    {
        [DataMember]
        public string NetSuiteId { get; set; }
    }
}
