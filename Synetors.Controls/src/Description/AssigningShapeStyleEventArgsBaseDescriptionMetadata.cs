/*
 * Builds and registers the table for the abstract shape style base. That table holds exactly the
 * series style base entries, because FillMetadata copies them and adds none. Register runs the
 * base registration first, then marks this dictionary seen in the context, and registers it
 * without a constructor; the described class is abstract.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    public partial class AssigningShapeStyleEventArgsBaseDescriptionMetadata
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
            Synetors.Controls.Description.AssigningSeriesStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
            }

        public static void Register(TypeDescriptionContext context)
            {
            Synetors.Controls.Description.AssigningSeriesStyleEventArgsBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("AssigningShapeStyleEventArgsBase", _metadata);
            }
        }
}
