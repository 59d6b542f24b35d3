using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for row-edit-started payloads. The keys Row and ItemRef must stay the same as the
    /// MarkDirty names in the description.
    /// </summary>
    public class GridRowEditStartedEventArgsDescriptionMetadata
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

            // Later calls on a context that has already marked this dictionary return here.
            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {

            // Row is an integer row index, and ItemRef uses the same DataRef code as the
            // row-edit-ended metadata.
            metadata["Row"] = "Number:int";
            metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The factory lets the context create an empty description from the name
            // "GridRowEditStartedEventArgs".
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridRowEditStartedEventArgs", () => new GridRowEditStartedEventArgsDescription());
            context.Register("GridRowEditStartedEventArgs", _metadata);
        }
    }
}
