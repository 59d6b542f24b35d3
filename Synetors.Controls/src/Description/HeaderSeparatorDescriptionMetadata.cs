using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for the header separator. It has the same base-only key set as the header row
    /// separator.
    /// </summary>
    public class HeaderSeparatorDescriptionMetadata
    {
        #region Fields

        static Dictionary<string, string> _metadata = null;

        #endregion // Fields

        #region Methods
        /// <summary>
        /// Ensures that all the metadata for this control (DataType).
        /// </summary>
        /// <param name="context">A Description Context. If this metadata is present it will be marked, otherwise the metadata will be registered.</param>
        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // Even when this returns early, Register has already run the base registration.
            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The base keys are copied in, because this type declares no keys of its own.
            Synetors.Controls.Description.DefinitionBaseDescriptionMetadata.FillMetadata(metadata);
        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The base is registered first, so its types are known before this subclass is stored.
            Synetors.Controls.Description.DefinitionBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("HeaderSeparator", () => new HeaderSeparatorDescription());
            context.Register("HeaderSeparator", _metadata);
        }
    }
}
