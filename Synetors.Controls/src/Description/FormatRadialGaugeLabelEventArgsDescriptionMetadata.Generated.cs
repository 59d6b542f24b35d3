/*
 * Registers FormatRadialGaugeLabelEventArgs with a TypeDescriptionContext: a factory that returns
 * a new, empty description, and a shared map with no entries.
 */
using System.Collections.Generic;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    public class FormatRadialGaugeLabelEventArgsDescriptionMetadata
    {
        static FormatRadialGaugeLabelEventArgsDescriptionMetadata()
        {
        }
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {return;}
            context.MarkSeen(_metadata);

        }
        /// <summary>
        /// Nothing is added here, so the map registered under "FormatRadialGaugeLabelEventArgs" has
        /// zero entries. A property would appear in that map only if an entry for it were written
        /// here.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("FormatRadialGaugeLabelEventArgs",() => { return new FormatRadialGaugeLabelEventArgsDescription(); });
            context.Register("FormatRadialGaugeLabelEventArgs",_metadata);
        }
    }
}
