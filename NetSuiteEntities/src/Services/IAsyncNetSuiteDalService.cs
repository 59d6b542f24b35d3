/*
 * Task-based variant of the DAL contract for callers that await results. It inherits
 * INetSuiteDalService and declares, for each synchronous operation, a method ending in Async whose
 * Name, Action and ReplyAction strings repeat the synchronous ones, so both refer to the same wire
 * messages. A plain Task stands for a void reply and Task of T for a returned value. The contract
 * namespace matches the synchronous one.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace NetSuiteEntities.Services {

    [ServiceContract(Namespace = "NetSuiteEntities.Services")]
    public interface IAsyncNetSuiteDalService : INetSuiteDalService
    {
        /// <summary>
        /// Parameter names email and valletecAccountId match the synchronous method; WCF uses
        /// parameter names as request element names, so they must stay equal.
        /// </summary>
        [OperationContract(Name = "CreateContact", Action = "NetSuiteEntities.Services/CreateContact", ReplyAction = "NetSuiteEntities.Services/CreateContactResponse")]
        Task<string> CreateContactAsync(string email, int valletecAccountId);

        [OperationContract(Name = "GetContactByContactId", Action = "NetSuiteEntities.Services/GetContactByContactId", ReplyAction = "NetSuiteEntities.Services/GetContactByContactIdResponse")]
        Task<NsContact> GetContactByContactIdAsync(string contactId);

        /// <summary>
        /// Awaiting yields the same contacts GetContactsByEmail returns; GetContactIdsAsync below
        /// takes the same email but yields only strings.
        /// </summary>
        [OperationContract(Name = "GetContactsByEmail", Action = "NetSuiteEntities.Services/GetContactsByEmail", ReplyAction = "NetSuiteEntities.Services/GetContactsByEmailResponse")]
        Task<IEnumerable<NsContact>> GetContactsByEmailAsync(string email);

        [OperationContract(Name = "GetContactIds", Action = "NetSuiteEntities.Services/GetContactIds", ReplyAction = "NetSuiteEntities.Services/GetContactIdsResponse")]
        Task<IEnumerable<string>> GetContactIdsAsync(string email);

        [OperationContract(Name = "GetUserLicenses", Action = "NetSuiteEntities.Services/GetUserLicenses", ReplyAction = "NetSuiteEntities.Services/GetUserLicensesResponse")]
        Task<IEnumerable<NsUserLicense>> GetUserLicensesAsync(string contactId);

        /// <summary>
        /// A plain Task completes when the reply arrives, or faults with the exception raised for
        /// the call.
        /// </summary>
        [OperationContract(Name = "UpdateContact", Action = "NetSuiteEntities.Services/UpdateContact", ReplyAction = "NetSuiteEntities.Services/UpdateContactResponse")]
        Task UpdateContactAsync(NsContact contact);

        /// <summary>
        /// Yields NsLicense objects with registrations and a primary contact, whereas
        /// GetUserLicensesAsync above yields NsUserLicense for one contact.
        /// </summary>
        [OperationContract(Name = "GetManagerLicenses", Action = "NetSuiteEntities.Services/GetManagerLicenses", ReplyAction = "NetSuiteEntities.Services/GetManagerLicensesResponse")]
        Task<IEnumerable<NsLicense>> GetManagerLicensesAsync(string contactId);

        [OperationContract(Name = "GetLicense", Action = "NetSuiteEntities.Services/GetLicense", ReplyAction = "NetSuiteEntities.Services/GetLicenseResponse")]
        Task<NsLicense> GetLicenseAsync(string licenseId);

        /// <summary>
        /// Argument order contactId, licenseId, canAdministerLicense, canUseLicense must match
        /// RegisterContact; the two flags are positional booleans and easy to swap.
        /// </summary>
        [OperationContract(Name = "RegisterContact", Action = "NetSuiteEntities.Services/RegisterContact", ReplyAction = "NetSuiteEntities.Services/RegisterContactResponse")]
        Task RegisterContactAsync(string contactId, string licenseId, bool canAdministerLicense, bool canUseLicense);

        /// <summary>
        /// Takes only a registration id, unlike UpdateRegistrationAsync, which also takes a contact
        /// id and the two flags.
        /// </summary>
        [OperationContract(Name = "DeleteRegistration", Action = "NetSuiteEntities.Services/DeleteRegistration", ReplyAction = "NetSuiteEntities.Services/DeleteRegistrationResponse")]
        Task DeleteRegistrationAsync(string registrationId);

        [OperationContract(Name = "UpdateRegistration", Action = "NetSuiteEntities.Services/UpdateRegistration", ReplyAction = "NetSuiteEntities.Services/UpdateRegistrationResponse")]
        Task UpdateRegistrationAsync(string registrationId, string contactId, bool canAdministerLicense, bool canUseLicense);

        /// <summary>
        /// Task of bool carries the same result as AddTrialLicense.
        /// </summary>
        [OperationContract(Name = "AddTrialLicense", Action = "NetSuiteEntities.Services/AddTrialLicense", ReplyAction = "NetSuiteEntities.Services/AddTrialLicenseResponse")]
        Task<bool> AddTrialLicenseAsync(string productId, string contactId, DateTime expirationDate);

        [OperationContract(Name = "DeleteContact", Action = "NetSuiteEntities.Services/DeleteContact", ReplyAction = "NetSuiteEntities.Services/DeleteContactResponse")]
        Task DeleteContactAsync(string contactId);

        /// <summary>
        /// Yields registrations for one license id, the same element type NsLicense holds in
        /// Registrations.
        /// </summary>
        [OperationContract(Name = "GetRegistrationsForLicense", Action = "NetSuiteEntities.Services/GetRegistrationsForLicense", ReplyAction = "NetSuiteEntities.Services/GetRegistrationsForLicenseResponse")]
        Task<IEnumerable<NsRegistration>> GetRegistrationsForLicenseAsync(string licenseId);

        [OperationContract(Name = "SendEmail", Action = "NetSuiteEntities.Services/SendEmail", ReplyAction = "NetSuiteEntities.Services/SendEmailResponse")]
        Task SendEmailAsync(string contactId, string subject, string message);

        /// <summary>
        /// The method name differs from the wire name GetExpiringLicensesByProduct, which it shares
        /// with GetExpiringLicenses.
        /// </summary>
        [OperationContract(Name = "GetExpiringLicensesByProduct", Action = "NetSuiteEntities.Services/GetExpiringLicensesByProduct", ReplyAction = "NetSuiteEntities.Services/GetExpiringLicensesByProductResponse")]
        Task<IEnumerable<NsLicense>> GetExpiringLicensesAsync(int numberOfDaysUntilExpires, string productId);

        /// <summary>
        /// No request arguments; yields subscriptions whose ids fit
        /// GetLicensesBySubscriptionIdAsync and FlagSubscriptionNoticeAsSentAsync.
        /// </summary>
        [OperationContract(Name = "GetSubscriptionsThatNeedToBeEmailed", Action = "NetSuiteEntities.Services/GetSubscriptionsThatNeedToBeEmailed", ReplyAction = "NetSuiteEntities.Services/GetSubscriptionsThatNeedToBeEmailedResponse")]
        Task<IEnumerable<NsSubscription>> GetSubscriptionsThatNeedToBeEmailedAsync();

        [OperationContract(Name = "GetLicensesBySubscriptionId", Action = "NetSuiteEntities.Services/GetLicensesBySubscriptionId", ReplyAction = "NetSuiteEntities.Services/GetLicensesBySubscriptionIdResponse")]
        Task<IEnumerable<NsLicense>> GetLicensesBySubscriptionIdAsync(string subscriptionId);

        /// <summary>
        /// String here is the same System.String type as the string in the synchronous declaration.
        /// </summary>
        [OperationContract(Name = "FlagSubscriptionNoticeAsSent", Action = "NetSuiteEntities.Services/FlagSubscriptionNoticeAsSent", ReplyAction = "NetSuiteEntities.Services/FlagSubscriptionNoticeAsSentResponse")]
        Task FlagSubscriptionNoticeAsSentAsync(String subscriptionId);

    }

}
