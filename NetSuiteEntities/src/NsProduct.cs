/*
 * Product with a name, description details, a suite flag and its sub-products; the sub-product
 * list starts empty rather than null, so callers can add to it at once.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NetSuiteEntities
{
    public class NsProduct : NsEntity
    {
        public NsProduct()
        {
            SubProducts = new List<NsSubProduct>();
        }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public ProductInfo Description { get; set; }
        [DataMember]
        public bool IsSuite { get; set; }
        [DataMember]
        public IList<NsSubProduct> SubProducts { get; set; }
    }
}
