/*
 * Contact record passed between processes: name, email and four mailing-preference flags, with its
 * NetSuiteId inherited from NsEntity.
 */
using System.Runtime.Serialization;

namespace NetSuiteEntities
{
    public class NsContact : NsEntity
    {
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public bool SubscribedToENews { get; set; }
        [DataMember] public bool SubscribedToMarketing { get; set; }
        [DataMember] public bool SubscribedToScheduledMaintenance { get; set; }
        [DataMember] public bool IsUnsubscribedToAll { get; set; }

        /// <summary>
        /// Defaults for contacts built in code: opted in to e-news and marketing, opted out of
        /// scheduled maintenance, and not unsubscribed from everything.
        /// </summary>
        public NsContact()
        {
            SubscribedToENews = true;
            SubscribedToMarketing = true;
            SubscribedToScheduledMaintenance = false;
            IsUnsubscribedToAll = false;
        }
    }
}
