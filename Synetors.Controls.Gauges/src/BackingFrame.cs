using System;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// Represents a radial gauge backing frame.
	/// </summary>
	public class BackingFrame
	{
		#region Constructor

		/// <summary>
		/// Constructs an instance of a BackingFrame.
		/// </summary>
		public BackingFrame()
		{
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets or sets the brush used to fill the backing.
		/// </summary>
		public Brush Brush { get; set; }

		/// <summary>
		/// Gets or sets the brush used to outline the backing.
		/// </summary>
		public Brush Outline { get; set; }

		/// <summary>
		/// Gets or sets the thickness of the outline stroke.
		/// </summary>
		public double StrokeThickness { get; set; }

		/// <summary>
		/// Gets or sets the starting angle of the backing.
		/// </summary>
		public double StartAngle { get; set; }

		/// <summary>
		/// Gets or sets the ending angle of the backing.
		/// </summary>
		public double EndAngle { get; set; }

		/// <summary>
		/// Gets or sets the amount of oversweep of the backing.
		/// </summary>
		public double Oversweep { get; set; }

		/// <summary>
		/// Gets or sets the outer extent of the backing.
		/// </summary>
		public double OuterExtent { get; set; }

		/// <summary>
		/// Gets or sets the inner extent of the backing.
		/// </summary>
		public double InnerExtent { get; set; }
        
        /// <summary>
        /// Gets or sets the corner radius of the backing.
        /// </summary>
		public double CornerRadius { get; set; }

		#endregion //Properties

		#region Public

		/// <summary>
		/// Interpolates between two frames. Used for animation.
		/// </summary>
		/// <param name="p"></param>
		/// <param name="previous"></param>
		/// <param name="next"></param>
		public void Interpolate(double p, BackingFrame previous, BackingFrame next)
		{
			// Every property is blended as previous + (next - previous) * p, so p = 0 yields the
			// previous frame and p = 1 the next. For example, StrokeThickness 2 to 6 at p = 0.25
			// gives 3.
			this.StrokeThickness = previous.StrokeThickness + (next.StrokeThickness - previous.StrokeThickness) * p;

			// The brushes are blended through BrushUtil instead of by arithmetic, and both brush
			// properties are always overwritten.
			this.Brush = BrushUtil.GetInterpolation(previous.Brush, p, next.Brush, InterpolationMode.Linear);
			this.Outline = BrushUtil.GetInterpolation(previous.Outline, p, next.Outline, InterpolationMode.Linear);

			// Angles are blended as plain numbers with no wrap-around handling. Going from 0.1 to
			// 6.2 sweeps through nearly a full turn rather than the short way.
			this.StartAngle = previous.StartAngle + (next.StartAngle - previous.StartAngle) * p;
			this.EndAngle = previous.EndAngle + (next.EndAngle - previous.EndAngle) * p;

			this.OuterExtent = previous.OuterExtent + (next.OuterExtent - previous.OuterExtent) * p;
			this.InnerExtent = previous.InnerExtent + (next.InnerExtent - previous.InnerExtent) * p;

			this.CornerRadius = previous.CornerRadius + (next.CornerRadius - previous.CornerRadius) *p;

			this.Oversweep = previous.Oversweep + (next.Oversweep - previous.Oversweep) * p;
		}
		#endregion

		#region Rendering


		//this function builds a circle from two arcs
		private void DoCircle(PathFigure pf, double radius, double centerX, double centerY)
		{
			// The circle starts at the rightmost point of the outer radius (angle 0). It uses only
			// OuterExtent, so InnerExtent, CornerRadius and the angles play no part in the
			// full-circle shape.
			pf.StartPoint = new System.Windows.Point(radius * this.OuterExtent + centerX, 0 + centerY);
			
			// A single ArcSegment cannot return to its own start point, so the circle is built as
			// two half-circle arcs, out to the leftmost point and back. Both halves are exactly
			// 180 degrees, so IsLargeArc = false is still valid.
			ArcSegment a = new ArcSegment() {
				Point = new System.Windows.Point(-1 * radius * this.OuterExtent + centerX, 0 + centerY), 
				IsLargeArc = false,
				SweepDirection = System.Windows.Media.SweepDirection.Clockwise,
				Size = new System.Windows.Size( radius * this.OuterExtent, radius * this.OuterExtent )
			};
			ArcSegment b = new ArcSegment()
			{
				Point = new System.Windows.Point(radius * this.OuterExtent + centerX, 0 + centerY),
				IsLargeArc = false,
				SweepDirection = System.Windows.Media.SweepDirection.Clockwise,
				Size = new System.Windows.Size(radius * this.OuterExtent, radius * this.OuterExtent),
			};

			pf.Segments.Add( a );
			pf.Segments.Add( b );
		}


		/// <summary>
		/// Generates a PathGeometry from the BackingFrame prestentation properties.
		/// </summary>
		/// <param name="radius">The radius.</param>
		/// <param name="centerX">The center X.</param>
		/// <param name="centerY">The center Y.</param>
		/// <returns>A GeometryPath</returns>
		public PathGeometry GetPathGeometry(double radius, double centerX, double centerY)
		{
			PathGeometry path = new PathGeometry();

			PathFigure pf = new PathFigure();

			// Equal start and end angles are treated as a full circle, not as an empty sector.
			if (this.StartAngle == this.EndAngle)
			{
				DoCircle(pf, radius, centerX, centerY);
			} else
			{
				double sa, ea, os;

				sa = this.StartAngle;
				ea = this.EndAngle;
				os = this.Oversweep;

				// Oversweep widens the sector by the same amount at both ends. For example, a
				// start of 1.0, an end of 2.0 and an oversweep of 0.1 give a sweep of 1.2.
				sa = sa - os;
				ea = ea + os;

				// A sweep of more than 2π cannot be drawn as a single sector, so it falls back to
				// the full circle. A sweep of exactly 2π still goes to DoFitted.
				if ((ea - sa) > (Math.PI * 2))
				{
					DoCircle(pf, radius, centerX, centerY);
				}
				else
				{
					DoFitted(pf, radius, centerX, centerY);
				}
			}
			
			// Closing the figure supplies the final edge back to StartPoint in both the circle and
			// the sector paths.
			pf.IsClosed = true;
			path.Figures.Add(pf);

			return path;
		}

		private bool CloseEnough(double value1, double value2)
		{
			// Tolerance for comparing computed point coordinates, which rarely match exactly after
			// trigonometry.
			return (Math.Abs(value1 - value2) < .00001);
		}

		/// <summary>
		/// Builds the sector outline with rounded outer corners. It runs clockwise: corner arc,
		/// outer arc, corner arc, a line in to the inner circle, the inner arc, and a line back
		/// out. Angles are in radians.
		/// </summary>
		private void DoFitted(PathFigure pf, double radius, double centerX, double centerY)
			{
				double outerRadius = this.OuterExtent;
				double innerRadius = this.InnerExtent;

				double sa, ea, os;

				sa = this.StartAngle;
				ea = this.EndAngle;
				os = this.Oversweep;

				//the angles without the oversweep
				double absStart, absEnd;
				// The corner and inner-edge points use the angles without oversweep, while the
				// outer arc uses the widened angles.
				absStart = sa;
				absEnd = ea;

				sa = sa - os;
				ea = ea + os;

				double outerOutX, outerOutY;

				outerOutX = Math.Cos(sa);
				outerOutY = Math.Sin(sa);

				double outerOutX2, outerOutY2;

				outerOutX2 = Math.Cos(ea);
				outerOutY2 = Math.Sin(ea);


				//get the corner radius
				double outerTopD = this.CornerRadius;

				//get the radii of the outer and inner scales
				double outerRD = radius * outerRadius;
				double innerRD = radius * innerRadius;

				//if the corner radius is too big, clamp it to half the width of the backing
				if (outerTopD * 2 > outerRD - innerRD)
				{
					// Limits each corner so two corners fit in the band width. For example, outer
					// 100, inner 60 and a corner radius of 30 are reduced to 20.
					outerTopD = (outerRD - innerRD) / 2;
				}

				//get the angle we need to go in from the outer cord
				//this is a tan relationship that is needed
				double bcpTanRadian = Math.Atan(outerTopD / (radius - outerTopD));

				//the radius where the rounded corners start
				double outerArc2 = outerRD - outerTopD;

				// The outer arc starts and ends this angular offset inside each oversweep edge,
				// leaving room for the corner arcs.
				double radiusInnerToASC2 = Math.Sin(sa + bcpTanRadian);
				double radiusInnerToAnC2 = Math.Cos(sa + bcpTanRadian);

				//same as above with bigger angle
				double radiusInnerToAec = Math.Sin(ea - bcpTanRadian);
				double radiusInnerToAeC = Math.Cos(ea - bcpTanRadian);

				double pInnerStartY, pInnerEndY, pInnerStartX, pInnerEndX;

				pInnerStartY = Math.Sin(absStart);
				pInnerEndY = Math.Sin(absEnd);
				pInnerStartX = Math.Cos(absStart);
				pInnerEndX = Math.Cos(absEnd);


				#region Points 

				// The figure begins on the start edge, inset from the outer radius by the corner
				// size, where the first corner arc begins.
				pf.StartPoint = new System.Windows.Point(outerOutX * outerArc2 + centerX, outerOutY * outerArc2 + centerY);
				
				ArcSegment path2 = new ArcSegment()
				{
					Point = new System.Windows.Point((radiusInnerToAnC2 * outerRD) + centerX, (radiusInnerToASC2 * outerRD) + centerY),
					IsLargeArc = (bcpTanRadian * 2) > Math.PI,
					SweepDirection = System.Windows.Media.SweepDirection.Clockwise,
					Size = new System.Windows.Size(outerTopD, outerTopD),
				};
				ArcSegment pathOuter = new ArcSegment()
				{
					Point = new System.Windows.Point((radiusInnerToAeC * outerRD) + centerX, (radiusInnerToAec * outerRD) + centerY),
					IsLargeArc = (ea - bcpTanRadian) - (sa + bcpTanRadian) > Math.PI,
					SweepDirection = System.Windows.Media.SweepDirection.Clockwise,
					Size = new System.Windows.Size(outerRD, outerRD),
				};
				ArcSegment path2Inner = new ArcSegment()
				{
					Point = new System.Windows.Point((outerOutX2 * outerArc2) + centerX, (outerOutY2 * outerArc2) + centerY),
					IsLargeArc = (bcpTanRadian * 2) > Math.PI,
					SweepDirection = System.Windows.Media.SweepDirection.Clockwise,
					Size = new System.Windows.Size(outerTopD, outerTopD),
				};
				
				//intersections

				Point radPoint2 = new Point(pInnerEndX * outerRD + centerX, pInnerEndY * outerRD + centerY);
				Point radPoint2in = new Point(pInnerEndX * innerRD + centerX, pInnerEndY * innerRD + centerY);
				Point anPoint2 = new Point(outerOutX2 * outerRD + centerX, outerOutY2 * outerRD + centerY);

				//determine y value from x value
				//we want to complete a triangle
				double circ1Y = anPoint2.Y;
				// A vertical radial edge has an undefined slope, so anPoint2.Y is kept and the
				// slope step is skipped.
				if (radPoint2.X - radPoint2in.X != 0)
				{
					double m = (radPoint2.Y - radPoint2in.Y) / (radPoint2.X - radPoint2in.X);
					// Extends the line through the outer end point, with the slope of the
					// unoversweeped end edge, to x = centerX. This gives a second point to
					// intersect with the inner circle.
					circ1Y = (m * (centerX - anPoint2.X)) + anPoint2.Y;
				}

				//static point on arc
				//allows the triangle to be completed on the arc
				Point anPoint2in = new Point(centerX, circ1Y);

				// If the extended point lands on the outer point itself, the line would be
				// degenerate, so the inner radial point is used instead.
				if (CloseEnough(anPoint2in.X, anPoint2.X) && CloseEnough(anPoint2in.Y, anPoint2.Y))
				{
					anPoint2in = radPoint2in;
				}

				//triangle for the end section of the radial
				Tuple<Point, Point> circIntersect = GeometryUtil.GetCircleIntersection(
					anPoint2in,
					anPoint2,
					new Point(centerX, centerY),
					innerRD
				);

				Point radPoint = new Point(pInnerStartX * outerRD + centerX, pInnerStartY * outerRD + centerY);
				Point radPointin = new Point(pInnerStartX * innerRD + centerX, pInnerStartY * innerRD + centerY);
				Point anPoint = new Point(outerOutX * outerRD + centerX, outerOutY * outerRD + centerY);

				//determine y value from x value
				double circ2Y = anPoint.Y;
				double circ2X = anPoint.X;
				// Same construction for the start edge. Here the x value stays at anPoint.X when
				// the edge is vertical.
				if (radPoint.X - radPointin.X != 0)
				{
					circ2X = centerX;
					double m = (radPoint.Y - radPointin.Y) / (radPoint.X - radPointin.X);
					circ2Y = (m * (centerX - anPoint.X)) + anPoint.Y;
				}

				//static point on arc
				//allows the triangle to be completed on the arc
				Point anPointin = new Point(circ2X, circ2Y);

				if (CloseEnough(anPointin.X, anPoint.X) && CloseEnough(anPointin.Y, anPoint.Y))
				{
					anPointin = radPointin;
				}

				//triangle for the start section of the radial
				Tuple<Point, Point> anPointinCircle = GeometryUtil.GetCircleIntersection(
					anPointin,
					anPoint,
					new Point(centerX, centerY),
					innerRD
				);

				#endregion

				// A NaN in either intersection is treated as "no usable crossing with the inner
				// circle". The shape then degrades to the outer arc closed by a chord back to its
				// start.
				if (double.IsNaN(circIntersect.Item1.X) || double.IsNaN(circIntersect.Item1.Y) || double.IsNaN(circIntersect.Item2.X) || double.IsNaN(circIntersect.Item2.Y) ||
					double.IsNaN(anPointinCircle.Item1.X) || double.IsNaN(anPointinCircle.Item1.Y) || double.IsNaN(anPointinCircle.Item2.X) || double.IsNaN(anPointinCircle.Item2.Y))
				{
					// This replaces the inset StartPoint set earlier, because the corner arcs are
					// not used in this shape.
					pf.StartPoint = new System.Windows.Point(outerOutX * outerRD + centerX, outerOutY * outerRD + centerY);
					pf.Segments.Add(pathOuter);

					LineSegment path4 = new LineSegment() { Point = new System.Windows.Point(outerOutX * outerRD + centerX, outerOutY * outerRD + centerY) };
					pf.Segments.Add(path4);

				}
				else
				{
					#region Control Logic

					//determine the lines relationsihp to the arc

					Point tempEnd;

					//use the intersection point closest to the end of the outer arc
					if (Math.Pow(circIntersect.Item1.X - anPoint2.X, 2) + Math.Pow(circIntersect.Item1.Y - anPoint2.Y, 2) < Math.Pow(circIntersect.Item2.X - anPoint2.X, 2) + Math.Pow(circIntersect.Item2.Y - anPoint2.Y, 2) )
					{
						// Of the two crossings, the one nearer the outer end point lies on the end
						// edge's side of the band.
						tempEnd = circIntersect.Item1;
					}
					else
					{
						tempEnd = circIntersect.Item2;
					}

					Point tempEnd2;

					//use the intersection point closest to the start of the outer arc
					if(Math.Pow(anPointinCircle.Item1.X - anPoint.X, 2) + Math.Pow(anPointinCircle.Item1.Y - anPoint.Y, 2) < Math.Pow(anPointinCircle.Item2.X - anPoint.X, 2) + Math.Pow(anPointinCircle.Item2.Y - anPoint.Y, 2))
					{
						tempEnd2 = anPointinCircle.Item1;
					} else
					{ 
						tempEnd2 = anPointinCircle.Item2;
					}

					//if the points closest to the last drawn arcs
					//draw the inner curve as a line
					if ( Math.Pow(tempEnd2.X - anPoint2.X, 2) + Math.Pow(tempEnd2.Y - anPoint2.Y, 2) <= Math.Pow(tempEnd.X - anPoint2.X, 2) + Math.Pow(tempEnd.Y - anPoint2.Y, 2))
					{
						pf.StartPoint = new System.Windows.Point(outerOutX * outerRD + centerX, outerOutY * outerRD + centerY);
						pf.Segments.Add(pathOuter);

						LineSegment path4 = new LineSegment() { Point = new System.Windows.Point(outerOutX * outerRD + centerX, outerOutY * outerRD + centerY) };
						pf.Segments.Add(path4);

					} else
					{
						#region draw the full arc

						//proceed with the full arc build
						pf.Segments.Add(path2);
						// Segment order matters: each segment continues from the previous end
						// point. The three arcs run from the start corner, along the outer edge,
						// to the end corner.
						pf.Segments.Add(pathOuter);
						pf.Segments.Add(path2Inner);

						//draw the line to the arcs (line 1)
						LineSegment path3 = new LineSegment() { Point = tempEnd };

						//add the line to the figure
						pf.Segments.Add(path3);

						#region Final Arc

						//this is the last arc to complete
						//first we must find the start and end points
						double startAngle = GeometryUtil.GetAngleTo(new Point(centerX, centerY), tempEnd);
						// GetAngleTo measures from the center, and the inner arc runs from the end
						// edge round to the start edge.
						double endAngle = GeometryUtil.GetAngleTo(new Point(centerX, centerY), tempEnd2);

						//the end angle must not be smaller than the start angle
						while (endAngle < startAngle)
						{
							// Unwraps the end angle so the difference is the clockwise sweep. That
							// value decides IsLargeArc for the inner arc.
							endAngle = endAngle + ((Math.PI) * 2);
						}

						//create the needed arc
						ArcSegment pathArc3 = new ArcSegment()
						{
							Point = tempEnd2,
							IsLargeArc = (Math.PI * 2) - (endAngle - startAngle) > Math.PI,
							SweepDirection = System.Windows.Media.SweepDirection.Counterclockwise,
							Size = new System.Windows.Size(innerRD, innerRD),
						};

						// The inner arc is drawn counterclockwise from the end edge to the start
						// edge, the other way round from the side the loop measured.
						pf.Segments.Add(pathArc3);

						//create the line from the arc
						LineSegment path3b = new LineSegment() { Point = new System.Windows.Point(outerOutX * outerArc2 + centerX, outerOutY * outerArc2 + centerY) };

						//add the line to the figure
						pf.Segments.Add(path3b);
						

						#endregion

						#endregion

					}

					#endregion

				}
		}
		#endregion
	}
}
