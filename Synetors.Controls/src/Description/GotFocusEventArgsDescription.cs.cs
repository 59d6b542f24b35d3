/*
 * Describes a focus event argument type that carries no properties. Its metadata dictionary stays
 * empty, yet Register still adds a factory and registers the empty dictionary under the type name,
 * so the context knows the type by name.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class GotFocusEventArgsDescription : Description
    {
        public virtual string Type
        {
            get {
                return "GotFocusEventArgs";
            }
        }

        public GotFocusEventArgsDescription()
        {
        }
    }

    public class GotFocusEventArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Adds no entries, so the registered dictionary has a count of zero.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Each call of the factory returns a new instance with nothing to set.
            context.RegisterDescriptionConstructor("GotFocusEventArgs", () => { return new GotFocusEventArgsDescription(); });
            context.Register("GotFocusEventArgs", _metadata);
        }
    }
}
