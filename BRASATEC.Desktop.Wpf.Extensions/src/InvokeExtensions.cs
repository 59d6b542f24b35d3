using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;

namespace BRASATEC.Desktop.Wpf.Extensions
{
    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    public static class InvokeExtensions
    {
        private static void IfRequired(this DispatcherObject dispatcherObject, Delegate method)
        {
            if (dispatcherObject.Dispatcher.CheckAccess())
            {
                // Only parameterless delegates reach here, so DynamicInvoke is called with no
                // arguments.
                method.DynamicInvoke();
            }
            else
            {
                // Invoke is synchronous, so the delegate has run before this returns.
                dispatcherObject.Dispatcher.Invoke(method);
            }
        }

        /// <summary>
        /// Invokes a function on a DispatcherObject's main thread, if necessary.
        /// </summary>
        /// <typeparam name="T">The return type of the method.</typeparam>
        /// <param name="dispatcherObject">The dispatcher object.</param>
        /// <param name="method">The method that should be invoked.</param>
        public static T InvokeIfRequired<T>(this DispatcherObject dispatcherObject, Func<T> method)
        {
            var result = default(T);
            // The lambda writes result through its closure, and both branches run it before the
            // return below.
            IfRequired(dispatcherObject,
                new Action(() =>
                {
                    result = method();
                }));

            return result;
        }

        /// <summary>
        /// Invokes an action on a DispatcherObject's main thread, if necessary.
        /// </summary>
        /// <param name="dispatcherObject">The dispatcher object.</param>
        /// <param name="method">The method that should be invoked.</param>
        public static void InvokeIfRequired(this DispatcherObject dispatcherObject, Action method)
        {
            IfRequired(dispatcherObject, method);
        }
    }
}
