/*
 * Builds one shared table of string descriptors for the linear gauge's properties, enumerations
 * and events, and registers it with a TypeDescriptionContext. Register calls EnsureMetadata first,
 * which fills the static dictionary on its first use through FillMetadata and
 * RegisterOtherMetadata. Unless the context already reports that table, EnsureMetadata marks it
 * seen and registers the three event-args description types. Register then adds a "LinearGauge"
 * factory and the table under that name. The same dictionary instance is handed to every context.
 */
namespace Synetors.Controls.Description {

using System;
using System.Collections.Generic;

	/// <summary>
	/// Represents the description metadata for <see cref="LinearGaugeDescription" />.
	/// </summary>
	public class LinearGaugeDescriptionMetadata {
		#region Fields

		/// <summary>
		/// Null until the first EnsureMetadata call, then reused by every later call and context;
		/// FillMetadata is never run on it again.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		#endregion // Fields

		#region Methods

		/// <summary>
		/// Adds entries whose values start with a parenthesized, comma-separated list of
		/// prefix:target pairs before the type part. It runs last in FillMetadata, and indexer
		/// assignment replaces values, so any key here that matched an earlier one would win.
		/// </summary>
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:TextStyle/FontFamilyTransform)String";
			metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:TextStyle/FontSizeTransform)Number:double";
			metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,xam:FontStyle/FontStyleTransform,wf:FontStyle/FontStyleTransform,web:TextStyle/FontStyleTransform)String";
			metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,s:TextStyle/FontWeightTransform,xam:FontStyle/FontWeightTransform,wf:FontStyle/FontWeightTransform,web:TextStyle/FontWeightTransform)String";
			metadata["_qualifiedName"] = "String:Synetors.Controls.Gauges.XamLinearGauge";
			metadata["Width"] = "(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
			metadata["Height"] = "(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
			metadata["LegendRef"] = "(w:Legend)DataRef:String";
			metadata["Background"] = "(wf:BackColor/ColorTransform)Brush";
		}

		/// <summary>
		/// Must run before _metadata is read, since the field starts out null.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// The field is assigned before it is filled, so FillMetadata writes into the very
			// instance that later calls see.
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// A context that already reports this table gets no second registration of the
			// dependent event-args types.
			if (context.HasMetadata(_metadata)) {
				return;
			}

			// The table is marked before the three registrations below. If HasMetadata reports
			// what MarkSeen recorded, a call back into EnsureMetadata with this context during
			// those registrations stops at the check above.
			context.MarkSeen(_metadata);
			// These three match the args types named by the "@args" entries that FillMetadata
			// writes for the event refs.
			FormatLinearGraphLabelEventArgsDescriptionMetadata.Register(context);
			AlignLinearGraphLabelEventArgsDescriptionMetadata.Register(context);
			DoubleValueChangedEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["TransitionProgress"] = "Number:double";
			// Orientation pairs an ExportedType entry with its "@names" entry on the next line,
			// giving two members: Horizontal and Vertical.
			metadata["Orientation"] = "ExportedType:string:LinearScaleOrientation";
			metadata["Orientation@names"] = "Horizontal;Vertical";
			// Collection entries carry four colon-separated parts after the kind, unlike the
			// single detail of "Number:double".
			metadata["Ranges"] = "Collection:LinearGraphRange:LinearGraphRangeCollection:LinearGraphRange";
			metadata["RangeBrushes"] = "BrushCollection:string";
			metadata["RangeOutlines"] = "BrushCollection:string";
			metadata["MinimumValue"] = "Number:double";
			metadata["ActualMinimumValue"] = "Number:double";
			metadata["MaximumValue"] = "Number:double";
			metadata["ActualMaximumValue"] = "Number:double";
			metadata["Value"] = "Number:double";
			metadata["NeedleShape"] = "ExportedType:string:LinearGraphNeedleShape";
			metadata["NeedleShape@names"] = "Custom;Rectangle;Triangle;Needle;Trapezoid";
			metadata["NeedleName"] = "String";
			metadata["RangeInnerExtent"] = "Number:double";
			metadata["ScaleInnerExtent"] = "Number:double";
			metadata["RangeOuterExtent"] = "Number:double";
			metadata["ScaleOuterExtent"] = "Number:double";
			metadata["NeedleInnerExtent"] = "Number:double";
			metadata["NeedleOuterExtent"] = "Number:double";
			metadata["NeedleInnerBaseWidth"] = "Number:double";
			metadata["NeedleOuterBaseWidth"] = "Number:double";
			metadata["NeedleInnerPointWidth"] = "Number:double";
			metadata["NeedleOuterPointWidth"] = "Number:double";
			metadata["NeedleInnerPointExtent"] = "Number:double";
			metadata["NeedleOuterPointExtent"] = "Number:double";
			metadata["Interval"] = "Number:double";
			metadata["TicksPostInitial"] = "Number:double";
			metadata["TicksPreTerminal"] = "Number:double";
			metadata["LabelInterval"] = "Number:double";
			metadata["LabelExtent"] = "Number:double";
			metadata["LabelsPostInitial"] = "Number:double";
			metadata["LabelsPreTerminal"] = "Number:double";
			metadata["MinorTickCount"] = "Number:double";
			metadata["TickStartExtent"] = "Number:double";
			metadata["TickEndExtent"] = "Number:double";
			metadata["TickStrokeThickness"] = "Number:double";
			metadata["TickBrush"] = "Brush";
			metadata["FontBrush"] = "Brush";
			metadata["NeedleBreadth"] = "Number:double";
			metadata["NeedleBrush"] = "Brush";
			metadata["NeedleOutline"] = "Brush";
			metadata["NeedleStrokeThickness"] = "Number:double";
			metadata["MinorTickStartExtent"] = "Number:double";
			metadata["MinorTickEndExtent"] = "Number:double";
			metadata["MinorTickStrokeThickness"] = "Number:double";
			metadata["MinorTickBrush"] = "Brush";
			metadata["IsScaleInverted"] = "Boolean";
			metadata["BackingBrush"] = "Brush";
			metadata["BackingOutline"] = "Brush";
			metadata["BackingStrokeThickness"] = "Number:double";
			metadata["BackingInnerExtent"] = "Number:double";
			metadata["BackingOuterExtent"] = "Number:double";
			metadata["ScaleStartExtent"] = "Number:double";
			metadata["ScaleEndExtent"] = "Number:double";
			metadata["ScaleBrush"] = "Brush";
			metadata["ScaleOutline"] = "Brush";
			metadata["ScaleStrokeThickness"] = "Number:double";
			metadata["MergeViewports"] = "Boolean";
			metadata["LabelsVisible"] = "Boolean";
			metadata["IsNeedleDraggingEnabled"] = "Boolean";
			metadata["IsHighlightNeedleDraggingEnabled"] = "Boolean";
			metadata["LabelFormat"] = "String";
			// This entry combines the parenthesized prefix list used in RegisterOtherMetadata with
			// a Collection type, and it has an "@mustSetInCode" companion key.
			metadata["LabelFormatSpecifiers"] = "(w:LabelFormatSpecifiers/ObjectArrayTransform,xam:LabelFormatSpecifiers/ObjectArrayTransform,wf:LabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["LabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			// TransitionDuration is typed "Number:int", while most numeric entries in this table
			// are "Number:double".
			metadata["TransitionDuration"] = "Number:int";
			metadata["HighlightValue"] = "Number:double";
			metadata["ActualHighlightValueOpacity"] = "Number:double";
			metadata["HighlightValueOpacity"] = "Number:double";
			metadata["ActualHighlightValueDisplayMode"] = "ExportedType:string:HighlightedValueDisplayMode";
			metadata["ActualHighlightValueDisplayMode@names"] = "Auto;Hidden;Overlay";
			metadata["HighlightValueDisplayMode"] = "ExportedType:string:HighlightedValueDisplayMode";
			metadata["HighlightValueDisplayMode@names"] = "Auto;Hidden;Overlay";
			metadata["ShowToolTipTimeout"] = "Number:int";
			metadata["ShowToolTip"] = "Boolean";
			metadata["Font"] = "String";
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			// Event refs give a handler type and a lower-camel event name. Each "@args" key names
			// the args type for the ref key it extends.
			metadata["FormatLabelRef"] = "EventRef:FormatLinearGraphLabelHandler:formatLabel";
			metadata["FormatLabelRef@args"] = "FormatLinearGraphLabelEventArgs";
			metadata["AlignLabelRef"] = "EventRef:AlignLinearGraphLabelHandler:alignLabel";
			metadata["AlignLabelRef@args"] = "AlignLinearGraphLabelEventArgs";
			metadata["ValueChangedRef"] = "EventRef:DoubleValueChangedEventHandler:valueChanged";
			metadata["ValueChangedRef@args"] = "DoubleValueChangedEventArgs";
			metadata["HighlightValueChangedRef"] = "EventRef:DoubleValueChangedEventHandler:highlightValueChanged";
			metadata["HighlightValueChangedRef@args"] = "DoubleValueChangedEventArgs";
			// These two refs leave the handler-type part empty, with "::" between the kind and the
			// name, and have no "@args" key.
			metadata["ActualMinimumValueChangeRef"] = "EventRef::actualMinimumValueChange";
			metadata["ActualMaximumValueChangeRef"] = "EventRef::actualMaximumValueChange";
			// Runs after all the keys above, so its keys take precedence on any overlap.
			RegisterOtherMetadata(metadata);
		}

		#endregion // Methods

		#region Public Static Methods

		/// <summary>
		/// Registers the LinearGauge description metadata.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			// Ensures _metadata is non-null before it is passed to context.Register below.
			EnsureMetadata(context);
			// The factory creates a new LinearGaugeDescription each time it is invoked, rather
			// than sharing one instance.
			context.RegisterDescriptionConstructor("LinearGauge", new Func<object>(() => {
				return new LinearGaugeDescription();
			}));
			// Passes the shared static dictionary itself, so every context registered here refers
			// to the same instance.
			context.Register("LinearGauge", _metadata);
		}

		#endregion // Public Static Methods
	}
}
