/*
 * Checks that a licence info that expired a day ago is not current. It also checks that the
 * licensing module registers LicensingService as the IHubUIService and registers its view model,
 * using a registry that only records each registration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRASATEC.Application.Licensing;
using Prism.Ioc;
using TortaVik;
using Xunit;

namespace BRASATEC.Licensing.Tests
{
    public class ValletecLicensingTests
    {
        [Fact]
        public void L09_ExpiredValletecLicenceIsNotCurrent()
        {
            var license = new ValletecLicenseInfo("SIMS", "Choice Simulator", "Standard", DateTime.Now.AddDays(-1), CultureInfo.InvariantCulture);

            Assert.False(license.IsCurrent);
        }

        [Fact]
        public void L09_LicensingModuleRegistersItsTypes()
        {
            var registry = new RecordingRegistry();

            new ValletecLicensingModule().RegisterTypes(registry);

            Assert.Equal(typeof(LicensingService), registry.Registrations[typeof(IHubUIService)]);
            Assert.Contains(typeof(ValletecLicensingViewModel), registry.Registrations.Keys);
        }

        private class RecordingRegistry : IContainerRegistry
        {
            /// <summary>
            /// Maps each registered type to its implementation; registering the same type again
            /// replaces the earlier entry.
            /// </summary>
            public Dictionary<Type, Type> Registrations { get; } = new Dictionary<Type, Type>();

            public IContainerRegistry Register<T>()
            {
                // A self-registration records the type as its own implementation, which is how the
                // view-model check finds it among the keys.
                Registrations[typeof(T)] = typeof(T);
                return this;
            }

            public IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom
            {
                Registrations[typeof(TFrom)] = typeof(TTo);
                return this;
            }
        }
    }
}
