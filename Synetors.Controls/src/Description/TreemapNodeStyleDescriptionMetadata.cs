/*
 * Builds the key-to-type-token map for node style descriptions once and registers it, with a
 * TreemapNodeStyleDescription factory, under "TreemapNodeStyle".
 * TreemapNodeStyleMappingDescriptionMetadata also calls FillMetadata to seed its own map. As a
 * result, every key added here also appears in the mapping type's metadata.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using System.Windows.Controls.Primitives;
	using System.Windows.Markup;
	using Synetors.Controls.Primitives;
	using System.ComponentModel;

	public class TreemapNodeStyleDescriptionMetadata
	{
        private static Dictionary<string, string> _metadata;
		
        /// <summary>
        /// Fills the shared dictionary on the first call and marks it seen once per context. Unlike
        /// the treemap version, it registers nothing else after MarkSeen.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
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
			metadata["HeaderHoverBackground"] = "Brush";
			metadata["HeaderBackground"] = "Brush";
			metadata["HeaderTextColor"] = "Brush";
			metadata["Label"] = "String";
			metadata["TextColor"] = "Brush";
			metadata["HeaderHoverTextColor"] = "Brush";
			metadata["HeaderLabelLeftMargin"] = "Number:double";
			metadata["HeaderLabelTopMargin"] = "Number:double";
			metadata["HeaderLabelRightMargin"] = "Number:double";
			metadata["HeaderLabelBottomMargin"] = "Number:double";
			metadata["LabelLeftMargin"] = "Number:double";
			metadata["LabelTopMargin"] = "Number:double";
			metadata["LabelRightMargin"] = "Number:double";
			metadata["LabelBottomMargin"] = "Number:double";
			metadata["HeaderHeight"] = "Number:double";
			metadata["LabelHorizontalAlignment"] = "ExportedType:string:HorizontalAlignment";
			metadata["LabelHorizontalAlignment@names"] = "Left" + ";" + "Center" + ";" + "Right" + ";" + "Stretch";
			metadata["LabelVerticalAlignment"] = "ExportedType:string:VerticalAlignment";
			metadata["LabelVerticalAlignment@names"] = "Top" + ";" + "Center" + ";" + "Bottom" + ";" + "Stretch";
			metadata["Fill"] = "Brush";
			metadata["Outline"] = "Brush";
			metadata["StrokeThickness"] = "Number:double";
			metadata["Opacity"] = "Number:double";
			metadata["FadeOpacity"] = "Number:double";
			metadata["HighlightingHandled"] = "Boolean";
		}

		/// <summary>
		/// One TreemapDescriptionModule.Register call reaches this method three times: through each
		/// module class and through TreemapNodeStyleMappingDescriptionMetadata. The EnsureMetadata
		/// guard covers only MarkSeen, so the constructor and Register calls below repeat on each
		/// of the three.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TreemapNodeStyle", () =>
		    {
		        return new TreemapNodeStyleDescription();
		    });
            context.Register("TreemapNodeStyle", _metadata);
		}
	}
}
