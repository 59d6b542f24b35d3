/*
 * Fault payload carrying the time a NetSuite outage was first detected; every service operation
 * declares it as a fault contract.
 */
using System;
using System.Runtime.Serialization;

namespace NetSuiteEntities
{
    [DataContract(Namespace = "NetSuiteEntities")]
    public class NsFaultDetail
    {
        [DataMember]
        public DateTime TimeWhenFailureDetected { get; set; }

        /// <summary>
        /// The time is formatted with the current culture's default DateTime format.
        /// </summary>
        public override string ToString()
        {
            return $"NetSuite appears to have been down since {TimeWhenFailureDetected}.";
        }
    }
}
