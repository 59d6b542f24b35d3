/*
 * Builds the application's view of which products are licensed, and with what size limits, from
 * the licenses returned by an injected ILicensing service. UpdateLicensesAsync sorts the current
 * licenses into commercial, academic and academic-research dictionaries by their size string, then
 * works out which licensing modes are available. The CurrentLicensingMode setter picks one of
 * those dictionaries as the active set and fills every product missing from it with a license-less
 * demo entry. The query methods read only that active set. Signing out clears all the dictionaries
 * and falls back to Demonstration mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Prism.Events;
using BRASATEC.Desktop.Licensing.Abstractions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Desktop.Licensing.Core
{
    public class LicenseManager : ILicenseManager
    {
        #region constants

        internal const string AcademicLabSize = "Academic";
        internal const string AcademicResearchSize = "Academic Research";

        internal const int MaxDemoRespondents = 50;
        internal const int MaxAcademicRespondents = 250;
        internal const int MaxStandardRespondents = int.MaxValue;

        #endregion

        private readonly ILicensing _licensing;
        private readonly IEventAggregator _eventAggregator;

        private readonly ProductCode[] _productCodes;
        private readonly string[] _productCodeIdStrings;

        /// <summary>
        /// This field is set directly, not through the setter, so the active set stays empty until
        /// an update or a sign-out runs the setter.
        /// </summary>
        private LicensingMode _currentLicensingMode = LicensingMode.Demonstration;
        private Dictionary<ProductCode, LicenseInfo> _currentLicenseSet = new Dictionary<ProductCode, LicenseInfo>();
        private Dictionary<ProductCode, LicenseInfo> _commercialLicenses = new Dictionary<ProductCode, LicenseInfo>();
        private Dictionary<ProductCode, LicenseInfo> _academicLicenses = new Dictionary<ProductCode, LicenseInfo>();
        private Dictionary<ProductCode, LicenseInfo> _academicResearchLicenses = new Dictionary<ProductCode, LicenseInfo>();

        public LicenseManager(ILicensing licensing, IEventAggregator eventAggregator)
        {
            _licensing = licensing;
            _eventAggregator = eventAggregator;

            // Every ProductCode value is turned into its description string here, and that whole
            // array is what UpdateLicensesAsync asks the licensing service for.
            _productCodes = EnumerationExtensions.GetValues<ProductCode>().ToArray();
            _productCodeIdStrings = _productCodes.Select(e => e.ToDescription()).ToArray();
        }

        public async Task UpdateLicensesAsync()
        {
            try
            {
                // The mode is captured before the await so the user's choice can be kept if it is
                // still offered after the refresh.
                var previousLicensingMode = CurrentLicensingMode;
                var licenses = await _licensing.GetLicenseInfoAsync(_productCodeIdStrings).ConfigureAwait(false);
                if (licenses != null)
                {
                    var academicLicenses = new Dictionary<ProductCode, LicenseInfo>();
                    var academicResearchLicenses = new Dictionary<ProductCode, LicenseInfo>();
                    var commercialLicenses = new Dictionary<ProductCode, LicenseInfo>();
                    ISet<LicensingMode> availableModes = new HashSet<LicensingMode>();

                    foreach (var license in licenses)
                    {
                        // Licenses that fail IsCurrent are dropped entirely, so they add no mode
                        // and no dictionary entry.
                        if (license.IsCurrent() == false)
                        {
                            continue;
                        }

                        var productCode = license.ProductID.FromDescription<ProductCode>();

                        // The typed info is built before the size check so that the commercial
                        // branch can compare GetSize values.
                        var licenseInfo = LicenseInfoFromProductCode(productCode, license);
                        // The size string alone decides the bucket. For academic and research
                        // sizes a later duplicate product overwrites an earlier one, while any
                        // other size counts as commercial.
                        if (license.Size == AcademicLabSize)
                        {
                            academicLicenses[productCode] = licenseInfo;
                            availableModes.Add(LicensingMode.Academic);
                        }
                        else if (license.Size == AcademicResearchSize)
                        {
                            academicResearchLicenses[productCode] = licenseInfo;
                            availableModes.Add(LicensingMode.AcademicResearch);
                        }
                        else
                        {
                            // For commercial licenses, two licenses for the same product keep the
                            // one with the larger GetSize. The first one seen is always stored
                            // because TryGetValue fails, and that also adds the Commercial mode.
                            if (!commercialLicenses.TryGetValue(productCode, out var commercialLicenseInfo) ||
                                licenseInfo.GetSize() > commercialLicenseInfo.GetSize())
                            {
                                commercialLicenses[productCode] = licenseInfo;
                                availableModes.Add(LicensingMode.Commercial);
                            }
                        }
                    }

                    // This is replaced again by the CurrentLicensingMode setter below, which
                    // points it at the chosen mode's dictionary.
                    _currentLicenseSet = new Dictionary<ProductCode, LicenseInfo>();

                    _academicLicenses = academicLicenses.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                    _academicResearchLicenses = academicResearchLicenses.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                    _commercialLicenses = commercialLicenses.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

                    // Demonstration is offered only when no current license of any kind was found.
                    if (availableModes.Count == 0)
                    {
                        availableModes.Add(LicensingMode.Demonstration);
                    }

                    var availableModesList = availableModes.ToList();
                    // Sort uses the enum's numeric order, so First falls back to the lowest-valued
                    // available mode. For example, a previous Academic mode with only Commercial
                    // now available switches to Commercial.
                    availableModesList.Sort();
                    LicensingModes = availableModesList;
                    CurrentLicensingMode = LicensingModes.Contains(previousLicensingMode)
                        ? previousLicensingMode
                        : LicensingModes.First();

                    // The cache-updated event goes through the licensing service's aggregator,
                    // while mode changes go through the injected one.
                    _licensing.Events.GetEvent<LicenseCacheUpdated>().Publish();
                }
            }
            catch (Exception exception)
            {
                // Any failure is only traced, and nothing is rethrown. A null result from the
                // service also leaves all state unchanged.
                Trace.WriteLine($"{DateTime.Now} - Unable to update licenses: {exception.Message}");
            }
        }

        /// <summary>
        /// This stays null until the first successful update, which is why ClearCachedLicensesAsync
        /// uses a null-conditional clear.
        /// </summary>
        public IList<LicensingMode> LicensingModes { get; private set; }

        public LicensingMode CurrentLicensingMode
        {
            get => _currentLicensingMode;
            set
            {
                _currentLicensingMode = value;

                // Except for Demonstration, the active set is the mode's own dictionary instance,
                // not a copy. Demonstration gets a fresh empty dictionary. An undefined enum value
                // throws before the event is published.
                _currentLicenseSet = _currentLicensingMode switch
                {
                    LicensingMode.Commercial => _commercialLicenses,
                    LicensingMode.Demonstration => new Dictionary<ProductCode, LicenseInfo>(),
                    LicensingMode.Academic => _academicLicenses,
                    LicensingMode.AcademicResearch => _academicResearchLicenses,
                    _ => throw new ArgumentOutOfRangeException()
                };

                // This must run after the set is chosen, so that every product, licensed or not,
                // has an entry for GetLicenseLimit.
                GenerateDemoLicenseSizes();
                _eventAggregator.GetEvent<LicensingModeChanged>().Publish();
            }
        }

        public IList<License> GetLicensesForMode(LicensingMode licensingMode)
        {
            return licensingMode switch
            {
                LicensingMode.Demonstration => new List<License>(),
                LicensingMode.Commercial => _commercialLicenses.Values.Where(l => l.License is not null).Select(l => l.License).ToList(),
                LicensingMode.Academic => _academicLicenses.Values.Where(l => l.License is not null).Select(l => l.License).ToList(),
                LicensingMode.AcademicResearch => _academicResearchLicenses.Values.Where(l => l.License is not null).Select(l => l.License).ToList(),
                _ => throw new ArgumentOutOfRangeException(nameof(licensingMode), licensingMode, null)
            };
        }

        public bool IsProductLicensed(ProductCode productCode)
        {
            // Demo filler entries have a null License, so they report false even though an entry
            // exists.
            return _currentLicenseSet.TryGetValue(productCode, out var license) &&
                   license.License != null &&
                   license.License.IsCurrent();
        }

        public string GetLicenseSize(ProductCode productCode)
        {
            // Returns an empty string both for a missing product and for a demo entry without a
            // License.
            return _currentLicenseSet.TryGetValue(productCode, out var license)
                ? license.License?.Size ?? String.Empty
                : String.Empty;
        }

        public int GetLicenseLimit(ProductCode productCode, LicenseComponent component)
        {
            // This throws only while the active set is empty, that is, before the setter has ever
            // run. After that, demo filler covers every product.
            if (_currentLicenseSet.TryGetValue(productCode, out var results))
            {
                return results.GetSize(component);
            }

            throw new Exception("The list of licenses is empty.");
        }

        #region ILicensing members

        public Task SignInAsync(IRequestSignInWindow requestSignInWindow)
        {
            return _licensing.SignInAsync(requestSignInWindow);
        }

        public async Task SignOutAsync()
        {
            // The service signs out first, then the local caches are cleared, which also resets
            // the mode and publishes LicenseCacheUpdated.
            await _licensing.SignOutAsync();
            await ClearCachedLicensesAsync();
        }

        public string ContactId => _licensing.ContactId;

        public bool IsUserSignedIn => _licensing.IsUserSignedIn;

        public CultureInfo Locale => _licensing.Locale;

        public string UserName => _licensing.UserName;

        public event CancelEventHandler UserSigningOut
        {
            add => _licensing.UserSigningOut += value;
            remove => _licensing.UserSigningOut -= value;
        }

        public Task<IEnumerable<License>> GetLicenseInfoAsync(params string[] productIds)
        {
            // The LINQ query is lazy, so it reads the active set when the caller enumerates it.
            // Demo entries yield a null ProductID and match only if productIds contains null.
            return Task.FromResult(_currentLicenseSet
                .Where(pair => productIds.Contains(pair.Value.License?.ProductID))
                .Select(pair => pair.Value.License));
        }

        public IEventAggregator Events => _licensing.Events;

        public void Dispose()
        {
            _licensing.Dispose();
        }

        private Task ClearCachedLicensesAsync()
        {
            Trace.WriteLine($"{DateTime.Now} - Clearing cached licenses.");

            // The existing mode list is emptied in place rather than replaced, so callers holding
            // it see it become empty.
            LicensingModes?.Clear();
            _currentLicenseSet.Clear();
            _commercialLicenses.Clear();
            _academicLicenses.Clear();
            _academicResearchLicenses.Clear();
            // Assigning through the setter rebuilds the demo filler and publishes
            // LicensingModeChanged.
            CurrentLicensingMode = LicensingMode.Demonstration;
            _licensing.Events.GetEvent<LicenseCacheUpdated>().Publish();

            return Task.CompletedTask;
        }

        #endregion

        #region helper

        /// <summary>
        /// A null license is allowed and produces the product's demo sizes. Products without a
        /// dedicated subclass get a plain LicenseInfo.
        /// </summary>
        private LicenseInfo LicenseInfoFromProductCode(ProductCode productCode, License license)
        {
            return productCode switch
            {
                ProductCode.Aca => new AcaLicenseInfo(license),
                ProductCode.Acbc => new AcbcLicenseInfo(license),
                ProductCode.Cbc => new CbcLicenseInfo(license),
                ProductCode.CbcHb => new CbcHbLicenseInfo(license),
                ProductCode.Cva => new CvaLicenseInfo(license),
                ProductCode.CvaHb => new CvaHbLicenseInfo(license),
                ProductCode.MaxDiff => new MaxDiffLicenseInfo(license),
                ProductCode.GenInterview => new GeneralInterviewingLicenseInfo(license),

                ProductCode.MarketSimulator or ProductCode.PurchaseFunnelSim => new ChoiceSimulatorLicenseInfo(license),

                _ => new LicenseInfo(license)
            };
        }

        private void GenerateDemoLicenseSizes()
        {
            foreach (var productCode in _productCodes)
            {
                // Existing entries are left alone, so real licenses are never overwritten by demo
                // sizes.
                if (!_currentLicenseSet.ContainsKey(productCode))
                {
                    _currentLicenseSet[productCode] = LicenseInfoFromProductCode(productCode, null);
                }
            }
        }

        #endregion
    }
}
