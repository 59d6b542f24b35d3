/*
 * Subscription identified by NetSuiteId with a single expiration date.
 */
using System;
using System.Runtime.Serialization;

namespace NetSuiteEntities {
    public class NsSubscription : NsEntity
    {
        [DataMember]
        public DateTime ExpirationDate { get; set; }
    }

}
