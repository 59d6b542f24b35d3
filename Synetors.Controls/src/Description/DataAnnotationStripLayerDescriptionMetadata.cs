/*
 * Registers the strip layer's metadata. Register runs the range-layer registration first.
 * EnsureMetadata builds the static dictionary once per process from the range-layer entries plus
 * this layer's twelve. The context then receives a constructor for
 * DataAnnotationStripLayerDescription and the dictionary, both under DataAnnotationStripLayer.
 * Every context is handed the same dictionary instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Use this class to register the DataAnnotationStripLayer component in a host environment such as Studio.
    /// </summary>
    public class DataAnnotationStripLayerDescriptionMetadata
    {
        #region State machine

        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                DataAnnotationStripLayerDescriptionMetadata.FillMetadata(_metadata);
            }
            // A context that already reports this dictionary skips MarkSeen; there are no
            // dependent registrations here, so nothing else is skipped.
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }

        #endregion // State machine

        #region Description

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Range entries go in first, so a same-named key set below replaces its range value
            // without error.
            DataAnnotationRangeLayerDescriptionMetadata.FillMetadata(metadata);
            metadata["StartValueMemberPath"] = "String";
            metadata["StartLabelMemberPath"] = "String";
            metadata["StartLabelDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
            // The three display-mode entries share one type and the same seven-name list, from
            // Auto to Hidden, and each line must be kept identical to the others by hand.
            metadata["StartLabelDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
            metadata["EndValueMemberPath"] = "String";
            metadata["EndLabelMemberPath"] = "String";
            metadata["EndLabelDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
            metadata["EndLabelDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
            metadata["CenterLabelMemberPath"] = "String";
            metadata["CenterLabelDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
            metadata["CenterLabelDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
            metadata["AnnotationBadgeEnabledMemberPath"] = "String";
            metadata["AnnotationBadgeBackgroundMemberPath"] = "String";
            metadata["AnnotationBadgeOutlineMemberPath"] = "String";
            metadata["AnnotationBadgeImageMemberPath"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
            DataAnnotationRangeLayerDescriptionMetadata.Register(context);
            EnsureMetadata(context);
        // Constructor registration follows EnsureMetadata, and the lambda builds a new description
        // each time it is called.
        context.RegisterDescriptionConstructor("DataAnnotationStripLayer", () => { return new DataAnnotationStripLayerDescription(); });
		context.Register("DataAnnotationStripLayer", _metadata);
        }

        #endregion // Description
    }
}
