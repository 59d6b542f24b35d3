using System;
using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers the metadata and factory for committed-edit payloads under the name
    /// "GridDataCommittedEventArgs". The name must match the Type string of the matching
    /// description, or a payload can't be rebuilt from its type name.
    /// </summary>
    public class GridDataCommittedEventArgsDescriptionMetadata
    {
        #region Fields

        /// <summary>
        /// This is built once per process and shared by every context. HasMetadata and MarkSeen are
        /// handed this same instance each time.
        /// </summary>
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

            // If a context has already seen this dictionary, it returns early. This skips the
            // nested registration and stops repeated or recursive registration from doing the work
            // again.
            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

            // Changes holds DataSourceAggregatedResult elements, so that type has to be known to
            // the context before this one can be rebuilt.
            DataSourceAggregatedResultDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {

            // The values are type codes read by the context. "Number:int" maps CommitID to a
            // 32-bit integer.
            metadata["CommitID"] = "Number:int";
            metadata["Changes"] = "Array:DataSourceAggregatedResultDescription:DataSourceAggregatedResult";
        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridDataCommittedEventArgs", () => new GridDataCommittedEventArgsDescription());
            context.Register("GridDataCommittedEventArgs", _metadata);
        }
    }
}
