/*
 * Expiration, product and subscription code shared by NsLicense and NsUserLicense.
 */
using System;
using System.Runtime.Serialization;

namespace NetSuiteEntities
{
    public abstract class NsLicenseBase : NsEntity
    {
        [DataMember]
        public DateTime Expiration { get; set; }
        [DataMember]
        public NsProduct Product { get; set; }
        [DataMember]
        public string SubscriptionCode { get; set; }

        /// <summary>
        /// Compares against local current time, so a license is not yet expired at the exact
        /// Expiration instant.
        /// </summary>
        public bool IsExpired => DateTime.Now > Expiration;
    }
}
