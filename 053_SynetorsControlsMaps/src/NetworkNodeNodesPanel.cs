/*
 * Draws a map of nodes and connections onto a Canvas in two tiers: nodes large enough on screen
 * get pooled NetworkNodeNodeControl instances placed by render transforms, and smaller ones are
 * painted as gray rectangles into a RenderTargetBitmap shown by an Image. Render derives a
 * RenderContext from the owning XamNetworkNode's zoom, viewport and window, places nodes through
 * RenderNodes, and rebuilds connection Paths through RenderConnections unless a rearrangement was
 * started. RenderThumbnail runs the same code with IsPreview set, to paint the overview pane's
 * bitmap. NetworkNode must be assigned first, since it creates the default Paths and the hidden
 * measuring control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Synetors;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// A specialized panel that is used to visualize network node nodes.
	/// </summary>
	[DesignTimeVisible(false)]
	public class NetworkNodeNodesPanel : Canvas
	{
		#region Private members

		/// <summary>
		/// Screen-space area a scaled node rectangle must exceed before it gets a live control; at
		/// or below this the node is at most painted into the bitmap.
		/// </summary>
		private const int MinArea = 40;
		/// <summary>
		/// Three pool-made Paths, created when NetworkNode is set, that collect line, start-cap and
		/// end-cap geometry for every connection without its own look; they stay in Children, and
		/// only their geometry and bindings are reset.
		/// </summary>
		private Path _defaultLinesPath;
		private Path _defaultStartCapsPath;
		private Path _defaultEndCapsPath;
		/// <summary>
		/// Invisible, unfocusable control used only by GetElementSize to measure node content.
		/// </summary>
		private NetworkNodeNodeControl _secretItem;
		/// <summary>
		/// Shows the bitmap built by Render; as the first child it sits beneath later children that
		/// have the same ZIndex.
		/// </summary>
		private readonly Image _image;
		/// <summary>
		/// Pools node controls; its Activate and Deactivate callbacks add controls to Children and
		/// remove them.
		/// </summary>
		private readonly StackPool<NetworkNodeNodeControl> _nodesPool;
		/// <summary>
		/// Pools connection Paths; its callbacks do nothing, so CreateDefaultPath, CreateCustomPath
		/// and DerenderConnections manage the Paths' membership in Children.
		/// </summary>
		private readonly StackPool<Path> _connectionsPool;
		/// <summary>
		/// Grid that hosts node layout objects in the visual tree with hit testing off.
		/// </summary>
		private readonly Panel _settingsPanel;
		/// <summary>
		/// One gray rectangle, re-arranged and drawn into the bitmap for each small or preview
		/// node, so a single instance serves all of them.
		/// </summary>
		private readonly Rectangle _previewRectangle;
		private readonly TranslateTransform _previewRectangleTransform;
		/// <summary>
		/// Shared by every live node control's TransformGroup, so setting its scale in Render
		/// rescales all controls at once.
		/// </summary>
		private readonly ScaleTransform _elementScaleTransform;
		/// <summary>
		/// Added to the overview pane's PreviewCanvas to show the thumbnail bitmap.
		/// </summary>
		private Image PreviewImage { get; set; }
		/// <summary>
		/// Per-connection elements currently in Children; Item2 is true when the element is a Path
		/// from _connectionsPool that must be returned to it, and false for elements returned by a
		/// DefineConnectionCallback.
		/// </summary>
		private readonly List<Tuple<FrameworkElement, bool>> _customPaths;
		private XamNetworkNode _networkNode;

		#endregion Private members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkNodeNodesPanel"/> class.
		/// </summary>
		public NetworkNodeNodesPanel()
		{
			_connectionsPool = new StackPool<Path>
			{
				Create = CreateConnection,
				Activate = ActivateConnection,
				Deactivate = DeactivateConnection,
				Destroy = DestroyConnection
			};

			_nodesPool = new StackPool<NetworkNodeNodeControl>()
			{
				Create = CreateNode,
				Activate = this.ActivateNode,
				Deactivate = this.DeactivateNode,
				Destroy = DestroyNode
			};

			// Hit testing is off so the bitmap image takes no mouse input.
			_image = new Image { IsHitTestVisible = false };
			this.Children.Add(_image);

			_settingsPanel = new Grid { IsHitTestVisible = false };
			this.Children.Add(_settingsPanel);

			_previewRectangle = new Rectangle
			{
				Fill = new SolidColorBrush(Colors.Gray)
			};

			_previewRectangleTransform = new TranslateTransform();
			_elementScaleTransform = new ScaleTransform();
			_customPaths = new List<Tuple<FrameworkElement, bool>>(0);
			PreviewImage = new Image();
		}

		#endregion Constructor

		#region Internal methods

		/// <summary>
		/// Owning map; almost every other member dereferences it, so it must be set before
		/// rendering or measuring.
		/// </summary>
		internal XamNetworkNode NetworkNode
		{
			get
			{
				return _networkNode;
			}

			set
			{
				_networkNode = value;

				// Each assignment pops three new default Paths and adds another hidden measuring
				// control to Children.
				_defaultLinesPath = this.CreateDefaultPath();
				_defaultStartCapsPath = this.CreateDefaultPath();
				_defaultEndCapsPath = this.CreateDefaultPath();

				_secretItem = CreateNode();
				// The control stays in the tree at zero opacity so it takes part in layout and can
				// be measured.
				_secretItem.Opacity = 0;
				_secretItem.IsHitTestVisible = false;
				_secretItem.IsTabStop = false;
				_secretItem.Focusable = false;
				this.Children.Add(_secretItem);
			}
		}

		/// <summary>
		/// Loads the node's content into the hidden control, forces a layout pass and reads
		/// DesiredSize before unloading the content, because the size must be read while the
		/// content is still present.
		/// </summary>
		internal Size GetElementSize(NetworkNodeNode node)
		{
			node.InitializeContent(_secretItem);
			_secretItem.UpdateLayout();
			Size size = _secretItem.DesiredSize;
			node.UnInitializeContent(_secretItem);
			return size;
		}

		/// <summary>
		/// Releases a node's live control: it clears ActiveNode and refocuses the map if this node
		/// was active, raises the detached event, and returns the control to the pool only when it
		/// is Visible.
		/// </summary>
		internal void Derender(NetworkNodeNode node)
		{
			if (node.Control != null)
			{
				NetworkNodeNodeControl control = node.Control;

				if (this.NetworkNode.ActiveNode == node)
				{
					this.NetworkNode.ActiveNode = null;
					this.NetworkNode.Focus();
				}

				this.NetworkNode.RaiseNodeControlDetachedEvent(control);

				if (control.Visibility == Visibility.Visible)
				{
					_nodesPool.Push(control);
				}
			}
		}

		/// <summary>
		/// Empties the three default Paths' geometry and removes every per-connection element from
		/// Children. Only pool-made Paths (Item2 true) go back to the pool; callback elements are
		/// simply dropped.
		/// </summary>
		internal void DerenderConnections()
		{
			((GeometryGroup)_defaultLinesPath.Data).Children.Clear();
			((GeometryGroup)_defaultStartCapsPath.Data).Children.Clear();
			((GeometryGroup)_defaultEndCapsPath.Data).Children.Clear();

			foreach (var pair in _customPaths)
			{
				this.Children.Remove(pair.Item1);
				if (pair.Item2)
				{
					// Style is cleared before pooling so a reused Path does not keep the previous
					// connection's style binding.
					pair.Item1.ClearValue(FrameworkElement.StyleProperty);
					_connectionsPool.Push((Path)pair.Item1);
				}
			}

			_customPaths.Clear();
		}

		/// <summary>
		/// Redraws the viewport: it makes a new bitmap sized to the viewport, places nodes first,
		/// then draws connections only if RenderNodes did not start a rearrangement.
		/// </summary>
		internal void Render()
		{
			if (!this.NetworkNode.IsLayoutPossible())
			{
				return;
			}

			Rect viewportRect = this.NetworkNode.ViewportRect;

			// Sizes truncate toward zero, so a viewport 0.6 tall gives height 0, which is raised
			// to 1 below because RenderTargetBitmap needs at least one pixel in each dimension.
			int width = (int)viewportRect.Width;
			int height = (int)viewportRect.Height;

			var context = new RenderContext();

			context.Scale = this.NetworkNode.ZoomLevel;
			context.ViewportRect = viewportRect;
			context.WindowRect = this.NetworkNode.WindowRect;

			if (height == 0)
			{
				height = 1;
			}

			if (width == 0)
			{
				width = 1;
			}

			// A fresh bitmap each pass drops the previous pass's gray rectangles; at 96 DPI one
			// pixel matches one device-independent unit.
			context.Bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);

			// Clips connection segments to the viewport; clipped points are written to the Target
			// list.
			context.Clipper = new Clipper(viewportRect, false) { Target = new List<Point>() };

			// Updating the shared transform here rescales every live node control.
			_elementScaleTransform.ScaleX = context.Scale;
			_elementScaleTransform.ScaleY = context.Scale;

			_image.Source = context.Bitmap;
			_image.Width = width;
			_image.Height = height;

			bool shouldRenderNodePaths = this.RenderNodes(context);

			if (shouldRenderNodePaths)
			{
				// Order matters: old connection elements are removed and the default Paths'
				// bindings are cleared before new bindings are set, so a switch between a map
				// style and plain Line properties leaves no stale binding.
				this.DerenderConnections();
				this.ClearDefaultPathsBindings();
				this.SetConnectionsBindings();

				context.DefaultLinesPath = _defaultLinesPath;
				context.DefaultStartCapsPath = _defaultStartCapsPath;
				context.DefaultEndCapsPath = _defaultEndCapsPath;
				context.CustomPaths = _customPaths;
				this.RenderConnections(context);
			}
		}

		/// <summary>
		/// Paints the whole map into the overview pane: every included node as a gray rectangle and
		/// every connection into one gray Path, all composited into a bitmap the size of the
		/// PreviewCanvas. Returns early when layout is impossible, the pane is missing or hidden,
		/// the canvas width is NaN or the pane's Window is empty.
		/// </summary>
		internal void RenderThumbnail()
		{
			if (!this.NetworkNode.IsLayoutPossible())
			{
				return;
			}

			XamOverviewPlusDetailPane overviewPlusDetailPane = this.NetworkNode.OverviewPlusDetailPane;

			if (overviewPlusDetailPane == null || overviewPlusDetailPane.Visibility != Visibility.Visible)
			{
				return;
			}

			if (double.IsNaN(overviewPlusDetailPane.PreviewCanvas.Width) ||
				overviewPlusDetailPane.Window.IsEmpty)
			{
				return;
			}

			var worldRect = overviewPlusDetailPane.World;
			int width = (int)overviewPlusDetailPane.PreviewCanvas.Width;
			int height = (int)overviewPlusDetailPane.PreviewCanvas.Height;

			// Fits the world width into the canvas width: a world 2000 wide in a canvas 200 wide
			// gives scale 0.1.
			var scale = width / this.NetworkNode.WorldRect.Width;

			var context = new RenderContext
			{
				IsPreview = true,
				ViewportRect = new Rect(
					scale * overviewPlusDetailPane.Window.X,
					scale * overviewPlusDetailPane.Window.Y,
					this.NetworkNode.WindowRect.Width,
					this.NetworkNode.WindowRect.Width),
				WindowRect = overviewPlusDetailPane.Window,
				Scale = scale
			};

			if (height == 0)
			{
				height = 1;
			}

			if (width == 0)
			{
				width = 1;
			}

			context.Bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Default);

			// Here the clipper works against the pane's World rect.
			context.Clipper = new Clipper(worldRect, false) { Target = new List<Point>() };

			PreviewImage.Width = width;
			PreviewImage.Height = height;
			PreviewImage.Source = context.Bitmap;

			// Added to the canvas once; later passes only replace its Source.
			if (!overviewPlusDetailPane.PreviewCanvas.Children.Contains(PreviewImage))
			{
				overviewPlusDetailPane.PreviewCanvas.Children.Add(PreviewImage);
			}

			// The return value is ignored, so connections are drawn even if a rearrangement was
			// started during this pass.
			this.RenderNodes(context);

			// One gray Path receives lines and both kinds of cap, because IsPreview makes
			// RenderConnection skip every per-connection Path.
			var connection = CreateConnection();
			connection.Data = new GeometryGroup();
			connection.Stroke = new SolidColorBrush(Colors.Gray);

			context.DefaultLinesPath = connection;
			context.DefaultStartCapsPath = connection;
			context.DefaultEndCapsPath = connection;

			// Throwaway list: callback elements recorded here during preview are never added to
			// Children or drawn.
			context.CustomPaths = new List<Tuple<FrameworkElement, bool>>(0);

			this.RenderConnections(context);

			// Arranged to the canvas size so the Path has a layout before it is rendered into the
			// bitmap.
			connection.Arrange(new Rect(0, 0, width, height));

			this.BitmapRender(connection, context);
		}

		/// <summary>
		/// Adds the layout to the settings grid only if it is not already a child, so the same
		/// element is never added twice.
		/// </summary>
		internal void AddSettingToVisualTree(NetworkNodeNodeLayout nodeLayout)
		{
			if (!_settingsPanel.Children.Contains(nodeLayout))
			{
				_settingsPanel.Children.Add(nodeLayout);
			}
		}

		/// <summary>
		/// Adds each of the map's GlobalNodeLayouts, and does nothing when either the map or that
		/// list is null.
		/// </summary>
		internal void AddSettingsToVisualTree()
		{
			if (this.NetworkNode != null && this.NetworkNode.GlobalNodeLayouts != null)
			{
				foreach (var nodeLayout in this.NetworkNode.GlobalNodeLayouts)
				{
					this.AddSettingToVisualTree(nodeLayout);
				}
			}
		}

		internal void RemoveSettingFromVisualTree(NetworkNodeNodeLayout nodeLayout)
		{
			_settingsPanel.Children.Remove(nodeLayout);
		}

		internal void RemoveSettingsFromVisualTree()
		{
			_settingsPanel.Children.Clear();
		}

		#endregion Internal methods

		#region Private methods

		private static NetworkNodeNodeControl CreateNode()
		{
			var node = new NetworkNodeNodeControl();

			return node;
		}

		/// <summary>
		/// Pool Activate callback: puts the control into this panel's Children.
		/// </summary>
		private void ActivateNode(NetworkNodeNodeControl node)
		{
			this.Children.Add(node);
		}

		/// <summary>
		/// Pool Deactivate callback: breaks the node-control link on both sides, drops the content
		/// and removes the control from Children so it can later serve another node.
		/// </summary>
		private void DeactivateNode(NetworkNodeNodeControl node)
		{
			if (node.Node != null)
			{
				node.Node.Control = null;
				node.Node = null;
			}

			node.Content = null;

			this.Children.Remove(node);
		}

		private static void DestroyNode(NetworkNodeNodeControl node)
		{
		}

		/// <summary>
		/// Every pooled Path is created here; ZIndex -1 places connections beneath node controls,
		/// which keep the default of 0.
		/// </summary>
		private static Path CreateConnection()
		{
			var connection = new Path();

			// Setting the default Z-Index to -1
			connection.SetValue(Panel.ZIndexProperty, -1);

			return connection;
		}

		/// <summary>
		/// Pops a Path, gives it an empty GeometryGroup with Nonzero fill so overlapping cap
		/// figures in one group fill rather than cancel out as under the default EvenOdd rule, and
		/// adds it to Children.
		/// </summary>
		private Path CreateDefaultPath()
		{
			Path path = _connectionsPool.Pop();

			var geomGroup = new GeometryGroup { FillRule = FillRule.Nonzero };
			path.Data = geomGroup;

			this.Children.Add(path);

			return path;
		}

		/// <summary>
		/// Builds the Path for one connection's line or cap. If the connection has its own style,
		/// Style is bound to the named property on the connection. Otherwise the map-wide look from
		/// SetPathBindings is applied first, and any Line, LineThickness or LineEffect set on the
		/// connection is then bound, replacing the map-wide binding for that property.
		/// </summary>
		private Path CreateCustomPath(NetworkNodeConnection connection, Style connectionStyle, string connectionStylePropertyName, Style globalStyle, string globalStylePropertyName)
		{
			Path path = _connectionsPool.Pop();

			var geomGroup = new GeometryGroup();
			path.Data = geomGroup;
			// DataContext is the connection's Data, so bindings inside a connection style resolve
			// against it.
			path.DataContext = connection.Data;

			if (connectionStyle != null)
			{
				path.SetBinding(
					FrameworkElement.StyleProperty,
					new Binding(connectionStylePropertyName) { Source = connection });
			}
			else
			{
				this.SetPathBindings(path, globalStyle, globalStylePropertyName);

				if (connection.Line != null)
				{
					path.SetBinding(
						Shape.StrokeProperty,
						new Binding("Line") { Source = connection });
				}

				if (connection.LineThickness.HasValue)
				{
					path.SetBinding(
						Shape.StrokeThicknessProperty,
						new Binding("LineThickness") { Source = connection });
				}

				if (connection.LineEffect != null)
				{
					path.SetBinding(
						Shape.EffectProperty,
						new Binding("LineEffect") { Source = connection });
				}
			}

			this.Children.Add(path);

			return path;
		}

		/// <summary>
		/// Binds the three default Paths to the map's LineStyle, LineStartCapStyle and
		/// LineEndCapStyle respectively.
		/// </summary>
		private void SetConnectionsBindings()
		{
			this.SetPathBindings(_defaultLinesPath, this.NetworkNode.LineStyle, "LineStyle");
			this.SetPathBindings(_defaultStartCapsPath, this.NetworkNode.LineStartCapStyle, "LineStartCapStyle");
			this.SetPathBindings(_defaultEndCapsPath, this.NetworkNode.LineEndCapStyle, "LineEndCapStyle");
		}

		/// <summary>
		/// With a style, only Style is bound, to styleSourcePropertyName on the map; without one,
		/// Stroke, StrokeThickness and Effect are bound to the map's Line, LineThickness and
		/// LineEffect. Neither branch clears what the other set, so callers clear old bindings
		/// first.
		/// </summary>
		private void SetPathBindings(Path connection, Style customStyle, string styleSourcePropertyName)
		{
			if (customStyle != null)
			{
				connection.SetBinding(
					FrameworkElement.StyleProperty,
					new Binding(styleSourcePropertyName) { Source = this.NetworkNode });
			}
			else
			{
				connection.SetBinding(
					Shape.StrokeProperty,
					new Binding("Line") { Source = this.NetworkNode });

				connection.SetBinding(
					Shape.StrokeThicknessProperty,
					new Binding("LineThickness") { Source = this.NetworkNode });

				connection.SetBinding(
					Shape.EffectProperty,
					new Binding("LineEffect") { Source = this.NetworkNode });
			}
		}

		private void ClearDefaultPathsBindings()
		{
			ClearPathBindings(_defaultLinesPath);
			ClearPathBindings(_defaultStartCapsPath);
			ClearPathBindings(_defaultEndCapsPath);
		}

		/// <summary>
		/// Resets all four properties that SetPathBindings may bind, whichever branch set them.
		/// </summary>
		private static void ClearPathBindings(Path connection)
		{
			connection.ClearValue(Shape.StrokeThicknessProperty);
			connection.ClearValue(Shape.StrokeProperty);
			connection.ClearValue(Shape.EffectProperty);
			connection.ClearValue(FrameworkElement.StyleProperty);
		}

		/// <summary>
		/// The connection pool callbacks are empty; callers manage the Paths' membership in
		/// Children.
		/// </summary>
		private static void ActivateConnection(Path connection)
		{
		}

		private static void DeactivateConnection(Path connection)
		{
		}

		private static void DestroyConnection(Path connection)
		{
		}

		/// <summary>
		/// Maps each node from world to screen coordinates and renders those included in layout;
		/// outside preview, nodes that miss the viewport or are tiny are derendered first. Returns
		/// false and stops as soon as a render leaves ShouldResetRearrangement set; the flag is
		/// cleared before RearrangeElements is called.
		/// </summary>
		private bool RenderNodes(RenderContext context)
		{
			Rect viewportRect = context.ViewportRect;
			double scale = context.Scale;
			// Screen position of world zero: viewport left 0, window left 100 and scale 2 give
			// left -200, so node.X 150 lands at x = -200 + 300 = 100.
			double left = viewportRect.Left - context.WindowRect.Left * scale;
			double top = viewportRect.Top - context.WindowRect.Top * scale;

			foreach (NetworkNodeNode node in this.NetworkNode.Nodes)
			{
				var x = left + scale * node.X;
				var y = top + scale * node.Y;

				var elementRect = new Rect(x, y, scale * node.Size.Width, scale * node.Size.Height);

				if (!context.IsPreview)
				{
					// Derender runs before the IsIncludedInLayout check, so nodes excluded from
					// layout also lose their control when off screen.
					if (!elementRect.IntersectsWith(viewportRect) || elementRect.GetArea() < 8)
					{
						this.Derender(node);
					}
				}

				if (node.IsIncludedInLayout)
				{
					this.RenderNode(node, elementRect, context);

					if (this.NetworkNode.ShouldResetRearrangement)
					{
						this.NetworkNode.ShouldResetRearrangement = false;
						this.NetworkNode.RearrangeElements(force: false, resetRearrangement: true);
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Walks the OutConnections of each included node, so every connection is drawn once, from
		/// its source, and only when both the connection and its target are included.
		/// </summary>
		private void RenderConnections(RenderContext context)
		{
			foreach (NetworkNodeNode source in this.NetworkNode.Nodes)
			{
				if (source.IsIncludedInLayout)
				{
					foreach (NetworkNodeConnection connection in source.OutConnections)
					{
						if (connection.IsIncludedInLayout && connection.Target.IsIncludedInLayout)
						{
							this.RenderConnection(connection, context);
						}
					}
				}
			}
		}

		/// <summary>
		/// RenderTargetBitmap.Render composites onto what the bitmap already holds, which is how
		/// many gray rectangles build up in one pass.
		/// </summary>
		private void BitmapRender(FrameworkElement element, RenderContext context)
		{
			var bitmap = context.Bitmap;

			bitmap.Render(element);
		}

		/// <summary>
		/// Chooses a tier by screen area. In preview every node becomes a gray rectangle.
		/// Otherwise, a node that meets the viewport with area above MinArea gets a live control,
		/// and one with area above 2 is painted gray; all other cases fall through and release any
		/// control the node still holds.
		/// </summary>
		private void RenderNode(NetworkNodeNode node, Rect elementRect, RenderContext context)
		{
			double elementRectArea = elementRect.GetArea();

			if (context.IsPreview)
			{
				_previewRectangle.Width = elementRect.Width;
				_previewRectangle.Height = elementRect.Height;
				_previewRectangle.Arrange(elementRect);

				this.BitmapRender(_previewRectangle, context);

				return;
			}

			if (context.ViewportRect.IntersectsWith(elementRect))
			{
				if (elementRectArea > NetworkNodeNodesPanel.MinArea)
				{
					if (node.Control == null)
					{
						// Only a newly taken control raises the attached event; controls kept from
						// earlier passes do not.
						node.Control = _nodesPool.Pop();

						this.NetworkNode.RaiseNodeControlAttachedEvent(node.Control);
					}

					node.Control.UpdateExpansionIndicatorVisibility();
					node.Control.UpdateExpansionIndicatorStyle();

					// The group holds the shared scale first and the node's own translate second,
					// so the control is scaled about its origin and then moved by screen-pixel
					// offsets; later passes only update the translate at index 1.
					var transformGroup = node.Control.RenderTransform as TransformGroup;
					if (transformGroup == null)
					{
						transformGroup = new TransformGroup();

						var translateTransform = new TranslateTransform
						{
							X = elementRect.X,
							Y = elementRect.Y
						};

						transformGroup.Children.Add(_elementScaleTransform);
						transformGroup.Children.Add(translateTransform);

						node.Control.RenderTransform = transformGroup;

						return;
					}
					var elementTranslateTransform = (TranslateTransform)transformGroup.Children[1];
					elementTranslateTransform.X = elementRect.X;
					elementTranslateTransform.Y = elementRect.Y;

					return;
				}

				// Too small for a control: a 10x10 node at scale 0.5 gives a 5x5 rectangle, which
				// is painted gray here if its area is above 2.
				if (elementRectArea > 2)
				{
					_previewRectangle.Width = elementRect.Width;
					_previewRectangle.Height = elementRect.Height;
					_previewRectangle.Arrange(elementRect);

					this.BitmapRender(_previewRectangle, context);
				}
			}

			// Reached when the node is off screen or too small. The release steps match Derender,
			// but here the control goes back to the pool whatever its Visibility.
			if (node.Control != null)
			{
				NetworkNodeNodeControl control = node.Control;

				if (this.NetworkNode.ActiveNode == node)
				{
					this.NetworkNode.ActiveNode = null;
					this.NetworkNode.Focus();
				}

				this.NetworkNode.RaiseNodeControlDetachedEvent(control);

				_nodesPool.Push(control);
			}
		}

		/// <summary>
		/// Returns the point where the line from a0 to a1 crosses the border of a rectangle centred
		/// on a1. It picks an edge from the slope, takes two points on that edge's line and
		/// intersects the two lines. Example: a0 = (0,0), a1 = (100,0), halfWidth 20, halfHeight 10
		/// gives slope zero, the left edge with points (80,-10) and (80,10), denominator 2000 and
		/// result (80,0).
		/// </summary>
		private static Point GetLineAndRectangleIntersectionPoint(Point a0, Point a1, float halfWidth, float halfHeight)
		{
			Point intersection = new Point();
			Point intersection2 = new Point();

			// A vertical line gives an infinite slope, which fails the first test and passes the
			// second with d = 0; coincident points give NaN, fail both tests, leave both points at
			// the origin and reach a zero denominator, so a1 is returned.
			double m = (a0.Y - a1.Y) / (a0.X - a1.X);

			double d = m * halfWidth;

			if (d >= -halfHeight && d <= halfHeight)
			{
				// right edge
				if (a0.X > a1.X)
				{
					intersection.X = a1.X + halfWidth;
					intersection.Y = a1.Y - halfHeight;

					intersection2.X = intersection.X;
					intersection2.Y = a1.Y + halfHeight;
				}
				else
				{
					// left edge
					intersection.X = a1.X - halfWidth;
					intersection.Y = a1.Y - halfHeight;

					intersection2.X = intersection.X;
					intersection2.Y = a1.Y + halfHeight;
				}
			}

			// Checked second, so when both tests pass, which happens for a diagonal through a
			// corner, the top or bottom edge is used.
			d = halfHeight / m;
			if (d >= -halfWidth && d <= halfWidth)
			{
				// bottom edge
				if (a0.Y > a1.Y)
				{
					intersection.X = a1.X - halfWidth;
					intersection.Y = a1.Y + halfHeight;

					intersection2.X = a1.X + halfHeight;
					intersection2.Y = intersection.Y;
				}
				else
				{
					// top edge
					intersection.X = a1.X - halfWidth;
					intersection.Y = a1.Y - halfHeight;

					intersection2.X = a1.X + halfHeight;
					intersection2.Y = intersection.Y;
				}
			}

			double denominator = (a0.X - a1.X) * (intersection.Y - intersection2.Y) -
								 (a0.Y - a1.Y) * (intersection.X - intersection2.X);

			// The lines are parallel.
			if (denominator == 0)
			{
				return a1;
			}

			double a = a0.X * a1.Y - a0.Y * a1.X;
			double b = intersection.X * intersection2.Y - intersection.Y * intersection2.X;

			double x = ((intersection.X - intersection2.X) * a - (a0.X - a1.X) * b) / denominator;
			double y = ((intersection.Y - intersection2.Y) * a - (a0.Y - a1.Y) * b) / denominator;

			return new Point(x, y);
		}

		/// <summary>
		/// Draws one connection. The endpoints move from node centres to node borders in world
		/// space and are mapped to the screen, then clipped if either falls outside the viewport.
		/// The result is either handed to a DefineConnectionCallback or drawn as a line with
		/// optional caps, shortened so it ends where each cap begins.
		/// </summary>
		private void RenderConnection(NetworkNodeConnection connection, RenderContext context)
		{
			var source = connection.Source;
			var target = connection.Target;

			var sourceCenter = new Point(
				source.X + source.Size.Width / 2,
				source.Y + source.Size.Height / 2);

			// Center of the target will be manipulated (adjusted) to find
			// the intersection with the shape.
			var targetCenter = new Point(
				target.X + target.Size.Width / 2,
				target.Y + target.Size.Height / 2);

			// Called twice with the roles swapped: the first call finds where the line leaves the
			// target's rectangle, the second where it leaves the source's.
			Point targetLinePoint = GetLineAndRectangleIntersectionPoint(
					sourceCenter,
					targetCenter,
					(float)target.Size.Width / 2,
					(float)target.Size.Height / 2);

			Point sourceLinePoint = GetLineAndRectangleIntersectionPoint(
					targetCenter,
					sourceCenter,
					(float)source.Size.Width / 2,
					(float)source.Size.Height / 2);

			double left = context.ViewportRect.Left - context.WindowRect.Left * context.Scale;
			double top = context.ViewportRect.Top - context.WindowRect.Top * context.Scale;

			sourceLinePoint.X = left + context.Scale * sourceLinePoint.X;
			sourceLinePoint.Y = top + context.Scale * sourceLinePoint.Y;

			targetLinePoint.X = left + context.Scale * targetLinePoint.X;
			targetLinePoint.Y = top + context.Scale * targetLinePoint.Y;

			// Connections one pixel or shorter on screen are skipped.
			if (MathUtil.Hypot(targetLinePoint.X - sourceLinePoint.X, targetLinePoint.Y - sourceLinePoint.Y) <= 1)
			{
				return;
			}
			bool isSourceVisible = context.ViewportRect.Contains(sourceLinePoint);
			bool isTargetVisible = context.ViewportRect.Contains(targetLinePoint);
			Point lineStart;
			Point lineEnd;

			// Clipping runs only when an end lies outside the viewport, and the connection is
			// dropped unless exactly two clipped points come back.
			if (!isTargetVisible || !isSourceVisible)
			{
				var clippedPoints = context.Clipper.Target;
				clippedPoints.Clear();
				context.Clipper.Add(sourceLinePoint);
				context.Clipper.Add(targetLinePoint);
				context.Clipper.Target = null;
				context.Clipper.Target = clippedPoints;

				if (clippedPoints.Count != 2)
				{
					return;
				}
				lineStart = clippedPoints[0];
				lineEnd = clippedPoints[1];
			}
			else
			{
				lineStart = sourceLinePoint;
				lineEnd = targetLinePoint;
			}

			if (lineStart == lineEnd)
			{
				return;
			}

			// A callback on the connection overrides the map's. Its element replaces all default
			// drawing, receives both the clipped and the unclipped endpoints, and is tracked with
			// Item2 false so DerenderConnections removes it without pooling.
			var customConnectionFactory = connection.DefineConnectionCallback ?? this.NetworkNode.DefineConnectionCallback;

			if (customConnectionFactory != null)
			{
				var customConnection = customConnectionFactory(
					connection,
					lineStart,
					lineEnd,
					sourceLinePoint,
					targetLinePoint);

				context.CustomPaths.Add(new Tuple<FrameworkElement, bool>(customConnection, false));

				if (!context.IsPreview)
				{
					this.Children.Add(customConnection);
				}

				return;
			}

			// An end cut by clipping gets no cap, since that end lies on the viewport edge, not at
			// the node.
			LineCap startCap = (isSourceVisible)
				? (connection.LineStartCap ?? this.NetworkNode.LineStartCap)
				: LineCap.None;

			LineCap endCap = (isTargetVisible)
				? (connection.LineEndCap ?? this.NetworkNode.LineEndCap)
				: LineCap.None;

			double startCapSize = 0d;
			double endCapSize = 0d;

			// Size precedence: the connection's start-specific size, then its shared LineCapSize,
			// then the map's start-specific size, then the map's LineCapSize; the result is scaled
			// to screen pixels.
			if (startCap != LineCap.None)
			{
				if (connection.LineStartCapSize != null)
				{
					startCapSize = (double)connection.LineStartCapSize;
				}
				else if (connection.LineCapSize != null)
				{
					startCapSize = (double)connection.LineCapSize;
				}
				else if (this.NetworkNode.LineStartCapSize != null)
				{
					startCapSize = (double)this.NetworkNode.LineStartCapSize;
				}
				else
				{
					startCapSize = this.NetworkNode.LineCapSize;
				}

				startCapSize *= context.Scale;
			}

			if (endCap != LineCap.None)
			{
				if (connection.LineEndCapSize != null)
				{
					endCapSize = (double)connection.LineEndCapSize;
				}
				else if (connection.LineCapSize != null)
				{
					endCapSize = (double)connection.LineCapSize;
				}
				else if (this.NetworkNode.LineEndCapSize != null)
				{
					endCapSize = (double)this.NetworkNode.LineEndCapSize;
				}
				else
				{
					endCapSize = this.NetworkNode.LineCapSize;
				}

				endCapSize *= context.Scale;
			}

			// Caps of 2 pixels or less after scaling are not drawn. normLX and normLY form a
			// vector along the line half as long as the cap: for a 10-pixel cap on a line from
			// (0,0) to (100,0), normalized is 0.05, the vector is (5,0), the cap is centred at
			// (5,0) and lineStart moves to (10,0).
			if (startCapSize > 2)
			{
				var normalized = 0.5 * startCapSize / MathUtil.Hypot(lineEnd.X - lineStart.X, lineEnd.Y - lineStart.Y);
				var normLX = normalized * (lineEnd.X - lineStart.X);
				var normLY = normalized * (lineEnd.Y - lineStart.Y);

				GeometryCollection geometryCollection;

				// A connection with its own start-cap style, Line, LineThickness or LineEffect
				// gets a pooled Path of its own; other caps share the default start-caps Path,
				// which preview always uses.
				if (!context.IsPreview)
				{
					if (connection.LineStartCapStyle != null
						|| connection.Line != null
						|| connection.LineThickness != null
						|| connection.LineEffect != null)
					{
						var customPath = this.CreateCustomPath(
							connection,
							connection.LineStartCapStyle,
							"LineStartCapStyle",
							this.NetworkNode.LineStartCapStyle,
							"LineStartCapStyle");

						context.CustomPaths.Add(new Tuple<FrameworkElement, bool>(customPath, true));

						geometryCollection = ((GeometryGroup)customPath.Data).Children;
					}
					else
					{
						geometryCollection = ((GeometryGroup)context.DefaultStartCapsPath.Data).Children;
					}
				}
				else
				{
					geometryCollection = ((GeometryGroup)context.DefaultStartCapsPath.Data).Children;
				}

				// Most caps move lineStart by the full cap length so the line begins at the cap's
				// far side; Tee leaves it in place and Cross moves it by half.
				switch (startCap)
				{
					case LineCap.FilledArrow:
						RenderArrow(geometryCollection, lineStart.X + normLX, lineStart.Y + normLY, normLX, normLY);
						lineStart.X += 2 * normLX;
						lineStart.Y += 2 * normLY;
						break;
					case LineCap.Arrow:
						RenderSolidArrow(geometryCollection, lineStart.X + normLX, lineStart.Y + normLY, normLX, normLY);
						lineStart.X += 2 * normLX;
						lineStart.Y += 2 * normLY;
						break;
					case LineCap.Ellipse:
						RenderEllipse(geometryCollection, lineStart.X + normLX, lineStart.Y + normLY, 0.5 * startCapSize);
						lineStart.X += 2 * normLX;
						lineStart.Y += 2 * normLY;
						break;
					case LineCap.Diamond:
						RenderDiamond(geometryCollection, lineStart.X + normLX, lineStart.Y + normLY, normLX, normLY);
						lineStart.X += 2 * normLX;
						lineStart.Y += 2 * normLY;
						break;
					case LineCap.Tee:
						RenderTee(geometryCollection, lineStart.X + normLX, lineStart.Y + normLY, normLX, normLY);
						break;
					case LineCap.Square:
						RenderSquare(geometryCollection, lineStart.X + normLX, lineStart.Y + normLY, normLX, normLY);
						lineStart.X += 2 * normLX;
						lineStart.Y += 2 * normLY;
						break;
					case LineCap.Cross:
						RenderCross(geometryCollection, lineStart.X + normLX, lineStart.Y + normLY, normLX, normLY);
						lineStart.X += normLX;
						lineStart.Y += normLY;
						break;
				}
			}

			if (endCapSize > 2)
			{
				// Measured from lineStart after the start cap has moved it, so the direction stays
				// the same but the length is the shortened one.
				var normalized = 0.5 * endCapSize / MathUtil.Hypot(lineEnd.X - lineStart.X, lineEnd.Y - lineStart.Y);
				var normLX = normalized * (lineEnd.X - lineStart.X);
				var normLY = normalized * (lineEnd.Y - lineStart.Y);

				GeometryCollection geometryCollection;

				if (!context.IsPreview)
				{
					if (connection.LineEndCapStyle != null
						|| connection.Line != null
						|| connection.LineThickness != null
						|| connection.LineEffect != null)
					{
						var customPath = this.CreateCustomPath(
							connection,
							connection.LineEndCapStyle,
							"LineEndCapStyle",
							this.NetworkNode.LineEndCapStyle,
							"LineEndCapStyle");

						context.CustomPaths.Add(new Tuple<FrameworkElement, bool>(customPath, true));

						geometryCollection = ((GeometryGroup)customPath.Data).Children;
					}
					else
					{
						geometryCollection = ((GeometryGroup)context.DefaultEndCapsPath.Data).Children;
					}
				}
				else
				{
					geometryCollection = ((GeometryGroup)context.DefaultEndCapsPath.Data).Children;
				}

				// Same offsets as for the start cap, measured back from lineEnd; the FilledArrow
				// case here leaves lineEnd where it is.
				switch (endCap)
				{
					case LineCap.FilledArrow:
						RenderArrow(geometryCollection, lineEnd.X - normLX, lineEnd.Y - normLY, normLX, normLY);
						break;
					case LineCap.Arrow:
						RenderSolidArrow(geometryCollection, lineEnd.X - normLX, lineEnd.Y - normLY, normLX, normLY);
						lineEnd.X -= 2 * normLX;
						lineEnd.Y -= 2 * normLY;
						break;
					case LineCap.Ellipse:
						RenderEllipse(geometryCollection, lineEnd.X - normLX, lineEnd.Y - normLY, 0.5 * endCapSize);
						lineEnd.X -= 2 * normLX;
						lineEnd.Y -= 2 * normLY;
						break;
					case LineCap.Diamond:
						RenderDiamond(geometryCollection, lineEnd.X - normLX, lineEnd.Y - normLY, normLX, normLY);
						lineEnd.X -= 2 * normLX;
						lineEnd.Y -= 2 * normLY;
						break;
					case LineCap.Tee:
						RenderTee(geometryCollection, lineEnd.X - normLX, lineEnd.Y - normLY, normLX, normLY);
						break;
					case LineCap.Square:
						RenderSquare(geometryCollection, lineEnd.X - normLX, lineEnd.Y - normLY, normLX, normLY);
						lineEnd.X -= 2 * normLX;
						lineEnd.Y -= 2 * normLY;
						break;
					case LineCap.Cross:
						RenderCross(geometryCollection, lineEnd.X - normLX, lineEnd.Y - normLY, normLX, normLY);
						lineEnd.X -= normLX;
						lineEnd.Y -= normLY;
						break;
				}
			}

			var lineGeometry = new LineGeometry
			{
				StartPoint = lineStart,
				EndPoint = lineEnd
			};

			// The line goes into a pooled Path of its own when the connection sets LineStyle,
			// Line, LineThickness or LineEffect, and otherwise into the shared default lines Path.
			if (!context.IsPreview)
			{
				if (connection.LineStyle != null
					|| connection.Line != null
					|| connection.LineThickness != null
					|| connection.LineEffect != null)
				{
					var customPath = this.CreateCustomPath(
						connection,
						connection.LineStyle,
						"LineStyle",
						this.NetworkNode.LineStyle,
						"LineStyle");

					((GeometryGroup)customPath.Data).Children.Add(lineGeometry);
					context.CustomPaths.Add(new Tuple<FrameworkElement, bool>(customPath, true));
					return;
				}
			}

			((GeometryGroup)context.DefaultLinesPath.Data).Children.Add(lineGeometry);
		}

		/// <summary>
		/// Adds two strokes that meet at the tip (cx+dx, cy+dy); (d, e) is (dx, dy) turned a
		/// quarter turn, so the two back ends sit at the cap's rear, one on each side of the line.
		/// </summary>
		private static void RenderArrow(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			//                                        (cx+dx-d, cy+dy-e)
			//                                        |
			//                                        |
			//                        (dx-d,dy-e)-----(0,0)
			//                                        |
			//                                        |
			//                                        (cx-dx+d, cy-dy+e)
			double d = -dy;
			double e = dx;
			double dmdx = cx - dx - d;
			double dpdy = cy - dy - e;
			double dpdx = cx + dx;
			double dpdy2 = cy + dy;
			double dmdx2 = cx - dx + d;
			double dpdymdpd2 = cy - dy + e;

			geometryCollection.Add(new LineGeometry
			{
				StartPoint = new Point(dmdx, dpdy),
				EndPoint = new Point(dpdx, dpdy2)
			});

			geometryCollection.Add(new LineGeometry
			{
				StartPoint = new Point(dpdx, dpdy2),
				EndPoint = new Point(dmdx2, dpdymdpd2)
			});
		}

		/// <summary>
		/// Uses the same three points as RenderArrow, joined into one closed triangle instead of
		/// two open strokes.
		/// </summary>
		private static void RenderSolidArrow(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			//                                        (cx+dx-d, cy+dy-e)
			//                                        |
			//                                        |
			//                        (dx-d,dy-e)-----(0,0)
			//                                        |
			//                                        |
			//                                        (cx-dx+d, cy-dy+e)
			double d = -dy;
			double e = dx;
			double dmdx = cx - dx - d;
			double dpdy = cy - dy - e;
			double dpdx = cx + dx;
			double dpdy2 = cy + dy;
			double dmdx2 = cx - dx + d;
			double dpdymdpd2 = cy - dy + e;

			var pathGeometry = new PathGeometry();

			var figure = new PathFigure
			{
				IsClosed = true,
				StartPoint = new Point(dmdx, dpdy)
			};

			figure.Segments.Add(new LineSegment
				{
					Point = new Point(dpdx, dpdy2)
				}
			);

			figure.Segments.Add(new LineSegment
				{
					Point = new Point(dmdx2, dpdymdpd2)
				}
			);

			pathGeometry.Figures.Add(figure);

			geometryCollection.Add(pathGeometry);
		}

		/// <summary>
		/// Callers pass half the cap size as the radius, so the circle spans exactly the cap length
		/// along the line.
		/// </summary>
		private static void RenderEllipse(GeometryCollection geometryCollection, double cx, double cy, double radius)
		{
			geometryCollection.Add(new EllipseGeometry
				{
					RadiusX = radius,
					RadiusY = radius,
					Center = new Point(cx, cy)
				}
			);
		}

		/// <summary>
		/// Closed four-point figure: the two points along the line lie half the cap length from the
		/// centre, and the two across it lie the same distance out to each side. For dx = 5, dy = 0
		/// at centre (5,0), the points are (0,0), (5,-5), (10,0) and (5,5).
		/// </summary>
		private static void RenderDiamond(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			//   (dx-d,dy-e)
			//     |   |       (cx+dx-d, cy+dy-e)
			//     |   |       |
			//     |  (0,0)----
			//     |   |       |
			//     |   |       |
			//   (cx-dx+d,cy-dy-e)
			double d = -dy;
			double e = dx;

			var p0 = new Point(cx - dx, cy - dy); // left
			var p1 = new Point(cx - d, cy - e);   // top
			var p2 = new Point(cx + dx, cy + dy); // right
			var p3 = new Point(cx + d, cy + e);   // bottom

			var pathGeometry = new PathGeometry();

			var figure = new PathFigure
			{
				IsClosed = true,
				StartPoint = p0
			};

			figure.Segments.Add(new LineSegment
				{
					Point = p1
				}
			);

			figure.Segments.Add(new LineSegment
				{
					Point = p2
				}
			);

			figure.Segments.Add(new LineSegment
				{
					Point = p3
				}
			);

			pathGeometry.Figures.Add(figure);

			geometryCollection.Add(pathGeometry);
		}

		/// <summary>
		/// Single stroke across the line through the centre, reaching half the cap length to each
		/// side.
		/// </summary>
		private static void RenderTee(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			//   (dx-d,dy-e)
			//     |   |
			//     |  (0,0)-----
			//     |   |
			//     |   |
			//   (cx-dx+d,cy-dy-e)
			double d = -dy;
			double e = dx;

			var p3 = new Point(cx - d, cy - e);   // top
			var p4 = new Point(cx + d, cy + e);   // bottom

			geometryCollection.Add(new LineGeometry
				{
					StartPoint = p3,
					EndPoint = p4
				}
			);
		}

		/// <summary>
		/// Closed square centred on (cx, cy), with sides parallel to and across the line, each as
		/// long as the cap.
		/// </summary>
		private static void RenderSquare(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			double d = -dy;
			double e = dx;

			var p0 = new Point(cx - dx - d, cy - dy - e);
			var p1 = new Point(cx + dx - d, cy + dy - e);
			var p2 = new Point(cx + dx + d, cy + dy + e);
			var p3 = new Point(cx - dx + d, cy - dy + e);

			var pathGeometry = new PathGeometry();

			var figure = new PathFigure
			{
				IsClosed = true,
				StartPoint = p0
			};

			figure.Segments.Add(new LineSegment
				{
					Point = p1
				}
			);

			figure.Segments.Add(new LineSegment
				{
					Point = p2
				}
			);

			figure.Segments.Add(new LineSegment
				{
					Point = p3
				}
			);

			pathGeometry.Figures.Add(figure);

			geometryCollection.Add(pathGeometry);
		}

		/// <summary>
		/// Draws the two diagonals of the square that RenderSquare would draw at the same place,
		/// forming an X.
		/// </summary>
		private static void RenderCross(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
		{
			//                    (dx-d,dy-e)
			//                    |
			//                    |
			//                    (0,0)---(cx+dx-d, cy+dy-e)
			//                    |
			//                    |
			//                    (cx-dx+d, cy-dy+e)
			double d = -dy;
			double e = dx;

			var p0 = new Point(cx - dx - d, cy - dy - e);
			var p1 = new Point(cx + dx - d, cy + dy - e);
			var p2 = new Point(cx + dx + d, cy + dy + e);
			var p3 = new Point(cx - dx + d, cy - dy + e);

			geometryCollection.Add(new LineGeometry
				{
					StartPoint = p0,
					EndPoint = p2
				}
			);

			geometryCollection.Add(new LineGeometry
				{
					StartPoint = p1,
					EndPoint = p3
				}
			);
		}

		#endregion Private methods

		#region RenderContext

		/// <summary>
		/// Per-pass state handed from Render or RenderThumbnail to the node and connection methods:
		/// the world-to-screen mapping, the target bitmap and clipper, and the destinations for
		/// connection geometry.
		/// </summary>
		private class RenderContext
		{
			public Rect ViewportRect;
			public Rect WindowRect;
			public double Scale;
			public bool IsPreview;

			public RenderTargetBitmap Bitmap;
			public Clipper Clipper;

			public Path DefaultLinesPath;
			public Path DefaultStartCapsPath;
			public Path DefaultEndCapsPath;
			/// <summary>
			/// Receives per-connection elements created during the pass; in Render this is
			/// _customPaths itself, so DerenderConnections finds them on the next pass.
			/// </summary>
			public IList<Tuple<FrameworkElement, bool>> CustomPaths;
		}

		#endregion
	}
}
