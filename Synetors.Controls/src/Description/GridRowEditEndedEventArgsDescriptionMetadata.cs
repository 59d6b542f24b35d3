using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for row-edit-ended payloads. It is the same as the row-edit-started metadata apart
    /// from the registered name.
    /// </summary>
    public class GridRowEditEndedEventArgsDescriptionMetadata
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
            // One shared dictionary is built on first use and reused for every context.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {

            metadata["Row"] = "Number:int";
            // The ItemRef code gives its w: and p: platform forms as Item, followed by DataRef.
            metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The guard runs first, then the factory and the metadata are stored under
            // "GridRowEditEndedEventArgs".
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridRowEditEndedEventArgs", () => new GridRowEditEndedEventArgsDescription());
            context.Register("GridRowEditEndedEventArgs", _metadata);
        }
    }
}
