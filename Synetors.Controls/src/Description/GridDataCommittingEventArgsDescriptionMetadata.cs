using System;
using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for committing-edit payloads. It has the same two fields as the committed payload,
    /// listed in the other order. The keys are in a dictionary, so that order has no effect.
    /// </summary>
    public class GridDataCommittingEventArgsDescriptionMetadata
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
            // This is filled lazily on first use and then reused. Nothing here locks, so two
            // threads registering at once could each build a dictionary.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // The same context is skipped on a second call. A different context still gets the
            // shared dictionary marked as seen.
            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

            // Changes holds DataSourceAggregatedResult elements, so that type is registered first.
            // Its own guard keeps it from registering twice.
            DataSourceAggregatedResultDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {

            metadata["Changes"] = "Array:DataSourceAggregatedResultDescription:DataSourceAggregatedResult";
            metadata["CommitID"] = "Number:int";
        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Metadata is ensured before the factory and the metadata are stored under the type
            // name.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridDataCommittingEventArgs", () => new GridDataCommittingEventArgsDescription());
            context.Register("GridDataCommittingEventArgs", _metadata);
        }
    }
}
