/*
 * Wraps one ILicensing instance and decides which license size the simulator runs under. A sign-in
 * event prefetches licenses for both product IDs into a per-product cache, and a sign-out event
 * empties it, so later license lookups reuse cached results instead of asking the manager again.
 * With no user signed in, GetLicenseSize can still grant a size from a verified client license
 * stored base64-encoded inside a SimulatorArchive project. Any missing or unrecognised license
 * falls back to the demonstration size. License fetches block the caller until the asynchronous
 * request completes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using PrideNex.Desktop.Models;
using BRASATEC.Desktop.Licensing.Core;

using BRASATEC.Application.Licensing;
using BRASATEC.Data;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal static class LicensingHelpers
    {
        public const string SimulatorProductID = "SIMS";
        public const string ClientSimBuilderProductID = "CLIENTSIMBLDRS";

        /// <summary>
        /// Only the four sizes other than DemoSizeID count as licensed anywhere in this class.
        /// DemoSizeID is the fallback result.
        /// </summary>
        public const string DemoSizeID = "Demonstration";
        public const string StandardSizeID = "Standard";
        public const string AdvancedSizeID = "Advanced";
        public const string AcademicSizeID = "Academic";
        public const string AcademicResearchSizeID = "Academic Research";

        /// <summary>
        /// Creates a default manager and wires the sign-in prefetch and sign-out cache clearing to
        /// its events.
        /// </summary>
        static LicensingHelpers()
        {
            LicenseManager = new BRASATEC.Application.Licensing.Licensing();
            LicenseManager.Events.GetEvent<UserSignedInEvent>().Subscribe(() => UserSignedIn());
            LicenseManager.Events.GetEvent<UserSignedOutEvent>().Subscribe(() => UserSignedOut());
        }

        //This is the license manager for this app:            
        private static ILicensing LicenseManager { get; set; }

        /// <summary>
        /// Wires the same sign-in and sign-out handlers to the new manager. Call this before the
        /// Add...Handler methods, because those subscribe on whichever manager is current at the
        /// time of the call.
        /// </summary>
        public static void SetLicenseManager(ILicensing licensemanager)
        {
            LicenseManager = licensemanager;
            LicenseManager.Events.GetEvent<UserSignedInEvent>().Subscribe(() => UserSignedIn());
            LicenseManager.Events.GetEvent<UserSignedOutEvent>().Subscribe(() => UserSignedOut());
        }

        public static ILicensing GetLicenseManager()
        {
            return LicenseManager;
        }

        public static bool IsUserSignedIn
        {
            get { return LicenseManager.IsUserSignedIn; }
        }

        public static void SignIn(Window window)
        {
            LicenseManager.SignIn(window);
        }

        public static void AddLicensingErrorEventHandler(Action<string> action)
        {
            LicenseManager.Events.GetEvent<LicensingErrorEvent>().Subscribe(action);
        }

        public static void AddUserSignedInEventHandler(Action action)
        {
            LicenseManager.Events.GetEvent<UserSignedInEvent>().Subscribe(action);
        }

        /// <summary>
        /// Unlike the other Add methods, this sets the manager's UserSigningOut property instead of
        /// subscribing to an event.
        /// </summary>
        public static void AddUserSigningOutEventHandler(Func<bool> action)
        {
            LicenseManager.UserSigningOut = action;
        }

        public static void AddUserSignedOutEventHandler(Action action)
        {
            LicenseManager.Events.GetEvent<UserSignedOutEvent>().Subscribe(action);
        }

        /// <summary>
        /// True only for a current license with one of the four non-demo sizes. Being signed out,
        /// having no license, or having any other size gives false.
        /// </summary>
        public static bool IsLicensedProduct(string productid)
        {
            ValletecLicenseInfo license = GetLicense(productid);
            if (license?.IsCurrent == true)
            {
                string licensesize = license.Size;
                switch (licensesize)
                {
                    case StandardSizeID:
                    case AdvancedSizeID:
                    case AcademicSizeID:
                    case AcademicResearchSizeID:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Filled by GetLicense and emptied on sign-out. A null result is cached too, so it is not
        /// fetched again until the cache is cleared.
        /// </summary>
        private static Dictionary<string, ValletecLicenseInfo> downloadedlicenses = new Dictionary<string, ValletecLicenseInfo>();

        public static string GetLicenseSize(IConjointProject project = null)
        {
            //If New project, then the user will have to sign in, if not signed in - show demo:
            if (!LicenseManager.IsUserSignedIn)
            {
                // A project's embedded client license supplies the size only if it verifies and
                // its product is ClientSimBuilderProductID.
                if (project != null && project is SimulatorArchive)
                {
                    string key = (project as SimulatorArchive).ClientLicense;
                    if (!String.IsNullOrEmpty(key))
                    {
                        // The stored key is base64 of the license's XML form, the same shape
                        // GetClientLicenseInfo returns.
                        var license = XmlSerializer<License>.ReadFromString(key.FromBase64());
                        //If client license already exists, let them use their old sizing licenses:
                        if (license.Verify().IsValid && license.ProductID == ClientSimBuilderProductID)
                        {
                            string licensesize = license.Size;
                            switch (licensesize)
                            {
                                case StandardSizeID:
                                case AdvancedSizeID:
                                case AcademicSizeID:
                                case AcademicResearchSizeID:
                                    return license.Size;
                            }
                        }
                    }
                }
                return DemoSizeID;
            }

            // When signed in, only the simulator product's license decides the size.
            ValletecLicenseInfo simulatorlicense = GetLicense(SimulatorProductID);
            if (simulatorlicense?.IsCurrent == true)
            {
                string licensesize = simulatorlicense.Size;
                switch (licensesize)
                {
                    case StandardSizeID:
                    case AdvancedSizeID:
                    case AcademicSizeID:
                    case AcademicResearchSizeID:
                        return licensesize;
                }
            }
            return DemoSizeID;
        }

        public static bool VerifyClientLicense(IConjointProject project)
        {
            // Every failure, including a wrong project type, an empty key, undecodable text or a
            // deserialization error, ends in the catch and returns false.
            try
            {
                if (project == null || !(project is SimulatorArchive))
                {
                    throw new Exception();
                }
                string key = (project as SimulatorArchive).ClientLicense;
                if (String.IsNullOrEmpty((project as SimulatorArchive).ClientLicense))
                {
                    throw new Exception();
                }
                License license = XmlSerializer<License>.ReadFromString(key.FromBase64());
                if (license.Verify().IsValid)
                {
                    if (license.ProductID != ClientSimBuilderProductID) { return false; }
                    switch (license.Size)
                    {
                        case StandardSizeID:
                        case AdvancedSizeID:
                        case AcademicSizeID:
                        case AcademicResearchSizeID:
                            break;
                        default:
                            return false;
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public static string GetClientLicenseInfo()
        {
            try
            {
                // If the client license lookup gave null, reading IsCurrent throws and is caught,
                // so the result is null like the other failures.
                if (!(LicenseManager.IsUserSignedIn && GetLicense(ClientSimBuilderProductID).IsCurrent))
                {
                    throw new Exception();
                }
                UIServices.SetBusyState();

                // Task.Run starts the request on a pool thread, so blocking with GetResult doesn't
                // wait on the caller's synchronization context. The raw license is fetched on each
                // call, not cached.
                PrideNex.Desktop.Models.License license = System.Threading.Tasks.Task.Run(async () => await LicenseManager.GetRawLicenseInfoAsync(ClientSimBuilderProductID)).GetAwaiter().GetResult();
                if (!license.Verify().IsValid)
                {
                    throw new Exception();
                }

                // Serialized to XML and then base64, so a project can store it and GetLicenseSize
                // or VerifyClientLicense can read it back.
                return XmlSerializer<License>.WriteToString(license).ToBase64();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when signed out, without touching the cache. Otherwise each product ID is
        /// fetched once until the cache is cleared on sign-out.
        /// </summary>
        private static ValletecLicenseInfo GetLicense(string productid)
        {
            if (!IsUserSignedIn)
            {
                return null;
            }

            ValletecLicenseInfo simulatorlicense = null;
            if (!downloadedlicenses.ContainsKey(productid))
            {
                UIServices.SetBusyState();
                simulatorlicense = System.Threading.Tasks.Task.Run(async () => await LicenseManager.GetLicenseInfoAsync(productid)).GetAwaiter().GetResult();
                downloadedlicenses[productid] = simulatorlicense;
            }
            else
            {
                //Reuse - and don't hit the server ever time we enter a new scenario set!
                simulatorlicense = downloadedlicenses[productid];
            }
            return simulatorlicense;
        }

        private static void UserSignedIn()
        {
            // The results are discarded; these calls only fill the cache for both products right
            // after sign-in.
            IsLicensedProduct(SimulatorProductID);
            IsLicensedProduct(ClientSimBuilderProductID);
        }

        private static void UserSignedOut()
        {
            downloadedlicenses.Clear();
        }
    }
}
