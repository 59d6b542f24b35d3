/*
 * Registers the slice layer. Register first runs the shape-layer registration. It then builds this
 * layer's dictionary once per process from every shape-layer entry plus six String member paths.
 * Finally it registers a constructor and the dictionary under DataAnnotationSliceLayer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Use this class to register the DataAnnotationSliceLayer component in a host environment such as Studio.
    /// </summary>
    public class DataAnnotationSliceLayerDescriptionMetadata
    {
        #region State machine

        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                DataAnnotationSliceLayerDescriptionMetadata.FillMetadata(_metadata);
            }
            // Unlike the shape layer, this class registers no dependent types, so the early return
            // only skips MarkSeen.
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }

        #endregion // State machine

        #region Description

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Copies the shape entries, which themselves start from the axis-layer entries, so
            // this dictionary holds all three levels.
            DataAnnotationShapeLayerDescriptionMetadata.FillMetadata(metadata);
            metadata["AnnotationValueMemberPath"] = "String";
            metadata["AnnotationLabelMemberPath"] = "String";
            metadata["AnnotationBadgeEnabledMemberPath"] = "String";
            metadata["AnnotationBadgeBackgroundMemberPath"] = "String";
            metadata["AnnotationBadgeOutlineMemberPath"] = "String";
            metadata["AnnotationBadgeImageMemberPath"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
            DataAnnotationShapeLayerDescriptionMetadata.Register(context);
            EnsureMetadata(context);
        // The factory returns a new description on each call, and that description's Type matches
        // the name used on the next line.
        context.RegisterDescriptionConstructor("DataAnnotationSliceLayer", () => { return new DataAnnotationSliceLayerDescription(); });
		context.Register("DataAnnotationSliceLayer", _metadata);
        }

        #endregion // Description
    }
}
