/*
 * Builds the property-type table for DataChartDescription and registers it, together with a
 * constructor, under "DataChart" in a TypeDescriptionContext. The table is kept in one static
 * dictionary that is filled on first use and reused for every context after that. Filling copies
 * the base SeriesViewer entries first, then adds this type's entries, then adds the extra entries
 * from RegisterOtherMetadata. Register runs the base registration before its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class DataChartDescriptionMetadata
	{
		static DataChartDescriptionMetadata()
		{
		}
		
		/// <summary>
		/// Shared by all contexts. It stays null until the first EnsureMetadata call builds it.
		/// </summary>
		static Dictionary<string, string> _metadata;
		
		/// <summary>
		/// Called last by FillMetadata, so these three keys overwrite any same-named entries that
		/// were added before them.
		/// </summary>
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			metadata["_qualifiedName"] = "String:Synetors.Controls.Charts.XamDataChart";
			// The text in parentheses lists prefixed entries, each a property name with a
			// transform, ahead of the base type String. The Height line uses the same layout.
			metadata["Width"] = "(wf:Width/SizeTransform,w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
			metadata["Height"] = "(wf:Height/SizeTransform,w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
		}
		
		/// <summary>
		/// Builds the dictionary only while it is null. A context that already reports this
		/// dictionary returns early; otherwise the context is marked with it. Register goes on to
		/// register the constructor and table whichever way this returns.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			
			if(context.HasMetadata(_metadata))			{
				return;
			}
			context.MarkSeen(_metadata);
		}
		
		/// <summary>
		/// Writes through the indexer, so a key set twice keeps the last value. Because the base
		/// entries go in first, this type's entries win any clash.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			SeriesViewerDescriptionMetadata.FillMetadata(metadata);
			
			metadata["IsSquare"] = "Boolean";
			metadata["WindowScaleHorizontal"] = "Number:double";
			metadata["WindowScaleVertical"] = "Number:double";
			metadata["ActualWindowScaleHorizontal"] = "Number:double";
			metadata["ActualWindowScaleVertical"] = "Number:double";
			metadata["IsHorizontalZoomEnabled"] = "Boolean";
			metadata["IsVerticalZoomEnabled"] = "Boolean";
			metadata["GridMode"] = "ExportedType:string:GridMode";
			// A "@names" key holds the allowed names for the property before the "@", separated by
			// semicolons. Here "None;BeforeSeries;BehindSeries" gives three names.
			metadata["GridMode@names"] = "None;BeforeSeries;BehindSeries";
			metadata["AlignsGridLinesToPixels"] = "Boolean";
			metadata["AutoExpandMarginMaximumValue"] = "Number:double";
			metadata["AutoExpandMarginExtraPadding"] = "Number:double";
			metadata["ShouldSuppressAxisLabelTruncation"] = "Boolean";
			metadata["ShouldAutoExpandMarginForInitialLabels"] = "Boolean";
			metadata["ShouldConsiderAutoRotationForInitialLabels"] = "Boolean";
			metadata["SuppressAutoMarginAndAngleRecalculation"] = "Boolean";
			metadata["AutoMarginAndAngleUpdateMode"] = "ExportedType:string:AutoMarginsAndAngleUpdateMode";
			metadata["AutoMarginAndAngleUpdateMode@names"] = "None;SizeChanging;SizeChangingAndZoom";
			metadata["DefaultAxisStroke"] = "Brush";
			metadata["DefaultAxisMajorStroke"] = "Brush";
			metadata["DefaultAxisMinorStroke"] = "Brush";
			metadata["Axes"] = "Collection:Axis:AxisCollection:Axis";
			metadata["FullAxes"] = "Collection:Axis:AxisCollection:Axis";
			metadata["ActualPlotAreaMarginLeft"] = "Number:double";
			metadata["ActualPlotAreaMarginTop"] = "Number:double";
			metadata["ActualPlotAreaMarginRight"] = "Number:double";
			metadata["ActualPlotAreaMarginBottom"] = "Number:double";
			metadata["ComputedPlotAreaMarginMode"] = "ExportedType:string:ComputedPlotAreaMarginMode";
			metadata["ComputedPlotAreaMarginMode@names"] = "Auto;Series;None";
			metadata["SeriesPlotAreaMarginHorizontalMode"] = "ExportedType:string:SeriesPlotAreaMarginHorizontalMode";
			metadata["SeriesPlotAreaMarginHorizontalMode@names"] = "Auto;LeftMarginRightMargin;LeftBufferRightBuffer;LeftMarginRightBuffer;LeftBufferRightMargin;None";
			metadata["SeriesPlotAreaMarginVerticalMode"] = "ExportedType:string:SeriesPlotAreaMarginVerticalMode";
			metadata["SeriesPlotAreaMarginVerticalMode@names"] = "Auto;BottomMarginTopMargin;BottomBufferTopBuffer;BottomMarginTopBuffer;BottomBufferTopMargin;None";
			metadata["PlotAreaMarginLeft"] = "Number:double";
			metadata["PlotAreaMarginTop"] = "Number:double";
			metadata["PlotAreaMarginRight"] = "Number:double";
			metadata["PlotAreaMarginBottom"] = "Number:double";
			RegisterOtherMetadata(metadata);
		}
		
		/// <summary>
		/// The base SeriesViewer registration runs first, so the base type is handled before
		/// "DataChart" is registered with the finished shared dictionary.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			SeriesViewerDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataChart", () => {return new DataChartDescription();});
			context.Register("DataChart", _metadata);
		}
	}
}
