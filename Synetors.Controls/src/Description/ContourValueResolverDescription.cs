/*
 * Describes the abstract contour value resolver for the description system: the class reports its
 * type name, and the metadata class builds an empty table once per process and registers it in a
 * context under that name.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The base of the linear and custom contour value resolver descriptions. ContourValueResolver
    /// itself has no property to describe; its derived descriptions add theirs.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public abstract class ContourValueResolverDescription : Description
    {
        public virtual string Type
        {
            get { return "ContourValueResolver"; }
        }
    }

    public class ContourValueResolverDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Adds no entries, so the table registered under "ContourValueResolver" stays empty.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // No description constructor is registered because the class is abstract and cannot be
            // instantiated; only the table goes in.
            context.Register("ContourValueResolver", _metadata);
        }
    }
}
