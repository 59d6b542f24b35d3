/*
 * Builds and registers the metadata table for DataPieChartDescription. FillMetadata starts from
 * the full base chart table, then adds the transition, chart type and easing entries. It ends with
 * RegisterOtherMetadata, so those last entries replace any same-named key set before them.
 * Register chains to the base registration, fills the static table once, installs a constructor
 * delegate for "DataPieChart", and then registers the table under that name.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description {
    public class @DataPieChartDescriptionMetadata {
        private static Dictionary<string, string> _metadata;
        static @DataPieChartDescriptionMetadata() {
        }

        /// <summary>
        /// Adds the entries whose descriptors carry parenthesized prefixes. It also adds
        /// "_qualifiedName", a key that matches no property of the description class.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<string, string> metadata) {
            metadata["TooltipTemplateRef"] = "(w:ToolTip)DataRef:String";
            metadata["_qualifiedName"] = "String:Synetors.Controls.Charts.XamDataPieChart";
            metadata["Width"] = "(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
            metadata["Height"] = "(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
            metadata["Background"] = "(wf:BackColor/ColorTransform)Brush";
        }

        /// <summary>
        /// Follows the same pattern as the base class: fill the static table once, then call
        /// MarkSeen only when the context does not already report it.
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

        internal static void FillMetadata(Dictionary<string, string> metadata) {
            DataPieBaseChartDescriptionMetadata.FillMetadata(metadata);
            metadata["TransitionInDuration"] = "Number:int";
            metadata["TransitionOutDuration"] = "Number:int";
            metadata["TransitionInEasingFunctionRef"] = "(w:TransitionInEasingFunction,p:TransitionInEasingFunction)MethodRef";
            metadata["TransitionOutEasingFunctionRef"] = "(w:TransitionOutEasingFunction,p:TransitionOutEasingFunction)MethodRef";
            metadata["ChartType"] = "ExportedType:string:DataPieChartType";
            metadata["ChartType@names"] = "Auto;PieSingleRing";
            metadata["IsTransitionInEnabled"] = "Boolean";
            metadata["TransitionInMode"] = "ExportedType:string:CategoryTransitionInMode";
            metadata["TransitionInMode@names"] = "Auto;FromZero;SweepFromLeft;SweepFromRight;SweepFromTop;SweepFromBottom;SweepFromCenter;AccordionFromLeft;AccordionFromRight;AccordionFromTop;AccordionFromBottom;Expand;SweepFromCategoryAxisMinimum;SweepFromCategoryAxisMaximum;SweepFromValueAxisMinimum;SweepFromValueAxisMaximum;AccordionFromCategoryAxisMinimum;AccordionFromCategoryAxisMaximum;AccordionFromValueAxisMinimum;AccordionFromValueAxisMaximum;FromParent";
            metadata["TransitionInSpeedType"] = "ExportedType:string:TransitionInSpeedType";
            metadata["TransitionInSpeedType@names"] = "Auto;Normal;ValueScaled;IndexScaled;Random";
            // Called last, so its entries win over any earlier value for the same key.
            RegisterOtherMetadata(metadata);
        }

        public static void Register(TypeDescriptionContext context) {
            DataPieBaseChartDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The delegate is registered before the table itself. Each call to it returns a new
            // DataPieChartDescription, so descriptions created under this name never share field
            // state.
            context.RegisterDescriptionConstructor("DataPieChart", delegate() { return new DataPieChartDescription(); });
            context.Register("DataPieChart", _metadata);
        }
    }
}
