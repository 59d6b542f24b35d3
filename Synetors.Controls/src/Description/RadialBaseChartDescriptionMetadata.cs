/*
 * Builds a property-name to type-info map for a radial chart's angle and value axes and registers
 * it with a TypeDescriptionContext under "RadialBaseChart". Register first registers the domain
 * chart metadata, then calls EnsureMetadata, then hands the map to the context. EnsureMetadata
 * builds the map once through FillMetadata and keeps it in a static field, so every later context
 * receives the same instance. FillMetadata copies the domain chart entries before adding the axis
 * entries, so the registered map holds both sets. Only the map is registered here; no description
 * constructor is registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Synetors;
using Synetors.Controls;
using Synetors.Controls.Charts.Primitives;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides the metadata shared by the radial chart descriptions.
    /// </summary>
    public class RadialBaseChartDescriptionMetadata
    {
        #region Members
        /// <summary>
        /// Stays null until the first EnsureMetadata call; after that, every call and every context
        /// shares this single map.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        // items: names; value: info
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The map is filled only on the first call; later calls skip straight to the context
            // check.
            if (RadialBaseChartDescriptionMetadata._metadata == null)
            {
                // The ordinal comparer makes keys case-sensitive, so "AngleAxisTitle" and
                // "angleAxisTitle" would be separate entries.
                RadialBaseChartDescriptionMetadata._metadata = new Dictionary<string, string>(StringComparer.Ordinal);
                // Filled once; nothing in this class adds or removes entries after this call.
                RadialBaseChartDescriptionMetadata.FillMetadata(RadialBaseChartDescriptionMetadata._metadata);
            }
            // When the context already reports this map, the method stops here and MarkSeen is not
            // called again.
            if (context.HasMetadata(RadialBaseChartDescriptionMetadata._metadata))
                return;
            // Runs only when HasMetadata returned false for this context.
            context.MarkSeen(RadialBaseChartDescriptionMetadata._metadata);
        }

        // items: names; value: info
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The base entries are written first, so any key repeated below replaces the base
            // value, because indexer assignment overwrites rather than throwing on a duplicate
            // key.
            DomainChartDescriptionMetadata.FillMetadata(metadata);
            // The parenthesised prefix gives comma-separated alias pairs, and the text after it
            // names the kind of entry, here a method reference.
            metadata["AngleAxisFormatLabelRef"] = "(w:AngleAxisFormatLabel,p:AngleAxisFormatLabel)MethodRef";
            metadata["ValueAxisFormatLabelRef"] = "(w:ValueAxisFormatLabel,p:ValueAxisFormatLabel)MethodRef";
            // Each label margin side has its own "Number:double" entry, for both the angle and the
            // value axis.
            metadata["AngleAxisLabelLeftMargin"] = "Number:double";
            metadata["AngleAxisLabelTopMargin"] = "Number:double";
            metadata["AngleAxisLabelRightMargin"] = "Number:double";
            metadata["AngleAxisLabelBottomMargin"] = "Number:double";
            metadata["ValueAxisLabelLeftMargin"] = "Number:double";
            metadata["ValueAxisLabelTopMargin"] = "Number:double";
            metadata["ValueAxisLabelRightMargin"] = "Number:double";
            metadata["ValueAxisLabelBottomMargin"] = "Number:double";
            // "Brush" marks properties that take a brush value; the Actual* pair below use the
            // same kind.
            metadata["AngleAxisLabelTextColor"] = "Brush";
            metadata["ValueAxisLabelTextColor"] = "Brush";
            metadata["ActualAngleAxisLabelTextColor"] = "Brush";
            metadata["ActualValueAxisLabelTextColor"] = "Brush";
            metadata["AngleAxisTitleMargin"] = "Number:double";
            metadata["ValueAxisTitleMargin"] = "Number:double";
            metadata["AngleAxisTitleLeftMargin"] = "Number:double";
            metadata["ValueAxisTitleLeftMargin"] = "Number:double";
            metadata["AngleAxisTitleTopMargin"] = "Number:double";
            metadata["ValueAxisTitleTopMargin"] = "Number:double";
            metadata["AngleAxisTitleRightMargin"] = "Number:double";
            metadata["ValueAxisTitleRightMargin"] = "Number:double";
            metadata["AngleAxisTitleBottomMargin"] = "Number:double";
            metadata["ValueAxisTitleBottomMargin"] = "Number:double";
            metadata["AngleAxisTitleTextColor"] = "Brush";
            metadata["ValueAxisTitleTextColor"] = "Brush";
            // Text styles are described as plain strings.
            metadata["AngleAxisLabelTextStyle"] = "String";
            metadata["ValueAxisLabelTextStyle"] = "String";
            metadata["AngleAxisTitleTextStyle"] = "String";
            metadata["ValueAxisTitleTextStyle"] = "String";
            // Same prefix form as the method references above, but the kind is a data reference.
            metadata["AngleAxisLabelRef"] = "(w:AngleAxisLabel,p:AngleAxisLabel)DataRef";
            metadata["ValueAxisLabelRef"] = "(w:ValueAxisLabel,p:ValueAxisLabel)DataRef";
            metadata["AngleAxisMajorStroke"] = "Brush";
            metadata["ValueAxisMajorStroke"] = "Brush";
            metadata["AngleAxisMajorStrokeThickness"] = "Number:double";
            metadata["ValueAxisMajorStrokeThickness"] = "Number:double";
            metadata["AngleAxisMinorStrokeThickness"] = "Number:double";
            metadata["ValueAxisMinorStrokeThickness"] = "Number:double";
            metadata["AngleAxisStrip"] = "Brush";
            metadata["ValueAxisStrip"] = "Brush";
            metadata["AngleAxisStroke"] = "Brush";
            metadata["ValueAxisStroke"] = "Brush";
            metadata["AngleAxisStrokeThickness"] = "Number:double";
            metadata["ValueAxisStrokeThickness"] = "Number:double";
            metadata["AngleAxisTickLength"] = "Number:double";
            metadata["ValueAxisTickLength"] = "Number:double";
            metadata["AngleAxisTickStroke"] = "Brush";
            metadata["ValueAxisTickStroke"] = "Brush";
            metadata["AngleAxisTickStrokeThickness"] = "Number:double";
            metadata["ValueAxisTickStrokeThickness"] = "Number:double";
            metadata["AngleAxisTitle"] = "String";
            metadata["ValueAxisTitle"] = "String";
            metadata["AngleAxisMinorStroke"] = "Brush";
            metadata["ValueAxisMinorStroke"] = "Brush";
            metadata["AngleAxisLabelAngle"] = "Number:double";
            metadata["ValueAxisLabelAngle"] = "Number:double";
            metadata["AngleAxisExtent"] = "Number:double";
            metadata["AngleAxisMaximumExtent"] = "Number:double";
            metadata["AngleAxisMaximumExtentPercentage"] = "Number:double";
            metadata["ValueAxisExtent"] = "Number:double";
            metadata["ValueAxisMaximumExtent"] = "Number:double";
            metadata["ValueAxisMaximumExtentPercentage"] = "Number:double";
            metadata["AngleAxisTitleAngle"] = "Number:double";
            metadata["ValueAxisTitleAngle"] = "Number:double";
            // The inversion flags are the only Boolean entries in this map.
            metadata["AngleAxisInverted"] = "Boolean";
            metadata["ValueAxisInverted"] = "Boolean";
            // The value after "ExportedType:string:" names the enum type, and the matching
            // "@names" key lists its member names.
            metadata["AngleAxisTitleAlignment"] = "ExportedType:string:HorizontalAlignment";
            // The "@names" suffix forms a separate key holding semicolon-separated names, here
            // four names for the title alignment.
            metadata["AngleAxisTitleAlignment@names"] = "Left;Center;Right;Stretch";
            metadata["ValueAxisTitleAlignment"] = "ExportedType:string:VerticalAlignment";
            metadata["ValueAxisTitleAlignment@names"] = "Top;Center;Bottom;Stretch";
            metadata["AngleAxisLabelHorizontalAlignment"] = "ExportedType:string:HorizontalAlignment";
            metadata["AngleAxisLabelHorizontalAlignment@names"] = "Left;Center;Right;Stretch";
            metadata["ValueAxisLabelHorizontalAlignment"] = "ExportedType:string:HorizontalAlignment";
            metadata["ValueAxisLabelHorizontalAlignment@names"] = "Left;Center;Right;Stretch";
            metadata["AngleAxisLabelVerticalAlignment"] = "ExportedType:string:VerticalAlignment";
            metadata["AngleAxisLabelVerticalAlignment@names"] = "Top;Center;Bottom;Stretch";
            metadata["ValueAxisLabelVerticalAlignment"] = "ExportedType:string:VerticalAlignment";
            metadata["ValueAxisLabelVerticalAlignment@names"] = "Top;Center;Bottom;Stretch";
            // The visibility entries list only two names: "Visible" and "Collapsed".
            metadata["AngleAxisLabelVisibility"] = "ExportedType:string:Visibility";
            metadata["AngleAxisLabelVisibility@names"] = "Visible;Collapsed";
            metadata["ValueAxisLabelVisibility"] = "ExportedType:string:Visibility";
            metadata["ValueAxisLabelVisibility@names"] = "Visible;Collapsed";
            // The two label-location enums list different names: Outside/Inside Left/Right for the
            // value axis and Top/Bottom for the angle axis, each with "Auto".
            metadata["ValueAxisLabelLocation"] = "ExportedType:string:ValueAxisLabelLocation";
            metadata["ValueAxisLabelLocation@names"] = "OutsideLeft;OutsideRight;InsideLeft;InsideRight;Auto";
            metadata["AngleAxisLabelLocation"] = "ExportedType:string:AngleAxisLabelLocation";
            metadata["AngleAxisLabelLocation@names"] = "OutsideTop;OutsideBottom;InsideTop;InsideBottom;Auto";
            metadata["AngleAxisLabelFormat"] = "String";
            // This value combines an alias prefix with three pairs, each ending in
            // "/ObjectArrayTransform", and a "Collection:" kind that names the element type, the
            // collection type and the element type again.
            metadata["AngleAxisLabelFormatSpecifiers"] = "(w:AngleAxisLabelFormatSpecifiers/ObjectArrayTransform,xam:AngleAxisLabelFormatSpecifiers/ObjectArrayTransform,wf:AngleAxisLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            // The "@mustSetInCode" key lists, separated by semicolons, the platforms for which
            // this collection is marked as set in code.
            metadata["AngleAxisLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["ValueAxisLabelFormat"] = "String";
            metadata["ValueAxisLabelFormatSpecifiers"] = "(w:ValueAxisLabelFormatSpecifiers/ObjectArrayTransform,xam:ValueAxisLabelFormatSpecifiers/ObjectArrayTransform,wf:ValueAxisLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            metadata["ValueAxisLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
        }

          /// <summary>
          /// Registers the specified context.
          /// </summary>
          /// <param name="context">The context.</param>
          public static void Register(TypeDescriptionContext context)
        {
            // The domain chart registration comes first, so its types are registered with the
            // context before this class's own map is.
            DomainChartDescriptionMetadata.Register (context);
            // Must run before the next line; on the first call the static map is still null until
            // EnsureMetadata creates it.
            RadialBaseChartDescriptionMetadata.EnsureMetadata(context);
            // The map already includes the domain chart entries copied in by FillMetadata.
            context.Register("RadialBaseChart", RadialBaseChartDescriptionMetadata._metadata);
        }
        /// <summary>
      /// Initializes a new instance of the <see cref="RadialBaseChartDescriptionMetadata"/> class.
      /// </summary>
        public RadialBaseChartDescriptionMetadata()
        {
        }
        #endregion
    }
}
