using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for size-changed payloads. Both fields are doubles.
    /// </summary>
    public class GridSizeChangedEventArgsDescriptionMetadata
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

            // Once this context has seen the dictionary, it returns here.
            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {

            // "Number:double" keeps fractional sizes, which an int code would truncate.
            metadata["Width"] = "Number:double";
            metadata["Height"] = "Number:double";
        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The size payload is stored under "GridSizeChangedEventArgs".
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridSizeChangedEventArgs", () => new GridSizeChangedEventArgsDescription());
            context.Register("GridSizeChangedEventArgs", _metadata);
        }
    }
}
