/*
 * Registration attribute that, when a package is registered, creates a BindingPaths key named
 * after the component's GUID. It stores the component's path, optionally extended by SubPath, as a
 * value name with empty data. Unregistering removes that key again.
 */
namespace Microsoft.VisualStudio.Shell
{
    using System;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class ProvideBindingPathAttribute : RegistrationAttribute
    {
        public string SubPath { get; set; }

        private static string GetPathToKey(RegistrationContext context)
        {
            // The GUID is formatted in braces and upper-cased, so Register and Unregister compute
            // the same key name.
            return @"BindingPaths\" + context.ComponentType.GUID.ToString("B").ToUpperInvariant();
        }

        public override void Register(RegistrationContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            using (Key bindingKey = context.CreateKey(GetPathToKey(context)))
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder(context.ComponentPath);
                // SubPath is appended after a backslash only when it is non-empty; otherwise the
                // component path alone is written.
                if (!String.IsNullOrEmpty(this.SubPath))
                {
                    builder.Append(@"\");
                    builder.Append(this.SubPath);
                }

                // The path itself is the value name, and the value data is an empty string.
                bindingKey.SetValue(builder.ToString(), String.Empty);
            }
        }

        public override void Unregister(RegistrationAttribute.RegistrationContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            context.RemoveKey(GetPathToKey(context));
        }
    }
}
