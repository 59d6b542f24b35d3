/*
 * License with a seat count, a primary contact and its registrations, which start as an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace NetSuiteEntities {
    public class NsLicense : NsLicenseBase {
        public NsLicense() {
            Registrations = new List<NsRegistration>();
        }

        [DataMember]
        public int NumberOfUsers { get; set; }
        [DataMember]
        public IList<NsRegistration> Registrations { get; set; }
        [DataMember]
        public NsContact PrimaryContact { get; set; }

        /// <summary>
        /// Counts only registrations allowed to use the license: with three registrations of which
        /// two have CanUseLicense true, the result is 2.
        /// </summary>
        public int NumberOfUserRegistrations => Registrations.Where(r => r.CanUseLicense).Count();
    }
}
