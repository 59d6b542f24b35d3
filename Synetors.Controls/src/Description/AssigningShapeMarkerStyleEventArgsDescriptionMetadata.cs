/*
 * Registers the shape marker style event type, whose 28-entry table is the shape style base table
 * with no extra entries. Register first runs the base Register chain, which in turn registers the
 * series style base and HighlightingInfo. It then ensures this class's own dictionary, adds a
 * constructor that returns a new AssigningShapeMarkerStyleEventArgsDescription, and registers the
 * name with the table.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    public partial class AssigningShapeMarkerStyleEventArgsDescriptionMetadata
        {
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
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

        internal static void FillMetadata(Dictionary<string, string> metadata)
            {
            Synetors.Controls.Description.AssigningShapeStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
            }

        public static void Register(TypeDescriptionContext context)
            {
            Synetors.Controls.Description.AssigningShapeStyleEventArgsBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // Only concrete types register a constructor; the abstract base classes in this chain
            // register their tables alone.
            context.RegisterDescriptionConstructor("AssigningShapeMarkerStyleEventArgs", () =>
                {
                return new AssigningShapeMarkerStyleEventArgsDescription();
                });
            context.Register("AssigningShapeMarkerStyleEventArgs", _metadata);
            }
        }
}
