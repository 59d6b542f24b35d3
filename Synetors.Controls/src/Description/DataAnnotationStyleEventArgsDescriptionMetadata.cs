/*
 * Registers the style-event argument type. EnsureMetadata fills a static dictionary once per
 * process with eleven entries. For a context not yet marked, it also registers the overlay-text
 * argument metadata that the Overlay entry refers to. Register then adds a constructor and the
 * dictionary under DataAnnotationStyleEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Use this class to register the DataAnnotationStyleEventArgs component in a host environment such as Studio.
    /// </summary>
    public class DataAnnotationStyleEventArgsDescriptionMetadata
    {
        #region State machine

        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                DataAnnotationStyleEventArgsDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            // Needed because the Overlay key names ExportedType:OverlayTextUpdatingEventArgs, so
            // that type is described in the same context.
            OverlayTextUpdatingEventArgsDescriptionMetadata.Register(context);
        }

        #endregion // State machine

        #region Description

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // No base FillMetadata is called, so this dictionary holds only the eleven keys below.
            metadata["ShapeBrush"] = "Brush";
            metadata["ShapeOutline"] = "Brush";
            metadata["ShapeBrushOpacity"] = "Number:double";
            metadata["ShapeOutlineOpacity"] = "Number:double";
            metadata["ShapeThickness"] = "Number:double";
            metadata["ShapeVisible"] = "Boolean";
            metadata["AnnotationVisible"] = "Boolean";
            metadata["LabelStart"] = "String";
            metadata["LabelEnd"] = "String";
            metadata["LabelCenter"] = "String";
            metadata["Overlay"] = "ExportedType:OverlayTextUpdatingEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // Unlike the layer metadata classes, no base registration runs before EnsureMetadata.
            EnsureMetadata(context);
        context.RegisterDescriptionConstructor("DataAnnotationStyleEventArgs", () => { return new DataAnnotationStyleEventArgsDescription(); });
		context.Register("DataAnnotationStyleEventArgs", _metadata);
        }

        #endregion // Description
    }
}
