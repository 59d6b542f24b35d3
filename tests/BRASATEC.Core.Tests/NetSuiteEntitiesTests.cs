/*
 * Writes a licence record with two registrations to memory through DataContractSerializer and
 * reads it back, checking that expiry, the counted registrations and a contact email survive.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using NetSuiteEntities;
using Xunit;

namespace BRASATEC.Core.Tests
{
    public class NetSuiteEntitiesTests
    {
        [Fact]
        public void L13_LicenceRecordsKeepExpiryAndRegistrationCountsThroughTheContract()
        {
            var licence = new NsLicense { NetSuiteId = "7", Expiration = DateTime.Now.AddDays(-1), NumberOfUsers = 3 };
            licence.Registrations.Add(new NsRegistration { CanUseLicense = true, Contact = new NsContact { Email = "a@example.org" } });
            licence.Registrations.Add(new NsRegistration { CanUseLicense = false, CanManageLicense = true });

            var serializer = new DataContractSerializer(typeof(NsLicense));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, licence);
            // Without rewinding, ReadObject would start at the end of the written data.
            stream.Position = 0;
            var back = (NsLicense)serializer.ReadObject(stream);

            Assert.True(back.IsExpired);
            // Only one of the two registrations has CanUseLicense set, and the count is 1, so only
            // those are counted.
            Assert.Equal(1, back.NumberOfUserRegistrations);
            Assert.Equal("a@example.org", back.Registrations[0].Contact.Email);
            // An expiry one day ahead is not expired.
            Assert.False(new NsLicense { Expiration = DateTime.Now.AddDays(1) }.IsExpired);
        }
    }
}
