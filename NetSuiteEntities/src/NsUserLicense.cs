/*
 * License as seen by one user, adding that user's manage and use permissions.
 */
using System.Runtime.Serialization;

namespace NetSuiteEntities
{
    public class NsUserLicense : NsLicenseBase
    {
        [DataMember] public bool CanManageLicense { get; set; }
        [DataMember] public bool CanUseLicense { get; set; }
    }
}
