using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for the field-free selection-changed payload. FillMetadata adds nothing, so an
    /// empty dictionary is registered.
    /// </summary>
    public class GridSelectionChangedEventArgsDescriptionMetadata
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
            // Even when empty, the dictionary is still built once, so MarkSeen always has one
            // instance to mark.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

        }

        /// <summary>
        /// This is left empty on purpose, and it matches the description, which has no properties.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {

        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The factory is still needed so the type name can be rebuilt into an instance.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridSelectionChangedEventArgs", () => new GridSelectionChangedEventArgsDescription());
            context.Register("GridSelectionChangedEventArgs", _metadata);
        }
    }
}
