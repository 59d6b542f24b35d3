/*
 * Registers the shape style event type using the series shape style base table, 32 entries
 * including the stroke and radius keys. Traced on a fresh context: the base chain registers
 * HighlightingInfo and AssigningSeriesStyleEventArgsBase, then
 * AssigningSeriesShapeStyleEventArgsBase. Only after that come this class's constructor and name,
 * each registered with its own dictionary instance.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    public partial class AssigningShapeStyleEventArgsDescriptionMetadata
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
            Synetors.Controls.Description.AssigningSeriesShapeStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
            }

        public static void Register(TypeDescriptionContext context)
            {
            Synetors.Controls.Description.AssigningSeriesShapeStyleEventArgsBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The lambda builds a new description on each call rather than sharing one instance.
            context.RegisterDescriptionConstructor("AssigningShapeStyleEventArgs", () =>
                {
                return new AssigningShapeStyleEventArgsDescription();
                });
            context.Register("AssigningShapeStyleEventArgs", _metadata);
            }
        }
}
