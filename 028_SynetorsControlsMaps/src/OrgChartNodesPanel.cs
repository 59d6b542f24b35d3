/*
 * Draws an org chart on a Canvas in three layers. Nodes inside the viewport whose area beats a
 * node-count-based threshold get live OrgChartNodeControl children, positioned by one shared scale
 * plus a per-node translate. Smaller visible nodes become gray rectangles painted into a
 * RenderTargetBitmap shown by an Image. Connector segments and their caps collect in a
 * GeometryCollection that ends up as the Data of a single Path. Render and RenderThumbnail each
 * build a RenderContext and pass it to OrgChart.Layout.RenderWindowContent; RenderElement,
 * ConnectToParent and RenderArrow work on such a context. The OrgChart property must be set first,
 * because it creates the arrow Path and the measuring control.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;

namespace Synetors.Controls.Maps
{
    [System.ComponentModel.DesignTimeVisible(false)]
	public class OrgChartNodesPanel : Canvas
	{
		#region Members

		/// <summary>
		/// ConnectToParent draws no connector when the two centres differ by less than this on both
		/// axes, e.g. centres (10,10) and (12,11).
		/// </summary>
		private const double MinLineDistance = 3.0;
        private XamOrgChart _orgChart;
		/// <summary>
		/// Only Arrows is taken from this pool here; the callbacks add or remove a Path from
		/// Children and bind or unbind its stroke.
		/// </summary>
		private readonly Synetors.StackPool<Path> ArrowPool;

		#endregion // Members
		
		#region Constructor

        public OrgChartNodesPanel()
			: base()
		{
			// CreateArrow binds to this.OrgChart as it is at creation time, so the setter assigns
			// _orgChart before it pops a Path.
			this.ArrowPool = new Synetors.StackPool<Path>()
			{
				Create = this.CreateArrow,
				Activate = this.ActivateArrow,
				Deactivate = this.DeactivateArrow,
				Destroy = this.DestroyArrow
			};

			// Image control for rendering nodes
			this.Image = new Image();
			// Holds the bitmap of small-node rectangles and takes no mouse input.
			this.Image.IsHitTestVisible = false;
			this.Children.Add(this.Image);

			// Panel for storing node layouts
			this.SettingsPanel = new Grid();
			// Exists only so the layout objects gain a parent in the visual tree; it is never
			// hit-tested.
			this.SettingsPanel.IsHitTestVisible = false;
			this.Children.Add(this.SettingsPanel);

			// Not added to this panel; RenderThumbnail places it on the overview pane's
			// PreviewCanvas.
			this.PreviewImage = new Image();
			// One rectangle serves every small node: its size and arrangement are reset before
			// each bitmap render.
			this.PreviewRectangle = new Rectangle()
			{
				Fill = new SolidColorBrush(Colors.Gray),	
			};
			
			this.PreviewRectangleTransform = new TranslateTransform();
			// The same instance sits in every node control's TransformGroup, so Render rescales
			// all live controls by setting it once.
			this.ElementScaleTransform = new ScaleTransform();
		}

		#endregion // Constructor

		#region Internal Properties

		internal XamOrgChart OrgChart 
        {
            get { return _orgChart; }
            // Render, GetElementSize and the arrow binding all need this set first.
            set
            {
                _orgChart = value;

                // Arrows group
                this.Arrows = this.ArrowPool.Pop();

                // Secret item is used to measure the actual size of a node.
                this.SecretItem = new OrgChartNodeControl();
                // Opacity 0, no hit testing and no tab stop keep the measuring control in the tree
                // but invisible and out of reach of mouse and keyboard.
                this.SecretItem.Opacity = 0;
                this.SecretItem.IsHitTestVisible = false;
                this.SecretItem.IsTabStop = false;

                this.Children.Add(this.SecretItem);
            }
        }

		#endregion // Internal Properties

		#region Private Properties

		// Minimum area that a node must occupy for it to be rendered.
		private int MinArea { get; set; }

		// Invisble OrgChartNodeControl to measure actual node size.
		private OrgChartNodeControl SecretItem { get; set; }

		// Stores the layout definitions.
        private Panel SettingsPanel { get; set; }
		
		// Group of arrows connecting the nodes.
		private Path Arrows { get; set; }
		
		// Main image for rendering the canvas.
		private Image Image { get; set; }

        // Image for rendering the miniature thumbnail.
        private Image PreviewImage { get; set; }

        // Uniform rectangle used when rendering thumbnail.
		private Rectangle PreviewRectangle { get; set; }

		// Translation transformation for rendering a node.
		private TranslateTransform PreviewRectangleTransform { get; set; }

		// Zoom transformation which is added to each node.
		private ScaleTransform ElementScaleTransform { get; set; }

		#endregion // Private Properties

		#region Methods

		/// <summary>
		/// Does nothing without an OrgChart. Flattens GlobalNodeLayouts, then NodeLayouts, through
		/// GetAllLayouts into SettingsPanel. The Contains check skips a layout reached twice, since
		/// an element can have only one parent panel.
		/// </summary>
		internal void AddSettingsToVisualTree()
		{
            if (this.OrgChart == null)
            {
                return;
            }

			// Clearing first drops layouts removed from the collections since the last call.
			RemoveSettingsToVisualTree();

            if (this.OrgChart.GlobalNodeLayouts != null)
            {
                foreach (OrgChartNodeLayout layout in this.OrgChart.GlobalNodeLayouts)
                {
                    foreach (OrgChartNodeLayout childLayout in layout.GetAllLayouts())
                    {
                        if (!this.SettingsPanel.Children.Contains(childLayout))
                        {
                            this.SettingsPanel.Children.Add(childLayout);
                        }
                    }
                }
            }

            if (this.OrgChart.NodeLayouts != null)
            {
                foreach (OrgChartNodeLayout layout in this.OrgChart.NodeLayouts)
                {
                    foreach (OrgChartNodeLayout childLayout in layout.GetAllLayouts())
                    {
                        if (!this.SettingsPanel.Children.Contains(childLayout))
                        {
                            this.SettingsPanel.Children.Add(childLayout);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Empties SettingsPanel; AddSettingsToVisualTree calls this before re-adding.
		/// </summary>
		internal void RemoveSettingsToVisualTree()
		{
            this.SettingsPanel.Children.Clear();
		}

		/// <summary>
		/// The root gets a zero size; it is never drawn, since RenderElement and ConnectToParent
		/// both skip it. Any other node's content is loaded into SecretItem, laid out, and its
		/// DesiredSize is cached in node.ElementSize and returned.
		/// </summary>
		internal Size GetElementSize(OrgChartNode node)
		{
			if (this.OrgChart.RootNode == node)
			{
				node.ElementSize = new Size(0, 0);
			}
			else
			{
				// Resetting style, template and content stops the previous node's values from
				// skewing this measurement.
				this.SecretItem.ClearValue(FrameworkElement.StyleProperty);
				this.SecretItem.ClearValue(ContentControl.ContentTemplateProperty);
				this.SecretItem.Content = null;
				node.InitializeContent(this.SecretItem);

				// With no content, or an empty string, the control moves to index 0 of Children,
				// beneath the Image, and is laid out again before being read.
				if (this.SecretItem.Content == null || this.SecretItem.Content as string == string.Empty)
				{
					// Secret item needs to be inserted first for accurate measuring.
					this.SecretItem.UpdateLayout();
					this.Children.Remove(this.SecretItem);
					this.Children.Insert(0, this.SecretItem);
				}

				this.SecretItem.UpdateLayout();
				node.ElementSize = this.SecretItem.DesiredSize;
			}

			return node.ElementSize;
		}

		/// <summary>
		/// Returns the Node of each OrgChartNodeControl child except SecretItem, in Children order.
		/// Only nodes RenderElement currently keeps live appear.
		/// </summary>
		internal List<OrgChartNode> GetNodes()
		{
			List<OrgChartNode> nodes = new List<OrgChartNode>();

			foreach (UIElement child in this.Children)
			{
				var control = child as OrgChartNodeControl;
				if (control != null && control != this.SecretItem)
				{
					nodes.Add(control.Node);
				}
			}

			return nodes;
		}

		/// <summary>
		/// Paired with DeactivateItem; RenderElement calls it when it creates a control for a node.
		/// </summary>
		private void ActivateItem(OrgChartNodeControl item)
		{
			item.IsRendering = true;
			this.Children.Add(item);
		}

		/// <summary>
		/// The detached event is raised while the control still links to its node. The two-way link
		/// is then cut, so RenderElement builds a fresh control the next time the node qualifies.
		/// </summary>
		private void DeactivateItem(OrgChartNodeControl item)
		{
			this.OrgChart.RaiseNodeDetachedEvent(new OrgChartNodeEventArgs(item));

			if (item.Node != null)
			{
				item.Node.Control = null;
				item.Node = null;
			}

			item.Content = null;
			this.Children.Remove(item);
		}

		#endregion // Methods

		#region Arrow Pooling

		/// <summary>
		/// Binds Stroke, StrokeThickness and Effect to the chart's Line, LineThickness and
		/// LineEffect, so style changes reach existing lines without a new layout pass.
		/// </summary>
		private System.Windows.Shapes.Path CreateArrow()
		{
			System.Windows.Shapes.Path arrow = new Path();
			arrow.SetBinding(Path.StrokeProperty, new System.Windows.Data.Binding("Line") { Source = this.OrgChart });
			arrow.SetBinding(Path.StrokeThicknessProperty, new System.Windows.Data.Binding("LineThickness") { Source = this.OrgChart });
			arrow.SetBinding(Path.EffectProperty, new System.Windows.Data.Binding("LineEffect") { Source = this.OrgChart });
			
			arrow.StrokeStartLineCap = PenLineCap.Round;
			arrow.StrokeEndLineCap = PenLineCap.Round;

			return arrow;
		}

		private void ActivateArrow(System.Windows.Shapes.Path arrow)
		{
			this.Children.Add(arrow);
		}

		private void DeactivateArrow(System.Windows.Shapes.Path arrow)
		{
			this.Children.Remove(arrow);
		}

		/// <summary>
		/// Releases the stroke bindings CreateArrow set up.
		/// </summary>
		private void DestroyArrow(System.Windows.Shapes.Path arrow)
		{
			arrow.SetBinding(Path.StrokeThicknessProperty, (System.Windows.Data.BindingBase)null);
			arrow.SetBinding(Path.StrokeProperty, (System.Windows.Data.BindingBase)null);
		}

		#endregion // Arrow Pooling

		#region Render

		/// <summary>
		/// Appends one connector segment to the collection and returns the same collection.
		/// Segments of length 1 or less add nothing. A segment with an end outside the viewport is
		/// clipped, and it adds nothing unless clipping yields exactly two points. Caps are drawn
		/// only at ends that started inside, and only when the scaled cap size exceeds 2. The line
		/// is shortened so it does not run through the cap shapes.
		/// </summary>
		internal GeometryCollection RenderArrow(GeometryCollection geometryCollection, Point startPoint, LineCap startCap, Point endPoint, LineCap endCap, RenderContext context)
		{
			if (Synetors.MathUtil.Hypot(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y) <= 1)
			{
				return geometryCollection;
			}
			
			bool startInside = context.ViewportRect.Contains(startPoint);
			bool endInside = context.ViewportRect.Contains(endPoint);

			if (!endInside || !startInside)
			{
				// The clipper writes its output into its Target list, so that list is cleared and
				// reused as scratch space.
				var points = context.Clipper.Target;
				points.Clear();

				context.Clipper.Add(startPoint);
				context.Clipper.Add(endPoint);

#pragma warning disable 219
				context.Clipper.Target = null;
				context.Clipper.Target = points;
#pragma warning restore 219

				// Any result other than exactly two points adds no segment.
				if (points.Count != 2)
				{
					return geometryCollection;
				}

				startPoint = points[0];
				endPoint = points[1];
			}

			// Dropping caps at clipped ends keeps cap shapes off the viewport border.
			endCap = endInside ? endCap : LineCap.None;
			startCap = startInside ? startCap : LineCap.None;

			// Example: LineCapSize 10 at Scale 0.5 gives 5, so caps are drawn. At Scale 0.1 it
			// gives 1, so the line is drawn at full length with no caps.
			var capSize = (endCap != LineCap.None || startCap != LineCap.None) ? this.OrgChart.LineCapSize * context.Scale : 0;
			if (capSize > 2)
			{
				// (tx,ty) is the unit direction times half the cap size. Example: start (0,0), end
				// (100,0), capSize 8 gives s = 0.04, tx = 4, ty = 0. The cap is centred at (4,0)
				// and spans 0 to 8 along the line.
				var s = 0.5 * capSize / Synetors.MathUtil.Hypot(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y);
				var tx = s * (endPoint.X - startPoint.X);
				var ty = s * (endPoint.Y - startPoint.Y);

				// Most start caps move startPoint by twice (tx,ty), the full cap length, e.g. to
				// (8,0). Cross moves it by half that, and Tee leaves it unchanged.
				switch (startCap)
				{
					case LineCap.Arrow:
						this.RenderArrow(geometryCollection, startPoint.X + tx, startPoint.Y + ty, tx, ty);

						startPoint.X += 2 * tx;
						startPoint.Y += 2 * ty;

						break;
					case LineCap.SolidAroow:
						this.RenderSolidArrow(geometryCollection, startPoint.X + tx, startPoint.Y + ty, tx, ty);

						startPoint.X += 2 * tx;
						startPoint.Y += 2 * ty;

						break;
					case LineCap.Diamond:
						this.RenderDiamond(geometryCollection, startPoint.X + tx, startPoint.Y + ty, tx, ty);

						startPoint.X += 2 * tx;
						startPoint.Y += 2 * ty;

						break;
					case LineCap.Circle:
						this.RenderEllipse(geometryCollection, startPoint.X + tx, startPoint.Y + ty, 0.5 * capSize);

						startPoint.X += 2 * tx;
						startPoint.Y += 2 * ty;

						break;
					case LineCap.Tee:
						this.RenderTee(geometryCollection, startPoint.X + tx, startPoint.Y + ty, tx, ty);

						break;
					case LineCap.Square:
						this.RenderSquare(geometryCollection, startPoint.X + tx, startPoint.Y + ty, tx, ty);

						startPoint.X += 2 * tx;
						startPoint.Y += 2 * ty;

						break;
					case LineCap.Cross:
						this.RenderCross(geometryCollection, startPoint.X + tx, startPoint.Y + ty, tx, ty);

						startPoint.X += tx;
						startPoint.Y += ty;

						break;
					case LineCap.None:

						break;
				}

				// End caps are centred at endPoint minus (tx,ty). As coded, Arrow and Tee leave
				// endPoint where it is, Cross pulls it back by one (tx,ty), and the others by two.
				switch (endCap)
				{
					case LineCap.None:

						break;
					case LineCap.Arrow:

						this.RenderArrow(geometryCollection, endPoint.X - tx, endPoint.Y - ty, tx, ty);

						break;
					case LineCap.SolidAroow:

						this.RenderSolidArrow(geometryCollection, endPoint.X - tx, endPoint.Y - ty, tx, ty);

						endPoint.X -= 2 * tx;
						endPoint.Y -= 2 * ty;

						break;
					case LineCap.Circle:
						this.RenderEllipse(geometryCollection, endPoint.X - tx, endPoint.Y - ty, 0.5 * capSize);

						endPoint.X -= 2 * tx;
						endPoint.Y -= 2 * ty;

						break;
					case LineCap.Diamond:

						this.RenderDiamond(geometryCollection, endPoint.X - tx, endPoint.Y - ty, tx, ty);

						endPoint.X -= 2 * tx;
						endPoint.Y -= 2 * ty;

						break;
					case LineCap.Tee:

						this.RenderTee(geometryCollection, endPoint.X - tx, endPoint.Y - ty, tx, ty);

						break;
					case LineCap.Square:

						this.RenderSquare(geometryCollection, endPoint.X - tx, endPoint.Y - ty, tx, ty);

						endPoint.X -= 2 * tx;
						endPoint.Y -= 2 * ty;

						break;
					case LineCap.Cross:
						this.RenderCross(geometryCollection, endPoint.X - tx, endPoint.Y - ty, tx, ty);

						endPoint.X -= tx;
						endPoint.Y -= ty;

						break;
				}
			}

			// The remaining segment runs between the possibly shortened endpoints.
			geometryCollection.Add(new LineGeometry()
			{
				StartPoint = startPoint,
				EndPoint = endPoint
			});

			return geometryCollection;
		}

		/// <summary>
		/// Draws nothing for children of the root or of no parent, nor when the centres nearly
		/// coincide. Otherwise it draws the three elbow segments from GetLinePoints. The start cap
		/// goes at the parent end, the end cap at the child end, and no caps at the two bends.
		/// </summary>
		internal void ConnectToParent(OrgChartNode node, RenderContext context)
		{
			var parent = node.ParentNode;
			if (parent == null || parent == this.OrgChart.RootNode)
			{
				return;
			}

			Rect parentRect = parent.Bounds;
			Rect nodeRect = node.Bounds;

			Point parentCenter = RectUtil.GetCenter(parentRect);
			Point nodeCenter = RectUtil.GetCenter(nodeRect);

			if (Math.Abs(parentCenter.X - nodeCenter.X) < MinLineDistance && Math.Abs(parentCenter.Y - nodeCenter.Y) < MinLineDistance)
			{
				return;
			}

			var lineStartCap = this.OrgChart.LineStartCap;
			var lineEndCap = this.OrgChart.LineEndCap;

			// The parent's ActualBuffer sets where the elbow bends; it is multiplied by the
			// context scale.
			var linePoints = this.GetLinePoints(parentRect, nodeRect, context.Scale, parent.ActualBuffer);

			this.RenderArrow(context.Arrows, linePoints[0], lineStartCap, linePoints[1], LineCap.None, context);
			this.RenderArrow(context.Arrows, linePoints[1], LineCap.None, linePoints[2], LineCap.None, context);
			this.RenderArrow(context.Arrows, linePoints[2], LineCap.None, linePoints[3], lineEndCap, context);
		}

		/// <summary>
		/// Chooses a representation for one node. In preview, it paints a rectangle when the area
		/// exceeds 2. Otherwise, a node in the viewport with area above MinArea keeps a live
		/// control. A visible node at or below MinArea becomes a rectangle, and any control it had
		/// is released. A node outside the viewport just loses its control. Example: MinArea 20 and
		/// a 4x4 rect (area 16) gives a rectangle.
		/// </summary>
		internal void RenderElement(OrgChartNode node, Rect elementRect, RenderContext context)
		{
			if (node == this.OrgChart.RootNode)
			{
				return;
			}

			double area = RectUtil.GetArea(elementRect);

			if (context.IsPreview)
			{
				// Rects of area 2 or less are not painted.
				if (area > 2)
				{
					this.PreviewRectangle.Width = elementRect.Width;
					this.PreviewRectangle.Height = elementRect.Height;
					this.PreviewRectangle.Arrange(elementRect);
					this.BitmapRender(this.PreviewRectangle, context);
				}

				return;
			}

			if (context.ViewportRect.IntersectsWith(elementRect))
			{
				if (area > this.MinArea)
				{
					// The control is created lazily, and the attached event fires once per
					// creation.
					if (node.Control == null)
					{
						var item = new OrgChartNodeControl();
						this.ActivateItem(item);
						node.Control = item;
                        OrgChartNodeEventArgs args = new OrgChartNodeEventArgs(node.Control);
                        OrgChart.RaiseNodeControlAttachedEvent(args);
					}

					node.Control.UpdateExpansionIndicatorVisibility();
					node.Control.UpdateExpansionIndicatorStyle();

					// The group is built once as [shared scale, translate], so the scale applies
					// before the move to elementRect's origin. Later passes update only the
					// translate at index 1, which depends on that order.
					var group = node.Control.RenderTransform as TransformGroup;
					if (group == null)
					{
						group = new TransformGroup();
						TranslateTransform translate = new TranslateTransform() { X = elementRect.X, Y = elementRect.Y };
						group.Children.Add(this.ElementScaleTransform);
						group.Children.Add(translate);
						node.Control.RenderTransform = group;
					}
					else
					{
						var trans = group.Children[1] as TranslateTransform;
						trans.X = elementRect.X;
						trans.Y = elementRect.Y;
					}

					// Returning here keeps the live control; every other path below releases it.
					return;
				}

				if (area > 2)
				{
					this.PreviewRectangle.Width = elementRect.Width;
					this.PreviewRectangle.Height = elementRect.Height;
					this.PreviewRectangle.Arrange(elementRect);
					this.BitmapRender(this.PreviewRectangle, context);
				}
			}

			if (node.Control != null)
			{
				this.DeactivateItem(node.Control);
			}
		}

		/// <summary>
		/// Releases controls over the whole subtree, depth first; recursion depth equals the tree's
		/// depth.
		/// </summary>
		internal void Derender(OrgChartNode node)
		{
			if (node.Control != null)
			{
				this.DeactivateItem(node.Control);
			}

			foreach (var childNode in node.ChildItems)
			{
				Derender(childNode);
			}
		}

		/// <summary>
		/// If the viewport, window or world rect is empty, everything is released and the
		/// connectors cleared. Otherwise MinArea and depth are refreshed and a context is built
		/// with a fresh viewport-sized bitmap, a viewport clipper and the zoom level. The shared
		/// scale is updated before the layout call. Connectors are replaced only when
		/// RenderWindowContent reports success.
		/// </summary>
		internal void Render(OrgChartNode root)
		{
			Rect viewportRect = this.OrgChart.ViewportRect;
			if (viewportRect.IsEmpty || this.OrgChart.WindowRect.IsEmpty || this.OrgChart.WorldRect.IsEmpty)
			{
				Derender(root);
                this.Arrows.Data = new GeometryGroup();
				return;
			}

			this.CalculateMinArea();
			this.OrgChart.UpdateActualDepth();

			Rect rect = this.OrgChart.ViewportRect;
			// Sizes are truncated to whole pixels for the bitmap and Image.
			int width = (int)rect.Width;
			int height = (int)rect.Height;

			RenderContext context = new RenderContext();

			context.Scale = this.OrgChart.ZoomLevel;
			context.ViewportRect = rect;
            context.WindowRect = this.OrgChart.WindowRect;
			// At 96 DPI, one bitmap pixel equals one device-independent unit.
			context.Bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);
			context.Clipper = new Clipper(rect, false) { Target = new List<Point>() };
			context.Arrows = new GeometryCollection();

			this.ElementScaleTransform.ScaleX = context.Scale;
			this.ElementScaleTransform.ScaleY = context.Scale;

			this.Image.Source = context.Bitmap;
			this.Image.Width = width;
			this.Image.Height = height;

			var success = this.OrgChart.Layout.RenderWindowContent(root, context);
			if (!success)
			{
				return;
			}

            this.Arrows.Data = new GeometryGroup() { Children = context.Arrows };
		}

        /// <summary>
        /// Returns early when there is no chart, the pane is missing or hidden, the canvas size is
        /// NaN, the window is empty, or either dimension is 0. World units map to image pixels by
        /// width: a 200-wide canvas over a 1000-wide WorldRect gives 0.2. IsPreview makes
        /// RenderElement paint rectangles only, and connectors are painted onto the same bitmap
        /// afterwards.
        /// </summary>
        internal void RenderThumbnail(OrgChartNode root)
		{
            if (this.OrgChart == null)
            {
                return;
            }

            XamOverviewPlusDetailPane thumbnail = this.OrgChart.OverviewPlusDetailPane;
            if (thumbnail == null || thumbnail.Visibility != System.Windows.Visibility.Visible)
            {
                return;
            }

            if (double.IsNaN(thumbnail.PreviewCanvas.Width) || double.IsNaN(thumbnail.PreviewCanvas.Height) || thumbnail.Window.IsEmpty)
            {
                return;
            }

			RenderContext context = new RenderContext();

            Rect world = thumbnail.World;

            int width = (int)thumbnail.PreviewCanvas.Width;
            int height = (int)thumbnail.PreviewCanvas.Height;
            double worldToImgScale = width / this.OrgChart.WorldRect.Width;

            if (width == 0 || height == 0)
            {
                return;
            }

			context.IsPreview = true;

            context.ViewportRect = new Rect(worldToImgScale * thumbnail.Window.X, worldToImgScale * thumbnail.Window.Y, this.OrgChart.WindowRect.Width, this.OrgChart.WindowRect.Width);
            context.WindowRect = thumbnail.Window;
			context.Scale = worldToImgScale;
            context.Bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);
            context.Clipper = new Clipper(world, false) { Target = new List<Point>() };
			context.Arrows = new GeometryCollection();

            this.PreviewImage.Width = width;
            this.PreviewImage.Height = height;
            this.PreviewImage.Source = context.Bitmap;
            // PreviewImage is added to the canvas once and reused on later calls.
            if (!thumbnail.PreviewCanvas.Children.Contains(this.PreviewImage))
            {
                thumbnail.PreviewCanvas.Children.Add(this.PreviewImage);
            }

			this.OrgChart.Layout.RenderWindowContent(root, context);

			// Assigning Stroke locally replaces the Stroke binding CreateArrow set, so the
			// thumbnail lines are gray.
			Path arrow = this.CreateArrow();
			arrow.Stroke = new SolidColorBrush(Colors.Gray);
			arrow.StrokeStartLineCap = PenLineCap.Round;
			arrow.StrokeEndLineCap = PenLineCap.Round;
			arrow.Data = new GeometryGroup() { Children = context.Arrows };

			// The Path is never attached to a parent, so Arrange gives it a layout slot covering
			// the whole bitmap before it is rendered.
			arrow.Arrange(new Rect(0, 0, width, height));
            this.BitmapRender(arrow, context);
        }

		#endregion // Render

		#region Cap Renderers

		/// <summary>
		/// (dx,dy) runs along the line with half-cap length, and (px,py) is that vector turned 90
		/// degrees. Two strokes run from the back corners to the tip c+d. Example: c (4,0), d (4,0)
		/// gives p (0,4), corners (0,-4) and (0,4), and tip (8,0).
		/// </summary>
		private void RenderArrow(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			double px = -dy;
			double py = dx;

			double x1 = cx - dx - px;
			double y1 = cy - dy - py;

			double x2 = cx + dx;
			double y2 = cy + dy;

			double x3 = cx - dx + px;
			double y3 = cy - dy + py;

			geometryCollection.Add(new LineGeometry()
			{
				StartPoint = new Point(x1, y1),
				EndPoint = new Point(x2, y2)
			});

			geometryCollection.Add(new LineGeometry()
			{
				StartPoint = new Point(x2, y2),
				EndPoint = new Point(x3, y3)
			});
		}

		/// <summary>
		/// Uses the same three points as the open arrow, plus a closing edge, forming a triangle
		/// outline of three line segments.
		/// </summary>
		private void RenderSolidArrow(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			double px = -dy;
			double py = dx;

			double x1 = cx - dx - px;
			double y1 = cy - dy - py;

			double x2 = cx + dx;
			double y2 = cy + dy;

			double x3 = cx - dx + px;
			double y3 = cy - dy + py;

			geometryCollection.Add(new LineGeometry()
			{
				StartPoint = new Point(x1, y1),
				EndPoint = new Point(x2, y2)
			});

			geometryCollection.Add(new LineGeometry()
			{
				StartPoint = new Point(x2, y2),
				EndPoint = new Point(x3, y3)
			});

			geometryCollection.Add(new LineGeometry()
			{
				StartPoint = new Point(x3, y3),
				EndPoint = new Point(x1, y1)
			});
		}

		/// <summary>
		/// Its radius is half the cap size, so the circle spans the cap length along the line.
		/// </summary>
		private void RenderEllipse(GeometryCollection geometryCollection, double cx, double cy, double radius)
		{
			geometryCollection.Add(new EllipseGeometry()
			{
				RadiusX = radius,
				RadiusY = radius,
				Center = new Point(cx, cy)
			});
		}

		/// <summary>
		/// The vertices lie at plus and minus d along the line and plus and minus p across it.
		/// </summary>
		private void RenderDiamond(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			double px = -dy;
			double py = dx;

			Point p1 = new Point(cx - dx, cy - dy);
			Point p2 = new Point(cx - px, cy - py);
			Point p3 = new Point(cx + dx, cy + dy);
			Point p4 = new Point(cx + px, cy + py);

			geometryCollection.Add(new LineGeometry() { StartPoint = p1, EndPoint = p2 });
			geometryCollection.Add(new LineGeometry() { StartPoint = p2, EndPoint = p3 });
			geometryCollection.Add(new LineGeometry() { StartPoint = p3, EndPoint = p4 });
			geometryCollection.Add(new LineGeometry() { StartPoint = p4, EndPoint = p1 });
		}

		/// <summary>
		/// A single stroke across the line, of length twice |p|, which equals the cap size.
		/// </summary>
		private void RenderTee(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			double px = -dy;
			double py = dx;

			Point p1 = new Point(cx - px, cy - py);
			Point p2 = new Point(cx + px, cy + py);

			geometryCollection.Add(new LineGeometry() { StartPoint = p1, EndPoint = p2 });
		}

		/// <summary>
		/// The corners are c plus or minus d plus or minus p: a square of side capSize aligned with
		/// the line.
		/// </summary>
		private void RenderSquare(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			double px = -dy;
			double py = dx;

			Point p1 = new Point(cx - dx - px, cy - dy - py);
			Point p2 = new Point(cx + dx - px, cy + dy - py);
			Point p3 = new Point(cx + dx + px, cy + dy + py);
			Point p4 = new Point(cx - dx + px, cy - dy + py);

			geometryCollection.Add(new LineGeometry() { StartPoint = p1, EndPoint = p2 });
			geometryCollection.Add(new LineGeometry() { StartPoint = p2, EndPoint = p3 });
			geometryCollection.Add(new LineGeometry() { StartPoint = p3, EndPoint = p4 });
			geometryCollection.Add(new LineGeometry() { StartPoint = p4, EndPoint = p1 });
		}

		/// <summary>
		/// Draws the two diagonals of the same square RenderSquare uses.
		/// </summary>
		private void RenderCross(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			double px = -dy;
			double py = dx;

			Point p1 = new Point(cx - dx - px, cy - dy - py);
			Point p2 = new Point(cx + dx - px, cy + dy - py);
			Point p3 = new Point(cx + dx + px, cy + dy + py);
			Point p4 = new Point(cx - dx + px, cy - dy + py);

			geometryCollection.Add(new LineGeometry() { StartPoint = p1, EndPoint = p3 });
			geometryCollection.Add(new LineGeometry() { StartPoint = p2, EndPoint = p4 });
		}

		#endregion // Cap Renderers

		#region Helper Methods


		/// <summary>
		/// Larger charts need a larger on-screen area before a node gets a live control. Example:
		/// 600 nodes give 40, 2001 give 100, and 50 or fewer give 1.
		/// </summary>
		private void CalculateMinArea()
		{
			int count = this.OrgChart.TotalNodesCount;

			if (count > 2000)
			{
				this.MinArea = 100;
			}
			else if (count > 1000)
			{
				this.MinArea = 80;
			}
			else if (count > 500)
			{
				this.MinArea = 40;
			}
			else if (count > 50)
			{
				this.MinArea = 20;
			}
			else
			{
				this.MinArea = 1;
			}
		}

		/// <summary>
		/// Returns four elbow points. p1 is the middle of the parent edge facing the child, and p4
		/// the middle of the child edge facing the parent. The bend sits half of the scaled buffer
		/// beyond p1. Example, Below: parent (0,0,100,40), child (200,100,100,40), buffer height
		/// 60, scale 1 gives (50,40), (50,70), (250,70), (250,100). Any value not listed is treated
		/// as Left.
		/// </summary>
		private List<Point> GetLinePoints(Rect parentNodeBounds, Rect nodeBounds, double scale, Size actualBuffer)
		{
			List<Point> linePoints = new List<Point>();
			Point p1, p2, p3, p4;

			double x, y;
			switch (this.OrgChart.NodeFlowDirection)
			{
				case NodeFlowDirection.Below:
					p1 = new Point(parentNodeBounds.X + parentNodeBounds.Width / 2, parentNodeBounds.Bottom);
					p4 = new Point(nodeBounds.X + nodeBounds.Width / 2, nodeBounds.Y);

					y = actualBuffer.Height / 2;
					y = p1.Y + scale * y;
					p2 = new Point(p1.X, y);
					p3 = new Point(p4.X, p2.Y);
					break;
				case NodeFlowDirection.Right:
					p1 = new Point(parentNodeBounds.Right, parentNodeBounds.Y + parentNodeBounds.Height / 2);
					p4 = new Point(nodeBounds.X, nodeBounds.Y + nodeBounds.Height / 2);

					x = actualBuffer.Width / 2;
					x = p1.X + scale * x;
					p2 = new Point(x, p1.Y);
					p3 = new Point(x, p4.Y);
					break;
				case NodeFlowDirection.Above:
					p1 = new Point(parentNodeBounds.X + parentNodeBounds.Width / 2, parentNodeBounds.Top);
					p4 = new Point(nodeBounds.X + nodeBounds.Width / 2, nodeBounds.Bottom);

					y = actualBuffer.Height / 2;
					y = p1.Y - scale * y;
					p2 = new Point(p1.X, y);
					p3 = new Point(p4.X, p2.Y);
					break;
				case NodeFlowDirection.Left:
				default:
					p1 = new Point(parentNodeBounds.Left, parentNodeBounds.Y + parentNodeBounds.Height / 2);
					p4 = new Point(nodeBounds.Right, nodeBounds.Y + nodeBounds.Height / 2);

					x = actualBuffer.Width / 2;
					x = p1.X - scale * x;
					p2 = new Point(x, p1.Y);
					p3 = new Point(x, p4.Y);
					break;
			}

			linePoints.Add(p1);
			linePoints.Add(p2);
			linePoints.Add(p3);
			linePoints.Add(p4);

			return linePoints;
		}

		/// <summary>
		/// Each call adds onto the context's bitmap, so later draws cover earlier ones.
		/// </summary>
		private void BitmapRender(FrameworkElement element, RenderContext context)
		{
			context.Bitmap.Render(element);
		}

		#endregion // Helper Methods
	}

	/// <summary>
	/// Per-pass state made by Render or RenderThumbnail. The clipper's Target serves as a scratch
	/// list, and Arrows accumulates every connector segment of the pass.
	/// </summary>
	internal class RenderContext
	{
		#region Properties

		/// <summary>
		/// Used for visibility tests in RenderElement and for the start/end inside checks in
		/// RenderArrow.
		/// </summary>
		public Rect ViewportRect { get; set; }

		public Rect WindowRect { get; set; }

		/// <summary>
		/// Multiplies the cap size and the elbow buffer into screen units; in Render it is the zoom
		/// level.
		/// </summary>
		public double Scale { get; set; }

		public bool IsPreview { get; set; }

		public RenderTargetBitmap Bitmap { get; set; }

		public Clipper Clipper { get; set; }

		public GeometryCollection Arrows { get; set; }

		#endregion // Properties
	}
}
