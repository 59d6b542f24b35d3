/*
 * Links a contact to a license with two permission flags: whether it may manage the license and
 * whether it may use it.
 */
using System.Runtime.Serialization;

namespace NetSuiteEntities
{
    public class NsRegistration : NsEntity
    {
        [DataMember]
        public bool CanManageLicense { get; set; }
        [DataMember]
        public bool CanUseLicense { get; set; }
        [DataMember]
        public NsContact Contact { get; set; }
    }
}
