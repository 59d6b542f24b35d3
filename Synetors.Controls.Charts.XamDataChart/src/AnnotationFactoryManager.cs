/*
 * Registers, once per process, factories with the shared DVContainer instance that map the
 * annotation info provider and the axis annotation manager interfaces to their concrete classes. A
 * static flag turns every call after the first into a no-op, so callers can invoke Register
 * repeatedly without adding duplicate registrations.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Synetors.Controls;

namespace Synetors.Controls.Charts
{
    [System.Runtime.CompilerServices.DontObfuscate]
    internal class AnnotationFactoryManager
    {
        private static Boolean _isRegistered = false;

        public static void Register()
        {
            // The flag is set only after both registrations, so an exception in either leaves it
            // false and a later call retries.
            if (!_isRegistered)
            {
                Synetors.Controls.DVContainer.Instance.RegisterFactory(
                        typeof(Synetors.Controls.Charts.IAnnotationInfoProvider), () =>
                        new Synetors.Controls.Charts.AnnotationInfoProvider());

                Synetors.Controls.DVContainer.Instance.RegisterFactory(
                        typeof(Synetors.Controls.Charts.IAxisAnnotationManager), () =>
                        new Synetors.Controls.Charts.AxisAnnotationManager());

                _isRegistered = true;
            }
        }
    }
}
