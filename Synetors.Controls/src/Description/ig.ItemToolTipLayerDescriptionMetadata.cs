/*
 * Builds metadata for ItemToolTipLayer from the annotation layer metadata plus target series,
 * interpolation and tooltip styling keys. Register registers the annotation layer first. This
 * type's static dictionary, built once, is then marked seen in the context and registered along
 * with a factory for new ItemToolTipLayerDescription objects.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A set of metadata for Control and Description types.
    /// </summary>
    public class ItemToolTipLayerDescriptionMetadata
    {
        #region PrivateMethods

        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // Two statements share this line: the base fill runs first, then TargetSeriesName is
            // added.
            AnnotationLayerDescriptionMetadata.FillMetadata(metadata);            metadata["TargetSeriesName"] = "String";
            metadata["TargetSeriesRef"] = "(w:TargetSeries,p:TargetSeries)DataRef::object";
            metadata["UseInterpolation"] = "Boolean";
            metadata["SkipUnknownValues"] = "Boolean";
            // The background and border brush entries are typed Brush, while the matching
            // description properties are strings.
            metadata["ToolTipBackground"] = "Brush";
            metadata["ToolTipBorderBrush"] = "Brush";
            metadata["ToolTipBorderThickness"] = "Number:double";
        }
		#endregion

		/// <summary>
        /// Registers the ItemToolTipLayerDescription in a specified TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            AnnotationLayerDescriptionMetadata.Register(context);

            EnsureMetadata(context);



            context.RegisterDescriptionConstructor("ItemToolTipLayer", () =>
            {
                return new ItemToolTipLayerDescription();
            });


            context.Register("ItemToolTipLayer", _metadata);
        }
    }
}
