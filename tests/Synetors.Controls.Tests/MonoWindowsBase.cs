using System;
using System.Windows;
using HarmonyLib;

namespace Synetors.Controls.Tests
{
    /// <summary>
    /// Mono's WindowsBase keeps a dependency property's value on SetValue but never calls the
    /// property's PropertyChangedCallback, which WPF does. The data providers react to ItemsSource
    /// through that callback, so under Mono this adds the call after SetValue.
    /// </summary>
    public static class MonoWindowsBase
    {
        private static bool _patched;

        public static void Ensure()
        {
            lock (typeof(MonoWindowsBase))
            {
                if (_patched || Type.GetType("Mono.Runtime") == null)
                {
                    return;
                }
                var setValue = typeof(DependencyObject).GetMethod("SetValue", new[] { typeof(DependencyProperty), typeof(object) });
                new Harmony("tests.monowindowsbase").Patch(setValue,
                    prefix: new HarmonyMethod(typeof(MonoWindowsBase), nameof(Before)),
                    postfix: new HarmonyMethod(typeof(MonoWindowsBase), nameof(After)));
                _patched = true;
            }
        }

        private static void Before(DependencyObject __instance, DependencyProperty dp, out object __state)
        {
            __state = __instance.GetValue(dp);
        }

        private static void After(DependencyObject __instance, DependencyProperty dp, object value, object __state)
        {
            var callback = dp.GetMetadata(__instance.GetType()).PropertyChangedCallback;
            if (callback != null && !Equals(__state, value))
            {
                callback(__instance, new DependencyPropertyChangedEventArgs(dp, __state, value));
            }
        }
    }
}
