/*
 * Builds a string-to-string table that describes the properties of an axis, then registers it with
 * a TypeDescriptionContext under the name "Axis". Register calls EnsureMetadata, which fills the
 * shared static dictionary on its first use through FillMetadata. FillMetadata writes the base
 * entries and then calls RegisterOtherMetadata, whose entries replace any matching keys.
 * EnsureMetadata then hands the same dictionary object to the context. If the context does not
 * report it, EnsureMetadata marks it seen and registers the two event-args types that the event
 * entries name. Each value is a type descriptor, sometimes preceded by a parenthesized,
 * comma-separated list of tag:Name or tag:Name/Transform mappings.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	public class AxisDescriptionMetadata
	{
		#region Fields

		/// <summary>
		/// Shared by every context. It is built once, on the first EnsureMetadata call, and is
		/// never rebuilt or cleared. The same instance is passed to HasMetadata, MarkSeen and
		/// Register.
		/// </summary>
		static Dictionary<string, string> _metadata;

		#endregion // Fields

		#region Methods

		/// <summary>
		/// Runs last inside FillMetadata, so every key written here replaces the value FillMetadata
		/// set earlier. For example, LabelTextColor first holds
		/// "(w:LabelSettings.TextColor,p:LabelTextColor)Brush" and ends as
		/// "(w:LabelSettings.Foreground,wf:LabelTextColor,web:LabelTextColor)Brush", so the p:
		/// mapping is gone after the overwrite. Keys not written earlier, such as Label,
		/// LabelFontFamily or LabelVisibility, are simply added.
		/// </summary>
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			metadata["Label"] = "(w:Label/AxisLabelTransform)String";
			metadata["LabelTextColor"] = "(w:LabelSettings.Foreground,wf:LabelTextColor,web:LabelTextColor)Brush";
			metadata["TitleTextColor"] = "(w:TitleSettings.Foreground,wf:TitleTextColor,web:TitleTextColor)Brush";
			metadata["LabelFontFamily"] = "(w:LabelSettings.FontFamily/FontFamilyTransform,p:LabelFontFamily,s:LabelTextStyle/FontFamilyTransform,wf:LabelFontFamily,xam:LabelFontFamily,web:LabelTextStyle/FontFamilyTransform)String";
			metadata["LabelFontSize"] = "(w:LabelSettings.FontSize,p:LabelFontSize,s:LabelTextStyle/FontSizeTransform,wf:LabelFontSize,xam:LabelFontSize,web:LabelTextStyle/FontSizeTransform)Number:double";

			metadata["LabelFontStyle"] = "(w:LabelSettings.FontStyle/FontStyleTransform,p:LabelFontStyle/FontStyleTransform,s:LabelTextStyle/FontStyleTransform,xam:LabelTextStyle/FontStyleTransform,wf:LabelTextStyle/FontStyleTransform,web:LabelTextStyle/FontStyleTransform,k:LabelFontStyle/FontStyleTransform,gtk:LabelFontStyle)String";
			metadata["LabelFontWeight"] = "(w:LabelSettings.FontWeight/FontWeightTransform,p:LabelFontWeight/FontWeightTransform,s:LabelTextStyle/FontWeightTransform,xam:LabelTextStyle/FontWeightTransform,wf:LabelTextStyle/FontWeightTransform,web:LabelTextStyle/FontWeightTransform,k:LabelFontStyle/FontWeightTransform,gtk:LabelFontWeight)String";

			metadata["TitleFontFamily"] = "(w:TitleSettings.FontFamily/FontFamilyTransform,p:TitleFontFamily,s:TitleTextStyle/FontFamilyTransform,xam:TitleFontFamily,wf:TitleFontFamily,web:TitleTextStyle/FontFamilyTransform)String";
			metadata["TitleFontSize"] = "(w:TitleSettings.FontSize,p:TitleFontSize,s:TitleTextStyle/FontSizeTransform,wf:TitleFontSize,xam:TitleTextStyle/FontSizeTransform,web:TitleTextStyle/FontSizeTransform,gtk:TitleFontSize)Number:double";
			metadata["TitleFontStyle"] = "(w:TitleSettings.FontStyle/FontStyleTransform,p:TitleFontStyle/FontStyleTransform,s:TitleTextStyle/FontStyleTransform,xam:TitleTextStyle/FontStyleTransform,wf:TitleTextStyle/FontStyleTransform,web:TitleTextStyle/FontStyleTransform,k:TitleFontStyle/FontStyleTransform,gtk:TitleFontStyle)String";
			metadata["TitleFontWeight"] = "(w:TitleSettings.FontWeight/FontWeightTransform,p:TitleFontWeight/FontWeightTransform,s:TitleTextStyle/FontWeightTransform,xam:TitleTextStyle/FontWeightTransform,wf:TitleTextStyle/FontWeightTransform,web:TitleTextStyle/FontWeightTransform,k:TitleFontStyle/FontWeightTransform,gtk:TitleFontWeight)String";

			// All four title margin keys get the identical mapping to one Margin member with a
			// transform. This replaces the per-side members (TitleSettings.LeftMargin and so on)
			// set in FillMetadata, while the descriptor type stays Number:double.
			metadata["TitleLeftMargin"] = "(w:TitleSettings.Margin/ThicknessTransform,wf:TitleMargin/PaddingTransform)Number:double";
			metadata["TitleRightMargin"] = "(w:TitleSettings.Margin/ThicknessTransform,wf:TitleMargin/PaddingTransform)Number:double";
			metadata["TitleTopMargin"] = "(w:TitleSettings.Margin/ThicknessTransform,wf:TitleMargin/PaddingTransform)Number:double";
			metadata["TitleBottomMargin"] = "(w:TitleSettings.Margin/ThicknessTransform,wf:TitleMargin/PaddingTransform)Number:double";

			// Same pattern for the label margins: each side now points at the single
			// LabelSettings.Margin / LabelMargin member instead of its own side-specific member.
			metadata["LabelLeftMargin"] = "(w:LabelSettings.Margin/ThicknessTransform,wf:LabelMargin/PaddingTransform)Number:double";
			metadata["LabelRightMargin"] = "(w:LabelSettings.Margin/ThicknessTransform,wf:LabelMargin/PaddingTransform)Number:double";
			metadata["LabelTopMargin"] = "(w:LabelSettings.Margin/ThicknessTransform,wf:LabelMargin/PaddingTransform)Number:double";
			metadata["LabelBottomMargin"] = "(w:LabelSettings.Margin/ThicknessTransform,wf:LabelMargin/PaddingTransform)Number:double";

			metadata["LabelVisibility"] = "(w:LabelSettings.Visibility,wf:LabelsVisible/VisibilityToBooleanTransform)ExportedType:string:Visibility";
			// The @names companion key lists the allowed string values of LabelVisibility,
			// separated by semicolons; there are two here.
			metadata["LabelVisibility@names"] = "Visible;Collapsed";

			metadata["LabelSettings"] = "ExportedType:AxisLabelSettings";

			// Overwrites the plain "Unknown" written in FillMetadata with a mapped entry. Every
			// mapping carries the NonStringPrimitive suffix, and the descriptor type is still
			// Unknown.
			metadata["CrossingValue"] = "(w:CrossingValue/NonStringPrimitive,wf:CrossingValue/NonStringPrimitive,xam:CrossingValue/NonStringPrimitive,web:CrossingValue/NonStringPrimitive,p:CrossingValue/NonStringPrimitive)Unknown";
		}

		#endregion Methods

		#region Methods

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// One-time build: later calls, with any context, reuse this dictionary instead of
			// filling a new one.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Returns early when the context reports this dictionary as present. The event-args
			// registrations below run only for a context that fails this check.
			if (context.HasMetadata(_metadata))
				return;

			// The mark is set before the nested Register calls run, so it is already in place
			// while those calls work with the same context.
			context.MarkSeen(_metadata);
			AxisRangeChangedEventArgsDescriptionMetadata.Register(context);
			RenderRequestedEventArgsDescriptionMetadata.Register(context);
		}

		/// <summary>
		/// Writes the base axis entries into the caller's dictionary in place and returns nothing,
		/// so existing keys with the same names are replaced. Plain values such as "Boolean" or
		/// "Number:double" give only a type, while parenthesized prefixes add per-tag member
		/// mappings.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Each key ending in Ref carries a reference descriptor (MethodRef, DataRef or
			// EventRef) rather than a value type.
			metadata["FormatLabelRef"] = "(w:FormatLabel,p:FormatLabel)MethodRef";
			metadata["Title"] = "String";
			metadata["Stroke"] = "Brush";
			metadata["ActualStroke"] = "Brush";
			metadata["StrokeThickness"] = "Number:double";
			metadata["StrokeDashArray"] = "DoubleCollection:double";
			metadata["Strip"] = "Brush";
			metadata["MajorStroke"] = "Brush";
			metadata["ActualMajorStroke"] = "Brush";
			metadata["MajorStrokeThickness"] = "Number:double";
			metadata["MajorStrokeDashArray"] = "DoubleCollection:double";
			metadata["MinorStroke"] = "Brush";
			metadata["ActualMinorStroke"] = "Brush";
			metadata["MinorStrokeThickness"] = "Number:double";
			metadata["MinorStrokeDashArray"] = "DoubleCollection:double";
			metadata["TickStroke"] = "Brush";
			metadata["TickStrokeThickness"] = "Number:double";
			metadata["TickStrokeDashArray"] = "DoubleCollection:double";
			metadata["TickLength"] = "Number:double";
			metadata["IsDisabled"] = "Boolean";

			metadata["IsInverted"] = "Boolean";
			metadata["ShouldAvoidAnnotationCollisions"] = "Boolean";
			metadata["ShouldKeepAnnotationsInView"] = "Boolean";

			metadata["UsePerLabelHeightMeasurement"] = "Boolean";
			metadata["UseEnhancedIntervalManagement"] = "Boolean";
			metadata["EnhancedIntervalMinimumCharacters"] = "Number:int";
			metadata["EnhancedIntervalPreferMoreCategoryLabels"] = "Boolean";

			// RegisterOtherMetadata replaces this LabelTextColor value, so it survives only until
			// FillMetadata finishes.
			metadata["LabelTextColor"] = "(w:LabelSettings.TextColor,p:LabelTextColor)Brush";
			metadata["LabelLocation"] = "(w:LabelSettings.Location,p:LabelLocation)ExportedType:string:AxisLabelsLocation";
			// @names lists the enumeration's allowed values, separated by semicolons. The same
			// eight locations are repeated for TitleLocation and CompanionAxisLabelLocation.
			metadata["LabelLocation@names"] = "OutsideTop;OutsideBottom;OutsideLeft;OutsideRight;InsideTop;InsideBottom;InsideLeft;InsideRight";

			metadata["LabelShowFirstLabel"] = "(w:LabelSettings.ShowFirstLabel,p:LabelShowFirstLabel)Boolean";
			metadata["LabelAngle"] = "(w:LabelSettings.Angle,p:LabelAngle)Number:double";
			metadata["LabelExtent"] = "(w:LabelSettings.Extent,p:LabelExtent)Number:double";
			metadata["LabelMaximumExtent"] = "(w:LabelSettings.MaximumExtent,p:LabelMaximumExtent)Number:double";
			metadata["LabelMaximumExtentPercentage"] = "(w:LabelSettings.MaximumExtentPercentage,p:LabelMaximumExtentPercentage)Number:double";

			// These four per-side label margin entries, and the four title margin entries below,
			// are overwritten by RegisterOtherMetadata.
			metadata["LabelLeftMargin"] = "(w:LabelSettings.LeftMargin,p:LabelLeftMargin)Number:double";
			metadata["LabelRightMargin"] = "(w:LabelSettings.RightMargin,p:LabelRightMargin)Number:double";
			metadata["LabelTopMargin"] = "(w:LabelSettings.TopMargin,p:LabelTopMargin)Number:double";
			metadata["LabelBottomMargin"] = "(w:LabelSettings.BottomMargin,p:LabelBottomMargin)Number:double";

			metadata["LabelHorizontalAlignment"] = "(w:LabelSettings.HorizontalAlignment,p:LabelHorizontalAlignment)ExportedType:string:HorizontalAlignment";
			metadata["LabelHorizontalAlignment@names"] = "Left;Center;Right;Stretch";
			metadata["LabelVerticalAlignment"] = "(w:LabelSettings.VerticalAlignment,p:LabelVerticalAlignment)ExportedType:string:VerticalAlignment";
			metadata["LabelVerticalAlignment@names"] = "Top;Center;Bottom;Stretch";

			// @nameBinding is a companion key holding "true" for the DataRef entry it follows; the
			// same pair appears for CompanionAxisCrossingAxisRef.
			metadata["CrossingAxisRef"] = "(w:CrossingAxis,p:CrossingAxis)DataRef::object";
			metadata["CrossingAxisRef@nameBinding"] = "true";
			// Replaced later by the mapped CrossingValue entry in RegisterOtherMetadata.
			metadata["CrossingValue"] = "Unknown";

			metadata["TitlePosition"] = "(w:TitleSettings.Position,p:TitlePosition)ExportedType:string:AxisTitlePosition";
			metadata["TitlePosition@names"] = "Auto;Left;Right;Top;Bottom";

			metadata["TitleTextColor"] = "(w:TitleSettings.TextColor,p:TitleTextColor)Brush";
			metadata["TitleLocation"] = "(w:TitleSettings.Location,p:TitleLocation)ExportedType:string:AxisLabelsLocation";
			metadata["TitleLocation@names"] = "OutsideTop;OutsideBottom;OutsideLeft;OutsideRight;InsideTop;InsideBottom;InsideLeft;InsideRight";

			metadata["TitleShowFirstLabel"] = "(w:TitleSettings.ShowFirstLabel,p:TitleShowFirstLabel)Boolean";
			metadata["TitleAngle"] = "(w:TitleSettings.Angle,p:TitleAngle)Number:double";
			metadata["TitleExtent"] = "(w:TitleSettings.Extent,p:TitleExtent)Number:double";
			metadata["TitleMaximumExtent"] = "(w:TitleSettings.MaximumExtent,p:TitleMaximumExtent)Number:double";
			metadata["TitleMaximumExtentPercentage"] = "(w:TitleSettings.MaximumExtentPercentage,p:TitleMaximumExtentPercentage)Number:double";

			metadata["TitleLeftMargin"] = "(w:TitleSettings.LeftMargin,p:TitleLeftMargin)Number:double";
			metadata["TitleRightMargin"] = "(w:TitleSettings.RightMargin,p:TitleRightMargin)Number:double";
			metadata["TitleTopMargin"] = "(w:TitleSettings.TopMargin,p:TitleTopMargin)Number:double";
			metadata["TitleBottomMargin"] = "(w:TitleSettings.BottomMargin,p:TitleBottomMargin)Number:double";

			metadata["TitleHorizontalAlignment"] = "(w:TitleSettings.HorizontalAlignment,p:TitleHorizontalAlignment)ExportedType:string:HorizontalAlignment";
			metadata["TitleHorizontalAlignment@names"] = "Left;Center;Right;Stretch";
			metadata["TitleVerticalAlignment"] = "(w:TitleSettings.VerticalAlignment,p:TitleVerticalAlignment)ExportedType:string:VerticalAlignment";
			metadata["TitleVerticalAlignment@names"] = "Top;Center;Bottom;Stretch";

			metadata["ShouldAutoTruncateAnnotations"] = "Boolean";
			metadata["Annotations"] = "Collection:AxisAnnotation:AxisAnnotationCollection:IAxisAnnotation";
			metadata["CoercionMethodsRef"] = "(w:CoercionMethods,p:CoercionMethods)DataRef";

			metadata["ExpectFunctions"] = "Boolean";

			metadata["LabelFormat"] = "String";

			metadata["LabelFormatSpecifiers"] = "(w:LabelFormatSpecifiers/ObjectArrayTransform,xam:LabelFormatSpecifiers/ObjectArrayTransform,wf:LabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			// @mustSetInCode holds a semicolon-separated list of five platform names for
			// LabelFormatSpecifiers.
			metadata["LabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";

			metadata["IsCompanionAxis"] = "Boolean";

			metadata["CompanionAxisEnabled"] = "Boolean";
			metadata["CompanionAxisLabelOpposite"] = "Boolean";
			// These companion-axis options use the three-valued FeatureState rather than Boolean,
			// so each one comes with its own @names key.
			metadata["CompanionAxisIsInverted"] = "ExportedType:string:FeatureState";
			metadata["CompanionAxisIsInverted@names"] = "Unset;Enabled;Disabled";
			metadata["CompanionAxisCrossingAxisRef"] = "(w:CompanionAxisCrossingAxis,p:CompanionAxisCrossingAxis)DataRef::object";
			metadata["CompanionAxisCrossingAxisRef@nameBinding"] = "true";
			metadata["CompanionAxisCrossingValue"] = "Number:double";

			metadata["CompanionAxisLabelVisible"] = "ExportedType:string:FeatureState";
			metadata["CompanionAxisLabelVisible@names"] = "Unset;Enabled;Disabled";
			metadata["CompanionAxisLabelAngle"] = "Number:double";
			metadata["CompanionAxisLabelExtent"] = "Number:double";
			metadata["CompanionAxisLabelLocation"] = "ExportedType:string:AxisLabelsLocation";
			metadata["CompanionAxisLabelLocation@names"] = "OutsideTop;OutsideBottom;OutsideLeft;OutsideRight;InsideTop;InsideBottom;InsideLeft;InsideRight";
			metadata["CompanionAxisLabelVerticalAlignment"] = "ExportedType:string:VerticalAlignment";
			metadata["CompanionAxisLabelVerticalAlignment@names"] = "Top;Center;Bottom;Stretch";
			metadata["CompanionAxisLabelHorizontalAlignment"] = "ExportedType:string:HorizontalAlignment";
			metadata["CompanionAxisLabelHorizontalAlignment@names"] = "Left;Center;Right;Stretch";

			metadata["CompanionAxisLabelColor"] = "Brush";
			metadata["CompanionAxisSyncronizedWithPrimaryAxis"] = "Boolean";
			metadata["CompanionAxisStrip"] = "Brush";
			metadata["CompanionAxisStroke"] = "Brush";
			metadata["CompanionAxisMinExtent"] = "Number:double";
			metadata["CompanionAxisStrokeThickness"] = "Number:double";
			metadata["CompanionAxisMajorStroke"] = "Brush";
			metadata["CompanionAxisMajorStrokeThickness"] = "Number:double";
			metadata["CompanionAxisMinorStroke"] = "Brush";
			metadata["CompanionAxisMinorStrokeThickness"] = "Number:double";
			metadata["CompanionAxisTickStroke"] = "Brush";
			metadata["CompanionAxisTickLength"] = "Number:double";
			metadata["CompanionAxisTickStrokeThickness"] = "Number:double";
			metadata["CompanionAxisTitle"] = "String";
			metadata["CompanionAxisShouldAvoidAnnotationCollisions"] = "ExportedType:string:FeatureState";
			metadata["CompanionAxisShouldAvoidAnnotationCollisions@names"] = "Unset;Enabled;Disabled";
			metadata["CompanionAxisShouldAutoTruncateAnnotations"] = "ExportedType:string:FeatureState";
			metadata["CompanionAxisShouldAutoTruncateAnnotations@names"] = "Unset;Enabled;Disabled";
			metadata["CompanionAxisShouldKeepAnnotationsInView"] = "ExportedType:string:FeatureState";
			metadata["CompanionAxisShouldKeepAnnotationsInView@names"] = "Unset;Enabled;Disabled";

			// EventRef descriptors give a handler type and a lower-camel event name. The @args key
			// names the args type, and EnsureMetadata registers that type's metadata alongside
			// Axis.
			metadata["RangeChangedRef"] = "EventRef:AxisRangeChangedEventHandler:rangeChanged";
			metadata["RangeChangedRef@args"] = "AxisRangeChangedEventArgs";

			metadata["RenderRequestedRef"] = "EventRef:EventHandler:renderRequested";
			metadata["RenderRequestedRef@args"] = "RenderRequestedEventArgs";

			// Because this runs last, its assignments win over the entries above for every key
			// that both write.
			RegisterOtherMetadata(metadata);
		}

		/// <summary>
		/// Ensures the shared dictionary and the event-args registrations, then registers the table
		/// under "Axis". Unlike the series types, this method registers no description constructor.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.Register("Axis", _metadata);
		}
		#endregion // Methods
	}
}
