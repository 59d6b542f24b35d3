/*
 * Converts chart settings between the library's chart model enumerations and the DrawingML chart
 * schema's ST_ value types, in both directions. It also copies line width, fill and dash data from
 * parsed line properties onto chart line and border objects, and writes the schema's CT_ objects
 * back out as XML elements. The ST_-to-model conversions and the InitializeFrom members turn
 * schema values into model settings, while the model-to-ST_ conversions produce schema values. The
 * Save extensions write one element per call and recurse into non-null children in the schema's
 * sequence order, so each opened element is closed by the WriteEndElement at the end of the same
 * method. ResolveForChartType sits between the two sides and narrows a data label position to the
 * ones a given chart type accepts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Drawing = Synetors.Documents.Excel.Drawing;
using Charts = Synetors.Documents.Excel.Charts;
using XML = Synetors.Documents.Core.XMLDataModel;
using System.Resources;
using System.ComponentModel;

using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.Excel.Serialization.XLSX.DTCommon;
using Synetors.Documents.Excel.Serialization.XLSX.DML.CustomGeometry;
using Synetors.Documents.Excel.Serialization.XLSX.DML.GraphColor;
using Synetors.Documents.Excel.Serialization.XLSX.DML.AdvancedEffect;
using Synetors.Documents.Excel.Serialization.XLSX.DML.AEColorTransform;
using Synetors.Documents.Excel.Serialization.XLSX.DML.AELineEnd;
using Synetors.Documents.Excel.Serialization.XLSX.DML.AE3D;
using Synetors.Documents.Excel.Serialization.XLSX.OXPackage.Part;


namespace Synetors.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// All members are extension methods, so call sites read as value.ToX() or
	/// schemaObject.Save(...). Several names are overloaded only by parameter type: both tick mark
	/// conversions are named ToTickMark, and the receiver's type (ST_TickMark or Charts.TickMark)
	/// decides which one runs. The same holds for the many Save overloads and the four
	/// InitializeFrom overloads.
	/// </summary>
	internal static class DMLChartExtensions
	{
		/// <summary>
		/// Maps a schema axis side to the model one to one for t, l, r and b. Only a value outside
		/// those four reaches the default branch, and it becomes Automatic, which To_ST_AxPos later
		/// resolves back to a concrete side.
		/// </summary>
		public static Charts.AxisPosition ToAxisPosition(this ST_AxPos instance)
		{
			switch (instance)
			{
				case ST_AxPos.t:
					return Synetors.Documents.Excel.Charts.AxisPosition.Top;
				case ST_AxPos.l:
					return Synetors.Documents.Excel.Charts.AxisPosition.Left;
				case ST_AxPos.r:
					return Synetors.Documents.Excel.Charts.AxisPosition.Right;
				case ST_AxPos.b:
					return Synetors.Documents.Excel.Charts.AxisPosition.Bottom;
				default:
					return Charts.AxisPosition.Automatic;
			}
		}

		/// <summary>
		/// Produces the schema side for an axis. It returns null for a series axis, meaning no
		/// position value is produced. The four explicit sides map one to one, and Automatic or any
		/// other value is resolved from the axis group and type through GetDefaultAxPos.
		/// </summary>
		public static ST_AxPos? To_ST_AxPos(this Charts.AxisPosition instance, Charts.Axis axis)
		{
			// This check runs before the position switch, so even an explicit Top on a series axis
			// yields null rather than t.
			if (axis.Type == Charts.AxisType.SeriesAxis)
				return null;

			switch (instance)
			{
				case Charts.AxisPosition.Top:
					return ST_AxPos.t;
				case Charts.AxisPosition.Left:
					return ST_AxPos.l;
				case Charts.AxisPosition.Right:
					return ST_AxPos.r;
				case Charts.AxisPosition.Bottom:
					return ST_AxPos.b;
				default:
					// Example: a secondary value axis left at Automatic reaches this line.
					// GetDefaultAxPos sees isPrimary false and isCategoryAxis false, so it returns
					// r.
					return GetDefaultAxPos(axis);
			}
		}

		/// <summary>
		/// Picks the conventional side for an axis with no explicit position. Primary category axes
		/// go to the bottom, secondary category axes to the top, primary value axes to the left,
		/// and every remaining combination to the right.
		/// </summary>
		private static ST_AxPos GetDefaultAxPos(Charts.Axis axis)
		{
			bool isPrimary = axis.AxisGroup == Charts.AxisGroup.Primary;
			bool isSecondary = !isPrimary;
			bool isCategoryAxis = axis.Type == Charts.AxisType.Category;
			// Any axis type other than Category counts as a value axis here. To_ST_AxPos removes
			// series axes before calling, so in practice this covers value axes, plus any further
			// type the model defines.
			bool isValueAxis = !isCategoryAxis;

			// Worked case: AxisGroup.Primary with AxisType.Category makes isPrimary and
			// isCategoryAxis both true, so b is returned. A primary value axis fails the first two
			// tests and returns l. A secondary value axis fails all three tests and falls to r.
			if (isPrimary && isCategoryAxis)
				return ST_AxPos.b;
			else if (isSecondary && isCategoryAxis)
				return ST_AxPos.t;
			else if (isPrimary && isValueAxis)
				return ST_AxPos.l;
			else
				return ST_AxPos.r;
		}

		/// <summary>
		/// Reads a text anchoring value into a title's vertical alignment. b, dist, just and t map
		/// by name, and ctr, together with any value not listed, becomes Center.
		/// </summary>
		public static Charts.VerticalTitleAlignment ToVerticalTitleAlignment(this ST_TextAnchoringType instance)
		{

            switch (instance)
			{
				case ST_TextAnchoringType.b:
					return Charts.VerticalTitleAlignment.Bottom;
				case ST_TextAnchoringType.dist:
					return Charts.VerticalTitleAlignment.Distributed;
				case ST_TextAnchoringType.just:
					return Charts.VerticalTitleAlignment.Justify;
				case ST_TextAnchoringType.t:
					return Charts.VerticalTitleAlignment.Top;
				default:
					return Charts.VerticalTitleAlignment.Center;

			}
		}

		/// <summary>
		/// Inverse of ToVerticalTitleAlignment. Center and any alignment not listed produce ctr, so
		/// the five shared values survive a round trip through both methods unchanged.
		/// </summary>
		public static ST_TextAnchoringType To_ST_TextAnchoringType(this Charts.VerticalTitleAlignment instance)
		{
			switch (instance)
			{
				case Charts.VerticalTitleAlignment.Bottom:
					return ST_TextAnchoringType.b;
				case Charts.VerticalTitleAlignment.Distributed:
					return ST_TextAnchoringType.dist;
				case Charts.VerticalTitleAlignment.Justify:
					return ST_TextAnchoringType.just;
				case Charts.VerticalTitleAlignment.Top:
					return ST_TextAnchoringType.t;
				default:
					return ST_TextAnchoringType.ctr;
			}
		}

		/// <summary>
		/// Marked LosesFidelity because the model distinguishes only none, single and double
		/// underlines. Every other schema underline kind collapses to Single, so it cannot be
		/// restored on save.
		/// </summary>
		[LosesFidelity]
		public static FontUnderlineStyle ToFontUnderlineStyle(this ST_TextUnderlineType instance)
		{
            // Starting from Single means that only the two explicit cases below change the result.
            // For example, dbl gives Double, none gives None, and any other schema value keeps the
            // initial Single.
            FontUnderlineStyle fontUnderlineStyle = FontUnderlineStyle.Single;
			switch (instance)
			{
				case ST_TextUnderlineType.none:
					fontUnderlineStyle = FontUnderlineStyle.None;
					break;
				case ST_TextUnderlineType.dbl:
					fontUnderlineStyle = FontUnderlineStyle.Double;
					break;
                    
			}

            return fontUnderlineStyle;

		}

		/// <summary>
		/// Also marked LosesFidelity. Default yields null, so no underline value is produced at
		/// all. None and Double map exactly, and every other model style, including ones the schema
		/// could express differently, is written as sng.
		/// </summary>
		[LosesFidelity]
		public static ST_TextUnderlineType? To_ST_TextUnderlineType(this FontUnderlineStyle instance)
		{
			switch (instance)
			{
				case FontUnderlineStyle.None:
					return ST_TextUnderlineType.none;
                case FontUnderlineStyle.Double:
                    return ST_TextUnderlineType.dbl;
				case FontUnderlineStyle.Default:
					return null;
				default:
					return ST_TextUnderlineType.sng;
			}

		}

		/// <summary>
		/// circle, rect and shape map to Radial, Rectangular and Path. Any other value is treated
		/// as Linear, which is also the model's value for a gradient that has no path shading.
		/// </summary>
		public static Charts.GradientType ToGradientType(this ST_PathShadeType instance)
		{

            switch (instance)
			{
				case ST_PathShadeType.circle:
					return Charts.GradientType.Radial;
				case ST_PathShadeType.rect:
					return Charts.GradientType.Rectangular;
				case ST_PathShadeType.shape:
					return Charts.GradientType.Path;
				default:
					return Charts.GradientType.Linear;
			}
		}

		/// <summary>
		/// Only path-based gradients have a path shade type, so Linear and any unlisted kind yield
		/// null. A caller must treat null as "no path value" rather than as an error.
		/// </summary>
		public static ST_PathShadeType? To_ST_PathShadeType(this Charts.GradientType instance)
		{
			switch (instance)
			{
				case Charts.GradientType.Path:
					return ST_PathShadeType.shape;
				case Charts.GradientType.Radial:
					return ST_PathShadeType.circle;
				case Charts.GradientType.Rectangular:
					return ST_PathShadeType.rect;
				default:
					return null;
			}
		}

		/// <summary>
		/// Converts a border dash style to a preset dash value. Eleven styles map by name, while
		/// None and any unlisted style yield null, meaning no preset dash is produced for the line.
		/// </summary>
		public static ST_PresetLineDashVal? To_ST_LineWidth(this Synetors.Documents.Excel.Charts.BorderLineStyle instance)
		{
			switch (instance)
			{
				case Synetors.Documents.Excel.Charts.BorderLineStyle.Solid:
					return ST_PresetLineDashVal.solid;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.Dash:
					return ST_PresetLineDashVal.dash;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.DashDot:
					return ST_PresetLineDashVal.dashDot;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.Dot:
					return ST_PresetLineDashVal.dot;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.LargeDash:
					return ST_PresetLineDashVal.lgDash;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.LargeDashDot:
					return ST_PresetLineDashVal.lgDashDot;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.LargeDashDotDot:
					return ST_PresetLineDashVal.lgDashDotDot;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.None:
					return null;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.SysDash:
					return ST_PresetLineDashVal.sysDash;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.SysDashDot:
					return ST_PresetLineDashVal.sysDashDot;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.SysDashDotDot:
					return ST_PresetLineDashVal.sysDashDotDot;
				case Synetors.Documents.Excel.Charts.BorderLineStyle.SysDot:
					return ST_PresetLineDashVal.sysDot;
				default:
					return null;
			}
		}

		/// <summary>
		/// Reads a preset dash back into a border style. All eleven preset values have a case, so
		/// the None default is reached only for a value outside those eleven.
		/// </summary>
		public static Charts.BorderLineStyle ToBorderLineStyle(this ST_PresetLineDashVal instance)
		{
			switch (instance)
			{
				case ST_PresetLineDashVal.dash:
					return Charts.BorderLineStyle.Dash;
				case ST_PresetLineDashVal.dashDot:
					return Charts.BorderLineStyle.DashDot;
				case ST_PresetLineDashVal.dot:
					return Charts.BorderLineStyle.Dot;
				case ST_PresetLineDashVal.lgDash:
					return Charts.BorderLineStyle.LargeDash;
				case ST_PresetLineDashVal.lgDashDot:
					return Charts.BorderLineStyle.LargeDashDot;
				case ST_PresetLineDashVal.lgDashDotDot:
					return Charts.BorderLineStyle.LargeDashDotDot;
				case ST_PresetLineDashVal.solid:
					return Charts.BorderLineStyle.Solid;
				case ST_PresetLineDashVal.sysDash:
					return Charts.BorderLineStyle.SysDash;
				case ST_PresetLineDashVal.sysDashDot:
					return Charts.BorderLineStyle.SysDashDot;
				case ST_PresetLineDashVal.sysDashDotDot:
					return Charts.BorderLineStyle.SysDashDotDot;
				case ST_PresetLineDashVal.sysDot:
					return Charts.BorderLineStyle.SysDot;
				default:
					return Charts.BorderLineStyle.None;
			}
		}

		/// <summary>
		/// Converts the preset through ToBorderLineStyle first and then reinterprets the result as
		/// a LineStyle. Both line enums therefore share the single mapping table above.
		/// </summary>
		public static Charts.LineStyle ToLineStyle(this ST_PresetLineDashVal instance)
		{
			var borderStyle = ToBorderLineStyle(instance);
			return ToLineStyle(borderStyle);
		}

		/// <summary>
		/// Reinterprets a LineStyle as a BorderLineStyle and reuses the border conversion. A style
		/// whose numeric value equals BorderLineStyle.None therefore yields null, just as a border
		/// with no line would.
		/// </summary>
		public static ST_PresetLineDashVal? To_ST_LineWidth(this Synetors.Documents.Excel.Charts.LineStyle instance)
		{
			var borderLineStyle = ToBorderLineStyle(instance);
			return To_ST_LineWidth(borderLineStyle);
		}

		/// <summary>
		/// The integer cast keeps the numeric value, so LineStyle and BorderLineStyle must give the
		/// same number to members that mean the same thing. Adding or reordering members in only
		/// one of the enums would shift every conversion made here without any error.
		/// </summary>
		public static Synetors.Documents.Excel.Charts.LineStyle ToLineStyle(this Synetors.Documents.Excel.Charts.BorderLineStyle instance)
		{
			var result = (Synetors.Documents.Excel.Charts.LineStyle)((int)instance);
			return result;
		}


		/// <summary>
		/// Numeric inverse of ToLineStyle. The same member-by-member alignment between the two
		/// enums is required for the round trip to keep a style intact.
		/// </summary>
		public static Synetors.Documents.Excel.Charts.BorderLineStyle ToBorderLineStyle(this Synetors.Documents.Excel.Charts.LineStyle instance)
		{
			var result = (Synetors.Documents.Excel.Charts.BorderLineStyle)((int)instance);
			return result;
		}

		/// <summary>
		/// Six vertical kinds map by name. horz, together with any value not listed, becomes
		/// Horizontal.
		/// </summary>
		public static Charts.TextDirection ToTextDirection(this ST_TextVerticalType instance)
		{


			switch (instance)
			{
				case ST_TextVerticalType.eaVert:
					return Charts.TextDirection.EastAsianVertical;
				case ST_TextVerticalType.mongolianVert:
					return Charts.TextDirection.MongolianVertical;
				case ST_TextVerticalType.vert:
					return Charts.TextDirection.Vertical;
				case ST_TextVerticalType.vert270:
					return Charts.TextDirection.Vertical270;
				case ST_TextVerticalType.wordArtVert:
					return Charts.TextDirection.WordArtVertical;
				case ST_TextVerticalType.wordArtVertRtl:
					return Charts.TextDirection.WordArtVerticalRtl;
				default:
					return Charts.TextDirection.Horizontal;
			}
		}

		/// <summary>
		/// Mirrors ToTextDirection. Horizontal and any unlisted direction are written as horz, so
		/// the seven shared values round-trip.
		/// </summary>
		public static ST_TextVerticalType To_ST_TextVerticalType(this Charts.TextDirection instance)
		{


			switch (instance)
			{
				case Charts.TextDirection.EastAsianVertical:
					return ST_TextVerticalType.eaVert;
				case Charts.TextDirection.MongolianVertical:
					return ST_TextVerticalType.mongolianVert;
				case Charts.TextDirection.Vertical:
					return ST_TextVerticalType.vert;
				case Charts.TextDirection.Vertical270:
					return ST_TextVerticalType.vert270;
				case Charts.TextDirection.WordArtVertical:
					return ST_TextVerticalType.wordArtVert;
				case Charts.TextDirection.WordArtVerticalRtl:
					return ST_TextVerticalType.wordArtVertRtl;
				default:
					return ST_TextVerticalType.horz;
			}
		}

		/// <summary>
		/// Only overflow maps to Overflow. clip and any other value become Clip.
		/// </summary>
		public static Charts.TextHorizontalOverflow ToTextHorizontalOverflow(this ST_TextHorzOverflowType instance)
		{

			return instance == ST_TextHorzOverflowType.overflow ? Charts.TextHorizontalOverflow.Overflow : Charts.TextHorizontalOverflow.Clip;
		}

		/// <summary>
		/// Two-way mirror of ToTextHorizontalOverflow, so Overflow and Clip round-trip unchanged.
		/// </summary>
		public static ST_TextHorzOverflowType To_ST_TextHorzOverflowType(this Charts.TextHorizontalOverflow instance)
		{
			return instance == Charts.TextHorizontalOverflow.Overflow ? ST_TextHorzOverflowType.overflow : ST_TextHorzOverflowType.clip;
		}

		/// <summary>
		/// overflow and ellipsis map directly. clip and any other value give Clip.
		/// </summary>
		public static Charts.TextVerticalOverflow ToTextVerticalOverflow(this ST_TextVertOverflowType instance)
		{

			switch (instance)
			{
				case ST_TextVertOverflowType.overflow:
					return Charts.TextVerticalOverflow.Overflow;
				case ST_TextVertOverflowType.ellipsis:
					return Charts.TextVerticalOverflow.Ellipsis;
				default:
					return Charts.TextVerticalOverflow.Clip;
			}
		}

		/// <summary>
		/// The default here is ellipsis, not clip. Clip and Overflow are named explicitly, so
		/// Ellipsis and any unlisted value end up as ellipsis.
		/// </summary>
		public static ST_TextVertOverflowType To_ST_TextVertOverflowType(this Charts.TextVerticalOverflow instance)
		{
			switch (instance)
			{
				case Charts.TextVerticalOverflow.Clip:
					return ST_TextVertOverflowType.clip;
				case Charts.TextVerticalOverflow.Overflow:
					return ST_TextVertOverflowType.overflow;
				default:
					return ST_TextVertOverflowType.ellipsis;
			}
		}

		/// <summary>
		/// days shares the default branch, so an unexpected value reads as Days.
		/// </summary>
		public static Charts.TimeUnit ToTimeUnit(this ST_TimeUnit val)
		{
			switch (val)
			{

				case ST_TimeUnit.months:
					return Charts.TimeUnit.Months;
				case ST_TimeUnit.years:
					return Charts.TimeUnit.Years;
				case ST_TimeUnit.days:
				default:
					return Charts.TimeUnit.Days;
			}
		}

		/// <summary>
		/// Days shares the default branch, mirroring ToTimeUnit, so all three units round-trip.
		/// </summary>
		public static ST_TimeUnit To_ST_TimeUnit(this Charts.TimeUnit val)
		{
			switch (val)
			{
				case Charts.TimeUnit.Months:
					return ST_TimeUnit.months;
				case Charts.TimeUnit.Years:
					return ST_TimeUnit.years;
				case Charts.TimeUnit.Days:
				default:
					return ST_TimeUnit.days;
			}
		}

		/// <summary>
		/// Automatic is written as autoZero, and Maximum and Minimum as max and min. Custom and any
		/// unlisted value give null, meaning no ST_Crosses value applies to them.
		/// </summary>
		public static ST_Crosses? To_ST_Crosses(this Charts.AxisCrosses instance)
		{
			switch (instance)
			{
				case Charts.AxisCrosses.Automatic:
					return ST_Crosses.autoZero;
				case Synetors.Documents.Excel.Charts.AxisCrosses.Maximum:
					return ST_Crosses.max;
				case Synetors.Documents.Excel.Charts.AxisCrosses.Minimum:
					return ST_Crosses.min;
				case Charts.AxisCrosses.Custom:
				default:
					return null;
			}
		}

		/// <summary>
		/// autoZero and any other value read back as Automatic. Custom never comes out of this
		/// conversion, because the schema's crosses enumeration has no custom member.
		/// </summary>
		public static Charts.AxisCrosses ToAxisCrosses(this ST_Crosses instance)
		{
			switch (instance)
			{
				case ST_Crosses.max:
					return Charts.AxisCrosses.Maximum;
				case ST_Crosses.min:
					return Charts.AxisCrosses.Minimum;
				case ST_Crosses.autoZero:
				default:
					return Charts.AxisCrosses.Automatic;
			}
		}


		/// <summary>
		/// cross, in and out map by name. none and any unlisted value give None.
		/// </summary>
		public static Charts.TickMark ToTickMark(this ST_TickMark instance)
		{
			switch (instance)
			{
				case ST_TickMark.cross:
					return Charts.TickMark.Cross;
				case ST_TickMark.@in:
					return Charts.TickMark.Inside;
				case ST_TickMark.@out:
					return Charts.TickMark.Outside;
				case ST_TickMark.none:
				default:
					return Charts.TickMark.None;
			}
		}

		/// <summary>
		/// Same method name as the opposite conversion; the receiver type selects which one runs.
		/// None and any unlisted mark produce none.
		/// </summary>
		public static ST_TickMark ToTickMark(this Charts.TickMark instance)
		{
			switch (instance)
			{
				case Charts.TickMark.Cross:
					return ST_TickMark.cross;
				case Charts.TickMark.Inside:
					return ST_TickMark.@in;
				case Charts.TickMark.Outside:
					return ST_TickMark.@out;
				case Charts.TickMark.None:
				default:
					return ST_TickMark.none;
			}
		}

		/// <summary>
		/// high, low and none map by name. nextTo and any other value read as NextToAxis.
		/// </summary>
		public static Charts.TickLabelPosition ToTickLabelPosition(this ST_TickLblPos instance)
		{
			switch (instance)
			{
				case ST_TickLblPos.high:
					return Charts.TickLabelPosition.High;
				case ST_TickLblPos.low:
					return Charts.TickLabelPosition.Low;
				case ST_TickLblPos.none:
					return Charts.TickLabelPosition.None;
				case ST_TickLblPos.nextTo:
				default:
					return Charts.TickLabelPosition.NextToAxis;
			}
		}

		/// <summary>
		/// Mirror of ToTickLabelPosition. NextToAxis and any unlisted position produce nextTo.
		/// </summary>
		public static ST_TickLblPos To_ST_TickLblPos(this Charts.TickLabelPosition instance)
		{
			switch (instance)
			{
				case Charts.TickLabelPosition.None:
					return ST_TickLblPos.none;
				case Charts.TickLabelPosition.Low:
					return ST_TickLblPos.low;
				case Charts.TickLabelPosition.High:
					return ST_TickLblPos.high;
				case Charts.TickLabelPosition.NextToAxis:
				default:
					return ST_TickLblPos.nextTo;
			}
		}

		/// <summary>
		/// ctr and r map to Center and Right. l and any other value read as Left.
		/// </summary>
		public static Charts.TickLabelAlignment ToTickLabelAlignment(this ST_LblAlgn instance)
		{
			switch (instance)
			{
				case ST_LblAlgn.ctr:
					return Charts.TickLabelAlignment.Center;
				case ST_LblAlgn.r:
					return Charts.TickLabelAlignment.Right;
				case ST_LblAlgn.l:
				default:
					return Charts.TickLabelAlignment.Left;
			}
		}

		/// <summary>
		/// Left and any unlisted alignment produce l, mirroring ToTickLabelAlignment.
		/// </summary>
		public static ST_LblAlgn To_ST_LblAlgn(this Charts.TickLabelAlignment instance)
		{
			switch (instance)
			{
				case Charts.TickLabelAlignment.Center:
					return ST_LblAlgn.ctr;
				case Charts.TickLabelAlignment.Right:
					return ST_LblAlgn.r;
				case Charts.TickLabelAlignment.Left:
				default:
					return ST_LblAlgn.l;
			}
		}

		/// <summary>
		/// Copies the line width when one is present, converting the DrawingML EMU value to points.
		/// The fill is reassigned on every call from the line's fill group, which replaces whatever
		/// fill the tick lines held before.
		/// </summary>
		public static void InitializeFrom(this Charts.ChartTickLines igTickLine, CT_LineProperties_DML ln)
		{
			
			if (ln.W != null)
				igTickLine.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);

			igTickLine.Fill = DMLChartUtils.ToFill(ln.Group_Fill);

		}


		/// <summary>
		/// Same as the tick line overload, except that null line properties return early and leave
		/// the grid lines unchanged.
		/// </summary>
		public static void InitializeFrom(this Charts.ChartGridLines igGridLine, CT_LineProperties_DML ln)
		{
			if (ln == null)
				return;
			if (ln.W != null)
				igGridLine.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);

			igGridLine.Fill = DMLChartUtils.ToFill(ln.Group_Fill);
		}


		/// <summary>
		/// cone and pyramid map to the ToPoint shapes, the ToMax values keep their ToMax meaning,
		/// and cylinder maps directly. box and any other value give Box.
		/// </summary>
		public static Charts.BarShape ToBarShape(this ST_Shape instance)
		{
			switch (instance)
			{
				case ST_Shape.cone:
					return Charts.BarShape.ConeToPoint;
				case ST_Shape.coneToMax:
					return Charts.BarShape.ConeToMax;
				case ST_Shape.cylinder:
					return Charts.BarShape.Cylinder;
				case ST_Shape.pyramid:
					return Charts.BarShape.PyramidToPoint;
				case ST_Shape.pyramidToMax:
					return Charts.BarShape.PyramidToMax;
				default:
					return Charts.BarShape.Box;
			}
		}

		/// <summary>
		/// Inverse of ToBarShape. Box and any unlisted shape give box, so the six shapes
		/// round-trip.
		/// </summary>
		public static ST_Shape To_ST_Shape(this Charts.BarShape instance)
		{
			switch (instance)
			{
				case Charts.BarShape.ConeToMax:
					return ST_Shape.coneToMax;
				case Charts.BarShape.ConeToPoint:
					return ST_Shape.cone;
				case Charts.BarShape.Cylinder:
					return ST_Shape.cylinder;
				case Charts.BarShape.PyramidToMax:
					return ST_Shape.pyramidToMax;
				case Charts.BarShape.PyramidToPoint:
					return ST_Shape.pyramid;
				case Charts.BarShape.Box:
				default:
					return ST_Shape.box;
			}
		}

		/// <summary>
		/// minus and plus map by name. both and any other value give Both.
		/// </summary>
		public static Charts.ErrorBarDirection ToErrorBarDirection(this ST_ErrBarType instance)
		{
			switch (instance)
			{
				case ST_ErrBarType.minus:
					return Charts.ErrorBarDirection.Minus;
				case ST_ErrBarType.plus:
					return Charts.ErrorBarDirection.Plus;
				case ST_ErrBarType.both:
				default:
					return Charts.ErrorBarDirection.Both;
			}
		}

		/// <summary>
		/// Plus and Minus map by name. Both and any unlisted direction give both.
		/// </summary>
		public static ST_ErrBarType To_ST_ErrBarType(this Charts.ErrorBarDirection instance)
		{
			switch (instance)
			{
				case Charts.ErrorBarDirection.Plus:
					return ST_ErrBarType.plus;
				case Charts.ErrorBarDirection.Minus:
					return ST_ErrBarType.minus;
				case Charts.ErrorBarDirection.Both:
				default:
					return ST_ErrBarType.both;
			}
		}

		/// <summary>
		/// fixedVal, percentage and stdDev map by name. stdErr shares the default branch, so an
		/// unexpected value reads as StandardError.
		/// </summary>
		public static Charts.ErrorValueType ToErrorValueType(this ST_ErrValType instance)
		{
            switch (instance)
			{
				case ST_ErrValType.fixedVal:
                    return Charts.ErrorValueType.FixedValue;
                case ST_ErrValType.percentage:
					return Charts.ErrorValueType.Percentage;
				case ST_ErrValType.stdDev:
                    return Charts.ErrorValueType.StandardDeviation;
				case ST_ErrValType.stdErr:
				default:
                    return Charts.ErrorValueType.StandardError;
			}
		}

		/// <summary>
		/// StandardError and any unlisted type produce stdErr, mirroring ToErrorValueType.
		/// </summary>
		public static ST_ErrValType To_ST_ErrValType(this Charts.ErrorValueType instance)
		{
			switch (instance)
			{
				case Charts.ErrorValueType.FixedValue:
					return ST_ErrValType.fixedVal;
				case Charts.ErrorValueType.Percentage:
					return ST_ErrValType.percentage;
				case Charts.ErrorValueType.StandardDeviation:
					return ST_ErrValType.stdDev;
				case Charts.ErrorValueType.StandardError:
				default:
					return ST_ErrValType.stdErr;
			}
		}

		/// <summary>
		/// Maps marker symbols name for name. none and any value not listed give None.
		/// </summary>
		public static Charts.MarkerStyle ToMarkerStyle(this ST_MarkerStyle instance)
		{
			switch (instance)
			{
				case ST_MarkerStyle.circle:
					return Charts.MarkerStyle.Circle;
				case ST_MarkerStyle.dash:
					return Charts.MarkerStyle.Dash;
				case ST_MarkerStyle.diamond:
					return Charts.MarkerStyle.Diamond;
				case ST_MarkerStyle.dot:
					return Charts.MarkerStyle.Dot;
				case ST_MarkerStyle.picture:
					return Charts.MarkerStyle.Picture;
				case ST_MarkerStyle.plus:
					return Charts.MarkerStyle.Plus;
				case ST_MarkerStyle.square:
					return Charts.MarkerStyle.Square;
				case ST_MarkerStyle.star:
					return Charts.MarkerStyle.Star;
				case ST_MarkerStyle.triangle:
					return Charts.MarkerStyle.Triangle;
				case ST_MarkerStyle.x:
					return Charts.MarkerStyle.X;
				default:
					return Charts.MarkerStyle.None;
			}
		}

		/// <summary>
		/// Mirrors ToMarkerStyle. None and any unlisted style produce none, so all eleven shared
		/// values, None included, round-trip.
		/// </summary>
		public static ST_MarkerStyle To_ST_MarkerStyle(this Charts.MarkerStyle instance)
		{
			switch (instance)
			{
				case Charts.MarkerStyle.Circle:
					return ST_MarkerStyle.circle;
				case Charts.MarkerStyle.Dash:
					return ST_MarkerStyle.dash;
				case Charts.MarkerStyle.Diamond:
					return ST_MarkerStyle.diamond;
				case Charts.MarkerStyle.Dot:
					return ST_MarkerStyle.dot;
				case Charts.MarkerStyle.Picture:
					return ST_MarkerStyle.picture;
				case Charts.MarkerStyle.Plus:
					return ST_MarkerStyle.plus;
				case Charts.MarkerStyle.Square:
					return ST_MarkerStyle.square;
				case Charts.MarkerStyle.Star:
					return ST_MarkerStyle.star;
				case Charts.MarkerStyle.Triangle:
					return ST_MarkerStyle.triangle;
				case Charts.MarkerStyle.X:
					return ST_MarkerStyle.x;
				case Charts.MarkerStyle.None:
				default:
					return ST_MarkerStyle.none;
			}
		}

		/// <summary>
		/// Maps each preset pattern to the model pattern of the same design. pct5 shares the
		/// default branch, so any unlisted value reads as Pattern5Percent.
		/// </summary>
		public static Charts.PatternType ToPatternType(this ST_PresetPatternVal instance)
		{
			switch (instance)
			{
				case ST_PresetPatternVal.dkDnDiag:
					return Charts.PatternType.PatternDarkDownwardDiagonal;
				case ST_PresetPatternVal.dkHorz:
					return Charts.PatternType.PatternDarkHorizontal;
				case ST_PresetPatternVal.dkUpDiag:
					return Charts.PatternType.PatternDarkUpwardDiagonal;
				case ST_PresetPatternVal.dkVert:
					return Charts.PatternType.PatternDarkVertical;
				case ST_PresetPatternVal.dashDnDiag:
					return Charts.PatternType.PatternDashedDownwardDiagonal;
				case ST_PresetPatternVal.dashHorz:
					return Charts.PatternType.PatternDashedHorizontal;
				case ST_PresetPatternVal.dashUpDiag:
					return Charts.PatternType.PatternDashedUpwardDiagonal;
				case ST_PresetPatternVal.dashVert:
					return Charts.PatternType.PatternDashedVertical;
				case ST_PresetPatternVal.diagBrick:
					return Charts.PatternType.PatternDiagonalBrick;
				case ST_PresetPatternVal.diagCross:
					return Charts.PatternType.PatternDiagonalCross;
				case ST_PresetPatternVal.divot:
					return Charts.PatternType.PatternDivot;
				case ST_PresetPatternVal.dotDmnd:
					return Charts.PatternType.PatternDottedDiamond;
				case ST_PresetPatternVal.dotGrid:
					return Charts.PatternType.PatternDottedGrid;
				case ST_PresetPatternVal.dnDiag:
					return Charts.PatternType.PatternDownwardDiagonal;
				case ST_PresetPatternVal.upDiag:
					return Charts.PatternType.PatternUpwardDiagonal;
				case ST_PresetPatternVal.horzBrick:
					return Charts.PatternType.PatternHorizontalBrick;
				case ST_PresetPatternVal.lgCheck:
					return Charts.PatternType.PatternLargeCheckerBoard;
				case ST_PresetPatternVal.lgConfetti:
					return Charts.PatternType.PatternLargeConfetti;
				case ST_PresetPatternVal.lgGrid:
					return Charts.PatternType.PatternLargeGrid;
				case ST_PresetPatternVal.ltDnDiag:
					return Charts.PatternType.PatternLightDownwardDiagonal;
				case ST_PresetPatternVal.ltHorz:
					return Charts.PatternType.PatternLightHorizontal;
				case ST_PresetPatternVal.ltUpDiag:
					return Charts.PatternType.PatternLightUpwardDiagonal;
				case ST_PresetPatternVal.ltVert:
					return Charts.PatternType.PatternLightVertical;
				case ST_PresetPatternVal.narHorz:
					return Charts.PatternType.PatternNarrowHorizontal;
				case ST_PresetPatternVal.narVert:
					return Charts.PatternType.PatternNarrowVertical;
				case ST_PresetPatternVal.openDmnd:
					return Charts.PatternType.PatternOutlinedDiamond;
				case ST_PresetPatternVal.plaid:
					return Charts.PatternType.PatternPlaid;
				case ST_PresetPatternVal.shingle:
					return Charts.PatternType.PatternShingle;
				case ST_PresetPatternVal.solidDmnd:
					return Charts.PatternType.PatternSolidDiamond;
				case ST_PresetPatternVal.sphere:
					return Charts.PatternType.PatternSphere;
				case ST_PresetPatternVal.smCheck:
					return Charts.PatternType.PatternSmallCheckerBoard;
				case ST_PresetPatternVal.smConfetti:
					return Charts.PatternType.PatternSmallConfetti;
				case ST_PresetPatternVal.smGrid:
					return Charts.PatternType.PatternSmallGrid;
				case ST_PresetPatternVal.trellis:
					return Charts.PatternType.PatternTrellis;
				case ST_PresetPatternVal.weave:
					return Charts.PatternType.PatternWeave;
				case ST_PresetPatternVal.wave:
					return Charts.PatternType.PatternWave;
				case ST_PresetPatternVal.wdDnDiag:
					return Charts.PatternType.PatternWideDownwardDiagonal;
				case ST_PresetPatternVal.wdUpDiag:
					return Charts.PatternType.PatternWideUpwardDiagonal;
				case ST_PresetPatternVal.zigZag:
					return Charts.PatternType.PatternZigZag;
				case ST_PresetPatternVal.cross:
					return Charts.PatternType.PatternCross;
				case ST_PresetPatternVal.horz:
					return Charts.PatternType.PatternHorizontal;
				case ST_PresetPatternVal.vert:
					return Charts.PatternType.PatternVertical;
				case ST_PresetPatternVal.pct10:
					return Charts.PatternType.Pattern10Percent;
				case ST_PresetPatternVal.pct20:
					return Charts.PatternType.Pattern20Percent;
				case ST_PresetPatternVal.pct25:
					return Charts.PatternType.Pattern25Percent;
				case ST_PresetPatternVal.pct30:
					return Charts.PatternType.Pattern30Percent;
				case ST_PresetPatternVal.pct40:
					return Charts.PatternType.Pattern40Percent;
				case ST_PresetPatternVal.pct50:
					return Charts.PatternType.Pattern50Percent;
				case ST_PresetPatternVal.pct60:
					return Charts.PatternType.Pattern60Percent;
				case ST_PresetPatternVal.pct70:
					return Charts.PatternType.Pattern70Percent;
				case ST_PresetPatternVal.pct75:
					return Charts.PatternType.Pattern75Percent;
				case ST_PresetPatternVal.pct80:
					return Charts.PatternType.Pattern80Percent;
				case ST_PresetPatternVal.pct90:
					return Charts.PatternType.Pattern90Percent;
				case ST_PresetPatternVal.pct5:
				default:
					return Charts.PatternType.Pattern5Percent;
			}
		}

		/// <summary>
		/// Exact inverse of ToPatternType. Pattern5Percent and any unlisted pattern produce pct5,
		/// so every pattern listed in both switches round-trips.
		/// </summary>
		public static ST_PresetPatternVal To_ST_PresetPatternVal(this Charts.PatternType instance)
		{
			switch (instance)
			{
				case Charts.PatternType.PatternDarkDownwardDiagonal:
					return ST_PresetPatternVal.dkDnDiag;
				case Charts.PatternType.PatternDarkHorizontal:
					return ST_PresetPatternVal.dkHorz;
				case Charts.PatternType.PatternDarkUpwardDiagonal:
					return ST_PresetPatternVal.dkUpDiag;
				case Charts.PatternType.PatternDarkVertical:
					return ST_PresetPatternVal.dkVert;
				case Charts.PatternType.PatternDashedDownwardDiagonal:
					return ST_PresetPatternVal.dashDnDiag;
				case Charts.PatternType.PatternDashedHorizontal:
					return ST_PresetPatternVal.dashHorz;
				case Charts.PatternType.PatternDashedUpwardDiagonal:
					return ST_PresetPatternVal.dashUpDiag;
				case Charts.PatternType.PatternDashedVertical:
					return ST_PresetPatternVal.dashVert;
				case Charts.PatternType.PatternDiagonalBrick:
					return ST_PresetPatternVal.diagBrick;
				case Charts.PatternType.PatternDiagonalCross:
					return ST_PresetPatternVal.diagCross;
				case Charts.PatternType.PatternDivot:
					return ST_PresetPatternVal.divot;
				case Charts.PatternType.PatternDottedDiamond:
					return ST_PresetPatternVal.dotDmnd;
				case Charts.PatternType.PatternDottedGrid:
					return ST_PresetPatternVal.dotGrid;
				case Charts.PatternType.PatternDownwardDiagonal:
					return ST_PresetPatternVal.dnDiag;
				case Charts.PatternType.PatternUpwardDiagonal:
					return ST_PresetPatternVal.upDiag;
				case Charts.PatternType.PatternHorizontalBrick:
					return ST_PresetPatternVal.horzBrick;
				case Charts.PatternType.PatternLargeCheckerBoard:
					return ST_PresetPatternVal.lgCheck;
				case Charts.PatternType.PatternLargeConfetti:
					return ST_PresetPatternVal.lgConfetti;
				case Charts.PatternType.PatternLargeGrid:
					return ST_PresetPatternVal.lgGrid;
				case Charts.PatternType.PatternLightDownwardDiagonal:
					return ST_PresetPatternVal.ltDnDiag;
				case Charts.PatternType.PatternLightHorizontal:
					return ST_PresetPatternVal.ltHorz;
				case Charts.PatternType.PatternLightUpwardDiagonal:
					return ST_PresetPatternVal.ltUpDiag;
				case Charts.PatternType.PatternLightVertical:
					return ST_PresetPatternVal.ltVert;
				case Charts.PatternType.PatternNarrowHorizontal:
					return ST_PresetPatternVal.narHorz;
				case Charts.PatternType.PatternNarrowVertical:
					return ST_PresetPatternVal.narVert;
				case Charts.PatternType.PatternOutlinedDiamond:
					return ST_PresetPatternVal.openDmnd;
				case Charts.PatternType.PatternPlaid:
					return ST_PresetPatternVal.plaid;
				case Charts.PatternType.PatternShingle:
					return ST_PresetPatternVal.shingle;
				case Charts.PatternType.PatternSolidDiamond:
					return ST_PresetPatternVal.solidDmnd;
				case Charts.PatternType.PatternSphere:
					return ST_PresetPatternVal.sphere;
				case Charts.PatternType.PatternSmallCheckerBoard:
					return ST_PresetPatternVal.smCheck;
				case Charts.PatternType.PatternSmallConfetti:
					return ST_PresetPatternVal.smConfetti;
				case Charts.PatternType.PatternSmallGrid:
					return ST_PresetPatternVal.smGrid;
				case Charts.PatternType.PatternTrellis:
					return ST_PresetPatternVal.trellis;
				case Charts.PatternType.PatternWeave:
					return ST_PresetPatternVal.weave;
				case Charts.PatternType.PatternWave:
					return ST_PresetPatternVal.wave;
				case Charts.PatternType.PatternWideDownwardDiagonal:
					return ST_PresetPatternVal.wdDnDiag;
				case Charts.PatternType.PatternWideUpwardDiagonal:
					return ST_PresetPatternVal.wdUpDiag;
				case Charts.PatternType.PatternZigZag:
					return ST_PresetPatternVal.zigZag;
				case Charts.PatternType.PatternCross:
					return ST_PresetPatternVal.cross;
				case Charts.PatternType.PatternHorizontal:
					return ST_PresetPatternVal.horz;
				case Charts.PatternType.PatternVertical:
					return ST_PresetPatternVal.vert;
				case Charts.PatternType.Pattern10Percent:
					return ST_PresetPatternVal.pct10;
				case Charts.PatternType.Pattern20Percent:
					return ST_PresetPatternVal.pct20;
				case Charts.PatternType.Pattern25Percent:
					return ST_PresetPatternVal.pct25;
				case Charts.PatternType.Pattern30Percent:
					return ST_PresetPatternVal.pct30;
				case Charts.PatternType.Pattern40Percent:
					return ST_PresetPatternVal.pct40;
				case Charts.PatternType.Pattern50Percent:
					return ST_PresetPatternVal.pct50;
				case Charts.PatternType.Pattern60Percent:
					return ST_PresetPatternVal.pct60;
				case Charts.PatternType.Pattern70Percent:
					return ST_PresetPatternVal.pct70;
				case Charts.PatternType.Pattern75Percent:
					return ST_PresetPatternVal.pct75;
				case Charts.PatternType.Pattern80Percent:
					return ST_PresetPatternVal.pct80;
				case Charts.PatternType.Pattern90Percent:
					return ST_PresetPatternVal.pct90;
				case Charts.PatternType.Pattern5Percent:
				default:
					return ST_PresetPatternVal.pct5;
			}
		}

		/// <summary>
		/// stretch and stack map by name. stackScale and any other value read as Scale.
		/// </summary>
		public static Charts.PictureType ToPictureType(this ST_PictureFormat instance)
		{
			switch (instance)
			{
				case ST_PictureFormat.stretch:
					return Charts.PictureType.Stretch;
				case ST_PictureFormat.stack:
					return Charts.PictureType.Stack;
				case ST_PictureFormat.stackScale:
				default:
					return Charts.PictureType.Scale;
			}
		}

		/// <summary>
		/// Scale and any unlisted type produce stackScale, mirroring ToPictureType.
		/// </summary>
		public static ST_PictureFormat To_ST_PictureFormat(this Charts.PictureType instance)
		{
			switch (instance)
			{
				case Charts.PictureType.Stretch:
					return ST_PictureFormat.stretch;
				case Charts.PictureType.Stack:
					return ST_PictureFormat.stack;
				case Charts.PictureType.Scale:
				default:
					return ST_PictureFormat.stackScale;
			}
		}

		/// <summary>
		/// b, l, r, t and tr map by name. Unlike most readers in this class there is no separate
		/// fallback value: b and any unlisted value both give Bottom.
		/// </summary>
		public static Charts.LegendPosition ToLegendPosition(this ST_LegendPos instance)
		{
			switch (instance)
			{
				case ST_LegendPos.b:
					return Charts.LegendPosition.Bottom;
				case ST_LegendPos.l:
					return Charts.LegendPosition.Left;
				case ST_LegendPos.r:
					return Charts.LegendPosition.Right;
				case ST_LegendPos.t:
					return Charts.LegendPosition.Top;
				case ST_LegendPos.tr:
					return Charts.LegendPosition.TopRight;
				default:
					return Charts.LegendPosition.Bottom;
			}
		}

		/// <summary>
		/// Default yields null, so no legend position is produced for it. Bottom shares the default
		/// branch with unlisted positions, so both become b.
		/// </summary>
		public static ST_LegendPos? To_ST_LegendPos(this Charts.LegendPosition instance)
		{
			switch (instance)
			{
				case Charts.LegendPosition.Default:
					return null;
				case Charts.LegendPosition.Left:
					return ST_LegendPos.l;
				case Charts.LegendPosition.Top:
					return ST_LegendPos.t;
				case Charts.LegendPosition.TopRight:
					return ST_LegendPos.tr;
				case Charts.LegendPosition.Right:
					return ST_LegendPos.r;
				case Charts.LegendPosition.Bottom:
				default:
					return ST_LegendPos.b;
			}
		}

		/// <summary>
		/// Every column-oriented chart type listed here, including the 3-D, cylinder, cone and
		/// pyramid column variants, returns col. Every other chart type, for example BarStacked or
		/// ConeBarStacked100, gets bar.
		/// </summary>
		public static ST_BarDir To_ST_BarDir(this Charts.ChartType chartType)
		{
            switch (chartType)
			{
				case Charts.ChartType.Column3D:
				case Charts.ChartType.ColumnClustered:
				case Charts.ChartType.ColumnStacked:
				case Charts.ChartType.ColumnStacked100:
				case Charts.ChartType.Column3DClustered:
				case Charts.ChartType.Column3DStacked:
				case Charts.ChartType.Column3DStacked100:
                case Charts.ChartType.CylinderColClustered:
                case Charts.ChartType.CylinderColStacked:
                case Charts.ChartType.CylinderColStacked100:
                case Charts.ChartType.CylinderCol:
                case Charts.ChartType.ConeColClustered:
                case Charts.ChartType.ConeColStacked:
                case Charts.ChartType.ConeColStacked100:
                case Charts.ChartType.ConeCol:
                case Charts.ChartType.PyramidColClustered:
                case Charts.ChartType.PyramidColStacked:
                case Charts.ChartType.PyramidColStacked100:
                case Charts.ChartType.PyramidCol:
                    return ST_BarDir.col;

				default:
					return ST_BarDir.bar;
			}
		}

		/// <summary>
		/// Splits chart types by how their series are grouped. For example, ConeBarStacked100 is in
		/// the percentStacked list, ColumnStacked in the stacked list, CylinderCol in the standard
		/// list and ColumnClustered in the clustered one.
		/// </summary>
		public static ST_BarGrouping To_ST_BarGrouping(this Charts.ChartType chartType)
		{
            switch (chartType)
			{
                // The plain 3-D column type and the unqualified cylinder, cone and pyramid column
                // types get standard grouping rather than clustered.
                case Charts.ChartType.Column3D:
				case Charts.ChartType.CylinderCol:
				case Charts.ChartType.ConeCol:
				case Charts.ChartType.PyramidCol:
					return ST_BarGrouping.standard;
                case Charts.ChartType.ColumnClustered:
					return ST_BarGrouping.clustered;
                case Charts.ChartType.ColumnStacked:
                case Charts.ChartType.Column3DStacked:
                case Charts.ChartType.BarStacked:
                case Charts.ChartType.Bar3DStacked:
                case Charts.ChartType.CylinderColStacked:
                case Charts.ChartType.CylinderBarStacked:
                case Charts.ChartType.ConeColStacked:
                case Charts.ChartType.ConeBarStacked:
                case Charts.ChartType.PyramidColStacked:
                case Charts.ChartType.PyramidBarStacked:
                    return ST_BarGrouping.stacked;
                case Charts.ChartType.ColumnStacked100:
                case Charts.ChartType.Column3DStacked100:
                case Charts.ChartType.BarStacked100:
                case Charts.ChartType.Bar3DStacked100:
                case Charts.ChartType.CylinderColStacked100:
                case Charts.ChartType.CylinderBarStacked100:
                case Charts.ChartType.ConeColStacked100:
                case Charts.ChartType.ConeBarStacked100:
                case Charts.ChartType.PyramidColStacked100:
                case Charts.ChartType.PyramidBarStacked100:
                    return ST_BarGrouping.percentStacked;
                // Any type not listed, such as Column3DClustered, falls back to clustered, the
                // same value the explicit ColumnClustered case returns.
                default:
                    return ST_BarGrouping.clustered;
            }
		}

		/// <summary>
		/// Public entry point for base chart lines. All of the work is in InitializeChartLineBase,
		/// so the ChartLine overload can share it and then add dash handling.
		/// </summary>
		public static void InitializeFrom(this Charts.ChartLineBase igLine, CT_LineProperties_DML ln, Sheet sheet)
		{

			InitializeChartLineBase(igLine, ln, sheet);


		}

		/// <summary>
		/// Null line properties leave the line untouched. Otherwise the width is converted to
		/// points when present, and the fill is always replaced with the result of ToFill.
		/// </summary>
		private static void InitializeChartLineBase(Charts.ChartLineBase igLine, CT_LineProperties_DML ln, Sheet sheet)
		{
			if (ln == null)
				return;

			if (ln.W != null)
				igLine.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);

            igLine.Fill = DMLChartUtils.ToFill(ln.Group_Fill);
        }

		/// <summary>
		/// Applies the base width and fill first, then overrides the line style only when the line
		/// properties carry a preset dash with a value. Without one, the LineStyle the object
		/// already had is kept.
		/// </summary>
		public static void InitializeFrom(this Charts.ChartLine igLine, CT_LineProperties_DML ln, Sheet sheet)
		{
			InitializeChartLineBase(igLine, ln, sheet);

			if (ln != null)
			{
				if (ln.Group_Dash.PrstDash != null)
				{
					// Val is nullable, so both the preset dash element and its value must be
					// present before the value is converted.
					if (ln.Group_Dash.PrstDash.Val != null)
						igLine.LineStyle = ln.Group_Dash.PrstDash.Val.Value.ToLineStyle();
				}
			}

		}

		/// <summary>
		/// Unlike the line overloads, this method always leaves the border with a LineStyle
		/// assigned. An explicit preset dash takes priority, and otherwise the style comes from
		/// whether a fill was found.
		/// </summary>
		public static void InitializeFrom(this Charts.ChartBorder igBorder, CT_LineProperties_DML ln, Sheet sheet)
		{

			if (ln.W != null)
				igBorder.WidthInPoints = Utilities.EMUToPoints((int)ln.W.Value);

			igBorder.Fill = DMLChartUtils.ToFill(ln.Group_Fill);

			if (ln.Group_Dash.PrstDash != null)
			{
				if (ln.Group_Dash.PrstDash.Val != null)
				{
					igBorder.LineStyle = ln.Group_Dash.PrstDash.Val.Value.ToBorderLineStyle();
					// Returns early so that the fill-based fallback below cannot overwrite the
					// explicit dash style.
					return;
				}
			}

			// Example: a border with a solid fill and no preset dash becomes Solid, while one
			// whose ToFill result is null becomes None, so an unfilled border is not drawn.
			igBorder.LineStyle = igBorder.Fill != null ? Charts.BorderLineStyle.Solid : Charts.BorderLineStyle.None;
		}

		/// <summary>
		/// span and gap map to Interpolated and NotPlotted. zero and any other value read as Zero.
		/// </summary>
		public static Charts.DisplayBlanksAs ToDisplayBlanksAs(this ST_DispBlanksAs instance)
		{
			switch (instance)
			{
				case ST_DispBlanksAs.span:
					return Charts.DisplayBlanksAs.Interpolated;
				case ST_DispBlanksAs.gap:
					return Charts.DisplayBlanksAs.NotPlotted;
				case ST_DispBlanksAs.zero:
				default:
					return Charts.DisplayBlanksAs.Zero;
			}
		}

		/// <summary>
		/// NotPlotted and Interpolated map back to gap and span. Zero and any unlisted value
		/// produce zero.
		/// </summary>
		public static ST_DispBlanksAs To_ST_DispBlanksAs(this Charts.DisplayBlanksAs instance)
		{
			switch (instance)
			{
				case Synetors.Documents.Excel.Charts.DisplayBlanksAs.NotPlotted:
					return ST_DispBlanksAs.gap;
				case Synetors.Documents.Excel.Charts.DisplayBlanksAs.Interpolated:
					return ST_DispBlanksAs.span;

				case Synetors.Documents.Excel.Charts.DisplayBlanksAs.Zero:
				default:
					return ST_DispBlanksAs.zero;
			}
		}

		/// <summary>
		/// Builds a solid fill element whose colour group receives all three outputs of
		/// GetSolidFill. Which of the scheme, system or sRGB slots ends up non-null is decided
		/// entirely there.
		/// </summary>
		public static CT_SolidColorFillProperties To_CT_SolidColorFillProperties(this WorkbookColorInfo colorInfo, Sheet sheet)
		{
            Workbook workbook = sheet.Workbook;
			CT_SolidColorFillProperties properties = new CT_SolidColorFillProperties();

			CT_SchemeColor_DML schemeClr = null;
			CT_SystemColor sysClr = null;
			CT_SRgbColor_DML srgbClr = null;

			DMLChartUtils.GetSolidFill(colorInfo, sheet, out schemeClr, out sysClr, out srgbClr); // gets appropriate color depending on whether IsAutomatic is true or not
			properties.Group.SchemeClr = schemeClr;
			properties.Group.SysClr = sysClr;
			properties.Group.SrgbClr = srgbClr;

			return properties;
		}

		/// <summary>
		/// Turns the fill group into a solid fill of the given colour. The blip, gradient, group,
		/// no-fill and pattern choices are cleared first because the group holds one fill kind at a
		/// time.
		/// </summary>
		public static void InitializeFrom(this EG_FillProperties group, WorkbookColorInfo colorInfo, Sheet sheet)
		{
            Workbook workbook = sheet.Workbook;

			group.BlipFill = null;
			group.GradFill = null;
			group.GrpFill = null;
			group.NoFill = null;
			group.PattFill = null;
			group.SolidFill = To_CT_SolidColorFillProperties(colorInfo, sheet);
		}

		/// <summary>
		/// Resets all six colour choices, then sets exactly one of them, preferring a scheme
		/// colour, then a system colour, then an sRGB colour. If GetSolidFill returns none, the
		/// group stays empty.
		/// </summary>
		public static void InitializeFrom(this EG_ColorChoice_DML group, WorkbookColorInfo colorInfo, Sheet sheet)
		{
            Workbook workbook = sheet.Workbook;

			group.HslClr = null;
			group.PrstClr = null;
			group.ScrgbClr = null;
			group.SchemeClr = null;
			group.SrgbClr = null;
			group.SysClr = null;

			CT_SchemeColor_DML schemeClr = null;
			CT_SRgbColor_DML srgbClr = null;
			CT_SystemColor sysClr = null;

			DMLChartUtils.GetSolidFill(colorInfo, sheet, out schemeClr, out sysClr, out srgbClr); // gets appropriate color depending on whether IsAutomatic is true or not

			// The priority order matters: when GetSolidFill fills more than one output, only the
			// first non-null one in this chain is kept.
			if (schemeClr != null)
				group.SchemeClr = schemeClr;
			else if (sysClr != null)
				group.SysClr = sysClr;
			else if (srgbClr != null)
				group.SrgbClr = srgbClr;
		}

		/// <summary>
		/// Returns the right-to-left flag for a reading order: true for RightToLeft, false for
		/// LeftToRight, and null for Default or any other value, so the flag can stay unset.
		/// </summary>
		public static bool? ToBoolean(this Charts.ReadingOrder readingOrder)
		{
			switch (readingOrder)
			{
				case Charts.ReadingOrder.LeftToRight:
					return false;
				case Charts.ReadingOrder.RightToLeft:
					return true;
				case Charts.ReadingOrder.Default:
				default:
					return null;
			}
		}

		/// <summary>
		/// Five named types map to their schema abbreviations. Linear and any unlisted type produce
		/// linear.
		/// </summary>
		public static ST_TrendlineType To_ST_TrendlineType(this Charts.TrendlineType instance)
		{
			switch (instance)
			{
				case Charts.TrendlineType.Exponential:
					return ST_TrendlineType.exp;
				case Charts.TrendlineType.Logarithmic:
					return ST_TrendlineType.log;
				case Charts.TrendlineType.MovingAverage:
					return ST_TrendlineType.movingAvg;
				case Charts.TrendlineType.Polynomial:
					return ST_TrendlineType.poly;
				case Charts.TrendlineType.Power:
					return ST_TrendlineType.power;
				case Charts.TrendlineType.Linear:
				default:
					return ST_TrendlineType.linear;
			}
		}

		/// <summary>
		/// Every schema trendline type has a case, and anything unexpected also becomes Linear.
		/// </summary>
		public static Charts.TrendlineType To_TrendlineType(this ST_TrendlineType instance)
		{
			switch (instance)
			{
				case ST_TrendlineType.exp:
					return Charts.TrendlineType.Exponential;
				case ST_TrendlineType.linear:
					return Charts.TrendlineType.Linear;
				case ST_TrendlineType.log:
					return Charts.TrendlineType.Logarithmic;
				case ST_TrendlineType.movingAvg:
					return Charts.TrendlineType.MovingAverage;
				case ST_TrendlineType.poly:
					return Charts.TrendlineType.Polynomial;
				case ST_TrendlineType.power:
					return Charts.TrendlineType.Power;
				default:
					return Charts.TrendlineType.Linear;
			}
		}

		/// <summary>
		/// Nine positions map to their schema values. Default, Custom and any other position not
		/// named fall through to outEnd, the same value OutsideEnd produces.
		/// </summary>
		public static ST_DLblPos To_ST_DLblPos(this Charts.DataLabelPosition instance)
		{
			switch (instance)
			{
				case Charts.DataLabelPosition.Above:
					return ST_DLblPos.t;
				case Charts.DataLabelPosition.Below:
					return ST_DLblPos.b;
				case Charts.DataLabelPosition.Left:
					return ST_DLblPos.l;
				case Charts.DataLabelPosition.Right:
					return ST_DLblPos.r;
				case Charts.DataLabelPosition.BestFit:
					return ST_DLblPos.bestFit;
				case Charts.DataLabelPosition.Center:
					return ST_DLblPos.ctr;
				case Charts.DataLabelPosition.InsideBase:
					return ST_DLblPos.inBase;
				case Charts.DataLabelPosition.InsideEnd:
					return ST_DLblPos.inEnd;
				case Charts.DataLabelPosition.OutsideEnd:
					return ST_DLblPos.outEnd;
				default:
					return ST_DLblPos.outEnd;
			}
		}

		/// <summary>
		/// Any value not named reads as Default rather than OutsideEnd, so an unrecognised schema
		/// value is not mistaken for an explicit choice.
		/// </summary>
		public static Charts.DataLabelPosition ToDataLabelPosition(this ST_DLblPos instance)
		{
			switch (instance)
			{
				case ST_DLblPos.inBase:
					return Charts.DataLabelPosition.InsideBase;
				case ST_DLblPos.inEnd:
					return Charts.DataLabelPosition.InsideEnd;
				case ST_DLblPos.ctr:
					return Charts.DataLabelPosition.Center;
				case ST_DLblPos.b:
					return Charts.DataLabelPosition.Below;
				case ST_DLblPos.t:
					return Charts.DataLabelPosition.Above;
				case ST_DLblPos.bestFit:
					return Charts.DataLabelPosition.BestFit;
				case ST_DLblPos.r:
					return Charts.DataLabelPosition.Right;
				case ST_DLblPos.l:
					return Charts.DataLabelPosition.Left;
				case ST_DLblPos.outEnd:
					return Charts.DataLabelPosition.OutsideEnd;
				default:
					return Charts.DataLabelPosition.Default;
			}
		}
		/// <summary>
		/// Narrows a requested label position to one the chart type can use, returning Default when
		/// the request does not fit. Default and Custom pass through untouched. ChartEx types are
		/// settled first, then 3-D, area, surface and radar types, then bar, line, scatter and
		/// bubble types, and finally pie and doughnut types.
		/// </summary>
		public static Synetors.Documents.Excel.Charts.DataLabelPosition ResolveForChartType(this Synetors.Documents.Excel.Charts.DataLabelPosition instance, Synetors.Documents.Excel.Charts.ChartType chartType)
		{
			// Checked first so that Default and Custom are never rewritten, even for chart types
			// that force a fixed position below.
			if (instance == Charts.DataLabelPosition.Default || instance == Synetors.Documents.Excel.Charts.DataLabelPosition.Custom)
				return instance;

			// Only chart types reported as ChartEx enter this switch. A ChartEx type not named
			// below breaks out and continues through the general rules that follow.
			if (WorksheetChart.IsChartEx(chartType))
			{
				switch (chartType)
				{
					// Box and whisker labels keep Left, Right, Above and Below. Anything else, for
					// example Center or InsideEnd, becomes Above.
					case Synetors.Documents.Excel.Charts.ChartType.BoxAndWhisker:
						switch (instance)
						{
							case Synetors.Documents.Excel.Charts.DataLabelPosition.Left:
							case Synetors.Documents.Excel.Charts.DataLabelPosition.Right:
							case Synetors.Documents.Excel.Charts.DataLabelPosition.Above:
							case Synetors.Documents.Excel.Charts.DataLabelPosition.Below:
								return instance;
							default:
								return Synetors.Documents.Excel.Charts.DataLabelPosition.Above;
						}
					// Pareto and histogram charts ignore the request and always get Default.
					case Synetors.Documents.Excel.Charts.ChartType.Pareto:
					case Synetors.Documents.Excel.Charts.ChartType.Histogram:
						return Synetors.Documents.Excel.Charts.DataLabelPosition.Default;
					// Sunburst forces Center regardless of the request; for example, a requested
					// OutsideEnd still comes back as Center.
					case Synetors.Documents.Excel.Charts.ChartType.Sunburst:
						return Synetors.Documents.Excel.Charts.DataLabelPosition.Center;
					// Treemap forces Left regardless of the request, in the same way that sunburst
					// forces Center.
					case Synetors.Documents.Excel.Charts.ChartType.Treemap:
						return Charts.DataLabelPosition.Left;
					// Waterfall keeps Center, InsideBase, InsideEnd and OutsideEnd. Any other
					// request, for example Above, becomes OutsideEnd.
					case Synetors.Documents.Excel.Charts.ChartType.Waterfall:
						switch (instance)
						{
							case Synetors.Documents.Excel.Charts.DataLabelPosition.Center:
							case Synetors.Documents.Excel.Charts.DataLabelPosition.InsideBase:
							case Synetors.Documents.Excel.Charts.DataLabelPosition.InsideEnd:
							case Synetors.Documents.Excel.Charts.DataLabelPosition.OutsideEnd:
								return instance;
							default:
								return Synetors.Documents.Excel.Charts.DataLabelPosition.OutsideEnd;
						}
					// Funnel applies the same rule as waterfall: the four column-style positions
					// are kept, and everything else becomes OutsideEnd.
					case Synetors.Documents.Excel.Charts.ChartType.Funnel:
						switch (instance)
						{
							case Synetors.Documents.Excel.Charts.DataLabelPosition.Center:
							case Synetors.Documents.Excel.Charts.DataLabelPosition.InsideBase:
							case Synetors.Documents.Excel.Charts.DataLabelPosition.InsideEnd:
							case Synetors.Documents.Excel.Charts.DataLabelPosition.OutsideEnd:
								return instance;
							default:
								return Synetors.Documents.Excel.Charts.DataLabelPosition.OutsideEnd;
						}
					// A ChartEx type with no case of its own leaves the switch here and is handled
					// by the general rules below.
					default:
						break;
				}
			}


			// Computed once because it is needed both for the 3-D rule and, after the bar and line
			// checks, for the pie branch.
			bool is3D = WorksheetChart.Is3D(chartType);
			bool isPieOrDoughnut = WorksheetChart.IsPieOrDoughnutChart(chartType);

			// 3-D charts other than pie or doughnut accept no explicit label position, so any
			// request collapses to Default; for example, Column3DClustered with InsideEnd gives
			// Default.
			if (is3D && !isPieOrDoughnut)
				return Charts.DataLabelPosition.Default;

			// Area, surface and radar charts also get Default for every explicit request.
			if (WorksheetChart.IsAreaChart(chartType) ||
				WorksheetChart.IsSurfaceChart(chartType) ||
				WorksheetChart.IsRadarChart(chartType))
				return Charts.DataLabelPosition.Default;

			// isColumn is only needed as the out argument. isBar is what decides whether
			// OutsideEnd is allowed below.
			bool isColumn;
			bool isBar = false;
			bool isBarChart = WorksheetChart.IsBarChart(chartType, out isColumn, out isBar);

			// Bar-family charts keep Center, InsideBase and InsideEnd. OutsideEnd survives only
			// when IsBarChart reports isBar; otherwise it becomes Default, as do all other
			// positions.
			if (isBarChart)
			{
				switch (instance)
				{
					case Charts.DataLabelPosition.Center:
					case Charts.DataLabelPosition.InsideBase:
					case Charts.DataLabelPosition.InsideEnd:
						return instance;
					case Charts.DataLabelPosition.OutsideEnd:
					{
						// Example: a type for which IsBarChart sets isBar true keeps OutsideEnd,
						// while one for which it sets isBar false gets Default.
						if (isBar)
						{
							return instance;
						}
						return Charts.DataLabelPosition.Default;
					}
					default:
						return Charts.DataLabelPosition.Default;
				}
			}

			// Line, scatter and bubble charts keep Center, Left, Right, Above and Below.
			if (WorksheetChart.IsLineChart(chartType, Synetors.Documents.Excel.Charts.ChartTypeContext.Default) ||
				WorksheetChart.IsScatterOrBubbleChart(chartType))
			{
				switch (instance)
				{
					case Charts.DataLabelPosition.Center:
					case Charts.DataLabelPosition.Left:
					case Charts.DataLabelPosition.Right:
					case Charts.DataLabelPosition.Above:
					case Charts.DataLabelPosition.Below:
						return instance;
					default:
						return Charts.DataLabelPosition.Default;
				}
			}

			// Pie and doughnut charts keep Center, OutsideEnd, InsideEnd and BestFit, and anything
			// else becomes Default. 3-D pie types are not stopped by the earlier 3-D rule, so they
			// can reach this branch.
			if (isPieOrDoughnut)
			{
				switch (instance)
				{
					case Charts.DataLabelPosition.Center:
					case Charts.DataLabelPosition.OutsideEnd:
					case Charts.DataLabelPosition.InsideEnd:
					case Charts.DataLabelPosition.BestFit:
						return instance;
					default:
						return Charts.DataLabelPosition.Default;
				}
			}

			// A chart type matched by none of the rules above keeps the requested position
			// unchanged.
			return instance;
		}

		/// <summary>
		/// Reports whether a font carries any setting worth writing. It returns true at the first
		/// property that differs from its unset state, so a font with every enum at Default, no
		/// colour, an empty name and a negative height returns false.
		/// </summary>
		public static bool ShouldSerialize(this IWorkbookFont instance)
		{
			if (instance.Bold != Bold.Default)
				return true;

			if (instance.ColorInfo != null)
				return true;

			// Height counts as set when it is zero or more. Only a negative value is treated as
			// unset.
			if (instance.Height >= 0)
				return true;

			if (instance.Italic != Italic.Default)
				return true;

			if (!string.IsNullOrEmpty(instance.Name))
				return true;

			if (instance.Strikeout != Strikeout.Default)
				return true;

			if (instance.SuperscriptSubscriptStyle != FontSuperscriptSubscriptStyle.Default)
				return true;

			if (instance.UnderlineStyle != FontUnderlineStyle.Default)
				return true;

			return false;
		}

		#region Chart schema extensions

		#region CT_LblAlgn

		/// <summary>
		/// The static Write call starts the element and writes its val attribute, so this method
		/// only adds the closing WriteEndElement. The same Write-then-close pairing is used by
		/// every single-value Save in this class.
		/// </summary>
		public static void Save(this CT_LblAlgn instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LblAlgn.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_LblAlgn

		#region CT_LblOffset

		/// <summary>
		/// Same Write-then-close pairing, carrying the label offset value.
		/// </summary>
		public static void Save(this CT_LblOffset instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LblOffset.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_LblOffset

		#region CT_Skip

		/// <summary>
		/// Same Write-then-close pairing, carrying the skip value.
		/// </summary>
		public static void Save(this CT_Skip instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Skip.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_Skip

		#region CT_DispUnits

		/// <summary>
		/// Writes custUnit, builtInUnit and dispUnitsLbl in that order. Each child is written
		/// whenever it is non-null, so the element holds whatever combination the object carries.
		/// </summary>
		public static void Save(this CT_DispUnits instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.CustUnit != null)
				instance.CustUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/custUnit", null);

			if (instance.BuiltInUnit != null)
				instance.BuiltInUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/builtInUnit");

			if (instance.DispUnitsLbl != null)
				instance.DispUnitsLbl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispUnitsLbl");

			writer.WriteEndElement();
		}

		#endregion // CT_DispUnits

		#region CT_CrossBetween

		/// <summary>
		/// Write-then-close pairing for the crossBetween value.
		/// </summary>
		public static void Save(this CT_CrossBetween instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_CrossBetween.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_CrossBetween

		#region CT_AxisUnit

		/// <summary>
		/// Write-then-close pairing for an axis unit value.
		/// </summary>
		public static void Save(this CT_AxisUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_AxisUnit.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_AxisUnit

		#region CT_BuiltInUnit

		/// <summary>
		/// Write-then-close pairing for the built-in display unit.
		/// </summary>
		public static void Save(this CT_BuiltInUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_BuiltInUnit.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_BuiltInUnit

		#region CT_BarSer

		/// <summary>
		/// Writes a bar series: the shared series elements from Group first, then the bar-specific
		/// children in the schema's sequence order. Every child is optional and skipped when null,
		/// and the element is closed even if it ends up empty.
		/// </summary>
		public static void Save(this CT_BarSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			// Group carries the elements shared by all series kinds and is saved with a null
			// element name rather than with a wrapper name.
			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			// invertIfNegative is a boolean element and passes the c prefix explicitly.
			if (instance.InvertIfNegative != null)
				instance.InvertIfNegative.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/invertIfNegative", "c");

			if (instance.PictureOptions != null)
				instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

			// Each data point becomes its own dPt element, in list order. An empty list writes
			// nothing.
			if (instance.DPt != null)
			{
				foreach (CT_DPt item in instance.DPt)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			// A bar series can carry several trendlines, and each is written as its own trendline
			// element in list order.
			if (instance.Trendline != null)
			{
				foreach (var item in instance.Trendline)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
			}
			// A bar series holds a single error bar set here, unlike area and scatter series,
			// where ErrBars is a list.
			if (instance.ErrBars != null)
				instance.ErrBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");

			// cat is written before val, and both come after the formatting children and before
			// shape.
			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

			// shape is specific to bar series and comes after the data sources, just before
			// extLst.
			if (instance.Shape != null)
				instance.Shape.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/shape");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			// Closes the ser element opened at the start of the method; the method has no early
			// return, so every call writes a balanced element.
			writer.WriteEndElement();
		}

		#endregion // CT_BarSer

		#region CT_LineSer

		/// <summary>
		/// Line series order: shared group, marker, data points, labels, trendlines, error bars,
		/// category and values, then smooth and extensions.
		/// </summary>
		public static void Save(this CT_LineSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.Marker != null)
				instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

			// Each data point becomes its own dPt element in list order; a null list writes none.
			if (instance.DPt != null)
			{
				foreach (CT_DPt ct_dpt in instance.DPt)
					ct_dpt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.Trendline != null)
			{
				foreach (var item in instance.Trendline)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
			}

			// A line series holds a single error bar set, like a bar series.
			if (instance.ErrBars != null)
				instance.ErrBars.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");

			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

			// smooth is a boolean element written with the c prefix, like invertIfNegative and
			// explosion elsewhere in this class.
			if (instance.Smooth != null)
				instance.Smooth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/smooth", "c");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		#endregion // CT_LineSer

		#region CT_PieSer

		/// <summary>
		/// Pie series have no trendlines or error bars. explosion follows the shared group
		/// directly, before the data points.
		/// </summary>
		public static void Save(this CT_PieSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.Explosion != null)
				instance.Explosion.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/explosion", "c");

			if (instance.DPt != null)
			{
				foreach (CT_DPt item in instance.DPt)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		#endregion // CT_PieSer

		#region CT_AreaSer

		/// <summary>
		/// Area series order: shared group, picture options, data points, labels, trendlines, error
		/// bars, category and values, extensions.
		/// </summary>
		public static void Save(this CT_AreaSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.PictureOptions != null)
				instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

			if (instance.DPt != null && instance.DPt.Count > 0)
			{
				foreach (CT_DPt item in instance.DPt)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.Trendline != null)
			{
				foreach (var item in instance.Trendline)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
			}

			// Area series hold ErrBars as a list and write one errBars element per entry, unlike
			// bar and line series.
			if (instance.ErrBars != null)
			{
				foreach (var item in instance.ErrBars)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");
			}

			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		#endregion // CT_AreaSer

		#region CT_SurfaceSer

		/// <summary>
		/// Surface series carry only the shared group, category, values and extensions.
		/// </summary>
		public static void Save(this CT_SurfaceSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.Cat != null)
				instance.Cat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/cat");

			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		#endregion // CT_SurfaceSer

		#region CT_ScatterSer

		/// <summary>
		/// Scatter series use xVal and yVal in place of cat and val, written after the error bars
		/// and before smooth.
		/// </summary>
		public static void Save(this CT_ScatterSer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			if (instance.Marker != null)
				instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

			if (instance.DPt != null)
			{
				foreach (CT_DPt item in instance.DPt)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dPt");
			}

			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			if (instance.Trendline != null)
			{
				foreach (var item in instance.Trendline)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendline");
			}

			// Scatter series can hold several error bar sets, so every non-null entry is written
			// in list order.
			if (instance.ErrBars != null)
			{
				foreach (var item in instance.ErrBars)
				{
					if (item != null)
						item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBars");
				}
			}

			if (instance.XVal != null)
				instance.XVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/xVal");

			if (instance.YVal != null)
				instance.YVal.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/yVal");

			if (instance.Smooth != null)
				instance.Smooth.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/smooth", "c");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");

			writer.WriteEndElement();
		}

		#endregion // CT_ScatterSer

		#region CT_DPt

		/// <summary>
		/// A data point writes its index first, then the per-point settings in schema order:
		/// invertIfNegative, marker, bubble3D, explosion, spPr, pictureOptions.
		/// </summary>
		public static void Save(this CT_DPt instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Idx != null)
				instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");

			if (instance.InvertIfNegative != null)
				instance.InvertIfNegative.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/invertIfNegative", "c");

			if (instance.Marker != null)
				instance.Marker.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/marker");

			if (instance.Bubble3D != null)
				instance.Bubble3D.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bubble3D", "c");

			if (instance.Explosion != null)
				instance.Explosion.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/explosion", "c");

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			if (instance.PictureOptions != null)
				instance.PictureOptions.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pictureOptions");

			writer.WriteEndElement();
		}

		#endregion // CT_DPt

		#region CT_PictureOptions

		/// <summary>
		/// The three applyTo flags come before pictureFormat and pictureStackUnit, matching the
		/// schema sequence.
		/// </summary>
		public static void Save(this CT_PictureOptions instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.ApplyToFront != null)
				instance.ApplyToFront.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/applyToFront", "c");

			if (instance.ApplyToSides != null)
				instance.ApplyToSides.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/applyToSides", "c");

			if (instance.ApplyToEnd != null)
				instance.ApplyToEnd.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/applyToEnd", "c");

			// pictureFormat and pictureStackUnit are written inline with the same Write-then-close
			// pairing that their own Save methods use.
			if (instance.PictureFormat != null)
			{
				CT_PictureFormat.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/chart/pictureFormat", instance.PictureFormat.Val);
				writer.WriteEndElement();
			}

			if (instance.PictureStackUnit != null)
			{
				CT_PictureStackUnit.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/chart/pictureStackUnit", instance.PictureStackUnit.Val);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		#endregion // CT_PictureOptions

		#region CT_Layout

		/// <summary>
		/// An absent manual layout still produces an empty layout element, since this method always
		/// opens and closes it.
		/// </summary>
		public static void Save(this CT_Layout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.ManualLayout != null)
				instance.ManualLayout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/manualLayout");


			writer.WriteEndElement();
		}

		#endregion // CT_Layout

		#region CT_ManualLayout

		/// <summary>
		/// The target and the four mode elements precede the x, y, w and h values.
		/// </summary>
		public static void Save(this CT_ManualLayout instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.LayoutTarget != null)
				instance.LayoutTarget.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layoutTarget");

			if (instance.XMode != null)
				instance.XMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/xMode");

			if (instance.YMode != null)
				instance.YMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/yMode");

			if (instance.WMode != null)
				instance.WMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/wMode");

			if (instance.HMode != null)
				instance.HMode.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/hMode");

			// The numeric position and size values are saved with a null prefix argument, unlike
			// the boolean children elsewhere that pass c.
			if (instance.X != null)
				instance.X.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/x", null);

			if (instance.Y != null)
				instance.Y.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/y", null);

			if (instance.W != null)
				instance.W.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/w", null);

			if (instance.H != null)
				instance.H.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/h", null);


			writer.WriteEndElement();
		}

		#endregion // CT_ManualLayout

		#region CT_LayoutTarget

		/// <summary>
		/// Write-then-close pairing for the layout target value.
		/// </summary>
		public static void Save(this CT_LayoutTarget instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LayoutTarget.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_LayoutTarget

		#region CT_LayoutMode

		/// <summary>
		/// Write-then-close pairing for a layout mode. The same method serves xMode, yMode, wMode
		/// and hMode.
		/// </summary>
		public static void Save(this CT_LayoutMode instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LayoutMode.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_LayoutMode

		#region CT_Tx

		/// <summary>
		/// Writes each non-null text source: the cell reference first, then the rich text.
		/// </summary>
		public static void Save(this CT_Tx instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.StrRef != null)
				instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");

			if (instance.Rich != null)
				instance.Rich.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/rich");

			writer.WriteEndElement();
		}

		#endregion // CT_Tx

		#region CT_StrRef

		/// <summary>
		/// Writes the formula f as a text value with the c prefix, then the cached string values.
		/// </summary>
		public static void Save(this CT_StrRef instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.F != null)
				instance.F.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/f", "c");

			if (instance.StrCache != null)
				instance.StrCache.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strCache");

			writer.WriteEndElement();
		}

		#endregion // CT_StrRef

		#region CT_StrData

		/// <summary>
		/// ptCount is computed from the list, not stored. For three entries it is written as 3,
		/// followed by three pt elements. A null list writes neither ptCount nor points.
		/// </summary>
		public static void Save(this CT_StrData instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Pt != null)
			{
				CT_UnsignedInt ptCount = new CT_UnsignedInt() { Val = (uint)instance.Pt.Count };
				ptCount.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ptCount", "c");

				foreach (CT_StrVal pt in instance.Pt)
					pt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pt");
			}

			writer.WriteEndElement();
		}

		#endregion // CT_StrData

		#region CT_StrVal

		/// <summary>
		/// The point's idx travels as an attribute through Write, and its text is the v child,
		/// which is omitted when V is null.
		/// </summary>
		public static void Save(this CT_StrVal instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_StrVal.Write(partManager, elementName, instance.Idx);

			if (instance.V != null)
				instance.V.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/v", "c");

			writer.WriteEndElement();
		}

		#endregion // CT_StrVal

		#region CT_DispUnitsLbl

		/// <summary>
		/// Children follow the schema order layout, tx, spPr, txPr.
		/// </summary>
		public static void Save(this CT_DispUnitsLbl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
            
			if (instance.Layout != null)
				instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

			if (instance.Tx != null)
				instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");


			writer.WriteEndElement();
		}

		#endregion // CT_DispUnitsLbl

		#region CT_ScatterChart

		/// <summary>
		/// Writes the scatter style, varyColors, all series in list order, the chart-level labels
		/// and finally the axis ids.
		/// </summary>
		public static void Save(this CT_ScatterChart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.ScatterStyle != null)
				instance.ScatterStyle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/scatterStyle");

			if (instance.VaryColors != null)
				instance.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");

			// An indexed loop over Ser; each series writes its own ser element in list order.
			if (instance.Ser != null)
			{
				for (int iCount = 0; iCount < instance.Ser.Count; iCount++)
				{
					instance.Ser[iCount].Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
				}
			}
			if (instance.DLbls != null)
				instance.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

			// Each axis id is its own axId element, written last in this chart element.
			if (instance.AxId != null)
			{
				foreach (var item in instance.AxId)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/axId", "c");
			}

			writer.WriteEndElement();
		}

		#endregion // CT_ScatterChart	

		#region CT_ScatterStyle

		/// <summary>
		/// Write-then-close pairing for the scatter style.
		/// </summary>
		public static void Save(this CT_ScatterStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_ScatterStyle.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_ScatterStyle

		#region CT_SerTx 

		/// <summary>
		/// Series text: a cell reference, a literal v value, or both when both are set.
		/// </summary>
		public static void Save(this CT_SerTx instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.StrRef != null)
				instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");

			if (instance.V != null)
				instance.V.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/v", "c");

			writer.WriteEndElement();
		}

		#endregion // CT_SerTx

		#region CT_DLbls

		/// <summary>
		/// Individual labels come first, then the delete flag, the shared label settings in Group,
		/// and finally an extension list.
		/// </summary>
		public static void Save(this CT_DLbls instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.DLbl != null && instance.DLbl.Count > 0)
				foreach (var item in instance.DLbl)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbl");

			if (instance.Delete != null)
				instance.Delete.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/delete", "c");

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			// Extensions are written inline under a c-prefixed extLst, each receiving
			// typeof(CT_DLbls) as its context argument. A null or empty list writes no extLst
			// element.
			if (instance.ExtLst != null && instance.ExtLst.List.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/extLst", "c");
				foreach (var ext in instance.ExtLst.List)
					ext.Save(partManager, saveManager, writer, typeof(CT_DLbls));
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		#endregion // CT_DLbls

		#region CT_Trendline

		/// <summary>
		/// Trendline children in schema order: name, spPr, type, order, period, forward, backward,
		/// intercept, the two display flags, and the label.
		/// </summary>
		public static void Save(this CT_Trendline instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			// The trendline name is plain text and is written as a value element rather than
			// through a Save overload.
			if (instance.Name != null)
				instance.Name.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/name", "c");

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			if (instance.TrendlineType != null)
				instance.TrendlineType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendlineType");

			if (instance.Order != null)
				instance.Order.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/order");

			if (instance.Period != null)
				instance.Period.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/period");

			// The forecast distances and the intercept are saved with a null prefix argument.
			if (instance.Forward != null)
				instance.Forward.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/forward", null);

			if (instance.Backward != null)
				instance.Backward.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/backward", null);

			if (instance.Intercept != null)
				instance.Intercept.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/intercept", null);

			// dispRSqr and dispEq are boolean elements written with the c prefix.
			if (instance.DispRSqr != null)
				instance.DispRSqr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispRSqr", "c");

			if (instance.DispEq != null)
				instance.DispEq.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dispEq", "c");

			if (instance.TrendlineLbl != null)
				instance.TrendlineLbl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/trendlineLbl");

			writer.WriteEndElement();
		}

		#endregion // CT_Trendline

		#region CT_Order

		/// <summary>
		/// Write-then-close pairing for a polynomial order.
		/// </summary>
		public static void Save(this CT_Order instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Order.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_Order

		#region CT_ErrBars

		/// <summary>
		/// Error bar children in schema order: direction, bar type, value type, end cap flag, plus
		/// and minus sources, fixed value, and shape properties.
		/// </summary>
		public static void Save(this CT_ErrBars instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.ErrDir != null)
				instance.ErrDir.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errDir");

			if (instance.ErrBarType != null)
				instance.ErrBarType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errBarType");

			if (instance.ErrValType != null)
				instance.ErrValType.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/errValType");

			if (instance.NoEndCap != null)
				instance.NoEndCap.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/noEndCap", "c");

			if (instance.Plus != null)
				instance.Plus.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/plus");

			if (instance.Minus != null)
				instance.Minus.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/minus");

			if (instance.Val != null)
				instance.Val.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/val", null);

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}

		#endregion // CT_ErrBars

		#region CT_AxDataSource

		/// <summary>
		/// Each non-null source is written in turn: multi-level strings, numeric reference, numeric
		/// literal, string reference, string literal.
		/// </summary>
		public static void Save(this CT_AxDataSource instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.MultiLvlStrRef != null)
				instance.MultiLvlStrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/multiLvlStrRef");

			if (instance.NumRef != null)
				instance.NumRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numRef");

			if (instance.NumLit != null)
				instance.NumLit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numLit");

			if (instance.StrRef != null)
				instance.StrRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strRef");

			if (instance.StrLit != null)
				instance.StrLit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/strLit");

			writer.WriteEndElement();
		}

		#endregion // CT_AxDataSource

		#region CT_NumDataSource

		/// <summary>
		/// numRef then numLit, each written only when set.
		/// </summary>
		public static void Save(this CT_NumDataSource instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.NumRef != null)
				instance.NumRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numRef");

			if (instance.NumLit != null)
				instance.NumLit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numLit");

			writer.WriteEndElement();
		}

		#endregion // CT_NumDataSource

		#region CT_Shape_Chart

		/// <summary>
		/// Write-then-close pairing for the bar shape.
		/// </summary>
		public static void Save(this CT_Shape_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Shape_Chart.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_Shape_Chart

		#region CT_CustomGeometry2D

		/// <summary>
		/// Geometry lists in order avLst, gdLst, ahLst, cxnLst, rect, pathLst. These children use
		/// the DrawingML main namespace rather than the chart namespace.
		/// </summary>
		public static void Save(this CT_CustomGeometry2D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.AvLst != null)
				instance.AvLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/avLst");

			if (instance.GdLst != null)
				instance.GdLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gdLst");

			if (instance.AhLst != null)
				instance.AhLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ahLst");

			if (instance.CxnLst != null)
				instance.CxnLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cxnLst");

			if (instance.Rect != null)
				instance.Rect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rect");

			if (instance.PathLst != null)
				instance.PathLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pathLst");

			writer.WriteEndElement();
		}

		#endregion // CT_CustomGeometry2D

		#region CT_BlipFillProperties_DML

		/// <summary>
		/// Write emits the dpi and rotWithShape attributes. The blip, source rectangle and fill
		/// mode group follow as children.
		/// </summary>
		public static void Save(this CT_BlipFillProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_BlipFillProperties_DML.Write(partManager, elementName, instance.Dpi, instance.RotWithShape);

			if (instance.Blip != null)
				instance.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");

			if (instance.SrcRect != null)
				instance.SrcRect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/srcRect");

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_BlipFillProperties_DML

		#region CT_PatternFillProperties

		/// <summary>
		/// The preset pattern is an attribute, and the foreground and background colours follow as
		/// children.
		/// </summary>
		public static void Save(this CT_PatternFillProperties instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PatternFillProperties.Write(partManager, elementName, instance.Prst);

			if (instance.FgClr != null)
				instance.FgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fgClr");

			if (instance.BgClr != null)
				instance.BgClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bgClr");

			writer.WriteEndElement();
		}

		#endregion // CT_PatternFillProperties

		#region CT_EffectList

		/// <summary>
		/// Effects in schema order: blur, fill overlay, glow, inner shadow, outer shadow, preset
		/// shadow, reflection, soft edge.
		/// </summary>
		public static void Save(this CT_EffectList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Blur != null)
				instance.Blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");

			if (instance.FillOverlay != null)
				instance.FillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");

			if (instance.Glow != null)
				instance.Glow.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/glow");

			if (instance.InnerShdw != null)
				instance.InnerShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/innerShdw");

			if (instance.OuterShdw != null)
				instance.OuterShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/outerShdw");

			if (instance.PrstShdw != null)
				instance.PrstShdw.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstShdw");

			if (instance.Reflection != null)
				instance.Reflection.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/reflection");

			if (instance.SoftEdge != null)
				instance.SoftEdge.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/softEdge");

			writer.WriteEndElement();
		}

		#endregion // CT_EffectList

		#region CT_EffectContainer

		/// <summary>
		/// Name and type go into attributes, and the contained effects come from Group.
		/// </summary>
		public static void Save(this CT_EffectContainer instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_EffectContainer.Write(partManager, elementName, instance.Name, instance.Type);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_EffectContainer

		#region CT_Scene3D

		/// <summary>
		/// Children in order: camera, lightRig, backdrop, extLst.
		/// </summary>
		public static void Save(this CT_Scene3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Camera != null)
				instance.Camera.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/camera");

			if (instance.LightRig != null)
				instance.LightRig.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lightRig");

			if (instance.Backdrop != null)
				instance.Backdrop.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/backdrop");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		#endregion // CT_Scene3D

		#region CT_Shape3D

		/// <summary>
		/// Write emits the contour width, extrusion height, material and z attributes. Bevels,
		/// colours and extensions follow.
		/// </summary>
		public static void Save(this CT_Shape3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Shape3D.Write(partManager, elementName, instance.ContourW, instance.ExtrusionH, instance.PrstMaterial, instance.Z);

			if (instance.BevelT != null)
				instance.BevelT.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevelT");

			if (instance.BevelB != null)
				instance.BevelB.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevelB");

			if (instance.ExtrusionClr != null)
				instance.ExtrusionClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extrusionClr");

			if (instance.ContourClr != null)
				instance.ContourClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/contourClr");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		#endregion // CT_Shape3D

		#region CT_OfficeArtExtensionList

		/// <summary>
		/// The extensions come from Group, saved without a wrapper name.
		/// </summary>
		public static void Save(this CT_OfficeArtExtensionList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_OfficeArtExtensionList

		#region CT_GeomGuideList

		/// <summary>
		/// Guides go inside an inner gdLst element, which is written only when at least one guide
		/// exists; otherwise the outer element is left empty.
		/// </summary>
		public static void Save(this CT_GeomGuideList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Gd != null && instance.Gd.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/gdLst", "a");
				foreach (var item in instance.Gd)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gd");
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		#endregion // CT_GeomGuideList

		#region CT_ComplementTransform

		/// <summary>
		/// This transform has no attributes or children, so the empty element is its whole content.
		/// </summary>
		public static void Save(this CT_ComplementTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_ComplementTransform

		#region CT_InverseTransform

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_InverseTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_InverseTransform

		#region CT_GrayscaleTransform

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_GrayscaleTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_GrayscaleTransform

		#region CT_GammaTransform

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_GammaTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_GammaTransform

		#region CT_InverseGammaTransform

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_InverseGammaTransform instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_InverseGammaTransform

		#region CT_Blip_DML

		/// <summary>
		/// Write emits the compression state attribute. The effect children follow in a fixed order
		/// ending with extLst.
		/// </summary>
		public static void Save(this CT_Blip_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Blip_DML.Write(partManager, elementName, instance.CState);

			if (instance.AlphaBiLevel != null)
				instance.AlphaBiLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel");

			if (instance.AlphaCeiling != null)
				instance.AlphaCeiling.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling");

			if (instance.AlphaFloor != null)
				instance.AlphaFloor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaFloor");

			if (instance.AlphaInv != null)
				instance.AlphaInv.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaInv");

			if (instance.AlphaMod != null)
				instance.AlphaMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaMod");

			if (instance.AlphaModFix != null)
				instance.AlphaModFix.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaModFix");

			if (instance.AlphaRepl != null)
				instance.AlphaRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaRepl");

			if (instance.BiLevel != null)
				instance.BiLevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/biLevel");

			if (instance.Blur != null)
				instance.Blur.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur");

			if (instance.ClrChange != null)
				instance.ClrChange.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrChange");

			if (instance.ClrRepl != null)
				instance.ClrRepl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrRepl");

			if (instance.Duotone != null)
				instance.Duotone.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/duotone");

			if (instance.FillOverlay != null)
				instance.FillOverlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay");

			if (instance.Grayscl != null)
				instance.Grayscl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/grayscl");

			if (instance.Hsl != null)
				instance.Hsl.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hsl");

			if (instance.Lum != null)
				instance.Lum.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lum");

			if (instance.Tint != null)
				instance.Tint.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tint");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		#endregion // CT_Blip_DML

		#region CT_AlphaBiLevelEffect

		/// <summary>
		/// Write-then-close pairing carrying the threshold.
		/// </summary>
		public static void Save(this CT_AlphaBiLevelEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_AlphaBiLevelEffect.Write(partManager, elementName, instance.Thresh);
			writer.WriteEndElement();
		}

		#endregion // CT_AlphaBiLevelEffect

		#region CT_AlphaCeiling

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_AlphaCeilingEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_AlphaCeiling

		#region CT_AlphaFloor

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_AlphaFloorEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_AlphaFloor

		#region CT_AlphaInverseEffect

		/// <summary>
		/// The inverse effect's optional colour comes from Group.
		/// </summary>
		public static void Save(this CT_AlphaInverseEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_AlphaInverseEffect

		#region CT_AlphaModulateFixedEffect

		/// <summary>
		/// Write-then-close pairing carrying the amount.
		/// </summary>
		public static void Save(this CT_AlphaModulateFixedEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_AlphaModulateFixedEffect.Write(partManager, elementName, instance.Amt);
			writer.WriteEndElement();
		}

		#endregion // CT_AlphaModulateFixedEffect

		#region CT_AlphaReplaceEffect

		/// <summary>
		/// Write-then-close pairing carrying the replacement alpha.
		/// </summary>
		public static void Save(this CT_AlphaReplaceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_AlphaReplaceEffect.Write(partManager, elementName, instance.A);
			writer.WriteEndElement();
		}

		#endregion // CT_AlphaReplaceEffect		

		#region CT_BiLevelEffect

		/// <summary>
		/// Write-then-close pairing carrying the threshold.
		/// </summary>
		public static void Save(this CT_BiLevelEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_BiLevelEffect.Write(partManager, elementName, instance.Thresh);
			writer.WriteEndElement();
		}

		#endregion // CT_BiLevelEffect

		#region CT_BlurEffect

		/// <summary>
		/// Write-then-close pairing carrying the grow flag and the radius.
		/// </summary>
		public static void Save(this CT_BlurEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_BlurEffect.Write(partManager, elementName, instance.Grow, instance.Rad);
			writer.WriteEndElement();
		}

		#endregion // CT_BlurEffect

		#region CT_ColorChangeEffect

		/// <summary>
		/// The useA attribute is written first, then the from and to colours.
		/// </summary>
		public static void Save(this CT_ColorChangeEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_ColorChangeEffect.Write(partManager, elementName, instance.UseA);

			if (instance.ClrFrom != null)
				instance.ClrFrom.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrFrom");

			if (instance.ClrTo != null)
				instance.ClrTo.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrTo");

			writer.WriteEndElement();
		}

		#endregion // CT_ColorChangeEffect

		#region CT_ColorReplaceEffect

		/// <summary>
		/// The replacement colour comes from Group.
		/// </summary>
		public static void Save(this CT_ColorReplaceEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_ColorReplaceEffect

		#region CT_DuotoneEffect

		/// <summary>
		/// The duotone colours come from Group.
		/// </summary>
		public static void Save(this CT_DuotoneEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_DuotoneEffect

		#region CT_FillOverlayEffect

		/// <summary>
		/// The blend mode attribute is written first, then the fill from Group.
		/// </summary>
		public static void Save(this CT_FillOverlayEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_FillOverlayEffect.Write(partManager, elementName, instance.Blend);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_FillOverlayEffect

		#region CT_GrayscaleEffect

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_GrayscaleEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_GrayscaleEffect

		#region CT_HSLEffect

		/// <summary>
		/// Write-then-close pairing carrying hue, luminance and saturation.
		/// </summary>
		public static void Save(this CT_HSLEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_HSLEffect.Write(partManager, elementName, instance.Hue, instance.Lum, instance.Sat);
			writer.WriteEndElement();
		}

		#endregion // CT_HSLEffect		

		#region CT_EffectReference

		/// <summary>
		/// Write-then-close pairing carrying the ref attribute.
		/// </summary>
		public static void Save(this CT_EffectReference instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_EffectReference.Write(partManager, elementName, instance.Ref);
			writer.WriteEndElement();
		}

		#endregion // CT_EffectReference

		#region CT_AlphaOutsetEffect

		/// <summary>
		/// Write-then-close pairing carrying the radius.
		/// </summary>
		public static void Save(this CT_AlphaOutsetEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_AlphaOutsetEffect.Write(partManager, elementName, instance.Rad);
			writer.WriteEndElement();
		}

		#endregion // CT_AlphaOutsetEffect

		#region CT_BlendEffect

		/// <summary>
		/// The blend attribute is written first, then the effect container child.
		/// </summary>
		public static void Save(this CT_BlendEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_BlendEffect.Write(partManager, elementName, instance.Blend);

			if (instance.Cont != null)
				instance.Cont.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cont");

			writer.WriteEndElement();
		}

		#endregion // CT_BlendEffect

		#region CT_FillEffect

		/// <summary>
		/// The fill comes from Group.
		/// </summary>
		public static void Save(this CT_FillEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_FillEffect

		#region CT_GlowEffect

		/// <summary>
		/// The radius attribute is written first, then the glow colour from Group.
		/// </summary>
		public static void Save(this CT_GlowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_GlowEffect.Write(partManager, elementName, instance.Rad);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_GlowEffect

		#region CT_InnerShadowEffect

		/// <summary>
		/// Blur radius, direction and distance go into attributes, and the shadow colour comes from
		/// Group.
		/// </summary>
		public static void Save(this CT_InnerShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_InnerShadowEffect.Write(partManager, elementName, instance.BlurRad, instance.Dir, instance.Dist);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_InnerShadowEffect

		#region CT_OuterShadowEffect

		/// <summary>
		/// All nine outer shadow attributes go through one Write call, and the colour follows from
		/// Group.
		/// </summary>
		public static void Save(this CT_OuterShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_OuterShadowEffect.Write(partManager, elementName, instance.Algn, instance.BlurRad, instance.Dir, instance.Dist, instance.Kx, instance.Ky, instance.RotWithShape, instance.Sx, instance.Sy);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_OuterShadowEffect

		#region CT_PresetShadowEffect

		/// <summary>
		/// Direction, distance and preset go into attributes, and the colour comes from Group.
		/// </summary>
		public static void Save(this CT_PresetShadowEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PresetShadowEffect.Write(partManager, elementName, instance.Dir, instance.Dist, instance.Prst);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_PresetShadowEffect

		#region CT_ReflectionEffect

		/// <summary>
		/// All fourteen reflection attributes go through one Write call. The element has no
		/// children.
		/// </summary>
		public static void Save(this CT_ReflectionEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_ReflectionEffect.Write(partManager, elementName, instance.Algn, instance.BlurRad, instance.Dir, instance.Dist, instance.EndA, instance.EndPos, instance.FadeDir, instance.Kx, instance.Ky, instance.RotWithShape, instance.StA, instance.StPos, instance.Sx, instance.Sy);
			writer.WriteEndElement();
		}

		#endregion // CT_ReflectionEffect

		#region CT_RelativeOffsetEffect

		/// <summary>
		/// Write-then-close pairing carrying the tx and ty offsets.
		/// </summary>
		public static void Save(this CT_RelativeOffsetEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_RelativeOffsetEffect.Write(partManager, elementName, instance.Tx, instance.Ty);
			writer.WriteEndElement();
		}

		#endregion // CT_RelativeOffsetEffect

		#region CT_SoftEdgesEffect

		/// <summary>
		/// Write-then-close pairing carrying the radius.
		/// </summary>
		public static void Save(this CT_SoftEdgesEffect instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_SoftEdgesEffect.Write(partManager, elementName, instance.Rad);
			writer.WriteEndElement();
		}

		#endregion // CT_SoftEdgesEffect	

		#region CT_DashStopList

		/// <summary>
		/// Each dash stop becomes its own ds element. An empty or null list writes an empty
		/// container.
		/// </summary>
		public static void Save(this CT_DashStopList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Ds != null && instance.Ds.Count > 0)
				foreach (var item in instance.Ds)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ds");

			writer.WriteEndElement();
		}

		#endregion // CT_DashStopList

		#region CT_LineJoinRound

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_LineJoinRound instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_LineJoinRound

		#region CT_LineJoinBevel

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_LineJoinBevel instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_LineJoinBevel

		#region CT_Camera

		/// <summary>
		/// Field of view, zoom and preset go into attributes, and the optional rotation follows as
		/// a child.
		/// </summary>
		public static void Save(this CT_Camera instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Camera.Write(partManager, elementName, instance.Fov, instance.Zoom, instance.Prst);

			if (instance.Rot != null)
				instance.Rot.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rot");

			writer.WriteEndElement();
		}

		#endregion // CT_Camera

		#region CT_LightRig

		/// <summary>
		/// Direction and rig go into attributes, and the optional rotation follows as a child.
		/// </summary>
		public static void Save(this CT_LightRig instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LightRig.Write(partManager, elementName, instance.Dir, instance.Rig);

			if (instance.Rot != null)
				instance.Rot.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rot");

			writer.WriteEndElement();
		}

		#endregion // CT_LightRig

		#region CT_Backdrop

		/// <summary>
		/// Children in order: anchor point, normal and up vectors, extLst.
		/// </summary>
		public static void Save(this CT_Backdrop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Anchor != null)
				instance.Anchor.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/anchor");

			if (instance.Norm != null)
				instance.Norm.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/norm");

			if (instance.Up != null)
				instance.Up.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/up");

			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		#endregion // CT_Backdrop

		#region CT_SphereCoords

		/// <summary>
		/// Write-then-close pairing carrying latitude, longitude and revolution.
		/// </summary>
		public static void Save(this CT_SphereCoords instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_SphereCoords.Write(partManager, elementName, instance.Lat, instance.Lon, instance.Rev);
			writer.WriteEndElement();
		}

		#endregion // CT_SphereCoords

		#region CT_Point3D

		/// <summary>
		/// Write-then-close pairing carrying x, y and z.
		/// </summary>
		public static void Save(this CT_Point3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Point3D.Write(partManager, elementName, instance.X, instance.Y, instance.Z);
			writer.WriteEndElement();
		}

		#endregion // CT_Point3D	

		#region CT_Vector3D

		/// <summary>
		/// Write-then-close pairing carrying dx, dy and dz.
		/// </summary>
		public static void Save(this CT_Vector3D instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Vector3D.Write(partManager, elementName, instance.Dx, instance.Dy, instance.Dz);
			writer.WriteEndElement();
		}

		#endregion // CT_Vector3D

		#region CT_Bevel

		/// <summary>
		/// Write-then-close pairing carrying height, preset and width.
		/// </summary>
		public static void Save(this CT_Bevel instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Bevel.Write(partManager, elementName, instance.H, instance.Prst, instance.W);
			writer.WriteEndElement();
		}

		#endregion // CT_Bevel

		#region CT_Color_DML

		/// <summary>
		/// The colour comes from Group.
		/// </summary>
		public static void Save(this CT_Color_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_Color_DML

		#region CT_PictureFormat

		/// <summary>
		/// Write-then-close pairing for the picture format.
		/// </summary>
		public static void Save(this CT_PictureFormat instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PictureFormat.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_PictureFormat

		#region CT_PictureStackUnit

		/// <summary>
		/// Write-then-close pairing for the picture stack unit.
		/// </summary>
		public static void Save(this CT_PictureStackUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PictureStackUnit.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_PictureStackUnit		

		#region CT_Marker_Chart

		/// <summary>
		/// A marker with Val set is written in its boolean form and the method returns, so symbol,
		/// size and spPr are not written for it. Otherwise the full element is built.
		/// </summary>
		public static void Save(this CT_Marker_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			if (instance.Val != null)
			{
				CT_Marker_Chart.WriteBoolean(partManager, elementName, instance.Val.Value);
				writer.WriteEndElement();
				return;
			}

			writer.WriteStartElement(elementName);

			if (instance.Symbol != null)
				instance.Symbol.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/symbol");

			if (instance.Size != null)
				instance.Size.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/size");

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}

		#endregion // CT_Marker_Chart

		#region CT_MarkerStyle

		/// <summary>
		/// Write-then-close pairing for the marker symbol.
		/// </summary>
		public static void Save(this CT_MarkerStyle instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_MarkerStyle.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_MarkerStyle

		#region CT_MarkerSize

		/// <summary>
		/// Write-then-close pairing for the marker size.
		/// </summary>
		public static void Save(this CT_MarkerSize instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_MarkerSize.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_MarkerSize

		#region CT_DLbl

		/// <summary>
		/// Children in order: index, delete flag, the shared label settings in Group, and
		/// extensions.
		/// </summary>
		public static void Save(this CT_DLbl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			if (instance.Idx != null)
				instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");

			if (instance.Delete != null)
				instance.Delete.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/delete", "c");

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			// Same inline extLst pattern as CT_DLbls, passing typeof(CT_DLbl) as the context
			// argument. Here ExtLst is itself the list.
			if (instance.ExtLst != null && instance.ExtLst.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/extLst", "c");
				foreach (var ext in instance.ExtLst)
					ext.Save(partManager, saveManager, writer, typeof(CT_DLbl));
				writer.WriteEndElement();
			}


			writer.WriteEndElement();
		}

		#endregion // CT_DLbl

		#region CT_NumFmt

		/// <summary>
		/// Write-then-close pairing carrying the format code and the source-linked flag as
		/// attributes.
		/// </summary>
		public static void Save(this CT_NumFmt_Chart instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_NumFmt_Chart.Write(partManager, elementName, instance.FormatCode, instance.SourceLinked);
			writer.WriteEndElement();

		}
		#endregion // CT_NumFmt

		#region CT_TextBody_DML

		/// <summary>
		/// Writes bodyPr, lstStyle, then each paragraph as its own p element in list order.
		/// </summary>
		public static void Save(this CT_TextBody_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.BodyPr != null)
				instance.BodyPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bodyPr");

			if (instance.LstStyle != null)
				instance.LstStyle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lstStyle");
                
			if (instance.P != null)
			{
				foreach (var item in instance.P)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/p");
			}

			writer.WriteEndElement();
		}

		#endregion // CT_TextBody_DML

		#region CT_DLblPos

		/// <summary>
		/// Write-then-close pairing for a data label position.
		/// </summary>
		public static void Save(this CT_DLblPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_DLblPos.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_DLblPos

		#region CT_ChartLines

		/// <summary>
		/// Chart lines carry only shape properties.
		/// </summary>
		public static void Save(this CT_ChartLines instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}

		#endregion // CT_ChartLines

		#region CT_TextListStyle_DML

		/// <summary>
		/// Writes defPPr, the nine level properties in order, then extLst.
		/// </summary>
		public static void Save(this CT_TextListStyle_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.DefPPr != null)
				instance.DefPPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/defPPr");

			if (instance.Lvl1pPr != null)
				instance.Lvl1pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl1pPr");

			if (instance.Lvl2pPr != null)
				instance.Lvl2pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl2pPr");

			if (instance.Lvl3pPr != null)
				instance.Lvl3pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl3pPr");

			if (instance.Lvl4pPr != null)
				instance.Lvl4pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl4pPr");

			if (instance.Lvl5pPr != null)
				instance.Lvl5pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl5pPr");

			if (instance.Lvl6pPr != null)
				instance.Lvl6pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl6pPr");

			if (instance.Lvl7pPr != null)
				instance.Lvl7pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl7pPr");

			if (instance.Lvl8pPr != null)
				instance.Lvl8pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl8pPr");

			if (instance.Lvl9pPr != null)
				instance.Lvl9pPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lvl9pPr");


			if (instance.ExtLst != null)
				instance.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");

			writer.WriteEndElement();
		}

		#endregion // CT_TextListStyle_DML

		#region CT_TextParagraph_DML

		/// <summary>
		/// Writes the paragraph properties, each run in list order with a null element name, then
		/// the end-of-paragraph run properties.
		/// </summary>
		public static void Save(this CT_TextParagraph_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.PPr != null)
				instance.PPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pPr");

			if (instance.Runs != null)
			{
				foreach (var item in instance.Runs)
					item.Save(partManager, saveManager, writer, null);
			}

			if (instance.EndParaRPr != null)
				instance.EndParaRPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/endParaRPr");


			writer.WriteEndElement();
		}

		#endregion // CT_TextParagraph_DML

		#region CT_PresetTextShape

		/// <summary>
		/// The prst attribute is written by Write. When AvLst is non-null, an avLst wrapper is
		/// written even if it holds no guides.
		/// </summary>
		public static void Save(this CT_PresetTextShape instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_PresetTextShape.Write(partManager, elementName, instance.Prst);

			if (instance.AvLst != null)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/avLst", "a");
				foreach (var item in instance.AvLst)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gd");
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		#endregion // CT_PresetTextShape

		#region CT_TextNoAutofit

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_TextNoAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_TextNoAutofit

		#region CT_TextNormalAutofit

		/// <summary>
		/// Write-then-close pairing carrying the font scale and the line spacing reduction.
		/// </summary>
		public static void Save(this CT_TextNormalAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextNormalAutofit.Write(partManager, elementName, instance.FontScale, instance.LnSpcReduction);
			writer.WriteEndElement();
		}

		#endregion // CT_TextNormalAutofit

		#region CT_TextShapeAutofit

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_TextShapeAutofit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			writer.WriteEndElement();
		}

		#endregion // CT_TextShapeAutofit

		#region CT_FlatText

		/// <summary>
		/// Write-then-close pairing carrying z.
		/// </summary>
		public static void Save(this CT_FlatText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_FlatText.Write(partManager, elementName, instance.Z);
			writer.WriteEndElement();
		}

		#endregion // CT_FlatText

		#region CT_TextSpacing

		/// <summary>
		/// Each non-null spacing form is written: percent first, then points.
		/// </summary>
		public static void Save(this CT_TextSpacing instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.SpcPct != null)
				instance.SpcPct.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcPct");

			if (instance.SpcPts != null)
				instance.SpcPts.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcPts");

			writer.WriteEndElement();
		}

		#endregion // CT_TextSpacing

		#region CT_TextBulletColorFollowText

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_TextBulletColorFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			writer.WriteEndElement();
		}

		#endregion // CT_TextBulletColorFollowText

		#region CT_TextBulletSizeFollowText

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_TextBulletSizeFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_TextBulletSizeFollowText

		#region CT_TextBulletSizePercent

		/// <summary>
		/// Write-then-close pairing carrying the percentage.
		/// </summary>
		public static void Save(this CT_TextBulletSizePercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextBulletSizePercent.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_TextBulletSizePercent

		#region CT_TextBulletSizePoint

		/// <summary>
		/// Write-then-close pairing carrying the point size.
		/// </summary>
		public static void Save(this CT_TextBulletSizePoint instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextBulletSizePoint.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_TextBulletSizePoint

		#region CT_TextBulletTypefaceFollowText

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_TextBulletTypefaceFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_TextBulletTypefaceFollowText

		#region CT_TextNoBullet

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_TextNoBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_TextNoBullet

		#region CT_TextAutonumberBullet

		/// <summary>
		/// Write-then-close pairing carrying the start number and the numbering type.
		/// </summary>
		public static void Save(this CT_TextAutonumberBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextAutonumberBullet.Write(partManager, elementName, instance.StartAt, instance.Type);
			writer.WriteEndElement();
		}

		#endregion // CT_TextAutonumberBullet

		#region CT_TextCharBullet

		/// <summary>
		/// Write-then-close pairing carrying the bullet character.
		/// </summary>
		public static void Save(this CT_TextCharBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextCharBullet.Write(partManager, elementName, instance.Char);
			writer.WriteEndElement();
		}

		#endregion // CT_TextCharBullet

		#region CT_TextBlipBullet

		/// <summary>
		/// The bullet picture is the blip child.
		/// </summary>
		public static void Save(this CT_TextBlipBullet instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Blip != null)
				instance.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");

			writer.WriteEndElement();
		}

		#endregion // CT_TextBlipBullet

		#region CT_TextTabStopList

		/// <summary>
		/// Tab stops go inside an inner tabLst that is written only when at least one stop exists;
		/// otherwise the outer element is left empty.
		/// </summary>
		public static void Save(this CT_TextTabStopList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Tab != null && instance.Tab.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/tabLst", "a");
				foreach (var item in instance.Tab)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tab");
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		#endregion // CT_TextTabStopList

		#region CT_TextSpacingPercent

		/// <summary>
		/// Write-then-close pairing carrying the percentage.
		/// </summary>
		public static void Save(this CT_TextSpacingPercent instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextSpacingPercent.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_TextSpacingPercent

		#region CT_TextSpacingPoint

		/// <summary>
		/// Write-then-close pairing carrying the point value.
		/// </summary>
		public static void Save(this CT_TextSpacingPoint instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextSpacingPoint.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_TextSpacingPoint

		#region CT_TextTabStop

		/// <summary>
		/// Write-then-close pairing carrying alignment and position.
		/// </summary>
		public static void Save(this CT_TextTabStop instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextTabStop.Write(partManager, elementName, instance.Algn, instance.Pos);
			writer.WriteEndElement();
		}

		#endregion // CT_TextTabStop

		#region CT_TextUnderlineLineFollowText

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_TextUnderlineLineFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_TextUnderlineLineFollowText

		#region CT_TextUnderlineFillFollowText

		/// <summary>
		/// Empty element with no attributes or children.
		/// </summary>
		public static void Save(this CT_TextUnderlineFillFollowText instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion // CT_TextUnderlineFillFollowText

		#region CT_TextUnderlineFillGroupWrapper

		/// <summary>
		/// The underline fill comes from Group.
		/// </summary>
		public static void Save(this CT_TextUnderlineFillGroupWrapper instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Group != null)
				instance.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_TextUnderlineFillGroupWrapper

		#region CT_TextParagraphProperties_DML

		/// <summary>
		/// All paragraph attributes go through one Write call. The four nullable numeric values are
		/// unwrapped to int?, so a missing value stays null instead of becoming zero.
		/// </summary>
		public static void Save(this CT_TextParagraphProperties_DML instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TextParagraphProperties_DML.Write(partManager, elementName, instance.Algn, instance.DefTabSz, instance.EaLnBrk, instance.FontAlgn, instance.HangingPunct, instance.Indent == null ? null : (int?)instance.Indent.Value, instance.LatinLnBrk, instance.Lvl == null ? null : (int?)instance.Lvl.Value, instance.MarL == null ? null : (int?)instance.MarL.Value, instance.MarR == null ? null : (int?)instance.MarR.Value, instance.Rtl);

			if (instance.LnSpc != null)
				instance.LnSpc.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lnSpc");

			if (instance.SpcBef != null)
				instance.SpcBef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcBef");

			if (instance.SpcAft != null)
				instance.SpcAft.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spcAft");

			// Tab stops are wrapped in a tabLst that is written only when at least one stop
			// exists.
			if (instance.TabLst != null && instance.TabLst.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/tabLst", "a");
				foreach (var item in instance.TabLst)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tab");
				writer.WriteEndElement();
			}

			// Only a default run style of type CT_TextCharacterProperties_DML is written; a DefRPr
			// of any other type is skipped.
			var ct = instance.DefRPr as CT_TextCharacterProperties_DML;
			if (ct != null)
				ct.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/defRPr");

			// The four remaining groups are written in order, 1 to 4, after defRPr.
			if (instance.Group1 != null)
				instance.Group1.Save(partManager, saveManager, writer, null);

			if (instance.Group2 != null)
				instance.Group2.Save(partManager, saveManager, writer, null);

			if (instance.Group3 != null)
				instance.Group3.Save(partManager, saveManager, writer, null);

			if (instance.Group4 != null)
				instance.Group4.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}

		#endregion // CT_TextParagraphProperties_DML

		#region CT_TextLineBreak

		/// <summary>
		/// A line break carries only optional run properties.
		/// </summary>
		public static void Save(this CT_TextLineBreak instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.RPr != null)
				instance.RPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rPr");

			writer.WriteEndElement();
		}

		#endregion // CT_TextLineBreak

		#region CT_TextField

		public static void Save(this CT_TextField instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Type and id go into attributes, followed by rPr, pPr and the t text value.
			CT_TextField.Write(partManager, elementName, instance.Type, instance.Id);

			if (instance.RPr != null)
				instance.RPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/rPr");

			if (instance.PPr != null)
				instance.PPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pPr");

			if (instance.T != null)
				instance.T.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/t", "a");

			writer.WriteEndElement();
		}

		#endregion // CT_TextField

		#region CT_TrendlineType

		/// <summary>
		/// Write-then-close pairing for the trendline type.
		/// </summary>
		public static void Save(this CT_TrendlineType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TrendlineType.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_TrendlineType

		#region CT_Period

		/// <summary>
		/// Write-then-close pairing for the moving average period.
		/// </summary>
		public static void Save(this CT_Period instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Period.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_Period	

		#region CT_TrendlineLbl

		/// <summary>
		/// Trendline label children in order: layout, tx, numFmt, spPr, txPr.
		/// </summary>
		public static void Save(this CT_TrendlineLbl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Layout != null)
				instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

			if (instance.Tx != null)
				instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");

			if (instance.NumFmt != null)
				instance.NumFmt.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numFmt");

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

			writer.WriteEndElement();
		}

		#endregion // CT_TrendlineLbl

		#region CT_ErrDir

		/// <summary>
		/// Write-then-close pairing for the error bar direction.
		/// </summary>
		public static void Save(this CT_ErrDir instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_ErrDir.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_ErrDir

		#region CT_ErrBarType

		/// <summary>
		/// Write-then-close pairing for the error bar type.
		/// </summary>
		public static void Save(this CT_ErrBarType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_ErrBarType.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_ErrBarType

		#region CT_ErrValType

		/// <summary>
		/// Write-then-close pairing for the error value type.
		/// </summary>
		public static void Save(this CT_ErrValType instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_ErrValType.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_ErrValType

		#region CT_NumRef

		/// <summary>
		/// Writes the formula f, then the numeric cache.
		/// </summary>
		public static void Save(this CT_NumRef instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.F != null)
				instance.F.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/f", "c");

			if (instance.NumCache != null)
				instance.NumCache.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/numCache");

			writer.WriteEndElement();
		}

		#endregion // CT_NumRef

		#region CT_NumVal

		/// <summary>
		/// null is passed ahead of Idx in the Write call, and the value text goes in v.
		/// </summary>
		public static void Save(this CT_NumVal instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_NumVal.Write(partManager, elementName, null, instance.Idx);

			if (instance.V != null)
				instance.V.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/v", "c");

			writer.WriteEndElement();
		}

		#endregion // CT_NumVal

		#region CT_NumData

		/// <summary>
		/// Unlike CT_StrData, ptCount here comes from the stored PtCount rather than from counting
		/// the list, so it is written only when set.
		/// </summary>
		public static void Save(this CT_NumData instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.FormatCode != null)
				instance.FormatCode.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/formatCode", "c");

			if (instance.PtCount != null)
				instance.PtCount.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ptCount", "c");

			if (instance.Pt != null && instance.Pt.Count > 0)
			{
				foreach (var item in instance.Pt)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pt");
			}

			writer.WriteEndElement();
		}

		#endregion // CT_NumData

		#region CT_MultiLvlStrRef

		/// <summary>
		/// Writes the formula, then the multi-level cache.
		/// </summary>
		public static void Save(this CT_MultiLvlStrRef instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.F != null)
				instance.F.WriteValue(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/f", "c");

			if (instance.MultiLvlStrCache != null)
				instance.MultiLvlStrCache.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/multiLvlStrCache");

			writer.WriteEndElement();
		}

		#endregion // CT_MultiLvlStrRef

		#region CT_MultiLvlStrData

		/// <summary>
		/// Writes ptCount, then each level as its own lvl element.
		/// </summary>
		public static void Save(this CT_MultiLvlStrData instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.PtCount != null)
				instance.PtCount.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ptCount", "c");

			if (instance.Lvl != null && instance.Lvl.Count > 0)
			{
				foreach (var item in instance.Lvl)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lvl");
			}

			writer.WriteEndElement();
		}

		#endregion // CT_MultiLvlStrData

		#region CT_Lvl

		/// <summary>
		/// Writes the points of one level in list order.
		/// </summary>
		public static void Save(this CT_Lvl instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Pt != null)
			{
                for (int i = 0; i < instance.Pt.Count; i++)
				{
                    var item = instance.Pt[i];
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/pt");
				}
			}

			writer.WriteEndElement();
		}

		#endregion // CT_Lvl

		#region CT_Scaling

		/// <summary>
		/// Children in order: logBase, orientation, max, min.
		/// </summary>
		public static void Save(this CT_Scaling instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.LogBase != null)
				instance.LogBase.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/logBase");

			if (instance.Orientation != null)
				instance.Orientation.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/orientation");

			if (instance.Max != null)
				instance.Max.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/max", null);

			if (instance.Min != null)
				instance.Min.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/min", null);


			writer.WriteEndElement();
		}

		#endregion // CT_Scaling

		#region CT_LogBase

		/// <summary>
		/// Write-then-close pairing for the logarithm base.
		/// </summary>
		public static void Save(this CT_LogBase instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_LogBase.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_LogBase

		#region CT_Orientation

		/// <summary>
		/// Write-then-close pairing for the axis orientation.
		/// </summary>
		public static void Save(this CT_Orientation instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Orientation.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_Orientation	

		#region CT_AxPos

		/// <summary>
		/// Write-then-close pairing for the axis position.
		/// </summary>
		public static void Save(this CT_AxPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_AxPos.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_AxPos	

		#region CT_Title

		/// <summary>
		/// Children in order: tx, layout, overlay, spPr, txPr.
		/// </summary>
		public static void Save(this CT_Title instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Tx != null)
				instance.Tx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");

			if (instance.Layout != null)
				instance.Layout.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

			if (instance.Overlay != null)
				instance.Overlay.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/overlay", "c");

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			if (instance.TxPr != null)
				instance.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");

			writer.WriteEndElement();
		}

		#endregion // CT_Title	

		#region CT_TickMark

		/// <summary>
		/// Write-then-close pairing for the tick mark.
		/// </summary>
		public static void Save(this CT_TickMark instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TickMark.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_TickMark

		#region CT_TickLblPos

		/// <summary>
		/// Write-then-close pairing for the tick label position.
		/// </summary>
		public static void Save(this CT_TickLblPos instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TickLblPos.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_TickLblPos	

		#region CT_Crosses

		/// <summary>
		/// Write-then-close pairing for the crosses value.
		/// </summary>
		public static void Save(this CT_Crosses instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Crosses.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_Crosses

		#region CT_Grouping

		/// <summary>
		/// Write-then-close pairing for the grouping.
		/// </summary>
		public static void Save(this CT_Grouping instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_Grouping.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_Grouping

		#region CT_BandFmts

		/// <summary>
		/// A null or empty list writes nothing at all, not even an empty bandFmts element.
		/// </summary>
		public static void Save(this CT_BandFmts instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			if (instance.BandFmt != null && instance.BandFmt.Count > 0)
			{
				writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/bandFmts", "c");
				foreach (var item in instance.BandFmt)
					item.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bandFmt");
				writer.WriteEndElement();
			}
		}

		#endregion // CT_BandFmts

		#region CT_BandFmt

		/// <summary>
		/// Writes the band index, then its shape properties.
		/// </summary>
		public static void Save(this CT_BandFmt instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName);

			if (instance.Idx != null)
				instance.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");

			if (instance.SpPr != null)
				instance.SpPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");

			writer.WriteEndElement();
		}

		#endregion // CT_BandFmt	

		#region CT_TimeUnit

		/// <summary>
		/// Write-then-close pairing for the time unit.
		/// </summary>
		public static void Save(this CT_TimeUnit instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			CT_TimeUnit.Write(partManager, elementName, instance.Val);
			writer.WriteEndElement();
		}

		#endregion // CT_TimeUnit

		#region CT_ExtensionList

		/// <summary>
		/// A null or empty extension list writes nothing, so no empty extLst appears. Otherwise the
		/// list overload writes it.
		/// </summary>
		public static void Save(this CT_ExtensionList instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/chart/extLst")
		{
			if (instance == null || instance.List == null || instance.List.Count == 0)
				return;

			Save(instance.List, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/extLst");
		}

		/// <summary>
		/// Writes a c-prefixed extLst and saves each extension with a null context argument. A null
		/// or empty list returns before anything is written.
		/// </summary>
		public static void Save(this List<CT_Extension> instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://purl.oclc.org/ooxml/drawingml/chart/extLst")
		{
			if (instance == null || instance.Count == 0)
				return;

			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/extLst", "c");
			foreach (var ext in instance)
				ext.Save(partManager, saveManager, writer, null);
			writer.WriteEndElement();
		}

		#endregion // CT_ExtensionList

		#region CT_SeriesDataLabelsRange

		/// <summary>
		/// Written under the c15 prefix of the 2012 chart namespace. The f child appears only when
		/// the formula is non-empty; otherwise the element is left empty.
		/// </summary>
		public static void Save(this Synetors.Documents.Excel.Serialization.XLSX.DML.Chart2012.CT_SeriesDataLabelsRange instance, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = "http://schemas.microsoft.com/office/drawing/2012/chart/datalabelsRange")
		{
			writer.WriteStartElement(elementName, "c15");
			if (!string.IsNullOrEmpty(instance.F))
			{
				instance.F.WriteValue(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chart/f", "c15");
			}
			writer.WriteEndElement();
		}

		#endregion // CT_SeriesDataLabelsRange
		#endregion // Chart schema extensions




	}
}
