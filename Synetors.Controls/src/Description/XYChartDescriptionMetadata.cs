/*
 * Builds the property-type map for the XYChart description on top of DomainChart's map and
 * registers it under "XYChart". Unlike the axis metadata, it registers no description constructor,
 * so the context receives only metadata for this name. FillMetadata writes plain type strings
 * first. RegisterOtherMetadata runs last and overwrites the margin and text-style entries with
 * prefixed forms that name a target property and a transform. EnsureMetadata builds the static map
 * on first use and marks it seen on the context unless the context already has it.
 */
#pragma warning disable 219, 162

using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	 public  class XYChartDescriptionMetadata
	{


		/// <summary>
		/// This single static map is shared by every Register call; it is filled once and then
		/// reused.
		/// </summary>
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// Each key set here replaces the entry written earlier in FillMetadata. For example,
		/// "YAxisLabelLeftMargin" is first "Number:double" and ends as
		/// "(w:YAxisLabelMargin/ThicknessTransform)Number:double". The parenthesized prefix holds
		/// comma-separated entries shaped as key:Target/Transform, and the type after it stays the
		/// same.
		/// </summary>
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			// All four side margins point to one combined target, YAxisLabelMargin, with
			// ThicknessTransform, and only under the "w" key.
			metadata["YAxisLabelLeftMargin"] = "(w:YAxisLabelMargin/ThicknessTransform)Number:double";
			metadata["YAxisLabelTopMargin"] = "(w:YAxisLabelMargin/ThicknessTransform)Number:double";
			metadata["YAxisLabelRightMargin"] = "(w:YAxisLabelMargin/ThicknessTransform)Number:double";
			metadata["YAxisLabelBottomMargin"] = "(w:YAxisLabelMargin/ThicknessTransform)Number:double";
			metadata["XAxisLabelLeftMargin"] = "(w:XAxisLabelMargin/ThicknessTransform)Number:double";
			metadata["XAxisLabelTopMargin"] = "(w:XAxisLabelMargin/ThicknessTransform)Number:double";
			metadata["XAxisLabelRightMargin"] = "(w:XAxisLabelMargin/ThicknessTransform)Number:double";
			metadata["XAxisLabelBottomMargin"] = "(w:XAxisLabelMargin/ThicknessTransform)Number:double";
			metadata["YAxisTitleLeftMargin"] = "(w:YAxisTitleMargin/ThicknessTransform)Number:double";
			metadata["YAxisTitleTopMargin"] = "(w:YAxisTitleMargin/ThicknessTransform)Number:double";
			metadata["YAxisTitleRightMargin"] = "(w:YAxisTitleMargin/ThicknessTransform)Number:double";
			metadata["YAxisTitleBottomMargin"] = "(w:YAxisTitleMargin/ThicknessTransform)Number:double";
			metadata["XAxisTitleLeftMargin"] = "(w:XAxisTitleMargin/ThicknessTransform)Number:double";
			metadata["XAxisTitleTopMargin"] = "(w:XAxisTitleMargin/ThicknessTransform)Number:double";
			metadata["XAxisTitleRightMargin"] = "(w:XAxisTitleMargin/ThicknessTransform)Number:double";
			metadata["XAxisTitleBottomMargin"] = "(w:XAxisTitleMargin/ThicknessTransform)Number:double";
			// Each text style gets five prefixed entries that all point to a same-named target
			// with TextStyleTransform; the type stays "String".
			metadata["XAxisTitleTextStyle"] = "(p:XAxisTitleTextStyle/TextStyleTransform,w:XAxisTitleTextStyle/TextStyleTransform,s:XAxisTitleTextStyle/TextStyleTransform,k:XAxisTitleTextStyle/TextStyleTransform,wf:XAxisTitleTextStyle/TextStyleTransform)String";
			metadata["YAxisTitleTextStyle"] = "(p:YAxisTitleTextStyle/TextStyleTransform,w:YAxisTitleTextStyle/TextStyleTransform,s:YAxisTitleTextStyle/TextStyleTransform,k:YAxisTitleTextStyle/TextStyleTransform,wf:YAxisTitleTextStyle/TextStyleTransform)String";
			metadata["XAxisLabelTextStyle"] = "(p:XAxisLabelTextStyle/TextStyleTransform,w:XAxisLabelTextStyle/TextStyleTransform,s:XAxisLabelTextStyle/TextStyleTransform,k:XAxisLabelTextStyle/TextStyleTransform,wf:XAxisLabelTextStyle/TextStyleTransform)String";
			metadata["YAxisLabelTextStyle"] = "(p:YAxisLabelTextStyle/TextStyleTransform,w:YAxisLabelTextStyle/TextStyleTransform,s:YAxisLabelTextStyle/TextStyleTransform,k:YAxisLabelTextStyle/TextStyleTransform,wf:YAxisLabelTextStyle/TextStyleTransform)String";
		}



		private static void EnsureMetadata(TypeDescriptionContext context)
		{

			// FillMetadata runs only while the map is null; later calls return the same
			// dictionary.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// This check must come after the map is built, because HasMetadata is passed
			// _metadata.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// The method is internal so that derived metadata classes can chain onto it, as this one
		/// does with DomainChart. Because the base fills the map first, any key written here
		/// overrides the base value.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			Synetors.Controls.Description.DomainChartDescriptionMetadata.FillMetadata(metadata);
			// MethodRef and DataRef entries use a prefix that maps each platform key to the
			// property name without its "Ref" suffix.
			metadata["XAxisFormatLabelRef"] = "(w:XAxisFormatLabel,p:XAxisFormatLabel)MethodRef";
			metadata["YAxisFormatLabelRef"] = "(w:YAxisFormatLabel,p:YAxisFormatLabel)MethodRef";
			// Label margins are listed only per side; their combined names appear only as
			// transform targets in RegisterOtherMetadata.
			metadata["XAxisLabelLeftMargin"] = "Number:double";
			metadata["XAxisLabelTopMargin"] = "Number:double";
			metadata["XAxisLabelRightMargin"] = "Number:double";
			metadata["XAxisLabelBottomMargin"] = "Number:double";
			metadata["YAxisLabelLeftMargin"] = "Number:double";
			metadata["YAxisLabelTopMargin"] = "Number:double";
			metadata["YAxisLabelRightMargin"] = "Number:double";
			metadata["YAxisLabelBottomMargin"] = "Number:double";
			metadata["XAxisLabelTextColor"] = "Brush";
			metadata["YAxisLabelTextColor"] = "Brush";
			metadata["ActualXAxisLabelTextColor"] = "Brush";
			metadata["ActualYAxisLabelTextColor"] = "Brush";
			// Title margins have a combined entry as well as the per-side entries below it.
			metadata["XAxisTitleMargin"] = "Number:double";
			metadata["YAxisTitleMargin"] = "Number:double";
			metadata["XAxisTitleLeftMargin"] = "Number:double";
			metadata["YAxisTitleLeftMargin"] = "Number:double";
			metadata["XAxisTitleTopMargin"] = "Number:double";
			metadata["YAxisTitleTopMargin"] = "Number:double";
			metadata["XAxisTitleRightMargin"] = "Number:double";
			metadata["YAxisTitleRightMargin"] = "Number:double";
			metadata["XAxisTitleBottomMargin"] = "Number:double";
			metadata["YAxisTitleBottomMargin"] = "Number:double";
			metadata["XAxisTitleTextColor"] = "Brush";
			metadata["YAxisTitleTextColor"] = "Brush";
			metadata["XAxisLabelTextStyle"] = "String";
			metadata["YAxisLabelTextStyle"] = "String";
			metadata["XAxisTitleTextStyle"] = "String";
			metadata["YAxisTitleTextStyle"] = "String";
			metadata["XAxisLabelRef"] = "(w:XAxisLabel,p:XAxisLabel)DataRef";
			metadata["YAxisLabelRef"] = "(w:YAxisLabel,p:YAxisLabel)DataRef";
			metadata["XAxisMajorStroke"] = "Brush";
			metadata["YAxisMajorStroke"] = "Brush";
			metadata["XAxisMajorStrokeThickness"] = "Number:double";
			metadata["YAxisMajorStrokeThickness"] = "Number:double";
			metadata["XAxisMinorStrokeThickness"] = "Number:double";
			metadata["YAxisMinorStrokeThickness"] = "Number:double";
			metadata["XAxisStrip"] = "Brush";
			metadata["YAxisStrip"] = "Brush";
			metadata["XAxisStroke"] = "Brush";
			metadata["YAxisStroke"] = "Brush";
			metadata["XAxisStrokeThickness"] = "Number:double";
			metadata["YAxisStrokeThickness"] = "Number:double";
			metadata["XAxisTickLength"] = "Number:double";
			metadata["YAxisTickLength"] = "Number:double";
			metadata["XAxisTickStroke"] = "Brush";
			metadata["YAxisTickStroke"] = "Brush";
			metadata["XAxisTickStrokeThickness"] = "Number:double";
			metadata["YAxisTickStrokeThickness"] = "Number:double";
			metadata["XAxisTitle"] = "String";
			metadata["YAxisTitle"] = "String";
			metadata["XAxisMinorStroke"] = "Brush";
			metadata["YAxisMinorStroke"] = "Brush";
			metadata["XAxisLabelAngle"] = "Number:double";
			metadata["YAxisLabelAngle"] = "Number:double";
			metadata["XAxisExtent"] = "Number:double";
			metadata["YAxisExtent"] = "Number:double";
			metadata["XAxisMaximumExtent"] = "Number:double";
			metadata["YAxisMaximumExtent"] = "Number:double";
			metadata["XAxisMaximumExtentPercentage"] = "Number:double";
			metadata["YAxisMaximumExtentPercentage"] = "Number:double";
			metadata["XAxisTitleAngle"] = "Number:double";
			metadata["YAxisTitleAngle"] = "Number:double";
			metadata["XAxisInverted"] = "Boolean";
			metadata["YAxisInverted"] = "Boolean";
			// Each "ExportedType:string:Name" entry is paired with an "@names" key that lists the
			// allowed values, separated by semicolons. For example, XAxisTitleAlignment accepts
			// Left, Center, Right and Stretch.
			metadata["XAxisTitleAlignment"] = "ExportedType:string:HorizontalAlignment";
			metadata["XAxisTitleAlignment@names"] = "Left;Center;Right;Stretch";
			metadata["YAxisTitleAlignment"] = "ExportedType:string:VerticalAlignment";
			metadata["YAxisTitleAlignment@names"] = "Top;Center;Bottom;Stretch";
			metadata["XAxisLabelHorizontalAlignment"] = "ExportedType:string:HorizontalAlignment";
			metadata["XAxisLabelHorizontalAlignment@names"] = "Left;Center;Right;Stretch";
			metadata["YAxisLabelHorizontalAlignment"] = "ExportedType:string:HorizontalAlignment";
			metadata["YAxisLabelHorizontalAlignment@names"] = "Left;Center;Right;Stretch";
			metadata["XAxisLabelVerticalAlignment"] = "ExportedType:string:VerticalAlignment";
			metadata["XAxisLabelVerticalAlignment@names"] = "Top;Center;Bottom;Stretch";
			metadata["YAxisLabelVerticalAlignment"] = "ExportedType:string:VerticalAlignment";
			metadata["YAxisLabelVerticalAlignment@names"] = "Top;Center;Bottom;Stretch";
			// Visibility lists only Visible and Collapsed.
			metadata["XAxisLabelVisibility"] = "ExportedType:string:Visibility";
			metadata["XAxisLabelVisibility@names"] = "Visible;Collapsed";
			metadata["YAxisLabelVisibility"] = "ExportedType:string:Visibility";
			metadata["YAxisLabelVisibility@names"] = "Visible;Collapsed";
			metadata["YAxisLabelLocation"] = "ExportedType:string:YAxisLabelLocation";
			metadata["YAxisLabelLocation@names"] = "OutsideLeft;OutsideRight;InsideLeft;InsideRight;Auto";
			metadata["XAxisLabelLocation"] = "ExportedType:string:XAxisLabelLocation";
			metadata["XAxisLabelLocation@names"] = "OutsideTop;OutsideBottom;InsideTop;InsideBottom;Auto";
			metadata["XAxisLabelFormat"] = "String";
			// This collection's prefix covers only the w, xam and wf keys, each with
			// ObjectArrayTransform.
			metadata["XAxisLabelFormatSpecifiers"] = "(w:XAxisLabelFormatSpecifiers/ObjectArrayTransform,xam:XAxisLabelFormatSpecifiers/ObjectArrayTransform,wf:XAxisLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			// The "@mustSetInCode" key lists platform names separated by semicolons for the
			// collection above.
			metadata["XAxisLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			metadata["YAxisLabelFormat"] = "String";
			metadata["YAxisLabelFormatSpecifiers"] = "(w:YAxisLabelFormatSpecifiers/ObjectArrayTransform,xam:YAxisLabelFormatSpecifiers/ObjectArrayTransform,wf:YAxisLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
			metadata["YAxisLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
			// This call must stay last, or the plain entries above would overwrite its prefixed
			// forms.
			RegisterOtherMetadata(metadata);
		}
		public static void Register(TypeDescriptionContext context)
		{

			// The base DomainChart metadata is registered first, then this map is built and
			// marked, and only then is it registered under "XYChart".
			Synetors.Controls.Description.DomainChartDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.Register("XYChart", _metadata);
		}
	}
}
