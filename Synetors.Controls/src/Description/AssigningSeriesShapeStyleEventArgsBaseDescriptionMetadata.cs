/*
 * Builds the property-type table for the shape style base once per process and registers it with a
 * TypeDescriptionContext. FillMetadata first copies in every series style base entry and then adds
 * the four stroke and radius keys, so the dictionary ends with 32 entries. Register likewise runs
 * the base registration first, so the parent name reaches the context before this one.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    public partial class AssigningSeriesShapeStyleEventArgsBaseDescriptionMetadata
        {
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
            {
            if (_metadata == null)
                {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
                }
            // When the context already reports this dictionary, the method returns here before
            // MarkSeen, so repeated calls leave the context as it was.
            if (context.HasMetadata(_metadata))
                {
                return;
                }
            context.MarkSeen(_metadata);
            }

        internal static void FillMetadata(Dictionary<string, string> metadata)
            {
            Synetors.Controls.Description.AssigningSeriesStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["StrokeThickness"] = "Number:double";
            metadata["StrokeDashArray"] = "DoubleCollection:double";
            metadata["RadiusX"] = "Number:double";
            metadata["RadiusY"] = "Number:double";
            }

        public static void Register(TypeDescriptionContext context)
            {
            Synetors.Controls.Description.AssigningSeriesStyleEventArgsBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("AssigningSeriesShapeStyleEventArgsBase", _metadata);
            
            }
        }
}
