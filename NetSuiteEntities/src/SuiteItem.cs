/*
 * Item of a product suite with a name, a description and the names of its sub-items; the name list
 * is created empty in the constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NetSuiteEntities
{
    [DataContract(Namespace = "NetSuiteEntities")]
    public class SuiteItem
    {
        public SuiteItem()
        {
            SubSuiteItemNames = new List<string>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public IList<string> SubSuiteItemNames { get; set; }
    }
}
