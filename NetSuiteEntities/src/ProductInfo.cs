/*
 * Descriptive details of a product: name, text description and the list of suite items, which
 * starts empty so callers can add without a null check.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NetSuiteEntities
{
    [DataContract(Namespace = "NetSuiteEntities")]
    public class ProductInfo
    {
        public ProductInfo()
        {
            SuiteItems = new List<SuiteItem>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public IList<SuiteItem> SuiteItems { get; set; }
    }
}
