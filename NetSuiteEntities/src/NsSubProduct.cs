/*
 * Named sub-product listed under NsProduct.SubProducts.
 */
using System.Runtime.Serialization;

namespace NetSuiteEntities
{
    public class NsSubProduct : NsEntity
    {
        [DataMember]
        public string Name { get; set; }
    }
}
