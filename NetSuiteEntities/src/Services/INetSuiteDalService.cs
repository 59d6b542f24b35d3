/*
 * Synchronous WCF contract for the contact, license, registration and subscription data the
 * NetSuiteEntities types describe. Every operation sets an explicit Name, Action and ReplyAction,
 * so the wire message names stay fixed even if a method is renamed. Every operation also declares
 * NsFaultDetail as a fault contract, letting the service report an outage as a typed fault that
 * clients can catch as FaultException of NsFaultDetail. Entities travel as the data contracts
 * defined alongside, and most lookups key on id strings.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace NetSuiteEntities.Services
{
    [ServiceContract(Namespace = "NetSuiteEntities.Services")]
    public interface INetSuiteDalService
    {
        /// <summary>
        /// Takes an email and valletecAccountId and returns a string; changing the parameter names
        /// changes the request element names.
        /// </summary>
        [OperationContract(Name = "CreateContact", Action = "NetSuiteEntities.Services/CreateContact", ReplyAction = "NetSuiteEntities.Services/CreateContactResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        string CreateContact(string email, int valletecAccountId);

        [OperationContract(Name = "GetContactByContactId", Action = "NetSuiteEntities.Services/GetContactByContactId", ReplyAction = "NetSuiteEntities.Services/GetContactByContactIdResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        NsContact GetContactByContactId(string contactId);

        /// <summary>
        /// Both email lookups take the same input; this one returns whole contacts, while
        /// GetContactIds returns only strings.
        /// </summary>
        [OperationContract(Name = "GetContactsByEmail", Action = "NetSuiteEntities.Services/GetContactsByEmail", ReplyAction = "NetSuiteEntities.Services/GetContactsByEmailResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        IEnumerable<NsContact> GetContactsByEmail(string email);

        [OperationContract(Name = "GetContactIds", Action = "NetSuiteEntities.Services/GetContactIds", ReplyAction = "NetSuiteEntities.Services/GetContactIdsResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        IEnumerable<string> GetContactIds(string email);

        [OperationContract(Name = "GetUserLicenses", Action = "NetSuiteEntities.Services/GetUserLicenses", ReplyAction = "NetSuiteEntities.Services/GetUserLicensesResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        IEnumerable<NsUserLicense> GetUserLicenses(string contactId);

        /// <summary>
        /// The whole contact is sent, including the NetSuiteId it inherits from NsEntity and its
        /// subscription flags.
        /// </summary>
        [OperationContract(Name = "UpdateContact", Action = "NetSuiteEntities.Services/UpdateContact", ReplyAction = "NetSuiteEntities.Services/UpdateContactResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        void UpdateContact(NsContact contact);

        /// <summary>
        /// Returns NsLicense objects, which carry registrations and a primary contact, whereas
        /// GetUserLicenses returns NsUserLicense with per-user permission flags.
        /// </summary>
        [OperationContract(Name = "GetManagerLicenses", Action = "NetSuiteEntities.Services/GetManagerLicenses", ReplyAction = "NetSuiteEntities.Services/GetManagerLicensesResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        IEnumerable<NsLicense> GetManagerLicenses(string contactId);

        [OperationContract(Name = "GetLicense", Action = "NetSuiteEntities.Services/GetLicense", ReplyAction = "NetSuiteEntities.Services/GetLicenseResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        NsLicense GetLicense(string licenseId);

        /// <summary>
        /// The two booleans are named canAdministerLicense and canUseLicense here, while
        /// NsRegistration exposes CanManageLicense and CanUseLicense.
        /// </summary>
        [OperationContract(Name = "RegisterContact", Action = "NetSuiteEntities.Services/RegisterContact", ReplyAction = "NetSuiteEntities.Services/RegisterContactResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        void RegisterContact(string contactId, string licenseId, bool canAdministerLicense, bool canUseLicense);

        [OperationContract(Name = "DeleteRegistration", Action = "NetSuiteEntities.Services/DeleteRegistration", ReplyAction = "NetSuiteEntities.Services/DeleteRegistrationResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        void DeleteRegistration(string registrationId);

        /// <summary>
        /// Takes a registration id together with a contact id and the same two flags as
        /// RegisterContact.
        /// </summary>
        [OperationContract(Name = "UpdateRegistration", Action = "NetSuiteEntities.Services/UpdateRegistration", ReplyAction = "NetSuiteEntities.Services/UpdateRegistrationResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        void UpdateRegistration(string registrationId, string contactId, bool canAdministerLicense, bool canUseLicense);

        /// <summary>
        /// The only write operation that returns a bool; the expiration date is passed as a
        /// DateTime.
        /// </summary>
        [OperationContract(Name = "AddTrialLicense", Action = "NetSuiteEntities.Services/AddTrialLicense", ReplyAction = "NetSuiteEntities.Services/AddTrialLicenseResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        bool AddTrialLicense(string productId, string contactId, DateTime expirationDate);

        [OperationContract(Name = "DeleteContact", Action = "NetSuiteEntities.Services/DeleteContact", ReplyAction = "NetSuiteEntities.Services/DeleteContactResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        void DeleteContact(string contactId);

        [OperationContract(Name = "GetRegistrationsForLicense", Action = "NetSuiteEntities.Services/GetRegistrationsForLicense", ReplyAction = "NetSuiteEntities.Services/GetRegistrationsForLicenseResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        IEnumerable<NsRegistration> GetRegistrationsForLicense(string licenseId);

        [OperationContract(Name = "SendEmail", Action = "NetSuiteEntities.Services/SendEmail", ReplyAction = "NetSuiteEntities.Services/SendEmailResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        void SendEmail(string contactId, string subject, string message);

        /// <summary>
        /// The wire name is GetExpiringLicensesByProduct, not the method name; clients match on
        /// Name and Action, so these strings must stay in step with IAsyncNetSuiteDalService.
        /// </summary>
        [OperationContract(Name = "GetExpiringLicensesByProduct", Action = "NetSuiteEntities.Services/GetExpiringLicensesByProduct", ReplyAction = "NetSuiteEntities.Services/GetExpiringLicensesByProductResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        IEnumerable<NsLicense> GetExpiringLicenses(int numberOfDaysUntilExpires, string productId);

        /// <summary>
        /// Takes no arguments; the returned NsSubscription objects carry a NetSuiteId and an
        /// ExpirationDate.
        /// </summary>
        [OperationContract(Name = "GetSubscriptionsThatNeedToBeEmailed", Action = "NetSuiteEntities.Services/GetSubscriptionsThatNeedToBeEmailed", ReplyAction = "NetSuiteEntities.Services/GetSubscriptionsThatNeedToBeEmailedResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        IEnumerable<NsSubscription> GetSubscriptionsThatNeedToBeEmailed();

        /// <summary>
        /// Takes a subscription id string, the same input FlagSubscriptionNoticeAsSent takes.
        /// </summary>
        [OperationContract(Name = "GetLicensesBySubscriptionId", Action = "NetSuiteEntities.Services/GetLicensesBySubscriptionId", ReplyAction = "NetSuiteEntities.Services/GetLicensesBySubscriptionIdResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        IEnumerable<NsLicense> GetLicensesBySubscriptionId(string subscriptionId);

        /// <summary>
        /// A void reply on a request-reply operation, so a caller still waits for completion or a
        /// fault.
        /// </summary>
        [OperationContract(Name = "FlagSubscriptionNoticeAsSent", Action = "NetSuiteEntities.Services/FlagSubscriptionNoticeAsSent", ReplyAction = "NetSuiteEntities.Services/FlagSubscriptionNoticeAsSentResponse")]
        [FaultContract(typeof(NsFaultDetail))]
        void FlagSubscriptionNoticeAsSent(string subscriptionId);
    }
}
