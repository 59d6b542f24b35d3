/*
 * Renders spreadsheet shapes into WPF DrawingVisuals placed over a pane's scroll regions. Draw
 * turns a shape's cell anchors into pane positions and re-renders the visual only when needed. It
 * then applies flip and rotation transforms and sets an offset. While rendering, it exposes the
 * active DrawingContext, the local rect and the visual through properties that the Excel visitor
 * reads to draw images, preset geometry with text, or groups. Groups call back into Draw for each
 * member, so the in-progress state is saved and restored around every render.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using sd = System.Drawing;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using Synetors.Controls.Primitives;
using Excel = Synetors.Documents.Excel;
using IGTextAlignment = Synetors.Controls.Primitives.TextAlignment;

namespace Synetors.Controls.Grids.Primitives
{
	internal abstract class SpreadsheetShapeDrawingContext
	{
		#region Members
		/// <summary>
		/// Pane whose column and row scroll regions turn cell indexes into pixel positions.
		/// </summary>
		protected readonly SpreadsheetPane Pane;
		/// <summary>
		/// These three fields describe the render in progress. They are set only around
		/// DrawOverride and restored afterwards, so outside Draw they hold their earlier or default
		/// values.
		/// </summary>
		private DrawingContext _currentContext;
		private Rect _currentRect;
		private ShapeDrawingVisual _currentVisual;
		#endregion //Members

		#region Constructor

		internal SpreadsheetShapeDrawingContext(SpreadsheetPane pane)
		{
			this.Pane = pane;
		}
		#endregion //Constructor

		#region Properties

		#region Public

		internal DrawingContext CurrentDrawingContext
		{
			get { return _currentContext; }
		}

		internal Rect CurrentRect
		{
			get { return _currentRect; }
		}

		internal ShapeDrawingVisual CurrentVisual
		{
			get { return _currentVisual; }
		}
		#endregion //Public

		#endregion // Properties

		#region Methods

		#region Public

		/// <summary>
		/// Returns null for hidden shapes. Otherwise it reuses previousVisual, or creates one when
		/// it is null, and returns it positioned in pane coordinates, or relative to the group's
		/// corner for group members.
		/// </summary>
		internal ShapeDrawingVisual Draw( ShapeDrawingVisual previousVisual, SpreadsheetShape shape, bool forceRedraw = false )
		{
			if ( !shape.IsVisible )
				return null;

			double left = this.GetPosition( shape.LeftColumnIndex, this.Pane.ColumnScrollRegion, shape.LeftColumnOffset );
			// Math.Max keeps right from falling before left, so width is never negative; bottom
			// and top are handled the same way below.
			double right = Math.Max( this.GetPosition( shape.RightColumnIndex, this.Pane.ColumnScrollRegion, shape.RightColumnOffset ), left );

			double top = this.GetPosition( shape.TopRowIndex, this.Pane.RowScrollRegion, shape.TopColumnOffset );
			double bottom = Math.Max( this.GetPosition( shape.BottomRowIndex, this.Pane.RowScrollRegion, shape.BottomColumnOffset ), top );

			bool shouldAdjustRectForRotation = this.ShouldAdjustRectForRotation( shape );

			double width = right - left;
			double height = bottom - top;

			// Rendering runs for a new visual, a forced call, or when ShouldRedraw reports a
			// change; otherwise only the transform and offset below are updated.
			if ( previousVisual == null || forceRedraw || this.ShouldRedraw( shape, previousVisual ) )
			{
				// the visual draws based on a fixed width/height which ignores the rotation so
				// the dimensions are swapped for shapes whose rect is rotated
				double visualWidth = shouldAdjustRectForRotation ? height : width;
				double visualHeight = shouldAdjustRectForRotation ? width : height;

				// The state is saved because a group's DrawOverride calls Draw again for each
				// member, which would otherwise leave the parent's context, rect and visual
				// overwritten.
				Rect originalRect = this._currentRect;

				ShapeDrawingVisual originalVisual = _currentVisual;
				DrawingContext originalDrawingContext = _currentContext;

				// Content is drawn in a local rect at the origin; placement comes later from
				// Offset and Transform.
				this._currentRect = new Rect( 0, 0, visualWidth, visualHeight );

				if ( previousVisual == null )
				{
					previousVisual = this.CreateVisual( shape );					
				}
				else 
				{
					// We need to clear the children since we're drawing them back out
					previousVisual.Children.Clear();

					previousVisual.Shape = shape;
				}

				this._currentVisual = previousVisual;

				// Center is the pivot for the flip and rotation applied below.
				previousVisual.Center = new Point( visualWidth / 2d, visualHeight / 2d );
				previousVisual.DrawVersion = shape.DrawVersion;

				// RenderOpen replaces the visual's earlier drawing, and disposing dc at the end of
				// the using block commits the new one.
				DrawingContext dc = this._currentContext = previousVisual.RenderOpen();

				using ( dc )
				{
					this.DrawOverride( shape );
				}

				this._currentContext = originalDrawingContext;
				this._currentRect = originalRect;
				this._currentVisual = originalVisual;
			}


			// Multiples of 360, such as 720, count as no rotation.
			bool hasTransform = shape.Rotation % 360 != 0 || shape.FlipHorizontally || shape.FlipVertically;

			// An existing MatrixTransform is reused, and when no transform is needed it is reset
			// to identity rather than removed.
			var mt = previousVisual.Transform as MatrixTransform;

			if ( hasTransform )
			{
				if ( null == mt )
					previousVisual.Transform = mt = new MatrixTransform();

				// Scaling by -1 about the center flips the visual in place, and the rotation is
				// appended about the same center, so the flip applies before the rotation.
				var m = Matrix.Identity;
				m.ScaleAt( shape.FlipHorizontally ? -1 : 1, shape.FlipVertically ? -1 : 1, previousVisual.Center.X, previousVisual.Center.Y );
				m.RotateAt( shape.Rotation, previousVisual.Center.X, previousVisual.Center.Y );
				mt.Matrix = m;
			}
			else if ( null != mt )
				mt.Matrix = Matrix.Identity;

			// Use fixed location for the group children.
			Point parentLocation = this.GetParentLocation(shape);
			// The base GetParentLocation returns (0,0), so ordinary shapes stay in pane
			// coordinates while group members are offset from the group's corner.
			var p = new Vector( left - parentLocation.X, top - parentLocation.Y );
			
			// Account for rotated ranges.
			if (shouldAdjustRectForRotation)
			{
				// This centers the swapped visual on the anchor rect. For width 200 and height 50
				// the visual is 50 by 200, with X = left + 100 - 25 = left + 75 and Y = top + 25 -
				// 100 = top - 75. Its center (25,100) then lands at (left + 100, top + 25), the
				// center of the anchor rect.
				p.X = left + width / 2d - height  / 2d;
				p.Y = top + height / 2d - width / 2d;
			}
			
			previousVisual.Offset = p;

			return previousVisual;
		}

		#endregion // Public

		#region Protected

		protected virtual ShapeDrawingVisual CreateVisual(SpreadsheetShape shape)
		{
			return new ShapeDrawingVisual(shape);
		}

		protected virtual Point GetParentLocation(SpreadsheetShape shape)
		{
			return new Point();
		}

		protected abstract void DrawOverride( SpreadsheetShape shape );

		/// <summary>
		/// Interpolates within one row or column. Offset is a percentage of the span between
		/// GetRelativeOffset(index, true) and GetRelativeOffset(index, false), clamped at 0 and
		/// 100. With 100 and 140 as those two positions, an offset of 25 gives 100 + 40 * 0.25 =
		/// 110.
		/// </summary>
		protected double GetPosition( int index, SpreadsheetScrollRegion rowOrColumn, double offset )
		{
			if ( offset <= 0 )
				return rowOrColumn.GetRelativeOffset( index, true );

			if ( offset >= 100 )
				return rowOrColumn.GetRelativeOffset( index, false );

			var a = rowOrColumn.GetRelativeOffset( index, true );
			var b = rowOrColumn.GetRelativeOffset( index, false );
			double res = a + ( b - a ) * ( offset / 100 );
			return res;
		}

		protected virtual bool ShouldAdjustRectForRotation(SpreadsheetShape shape)
		{
			return Documents.Excel.Utilities.IsRotatedShapeAngle(shape.Rotation);
		}

		/// <summary>
		/// A visual bound to another shape, or drawn from an older DrawVersion, needs repainting.
		/// </summary>
		protected virtual bool ShouldRedraw( SpreadsheetShape shape, ShapeDrawingVisual visual )
		{
			return visual.Shape != shape || visual.DrawVersion != shape.DrawVersion;
		}
		#endregion // Protected
		#endregion // Methods
	}

	/// <summary>
	/// Hands each ExcelSpreadsheetShape to one reused visitor and places group members relative to
	/// their group's corner.
	/// </summary>
	internal class ExcelSpreadsheetShapeDrawingContext : SpreadsheetShapeDrawingContext
	{
		#region Members

		private ExcelSpreadsheetShapeDrawingVisitor _visitor;

		#endregion //Members

		#region Constructor

		internal ExcelSpreadsheetShapeDrawingContext( SpreadsheetPane pane )
			: base( pane )
		{
			this._visitor = new ExcelSpreadsheetShapeDrawingVisitor();
		}
		#endregion //Constructor

		#region Methods

		#region Protected

		protected override void DrawOverride( SpreadsheetShape shape )
		{
			// Shapes of any other kind leave the visual empty.
			if ( shape is ExcelSpreadsheetShape excel )
				excel.Shape.Accept( this._visitor, this );
		}

		protected override Point GetParentLocation(SpreadsheetShape shape)
		{
			if (shape is ExcelSpreadsheetShape excelShape)
			{
				var ws = excelShape.Shape.Collection;
				// A shape is a group member when its collection's owner is a WorksheetShapeGroup;
				// the null-conditional also covers a shape with no collection.
				var parent = ws?.Owner as Excel.WorksheetShapeGroup;
                
				// Use fixed location for the group children.
				if (parent != null)
				{
					var cellAddr = parent.TopLeftCornerCellInternal;
                    var cornerOffset = parent.TopLeftCornerPosition;

					// The group's corner is located like any anchor: a cell index plus a
					// percentage offset within that cell.
					double left  = this.GetPosition( (int)cellAddr.ColumnIndex, this.Pane.ColumnScrollRegion, cornerOffset.X );
					double top = this.GetPosition( (int)cellAddr.RowIndex, this.Pane.RowScrollRegion, cornerOffset.Y );
					
					return new Point( left, top );
				} 
			}

			return base.GetParentLocation(shape);
		}

		protected override bool ShouldAdjustRectForRotation(SpreadsheetShape shape)
		{
			if (shape is ExcelSpreadsheetShape excel)
			{
				// the member children of the group already have the rotation applied so
				// we should not try to adjust the rect 
				Excel.WorksheetShapeCollection ws = excel.Shape.Collection;
				Excel.WorksheetShapeGroup parent = ws.Owner as Excel.WorksheetShapeGroup;

				if (parent != null)
					return false;
			}

			return base.ShouldAdjustRectForRotation(shape);
		}
		#endregion // Protected
		#endregion // Methods
	}

	/// <summary>
	/// Paints one Excel shape into the context's current drawing context. In these overrides only
	/// the image path can return false, meaning nothing was drawn.
	/// </summary>
	internal class ExcelSpreadsheetShapeDrawingVisitor : Excel.WorksheetShapeVisitor<ExcelSpreadsheetShapeDrawingContext, bool>
	{
		#region Constructors
		public ExcelSpreadsheetShapeDrawingVisitor()
		{
		}
		#endregion // Constructors

		#region Methods
		public override bool VisitWorksheetImage(Excel.WorksheetImage value, ExcelSpreadsheetShapeDrawingContext argument)
		{
			// Only System.Drawing.Bitmap images are drawn; any other image, or a failed
			// conversion, returns false and draws nothing.
			System.Drawing.Bitmap bitmap = value.Image as System.Drawing.Bitmap;

			if (bitmap != null)
			{
				System.Windows.Media.ImageSource imageSource = SpreadsheetUtilities.ConvertToImageSource(bitmap, ((Excel.IWorksheetImage)value).PreferredFormat);

				if (imageSource != null)
				{
					System.Windows.Media.DrawingContext dc = argument.CurrentDrawingContext;

					// Shapes can have fill/outline associated with them.
					if (value.CanHaveOutline || value.CanHaveFill)
					{
						Excel.ShapeFill fill = SpreadsheetUtilities.GetShapeFill(value);
						Excel.ShapeOutline outline = SpreadsheetUtilities.GetShapeOutline(value);

						Brush brush = SpreadsheetUtilities.CreateShapeFillBrush(value.Worksheet, fill);
						Pen pen = SpreadsheetUtilities.CreateShapeOutlinePen(value.Worksheet, outline, 1);

						Rect rect = argument.CurrentRect;

						// The pen stroke straddles the rect edge. Inflating by half its thickness
						// pushes the stroke outward, so the image drawn afterwards covers none of
						// it.
						if (pen != null)
						{
							double inflate = pen.Thickness / 2;
							rect.Inflate(inflate, inflate);
						}

						dc.DrawRectangle(brush, pen, rect);
					}

					imageSource.Freeze();

					dc.DrawImage(imageSource, argument.CurrentRect);
					return true;
				}
			}

			return false;
		}

		public override bool VisitWorksheetShape(Excel.WorksheetShape value, ExcelSpreadsheetShapeDrawingContext argument)
		{
			DrawShape(value, argument);
			return true;
		}

		public override bool VisitWorksheetShapeGroup(Excel.WorksheetShapeGroup value, ExcelSpreadsheetShapeDrawingContext argument)
		{
			// Each renderable member gets a fresh visual and becomes a child of the group's
			// visual. Draw restores CurrentVisual before returning, so it still refers to the
			// group here.
			foreach (var v in value.Shapes)
			{
				if (SpreadsheetUtilities.CanRenderShape(v))
				{
					var shape4 = new ExcelSpreadsheetShape(v);
					
					var visual4 = argument.Draw(null, shape4, false);
					argument.CurrentVisual.Children.Add(visual4);
				}
			}

			return true;
		}

		public override bool VisitWorksheetShapeWithText(Excel.WorksheetShapeWithText value, ExcelSpreadsheetShapeDrawingContext argument)
		{
			// Text is laid out inside the bounds reported by the shape geometry, not inside the
			// full visual rect.
			var rect = DrawShape(value, argument);

			if (value.HasText)
			{
				var ft = value.Text;
				var wb = value.Worksheet.Workbook;

				var dFormat12 = ft.RoundTrip2007Properties;
				if (dFormat12 != null)
				{
					// Absent insets use these defaults. Width and height shrink by both insets and
					// clamp at zero, which skips the text entirely.
					double left = GetLogicalPixels(dFormat12.LeftInset, 9.6);
					double top = GetLogicalPixels(dFormat12.TopInset, 4.8);
					double right = GetLogicalPixels(dFormat12.RightInset, 9.6);
					double bottom = GetLogicalPixels(dFormat12.BottomInset, 4.8);

					rect.X += left;
					rect.Width = Math.Max(rect.Width - (left + right), 0);

					rect.Y += top;
					rect.Height = Math.Max(rect.Height - (top + bottom), 0);
				}

				if (rect.Width > 0 && rect.Height > 0)
				{
					var swpfParagraphs = new List<MultilineFormattedText>();
					double totalHeight = 0;

					// Each paragraph is measured at the inset width, using its first run's
					// properties as the paragraph default.
					foreach (var p in ft.Paragraphs)
					{
						IGTextAlignment alignment;

						// Both distributed forms map to Distributed, both justified forms map to
						// Justify, and any unlisted value maps to Left.
						switch (p.Alignment)
						{
							case Excel.HorizontalTextAlignment.Center:
								alignment = IGTextAlignment.Center;
								break;
							case Excel.HorizontalTextAlignment.Distributed:
							case Excel.HorizontalTextAlignment.ThaiDistributed:
								alignment = IGTextAlignment.Distributed;
								break;
							case Excel.HorizontalTextAlignment.Justified:
							case Excel.HorizontalTextAlignment.JustifiedLow:
								alignment = IGTextAlignment.Justify;
								break;
							case Excel.HorizontalTextAlignment.Right:
								alignment = IGTextAlignment.Right;
								break;
							default:
								alignment = IGTextAlignment.Left;
								break;
						}

						var textSource = new FormattedTextParagraphTextSource(wb, p);

						var runProperties = textSource.GetTextRun(0).Properties;

						var textParaProps = new IGTextParagraphProperties(FlowDirection.LeftToRight, runProperties, TextWrapping.WrapWithOverflow, alignment);

						var mlft = new MultilineFormattedText(textSource, runProperties, textParaProps, rect.Width, textSource.Length);

						// We don't want to clip any lines - we'll skip them when drawing.
						mlft.SkipClippedLines = true;

						totalHeight += mlft.Height;
						swpfParagraphs.Add(mlft);
					}

					// if the rect is taller than the text, position the text based on the vertical anchor
					double heightDiff = rect.Height - totalHeight;
					if (heightDiff > 0)
					{
						// Other anchors keep the inset top edge. With a rect height of 100 and
						// text of 40, Center moves Y down by 30 and Bottom moves it down by 60.
						switch (ft.VerticalAlignment)
						{
							case Excel.VerticalTextAlignment.Center:
								rect.Y = rect.Top + rect.Height / 2 - totalHeight / 2;
								break;
							case Excel.VerticalTextAlignment.Bottom:
								rect.Y = rect.Bottom - totalHeight;
								break;
						}
					}

					double height;
					// Paragraphs stack downward, each one shrinking the remaining rect; once the
					// height reaches zero, the rest are not drawn.
					foreach (var mlft in swpfParagraphs)
					{
						mlft.Draw(argument.CurrentDrawingContext, null, rect, IGVerticalTextAlignment.Top, 1, 1, out height);
						
						rect.Y += mlft.Height;
						rect.Height = Math.Max(rect.Height - mlft.Height, 0);

						if (rect.Height == 0)
							break;
					}
				}
			}

			return true;
		}

		private static Rect DrawShape(Excel.WorksheetShape value, ExcelSpreadsheetShapeDrawingContext argument)
		{
			// The preset geometry is looked up by the name of the shape's 2007 type.
			var shape = PredefinedShapes.Instance.GetShape(value.Type2007.ToString());
			var fill = SpreadsheetUtilities.GetShapeFill(value);
			var outline = SpreadsheetUtilities.GetShapeOutline(value);

			Documents.OfficeOpenXml.Core.ICT_ShapePropertiesOwner exProperties = value.Excel2007GraphicalObjectContent as Documents.OfficeOpenXml.Core.ICT_ShapePropertiesOwner;

			var actualBounds = new Rect();

			Documents.OfficeOpenXml.Core.CT_GeomGuideList av = null;
			// Adjust values are passed only when the 2007 shape properties hold a preset geometry
			// with an AvLst; otherwise av stays null.
			if (exProperties != null)
			{
				if (exProperties.SpPr != null)
				{
					var prstGeom = exProperties.SpPr.Geom as Documents.OfficeOpenXml.Core.CT_PresetGeometry2D;
					if (null != prstGeom && null != prstGeom.AvLst)
						av = prstGeom.AvLst;
				}
			}

			var rect = argument.CurrentRect;

			shape.Draw(argument.CurrentDrawingContext, rect.Width, rect.Height, value.Worksheet, fill, outline, out actualBounds, av);

			// actualBounds comes from the geometry's Draw call and becomes the text area in
			// VisitWorksheetShapeWithText.
			return actualBounds;
		}

		/// <summary>
		/// Converts EMUs to twips, then divides by 15, the number of twips per pixel at 96 DPI. A
		/// null coordinate returns defaultValue.
		/// </summary>
		internal static double GetLogicalPixels(Documents.OfficeOpenXml.Core.ST_Coordinate32? coord, double defaultValue)
		{
			if (coord.HasValue)
			{
				long emus = coord.Value.GetEmus();
				emus = Excel.Utilities.EMUToTwips((int)emus);
				return emus / 15d;
			}

			return defaultValue;
		}
		#endregion // Methods
	}

	/// <summary>
	/// Holds the rotation pivot and the draw version last rendered, which Draw and ShouldRedraw
	/// compare against the shape.
	/// </summary>
	internal class ShapeDrawingVisual : DrawingVisual
	{
		internal ShapeDrawingVisual(SpreadsheetShape shape)
		{
			this.Shape = shape;
		}

		internal Point Center
		{
			get;
			set;
		}

		internal int DrawVersion
		{
			get;
			set;
		}

		internal int LastIndex
		{
			get;
			set;
		}

		internal SpreadsheetShape Shape
		{
			get;
			set;
		}
	}
}
