/*
 * Builds the property-type table for the data-annotation axis layer and registers it with a
 * TypeDescriptionContext under "DataAnnotationAxisLayer". Register first registers the
 * annotation-layer base. EnsureMetadata then fills a static dictionary, once per process, by
 * adding this type's entries on top of the base entries from
 * AnnotationLayerDescriptionMetadata.FillMetadata. It marks that dictionary as seen in the context
 * before context.Register receives it. Every context that registers this type gets the same static
 * dictionary instance.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;
namespace Synetors.Controls.Description
{
	public class DataAnnotationAxisLayerDescriptionMetadata
	{
		/// <summary>
		/// Built lazily on the first EnsureMetadata call and reused afterwards; the instance is
		/// also what HasMetadata and MarkSeen track for each context.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata is null)
			{
				_metadata = new Dictionary<string, string>();
				DataAnnotationAxisLayerDescriptionMetadata.FillMetadata(_metadata);
			}
			// A context that has already seen this dictionary returns early, so repeated Register
			// calls on one context mark it only once.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The base entries go in first; a key assigned below with the same name replaces the
			// base value, because dictionary index assignment overwrites.
			AnnotationLayerDescriptionMetadata.FillMetadata(metadata);
			metadata["AnnotationLabelDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
			// Keys ending in "@names" pair with the enum-typed entry just above and list its
			// allowed names, separated by semicolons.
			metadata["AnnotationLabelDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
			metadata["AnnotationLabelVisible"] = "Boolean";
			metadata["AnnotationTextColor"] = "Brush";
			metadata["AnnotationTextColorMode"] = "ExportedType:string:AnnotationAppearanceMode";
			metadata["AnnotationTextColorMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["AnnotationTextColorShift"] = "Number:double";
			metadata["AnnotationTextColorMatchLayer"] = "Boolean";
			metadata["AnnotationBackground"] = "Brush";
			metadata["AnnotationBorderRadius"] = "Number:double";
			metadata["AnnotationBackgroundMode"] = "ExportedType:string:AnnotationAppearanceMode";
			metadata["AnnotationBackgroundMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["AnnotationBackgroundShift"] = "Number:double";
			metadata["AnnotationBackgroundMatchLayer"] = "Boolean";
			metadata["AnnotationBorderMatchLayer"] = "Boolean";
			metadata["AnnotationBorderColor"] = "Brush";
			metadata["AnnotationBorderMode"] = "ExportedType:string:AnnotationAppearanceMode";
			metadata["AnnotationBorderMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["AnnotationBorderShift"] = "Number:double";
			// The parenthesized prefix puts a w: name and a p: name ahead of the type text; the
			// key itself stays flat even though the w: name is dotted.
			metadata["AnnotationPaddingBottom"] = "(w:AnnotationPadding.Bottom,p:AnnotationPaddingBottom)Number:double";
			metadata["AnnotationPaddingLeft"] = "(w:AnnotationPadding.Left,p:AnnotationPaddingLeft)Number:double";
			metadata["AnnotationPaddingRight"] = "(w:AnnotationPadding.Right,p:AnnotationPaddingRight)Number:double";
			metadata["AnnotationPaddingTop"] = "(w:AnnotationPadding.Top,p:AnnotationPaddingTop)Number:double";
			metadata["AnnotationBorderThickness"] = "Number:double";
			metadata["AnnotationValueMaxPrecision"] = "Number:int";
			metadata["AnnotationValueMinPrecision"] = "Number:int";
			metadata["TargetAxisRef"] = "(w:TargetAxis,p:TargetAxis)DataRef::object";
			// The "@nameBinding" key adds a flag to the TargetAxisRef entry rather than a type.
			metadata["TargetAxisRef@nameBinding"] = "true";
			metadata["TargetMode"] = "ExportedType:string:DataAnnotationTargetMode";
			metadata["TargetMode@names"] = "Auto;DataSourceAxes;HorizontalAxes;VerticalAxes;TimeAxes;CategoryXAxes;CategoryYAxes;CompanionXAxes;CompanionYAxes;PrimaryXAxes;PrimaryYAxes;NumericXAxes;NumericYAxes;None";
			metadata["AnnotationBadgeEnabled"] = "Boolean";
			metadata["AnnotationBadgeBackground"] = "Brush";
			metadata["AnnotationBadgeOutline"] = "Brush";
			metadata["AnnotationBadgeOutlineThickness"] = "Number:double";
			metadata["AnnotationBadgeCornerRadius"] = "Number:double";
			metadata["AnnotationBadgeImagePath"] = "String";
			metadata["AnnotationBadgeSize"] = "Number:double";
			metadata["AnnotationBadgeMargin"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			AnnotationLayerDescriptionMetadata.Register(context);
			DataAnnotationAxisLayerDescriptionMetadata.EnsureMetadata(context);
			// This method registers only the metadata for this name; it registers no description
			// constructor.
			context.Register("DataAnnotationAxisLayer", DataAnnotationAxisLayerDescriptionMetadata._metadata);
		}
	}
}
