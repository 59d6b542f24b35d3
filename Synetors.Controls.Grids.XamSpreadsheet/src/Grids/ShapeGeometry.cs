/*
 * Turns a DrawingML custom geometry into WPF drawing calls and returns the rectangle that holds
 * the shape's text. Draw fills a ShapeGuideVariables with the shape size, then evaluates guides in
 * a fixed order: adjust values, then optional per-call overrides, then geometry guides. Each
 * path's commands are visited by GeometryPathMarkupCreator, which writes WPF path markup that
 * Geometry.Parse turns into a Geometry. Each path is drawn with the given fill and outline,
 * changed by that path's stroke and fill-mode flags. The guide lists are built lazily on the first
 * Draw and then reused.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Synetors.Documents.Excel;
using Synetors.Documents.OfficeOpenXml.Core;

namespace Synetors.Controls.Grids
{
	internal class ShapeGeometry
	{
		private readonly CT_CustomGeometry2D _geometry;
		/// <summary>
		/// Guides from the geometry's adjust-value list. They are evaluated first, so that later
		/// guides can read them.
		/// </summary>
		private readonly List<ShapeGuide> _avGuides;
		/// <summary>
		/// Guides from the geometry's guide list. They are evaluated after all adjust values,
		/// including any per-call overrides, so they see the final adjust values.
		/// </summary>
		private readonly List<ShapeGuide> _gdGuides;
		private readonly string _name;
		
		internal ShapeGeometry(string name, CT_CustomGeometry2D geometry)
		{
			this._name = name;
			this._geometry = geometry;
			this._avGuides = new List<ShapeGuide>();
			this._gdGuides = new List<ShapeGuide>();
		}

		/// <summary>
		/// Evaluates each guide in list order against the values already set, then registers the
		/// guide and caches its value. A guide can therefore refer only to names set before it. A
		/// name that is already present is replaced, which is how override lists take effect.
		/// </summary>
		static private void AddGuideValues(ShapeGuideVariables variables, List<ShapeGuide> sourceGuides)
		{
			foreach (var sourceGuide in sourceGuides)
			{
				var newValue = sourceGuide.GetValue(variables);
				variables.Variables[sourceGuide.Name] = sourceGuide;
				variables.SetCachedValue(sourceGuide.Name, newValue);
			}
		}
		
		static private void CreateGuides(CT_GeomGuideList list, List<ShapeGuide> guides)
		{
			// A null list adds nothing, so geometries with no avLst or gdLst are allowed.
			if (list != null)
				foreach (var akvItem in list.Gd)
				{
					guides.Add(ShapeGuide.Create(akvItem.Name, akvItem.Fmla));
				}
		}
		
		private void InitializeGuides()
		{
			CreateGuides(this._geometry.AvLst, this._avGuides);
			CreateGuides(this._geometry.GdLst, this._gdGuides);
		}

		/// <summary>
		/// Builds one markup string for the whole path, so that all of its segments become a single
		/// Geometry.
		/// </summary>
		private Geometry CreateGeometry(CT_Path2D path, ShapeGuideVariables variables, double scaleX, double scaleY)
		{
			StringBuilder sb = new StringBuilder();

			var pathCreator = new GeometryPathMarkupCreator(sb, scaleX, scaleY);

			foreach (var path2DCommand in path.Commands)
				path2DCommand.Accept<ShapeGuideVariables, bool>(pathCreator, variables);

			// The markup always starts with a space-prefixed command, such as " M 1,2 L 3,4 Z".
			return Geometry.Parse(sb.ToString());
		}

		internal void Draw(DrawingContext dc, double width, double height, Worksheet worksheet, ShapeFill fill, ShapeOutline outline, out Rect textRect, CT_GeomGuideList customAvList = null)
		{
			// At 96 DPI one pixel is 15 twips, so the incoming sizes are converted from pixels to
			// twips before going to EMUs.
			var wEMUs = Utilities.TwipsToEMU(width * 15);
			var hEMUs = Utilities.TwipsToEMU(height * 15);
			
			var variables = new ShapeGuideVariables();
			variables.Width = wEMUs;
			variables.Height = hEMUs;

			
			// When the geometry defines no guides at all, both lists stay empty and this check
			// runs again on each call.
			if (this._gdGuides.Count == 0 && this._avGuides.Count == 0)
				InitializeGuides();
			AddGuideValues(variables, _avGuides);
			// Override guides are evaluated after the shape's own adjust values. If they share a
			// name, for example adj, the later SetCachedValue replaces the value, and the gd
			// guides evaluated below see the override.
			if (customAvList != null)
			{
				var newAVGuides = new List<ShapeGuide>();
				CreateGuides(customAvList, newAVGuides);
				AddGuideValues(variables, newAVGuides);
			}
			AddGuideValues(variables, _gdGuides);

			double scaleX;
			double scaleY;


			if (this._geometry.PathLst != null)
			{
				foreach (var path2D in _geometry.PathLst.Path)
				{
					// Scale maps the path's own coordinate space onto the shape size: if wEMUs is
					// twice path2D.W, scaleX is 2. With no W, coordinates are used unscaled.
					scaleX = path2D.W != null ? (double)wEMUs / (long)path2D.W.Value : 1;
					scaleY = path2D.H != null ? (double)hEMUs / (long)path2D.H.Value : 1;

					bool canStroke = true;
					bool canFill = true;
					Geometry geo = CreateGeometry(path2D, variables, scaleX, scaleY);
					Synetors.Documents.Excel.ShapeFill fillInfo = fill;
					Synetors.Documents.Excel.ShapeFill fillInfo2 = null;
					Synetors.Documents.Excel.ShapeOutline outlineInfo = outline;

					// Only an explicit false for Stroke removes the outline. A missing value keeps
					// it.
					if (path2D.Stroke != null && !path2D.Stroke.Value)
						outlineInfo = null;

					// A missing fill mode counts as Norm. None drops the fill. The darken and
					// lighten modes keep the normal fill and add a translucent overlay that is
					// drawn afterward.
					switch (path2D.Fill ?? ST_PathFillMode.Norm)
					{
						case ST_PathFillMode.None:
							fillInfo = null;
							break;

						case ST_PathFillMode.DarkenLess:
							fillInfo2 = DarkenLessFill;
							break;

						case ST_PathFillMode.Darken:
							fillInfo2 = DarkenFill;
							break;

						case ST_PathFillMode.LightenLess:
							fillInfo2 = LightenLessFill;
							break;

						case ST_PathFillMode.Lighten:
							fillInfo2 = LightenFill;
							break;
					}

					Pen pen = null;
					// When the path has neither fill nor outline, nothing is drawn here and pen
					// stays null, so any overlay below is drawn without an outline.
					if (fillInfo != null || outlineInfo != null)
					{
						Brush brush = SpreadsheetUtilities.CreateShapeFillBrush(worksheet, fillInfo);
						pen = SpreadsheetUtilities.CreateShapeOutlinePen(worksheet, outlineInfo, 1);
						dc.DrawGeometry(brush, pen, geo);
					}

					// The overlay is drawn over the same geometry after the base fill, tinting it
					// black or white.
					if (fillInfo2 != null)
					{
						Brush lighten = SpreadsheetUtilities.CreateShapeFillBrush(worksheet, fillInfo2);
						dc.DrawGeometry(lighten, pen, geo);
					}
				}
			}

			// The text rectangle is read from the guide-evaluated l, t, r and b coordinates, in
			// the same pixel units as the path points but without path scaling.
			if (this._geometry.Rect != null)
			{
				var rect = this._geometry.Rect;

				var left = PathCreator.GetLogicalPixels(variables, rect.L);
				var top = PathCreator.GetLogicalPixels(variables, rect.T);
				var right = PathCreator.GetLogicalPixels(variables, rect.R);
				var bottom = PathCreator.GetLogicalPixels(variables, rect.B);
				// A zero-size or inverted rectangle, for example r equal to l, yields Rect.Empty.
				if (right <= left || bottom <= top)
				{
					textRect = Rect.Empty;
				}
				else
				{
					textRect = new Rect(left, top, right - left, bottom - top);
				}
			}
			else
			{
				textRect = Rect.Empty;
			}
		}

		#region PathCreator

		private abstract class PathCreator : IPath2DCommandVisitor<ShapeGuideVariables, bool>
		{
			#region IPath2DCommandVisitor<ShapeGuideVariables,bool> Members

			public abstract bool VisitCT_Path2DClose(CT_Path2DClose value, ShapeGuideVariables argument);

			public abstract bool VisitCT_Path2DMoveTo(CT_Path2DMoveTo value, ShapeGuideVariables argument);

			public abstract bool VisitCT_Path2DLineTo(CT_Path2DLineTo value, ShapeGuideVariables argument);

			public abstract bool VisitCT_Path2DArcTo(CT_Path2DArcTo value, ShapeGuideVariables argument);

			public abstract bool VisitCT_Path2DQuadBezierTo(CT_Path2DQuadBezierTo value, ShapeGuideVariables argument);

			public abstract bool VisitCT_Path2DCubicBezierTo(CT_Path2DCubicBezierTo value, ShapeGuideVariables argument);

			#endregion IPath2DCommandVisitor<ShapeGuideVariables,bool> Members


			/// <summary>
			/// Guide values are in 60000ths of a degree: 5400000 gives 90. A guide name takes
			/// priority over a literal angle, and 0 is returned when neither is set.
			/// </summary>
			internal static double GetDegrees(ShapeGuideVariables variables, ST_AdjAngle angle)
			{
				if (angle.GuideName.HasValue)
					return variables.GetValue(angle.GuideName.Value.Value) / 60000.0;
				if (angle.Angle.HasValue)
					return angle.Angle.Value.ToDegrees();
				
				return 0;
			}

			/// <summary>
			/// Guide values are treated as EMUs and converted to twips, then divided by 15 to give
			/// pixels. Literal coordinates take the same twips-to-pixels step. The result is 0 when
			/// neither is set.
			/// </summary>
			internal static double GetLogicalPixels(ShapeGuideVariables variables, ST_AdjCoordinate coordinate)
			{
				double value;
				if (coordinate.GuideName.HasValue)
				{
					value = variables.GetValue(coordinate.GuideName.Value.Value);
					// The cast to int drops any fractional EMUs before conversion.
					value = Utilities.EMUToTwips((int)value);
					value = value / 15.0;
					return value;
				}
				if (coordinate.Coordinate.HasValue)
					return (double)coordinate.Coordinate.Value.GetTwips() / 15.0;

				return 0;
			}
		}
		#endregion

		#region GeometryPathMarkupCreator
		/// <summary>
		/// Converts a visual angle on an ellipse into the parametric angle used with cos and sin of
		/// the radii. For example, 45° with radius (2,1) gives atan2(0.707, 0.354), about 63.4°.
		/// The result is in radians.
		/// </summary>
		private static double UnstretchAngle(double angle, Point radius)
		{
			double radAngle = Math.PI * angle / 180;
			// Near 0°, 90°, 180° and 270°, the visual and parametric angles are the same, so the
			// plain conversion is returned.
			if (Math.Abs(Math.Cos(radAngle)) < 1e-5 || Math.Abs(Math.Sin(radAngle)) < 1e-5)
				return radAngle;

			var unstretchedAngle = Math.Atan2(Math.Sin(radAngle) / Math.Abs(radius.Y), Math.Cos(radAngle) / Math.Abs(radius.X));
			// Atan2 returns a value in (-π, π], so whole turns are added back to stay on the
			// input's turn. For example, 405° on a circle gives atan2 ≈ 45°, with shift 1 − 0 = 1,
			// so the result is 405° in radians.
			int shiftPeriods = (int)Math.Round((radAngle / (2 * Math.PI)), MidpointRounding.AwayFromZero) - (int)Math.Round(unstretchedAngle / (2 * Math.PI), MidpointRounding.AwayFromZero);
			return unstretchedAngle + shiftPeriods * 2 * Math.PI;
		}

		private class GeometryPathMarkupCreator : PathCreator
		{
			private StringBuilder _sb;
			private double _scaleX;
			private double _scaleY;
			/// <summary>
			/// Last end point in unscaled pixel units, because AddPoint scales only its own copy.
			/// Arc centers are therefore computed in the same space as the radii.
			/// </summary>
			private Point _lastPt;

			internal GeometryPathMarkupCreator(StringBuilder sb, double scaleX, double scaleY)
			{
				this._sb = sb;
				this._scaleX = scaleX;
				this._scaleY = scaleY;
			}

			public override bool VisitCT_Path2DClose(CT_Path2DClose value, ShapeGuideVariables argument)
			{
				this._sb.Append(" Z");
				return true;
			}

			public override bool VisitCT_Path2DMoveTo(CT_Path2DMoveTo value, ShapeGuideVariables argument)
			{
				var x = GetLogicalPixels(argument, value.Pt.X);
				var y = GetLogicalPixels(argument, value.Pt.Y);

				var pt = new Point(x, y); // custGeom coords are translated to render coords 

				this._sb.Append(" M ");
				AddPoint(pt);

				this._lastPt = pt;
				return true;
			}

			public override bool VisitCT_Path2DLineTo(CT_Path2DLineTo value, ShapeGuideVariables argument)
			{
				var x = GetLogicalPixels(argument, value.Pt.X);
				var y = GetLogicalPixels(argument, value.Pt.Y);

				var pt = new Point(x, y);

				this._sb.Append(" L ");
				AddPoint(pt);

				this._lastPt = pt;
				return true;
			}

			/// <summary>
			/// DrawingML arcs start at the current point, so the center is found by stepping back
			/// from _lastPt along the start angle by the radii.
			/// </summary>
			public override bool VisitCT_Path2DArcTo(CT_Path2DArcTo value, ShapeGuideVariables argument)
			{
				var wR = GetLogicalPixels(argument, value.WR);
				var hR = GetLogicalPixels(argument, value.HR);
				var stAng = GetDegrees(argument, value.StAng);
				var swAng = GetDegrees(argument, value.SwAng);

				var unstrAngRad = UnstretchAngle(stAng, new Point(wR, hR));

				var cx = this._lastPt.X - wR * Math.Cos(unstrAngRad);
				var cy = this._lastPt.Y - hR * Math.Sin(unstrAngRad);

				// A single path arc whose end equals its start draws nothing, so a full sweep is
				// written as two 180° halves.
				if (swAng >= 360)
				{
					this.AddArc(hR, wR, stAng, 180, cx, cy);
					this.AddArc(hR, wR, stAng + 180, 180, cx, cy);
				}
				else
				{
					this.AddArc(hR, wR, stAng, swAng, cx, cy);
				}

				return true;
			}

			/// <summary>
			/// Writes "A rx,ry 0 largeArc sweep x,y". The end point is the center plus the radii at
			/// the unstretched end angle.
			/// </summary>
			private void AddArc(double hr, double wr, double stAng, double swAng, double centerX, double centerY)
			{
				var unstrAngRad = UnstretchAngle(stAng + swAng, new Point(wr, hr));
				var endX = centerX + wr * Math.Cos(unstrAngRad);
				var endY = centerY + hr * Math.Sin(unstrAngRad);
				var pt = new Point(endX, endY);

				this._sb.Append(" A ");

				// Radii are written directly rather than through AddPoint, so they are scaled here
				// to match the points.
				this._sb.Append((wr * this._scaleX).ToString(CultureInfo.InvariantCulture));
				this._sb.Append(",");

				this._sb.Append((hr * this._scaleY).ToString(CultureInfo.InvariantCulture));

				this._sb.Append(" 0 ");

				// Large-arc is set for sweeps of 180° or more. A non-negative sweep sets the sweep
				// flag to 1, which WPF draws clockwise in y-down coordinates.
				this._sb.Append(Math.Abs(swAng) >= 180 ? "1 " : "0 ");

				this._sb.Append(swAng >= 0 ? "1 " : "0 ");

				this.AddPoint(pt);

				this._lastPt = pt;
			}

			/// <summary>
			/// Point is a struct, so scaling pt here leaves the caller's value and _lastPt
			/// unchanged.
			/// </summary>
			private void AddPoint(Point pt)
			{
				pt.X *= this._scaleX;
				pt.Y *= this._scaleY;

				// Invariant culture keeps '.' as the decimal separator and ',' between X and Y,
				// whatever the current culture.
				this._sb.Append(pt.ToString(CultureInfo.InvariantCulture));
			}

			/// <summary>
			/// Only the end point becomes _lastPt. The control point is used only for the curve.
			/// </summary>
			public override bool VisitCT_Path2DQuadBezierTo(CT_Path2DQuadBezierTo value, ShapeGuideVariables argument)
			{
				var pt1X = GetLogicalPixels(argument, value.Pt1.X);
				var pt1Y = GetLogicalPixels(argument, value.Pt1.Y);
				var pt2X = GetLogicalPixels(argument, value.Pt2.X);
				var pt2Y = GetLogicalPixels(argument, value.Pt2.Y);

				var pt = new Point(pt2X, pt2Y);

				this._sb.Append(" Q ");
				AddPoint(new Point(pt1X, pt1Y));
				this._sb.Append(" ");
				AddPoint(pt);

				this._lastPt = pt;

				return true;
			}

			public override bool VisitCT_Path2DCubicBezierTo(CT_Path2DCubicBezierTo value, ShapeGuideVariables argument)
			{
				var pt1X = GetLogicalPixels(argument, value.Pt1.X);
				var pt1Y = GetLogicalPixels(argument, value.Pt1.Y);
				var pt2X = GetLogicalPixels(argument, value.Pt2.X);
				var pt2Y = GetLogicalPixels(argument, value.Pt2.Y);
				var pt3X = GetLogicalPixels(argument, value.Pt3.X);
				var pt3Y = GetLogicalPixels(argument, value.Pt3.Y);

				var pt = new Point(pt3X, pt3Y);

				this._sb.Append(" C ");
				AddPoint(new Point(pt1X, pt1Y));
				this._sb.Append(" ");
				AddPoint(new Point(pt2X, pt2Y));
				this._sb.Append(" ");
				AddPoint(pt);

				this._lastPt = pt;
				return true;
			}
		}

		#endregion

		#region Fill constants

		/// <summary>
		/// Translucent overlays: black or white at alpha 0x66 (about 40%) for Darken and Lighten,
		/// and at 0x33 (about 20%) for the "Less" variants.
		/// </summary>
		private static readonly ShapeFillSolid DarkenFill = new ShapeFillSolid(
			new WorkbookColorInfo(Color.FromArgb(0x66, 0x00, 0x00, 0x00)));
		private static readonly ShapeFillSolid DarkenLessFill = new ShapeFillSolid(
			new WorkbookColorInfo(Color.FromArgb(0x33, 0x00, 0x00, 0x00)));
		private static readonly ShapeFillSolid LightenFill = new ShapeFillSolid(
			new WorkbookColorInfo(Color.FromArgb(0x66, 0xFF, 0xFF, 0xFF)));
		private static readonly ShapeFillSolid LightenLessFill = new ShapeFillSolid(
			new WorkbookColorInfo(Color.FromArgb(0x33, 0xFF, 0xFF, 0xFF)));

		#endregion Fill constants
	}
}
