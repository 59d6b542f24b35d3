/*
 * Builds the table that maps each data pie base chart setting name to a descriptor string, and
 * registers it with a TypeDescriptionContext. FillMetadata first copies in the radial base chart
 * entries. It then adds one key per property of DataPieBaseChartDescription, plus companion keys
 * ending in "@names" or "@mustSetInCode". EnsureMetadata fills one static dictionary on first use
 * and marks it as seen on the context. Register chains to the radial base registration before
 * registering the table under "DataPieBaseChart".
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description {
    public class @DataPieBaseChartDescriptionMetadata {
        /// <summary>
        /// Static and shared by every context. It is built on the first EnsureMetadata call and
        /// reused afterwards, so later contexts receive the same dictionary instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        static @DataPieBaseChartDescriptionMetadata() {
        }

        /// <summary>
        /// Fills _metadata only while it is null, then calls MarkSeen unless the context already
        /// reports having this table. A repeat call with the same context skips MarkSeen.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata)) {
                return;
            }

            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Internal, and DataPieChartDescriptionMetadata.FillMetadata calls it to start its own
        /// table. Base entries go in first, and the indexer overwrites existing keys, so any key
        /// set later replaces the base value instead of throwing.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            RadialBaseChartDescriptionMetadata.FillMetadata(metadata);
            // Each plain key is the C# property name from DataPieBaseChartDescription. Its value
            // is the descriptor string for that property.
            metadata["SliceLabelFormat"] = "String";
            metadata["SliceLabelFormatSpecifiers"] = "(w:SliceLabelFormatSpecifiers/ObjectArrayTransform,xam:SliceLabelFormatSpecifiers/ObjectArrayTransform,wf:SliceLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            // A key of the form "Name@mustSetInCode" is a companion entry for the property "Name".
            // Its value is a semicolon-separated list of platform names.
            metadata["SliceLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["LegendSliceLabelFormat"] = "String";
            metadata["LegendSliceLabelFormatSpecifiers"] = "(w:LegendSliceLabelFormatSpecifiers/ObjectArrayTransform,xam:LegendSliceLabelFormatSpecifiers/ObjectArrayTransform,wf:LegendSliceLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            metadata["LegendSliceLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["OthersSliceLabelFormat"] = "String";
            metadata["OthersSliceLabelFormatSpecifiers"] = "(w:OthersSliceLabelFormatSpecifiers/ObjectArrayTransform,xam:OthersSliceLabelFormatSpecifiers/ObjectArrayTransform,wf:OthersSliceLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            metadata["OthersSliceLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["LegendOthersSliceLabelFormat"] = "String";
            metadata["LegendOthersSliceLabelFormatSpecifiers"] = "(w:LegendOthersSliceLabelFormatSpecifiers/ObjectArrayTransform,xam:LegendOthersSliceLabelFormatSpecifiers/ObjectArrayTransform,wf:LegendOthersSliceLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            metadata["LegendOthersSliceLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["InnerExtent"] = "Number:double";
            // Enum-like settings pair an "ExportedType:string:..." descriptor with a "Name@names"
            // entry that lists the allowed names, separated by semicolons. The description class
            // keeps these settings as plain strings.
            metadata["SweepDirection"] = "ExportedType:string:PieChartSweepDirection";
            metadata["SweepDirection@names"] = "Auto;Clockwise;Counterclockwise";
            metadata["SliceLabelPositionMode"] = "ExportedType:string:CalloutCollisionMode";
            metadata["SliceLabelPositionMode@names"] = "Auto;SimulatedAnnealing;Greedy;GreedyCenterOfMass;RadialBestFit;RadialInsideEnd;RadialOutsideEnd;RadialCenter";
            metadata["LightSliceLabelColor"] = "Brush";
            metadata["DarkSliceLabelColor"] = "Brush";
            metadata["ValueMemberPath"] = "String";
            metadata["LegendLabelMemberPath"] = "String";
            metadata["LegendEmptyValuesMode"] = "ExportedType:string:LegendEmptyValuesMode";
            metadata["LegendEmptyValuesMode@names"] = "AlwaysHidden;AlwaysVisible;ShowWhenNoOthersCategory";
            metadata["OthersCategoryType"] = "ExportedType:string:OthersCategoryType";
            metadata["OthersCategoryType@names"] = "Number;Percent";
            metadata["OthersCategoryThreshold"] = "Number:double";
            metadata["OthersCategoryText"] = "String";
            metadata["OthersCategoryBrush"] = "Brush";
            metadata["OthersCategoryOutline"] = "Brush";
            metadata["LabelMemberPath"] = "String";
            metadata["ValueAxisFavorLabellingScaleEnd"] = "Boolean";
            metadata["ValueAxisAutoRangeBufferMode"] = "ExportedType:string:AxisRangeBufferMode";
            metadata["ValueAxisAutoRangeBufferMode@names"] = "Auto;Series;SeriesMinimum;SeriesMaximum;None";
            metadata["AngleAxisInterval"] = "Number:double";
            metadata["AngleAxisMinorInterval"] = "Number:double";
            metadata["ValueAxisInterval"] = "Number:double";
            metadata["ValueAxisIsLogarithmic"] = "Boolean";
            metadata["ValueAxisLogarithmBase"] = "Number:int";
            metadata["ValueAxisMinimumValue"] = "Number:double";
            metadata["ValueAxisMaximumValue"] = "Number:double";
            metadata["ValueAxisMinorInterval"] = "Number:double";
            metadata["RadiusExtent"] = "Number:double";
            metadata["StartAngle"] = "Number:double";
            metadata["SliceLabelContentSeparator"] = "String";
            // SliceLabelContentMode and LegendSliceLabelContentMode carry identical name lists
            // written out as two separate strings. Editing one list leaves the other unchanged.
            metadata["SliceLabelContentMode"] = "ExportedType:string:RadialLabelMode";
            metadata["SliceLabelContentMode@names"] = "Auto;Normal;Value;Percentage;ValueAndPercentage;Label;LabelAndValue;LabelAndPercentage;LabelAndValueAndPercentage";
            metadata["LegendSliceLabelContentMode"] = "ExportedType:string:RadialLabelMode";
            metadata["LegendSliceLabelContentMode@names"] = "Auto;Normal;Value;Percentage;ValueAndPercentage;Label;LabelAndValue;LabelAndPercentage;LabelAndValueAndPercentage";
            metadata["RadiusX"] = "Number:double";
            metadata["RadiusY"] = "Number:double";
            metadata["SelectionThickness"] = "Number:double";
            metadata["UseInsetOutlines"] = "Boolean";
            metadata["AngleAxisFavorLabellingScaleEnd"] = "Boolean";
            metadata["ValueAxisAbbreviateLargeNumbers"] = "Boolean";
            metadata["MarkerCollision"] = "ExportedType:string:CollisionAvoidanceType";
            metadata["MarkerCollision@names"] = "None;Omit;Fade;OmitAndShift;FadeAndShift";
            metadata["FireMouseLeaveOnManipulationStart"] = "Boolean";
        }

        /// <summary>
        /// The radial base registration runs first, then the static table is ensured and registered
        /// under "DataPieBaseChart", the string DataPieBaseChartDescription.Type returns. No
        /// description constructor is registered for this name, which fits the abstract description
        /// class.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            RadialBaseChartDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("DataPieBaseChart", _metadata);
        }
    }
}
