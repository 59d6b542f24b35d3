/*
 * Builds and registers the type metadata for ValueLayerDescription as a string-to-string
 * dictionary, mapping each property name to a type code plus extra keys such as @names,
 * @nameBinding and @args. Register first runs the base layer's registration, then EnsureMetadata.
 * EnsureMetadata fills the static dictionary on first use and, once per context, registers the
 * overlay text event argument metadata. Register ends by registering the constructor and the
 * dictionary under "ValueLayer".
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Description;
using Synetors.Serialization;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description
{
	public class ValueLayerDescriptionMetadata
	{
		#region Members
		/// <summary>
		/// Shared by all contexts. It is built on first use and is also the object that HasMetadata
		/// and MarkSeen are given to track each context.
		/// </summary>
		static private Dictionary<String, String> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// The dictionary must exist before the HasMetadata check, because that same object is
			// passed to it.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Returning here stops OverlayTextUpdatingEventArgs metadata from being registered
			// twice in one context.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

			// Needed because StylingOverlayTextRef names OverlayTextUpdatingEventArgs as its @args
			// type.
			OverlayTextUpdatingEventArgsDescriptionMetadata.Register(context);
		}
		#endregion

		#region Methods
		internal static void FillMetadata(Dictionary<String, String> metadata)
		{
			// Base entries go in first, so any key set below with the same name replaces the
			// inherited value through the indexer.
			AnnotationLayerDescriptionMetadata.FillMetadata(metadata);
			// The @names value is a semicolon-separated list, which here splits into 7 names, Auto
			// through GlobalAverage.
			metadata["ValueMode"] = "ExportedType:string:ValueLayerValueMode"; metadata["ValueMode@names"] = "Auto;Minimum;Maximum;Average;GlobalMinimum;GlobalMaximum;GlobalAverage";
			metadata["HorizontalLineStroke"] = "Brush";
			metadata["VerticalLineStroke"] = "Brush";
			metadata["TargetSeriesRef"] = "(w:TargetSeries,p:TargetSeries)DataRef::object"; metadata["TargetSeriesRef@nameBinding"] = "true";
			metadata["TargetAxisRef"] = "(w:TargetAxis,p:TargetAxis)DataRef::object"; metadata["TargetAxisRef@nameBinding"] = "true";
			metadata["UseInterpolation"] = "Boolean";
			metadata["IsAxisAnnotationEnabled"] = "Boolean";
			metadata["XAxisAnnotationFormatLabelRef"] = "(w:XAxisAnnotationFormatLabel,p:XAxisAnnotationFormatLabel)MethodRef";
			metadata["YAxisAnnotationFormatLabelRef"] = "(w:YAxisAnnotationFormatLabel,p:YAxisAnnotationFormatLabel)MethodRef";
			metadata["XAxisAnnotationTextColor"] = "Brush";
			metadata["XAxisAnnotationBackground"] = "Brush";
			metadata["XAxisAnnotationBackgroundCornerRadius"] = "Number:double";
			metadata["XAxisAnnotationInterpolatedValuePrecision"] = "Number:int";
			metadata["XAxisAnnotationOutline"] = "Brush";
			metadata["XAxisAnnotationPaddingLeft"] = "Number:double";
			metadata["XAxisAnnotationPaddingTop"] = "Number:double";
			metadata["XAxisAnnotationPaddingRight"] = "Number:double";
			metadata["XAxisAnnotationPaddingBottom"] = "Number:double";
			metadata["YAxisAnnotationPaddingLeft"] = "Number:double";
			metadata["YAxisAnnotationPaddingTop"] = "Number:double";
			metadata["YAxisAnnotationPaddingRight"] = "Number:double";
			metadata["YAxisAnnotationPaddingBottom"] = "Number:double";
			metadata["XAxisAnnotationStrokeThickness"] = "Number:double";
			metadata["YAxisAnnotationTextColor"] = "Brush";
			metadata["YAxisAnnotationBackground"] = "Brush";
			metadata["YAxisAnnotationBackgroundCornerRadius"] = "Number:double";
			metadata["YAxisAnnotationInterpolatedValuePrecision"] = "Number:int";
			metadata["YAxisAnnotationOutline"] = "Brush";
			metadata["YAxisAnnotationStrokeThickness"] = "Number:double";
			metadata["SkipUnknownValues"] = "Boolean";
			// This list has 19 names, running from Auto through the Inside and Outside positions
			// to Hidden.
			metadata["OverlayTextLocation"] = "ExportedType:string:OverlayTextLocation"; metadata["OverlayTextLocation@names"] = "Auto;InsideMiddleCenter;InsideMiddleLeft;InsideMiddleRight;InsideTopLeft;InsideTopCenter;InsideTopRight;InsideBottomLeft;InsideBottomCenter;InsideBottomRight;OutsideTopLeft;OutsideTopCenter;OutsideTopRight;OutsideMiddleLeft;OutsideMiddleRight;OutsideBottomLeft;OutsideBottomCenter;OutsideBottomRight;Hidden";
			metadata["OverlayTextHorizontalMargin"] = "Number:double";
			metadata["OverlayTextVerticalMargin"] = "Number:double";
			metadata["OverlayTextHorizontalPadding"] = "Number:double";
			metadata["OverlayTextVerticalPadding"] = "Number:double";
			metadata["OverlayTextAngle"] = "Number:double";
			metadata["OverlayTextColor"] = "Brush";
			metadata["OverlayTextBackground"] = "Brush";
			metadata["OverlayTextBorderColor"] = "Brush";
			metadata["OverlayTextBorderRadius"] = "Number:double";
			metadata["OverlayTextBorderThickness"] = "Number:double";
			metadata["OverlayTextVisible"] = "Boolean";
			metadata["OverlayText"] = "String";
			metadata["OverlayTextColorShift"] = "Number:double";
			// The three overlay Mode properties share these same five AnnotationAppearanceMode
			// names.
			metadata["OverlayTextColorMode"] = "ExportedType:string:AnnotationAppearanceMode"; metadata["OverlayTextColorMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["OverlayTextColorMatchLayer"] = "Boolean";
			metadata["OverlayTextBackgroundShift"] = "Number:double";
			metadata["OverlayTextBackgroundMode"] = "ExportedType:string:AnnotationAppearanceMode"; metadata["OverlayTextBackgroundMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["OverlayTextBackgroundMatchLayer"] = "Boolean";
			metadata["OverlayTextBorderShift"] = "Number:double";
			metadata["OverlayTextBorderMode"] = "ExportedType:string:AnnotationAppearanceMode"; metadata["OverlayTextBorderMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["OverlayTextBorderMatchLayer"] = "Boolean";
			metadata["OverlayTextFontFamily"] = "(w:OverlayTextFontFamily/FontFamilyTransform,s:OverlayTextStyle/FontFamilyTransform,xam:OverlayTextFontFamily,wf:OverlayTextFontFamily,web:overlayTextStyle/FontFamilyTransform)String";
			metadata["OverlayTextFontSize"] = "(w:OverlayTextFontSize,s:OverlayTextStyle/FontSizeTransform,xam:OverlayTextFontSize,wf:OverlayTextFontSize,web:overlayTextStyle/FontSizeTransform)Number:double";
			metadata["OverlayTextFontStyle"] = "(w:OverlayTextFontStyle/FontStyleTransform,p:OverlayTextFontStyle/FontStyleTransform,wf:OverlayTextTextStyle/FontStyleTransform,s:OverlayTextStyle/FontStyleTransform,web:overlayTextStyle/FontStyleTransform)String";
			metadata["OverlayTextFontWeight"] = "(w:OverlayTextFontWeight/FontWeightTransform,p:OverlayTextFontWeight/FontWeightTransform,wf:OverlayTextTextStyle/FontWeightTransform,s:OverlayTextStyle/FontWeightTransform,web:overlayTextStyle/FontWeightTransform)String";
			metadata["ActualValueLayerBrush"] = "Brush";
			// The @args type named here is the one whose metadata EnsureMetadata registers.
			metadata["StylingOverlayTextRef"] = "EventRef:OverlayTextUpdatingEventHandler:stylingOverlayText"; metadata["StylingOverlayTextRef@args"] = "OverlayTextUpdatingEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			AnnotationLayerDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			// The constructor is registered under the same name that ValueLayerDescription.Type
			// returns.
			context.RegisterDescriptionConstructor("ValueLayer", () => new ValueLayerDescription());
			// _metadata is non-null here only because EnsureMetadata ran two lines earlier.
			context.Register("ValueLayer", _metadata);
		}
		#endregion
	}
}
