/*
 * Renders a network-node diagram onto a Canvas. Nodes that cover enough screen area get pooled
 * NetworkNodeNodeControl instances, each placed by a shared scale transform plus its own
 * translate. Smaller nodes are drawn as gray rectangles into a RenderTargetBitmap shown by an
 * Image child. Connections run from node centers, are trimmed to node borders and clipped to the
 * viewport, then drawn as geometries in three shared Paths (lines, start caps, end caps), in
 * per-connection Paths when a connection carries its own styling, or as elements from a callback.
 * Render draws nodes first and adds connections only if no node asks for a rearrangement, while
 * RenderThumbnail repeats both steps in preview mode into an image on the overview pane.
 * NetworkNode must be assigned before any rendering, because its setter builds the default paths
 * and the hidden measuring control.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Windows.Data;

namespace Synetors.Controls.Maps {
    /// <summary>
    /// A panel that holds the nodes of the <see cref="XamNetworkNode"/> control.
    /// </summary>
    [DesignTimeVisible( false )]
    public class NetworkNodeNodesPanel : Canvas {
        // the minimum area of a node to be rendered
        private const int MinArea = 40;

        /// <summary>
        /// The default paths hold the geometry of every connection and cap that has no
        /// per-connection styling. They stay null until the NetworkNode setter runs, so
        /// DerenderConnections and Render need an owner first.
        /// </summary>
        private Path _defaultLinesPath;
        private Path _defaultStartCapsPath;
        private Path _defaultEndCapsPath;

        // node control is reused and from time to time a control could retain
        // state from previous use, this one is used to clean this state
        private NetworkNodeNodeControl _secretItem;

        // the default canvas to draw nodes
        private readonly Image _image;

        // the pools are used to reuse node controls and shape controls in case of style changes
        private readonly StackPool<NetworkNodeNodeControl> _nodesPool;
        /// <summary>
        /// Gives out both the three default paths and the styled custom paths. DerenderConnections
        /// pushes pooled custom paths back after clearing their bindings, so a reused Path never
        /// keeps another connection's style.
        /// </summary>
        private readonly StackPool<Path> _connectionsPool;

        // the panel holding the settings used when no nodes are available
        private readonly Panel _settingsPanel;

        // used when drawing the thumbnail of the overview plus detail control
        private readonly Rectangle _previewRectangle;
        private readonly TranslateTransform _previewRectangleTransform;
        /// <summary>
        /// Every node control's TransformGroup holds this one instance as its first child. Setting
        /// ScaleX and ScaleY once in Render therefore rescales all rendered node controls together.
        /// </summary>
        private readonly ScaleTransform _elementScaleTransform;

        // the custom paths defined using the DefineConnectionCallback callback
        private readonly List<Tuple<FrameworkElement, bool>> _customPaths;
        /// <summary>
        /// Backing field of NetworkNode. Assigning through the property also creates the default
        /// paths and the measuring control.
        /// </summary>
        private XamNetworkNode _networkNode;

        /// <summary>
        /// Creates an instance of <see cref="NetworkNodeNodesPanel"/> class.
        /// </summary>
        public NetworkNodeNodesPanel() {
            // The Activate, Deactivate and Destroy callbacks for paths are empty, so a pooled Path
            // differs from a new one only by the ZIndex set in CreateConnection. The node
            // callbacks attach controls to Children and detach them again.
            _connectionsPool = new StackPool<Path>() { Create = CreateConnection, Activate = ActivateConnection, Deactivate = DeactivateConnection, Destroy = DestroyConnection };
            _nodesPool = new StackPool<NetworkNodeNodeControl>() { Create = CreateNode, Activate = ActivateNode, Deactivate = DeactivateNode, Destroy = DestroyNode };
            // The image is added first, so at equal ZIndex it sits beneath node controls added
            // later. Turning off hit testing keeps the bitmap from taking mouse input meant for
            // what lies under it.
            _image = new Image() { IsHitTestVisible = false };
            Children.Add( _image );
            // Holds the NetworkNodeNodeLayout elements added by AddSettingToVisualTree. Hit
            // testing is off, so they take no input.
            _settingsPanel = new Grid() { IsHitTestVisible = false };
            Children.Add( _settingsPanel );
            // One rectangle serves every small node. It is resized, arranged at the node's screen
            // rectangle and rasterized into the current bitmap, then reused for the next node.
            _previewRectangle = new Rectangle() { Fill = new SolidColorBrush( Colors.Gray ) };
            _previewRectangleTransform = new TranslateTransform();
            _elementScaleTransform = new ScaleTransform();
            _customPaths = new List<Tuple<FrameworkElement, bool>>( 0 );
            // This image is never placed in this panel. RenderThumbnail adds it to the overview
            // pane's PreviewCanvas the first time it runs.
            PreviewImage = new Image();
        }

        private Image PreviewImage { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="XamNetworkNode"/> owner of the panel
        /// </summary>
        internal XamNetworkNode NetworkNode {
            get { return _networkNode; }
            set {
                // Each assignment pops three new default paths and creates a new measuring
                // control, and all of them are added to Children.
                _networkNode = value;
                _defaultLinesPath = CreateDefaultPath();
                _defaultStartCapsPath = CreateDefaultPath();
                _defaultEndCapsPath = CreateDefaultPath();
                _secretItem = CreateNode();
                // Opacity 0 and turning off hit testing, tab stop and focus keep the measuring
                // control unseen and out of input and keyboard navigation. It still takes part in
                // layout, which GetElementSize needs in order to read DesiredSize.
                _secretItem.Opacity = 0;
                _secretItem.IsHitTestVisible = false;
                _secretItem.IsTabStop = false;
                _secretItem.Focusable = false;
                Children.Add( _secretItem );
            }
        }

        /// <summary>
        /// Gets the size of the given <see cref="NetworkNodeNode"/>.
        /// </summary>
        /// <param name="node">The node, whose size to measure.</param>
        /// <returns>A <see cref="Size"/> object.</returns>
        internal Size GetElementSize( NetworkNodeNode node ) {
            // Loads the node's content into the hidden control, forces a synchronous layout pass
            // with UpdateLayout, and copies DesiredSize. It then unloads the content so the
            // control is empty for the next call. Needs NetworkNode set first, since _secretItem
            // is created there.
            node.InitializeContent( _secretItem );
            _secretItem.UpdateLayout();
            var result = _secretItem.DesiredSize;
            node.UnInitializeContent( _secretItem );
            return result;
        }

        /// <summary>
        /// Derenders a <see cref="NetworkNodeNode"/> if it's rendered.
        /// </summary>
        /// <param name="node">The <see cref="NetworkNodeNode"/> to derender.</param>
        internal void Derender( NetworkNodeNode node ) {
            // A node without a control is not on screen, so there is nothing to release.
            if ( node.Control != null ) {
                var control = node.Control;
                // If the node being released is the active one, ActiveNode is cleared and focus
                // moves to the owner. This takes focus off the control that is about to go back to
                // the pool.
                if ( NetworkNode.ActiveNode == node ) {
                    NetworkNode.ActiveNode = null;
                    NetworkNode.Focus();
                }
                // Detached pairs with the Attached event that RenderNode raises when it pops a
                // control for a node.
                NetworkNode.RaiseNodeControlDetachedEvent( control );
                // A control whose Visibility is not Visible is left alone and not pushed back to
                // the pool.
                if ( control.Visibility == Visibility.Visible ) {
                    _nodesPool.Push( control );
                }
            }
        }

        /// <summary>
        /// Derenders the connections between the nodes.
        /// </summary>
        internal void DerenderConnections() {
            ( _defaultLinesPath.Data as GeometryGroup ).Children.Clear();
            ( _defaultStartCapsPath.Data as GeometryGroup ).Children.Clear();
            ( _defaultEndCapsPath.Data as GeometryGroup ).Children.Clear();

            // After the three default geometry groups are emptied, every element recorded in the
            // previous pass is taken out of Children. The list is then cleared so the next pass
            // starts empty.
            foreach ( var custom in _customPaths ) {
                Children.Remove( custom.Item1 );
                // Only pooled paths, flagged true, have their bindings cleared and go back to
                // the pool. Callback elements are only removed from the panel.
                if ( custom.Item2 ) {
                    ClearPathBindings( (Path)custom.Item1 );
                    _connectionsPool.Push( (Path)custom.Item1 );
                }
            }
            _customPaths.Clear();
        }

        /// <summary>
        /// Renders the visible <see cref="NetworkNodeNode"/> and the <see cref="NetworkNodeConnection"/> of the panel
        /// </summary>
        internal void Render() {
            // When the owner reports that layout is not possible, nothing is drawn and earlier
            // node controls and connections stay as they are.
            if ( !NetworkNode.IsLayoutPossible() ) {
                return;
            }
            var viewportRect = NetworkNode.ViewportRect;

            // The casts truncate. A viewport 0.6 units wide gives width 0, which is raised to 1
            // below because RenderTargetBitmap needs a pixel size of at least 1.
            int width = (int)viewportRect.Width;
            int height = (int)viewportRect.Height;

            // World coordinates map to screen coordinates as viewport.Left - window.Left * scale +
            // scale * x, and the same holds for y. RenderNodes and RenderConnection both use this
            // mapping.
            var context = new RenderContext() {
                Scale = NetworkNode.ZoomLevel,
                ViewportRect = viewportRect,
                WindowRect = NetworkNode.WindowRect
            };

            if ( height == 0 )
                height = 1;
            if ( width == 0 )
                width = 1;

            // A new bitmap is made on each pass at 96 DPI, so one pixel equals one
            // device-independent unit. Rectangles from the previous frame go away with the old
            // bitmap instead of being erased.
            context.Bitmap = new RenderTargetBitmap( width, height, 96, 96, PixelFormats.Default );
            // The Clipper writes the clipped points of each segment into its Target list, which
            // RenderConnection clears and reuses for every connection in the pass.
            context.Clipper = new Clipper( viewportRect, false ) { Target = new List<Point>() };
            _elementScaleTransform.ScaleX = context.Scale;
            _elementScaleTransform.ScaleY = context.Scale;
            // The image is resized to the bitmap so its pixels map one to one onto the viewport.
            _image.Source = context.Bitmap;
            _image.Width = width;
            _image.Height = height;
            // RenderNodes returns false when a node triggered a rearrangement. Old connection
            // geometry then stays in place and nothing new is drawn in this pass.
            if ( RenderNodes( context ) ) {
                // Order matters. First the previous geometry and custom paths are dropped. Then
                // every value is cleared from the default paths, and they are bound again to the
                // owner's current style properties before new geometry is added. Because both
                // Style and brush values are cleared, moving between a set LineStyle and none
                // takes effect.
                DerenderConnections();
                ClearDefaultPathsBindings();
                SetConnectionsBindings();
                context.DefaultLinesPath = _defaultLinesPath;
                context.DefaultStartCapsPath = _defaultStartCapsPath;
                context.DefaultEndCapsPath = _defaultEndCapsPath;
                context.CustomPaths = _customPaths;
                RenderConnections( context );
            }
        }

        /// <summary>
        /// Renders the visualization for the thumbnail of overview plus detail control
        /// </summary>
        internal void RenderThumbnail() {
            // The thumbnail draws nothing unless layout is possible.
            if ( !NetworkNode.IsLayoutPossible() ) {
                return;
            }

            // Also returns when the overview pane is missing or hidden, when its preview canvas
            // has no explicit width, or when its window rectangle is empty.
            var owner = NetworkNode.OverviewPlusDetailPane;
            if ( owner == null || owner.Visibility != Visibility.Visible ) {
                return;
            }

            if ( double.IsNaN( owner.PreviewCanvas.Width ) || owner.Window.IsEmpty ) {
                return;
            }

            var finiteExtent = owner.World;
            int width = (int)owner.PreviewCanvas.Width;
            int height = (int)owner.PreviewCanvas.Height;
            // Maps the world width onto the canvas width. A 2000-wide world on a 200-pixel canvas
            // gives a scale of 0.1. An int divided by a double gives a double, so nothing is
            // truncated here.
            double scale = ( width / NetworkNode.WorldRect.Width );
            var context = new RenderContext() {
                IsPreview = true,
            };
            // The viewport origin is the scaled window position. With WindowRect set to
            // owner.Window, the offset in RenderNodes is scale * Window.X - Window.X * scale = 0,
            // so each node lands at scale * X on the canvas.
            context.ViewportRect = new Rect( scale * owner.Window.X, scale * owner.Window.Y, NetworkNode.WindowRect.Width, NetworkNode.WindowRect.Width );
            context.WindowRect = owner.Window;
            context.Scale = scale;

            if ( height == 0 )
                height = 1;
            if ( width == 0 )
                width = 1;

            context.Bitmap = new RenderTargetBitmap( width, height, 96, 96, PixelFormats.Default );
            // Clipping for the thumbnail is done against the owner's World rectangle rather than
            // the scaled viewport.
            context.Clipper = new Clipper( finiteExtent, false ) { Target = new List<Point>() };
            PreviewImage.Width = width;
            PreviewImage.Height = height;
            PreviewImage.Source = context.Bitmap;
            // The preview image is added to the pane's canvas only once. Later passes swap only
            // its Source and size.
            if ( !owner.PreviewCanvas.Children.Contains( PreviewImage ) ) {
                owner.PreviewCanvas.Children.Add( PreviewImage );
            }
            // The return value is ignored here, so connections are drawn even in a pass where a
            // node requested rearrangement.
            RenderNodes( context );
            // A single unpooled gray Path stands in for all three default paths. It is never added
            // to Children. It is only arranged and rasterized into the thumbnail bitmap.
            var connection = CreateConnection();
            connection.Data = new GeometryGroup();
            connection.Stroke = new SolidColorBrush( Colors.Gray );

            context.DefaultLinesPath = connection;
            context.DefaultStartCapsPath = connection;
            context.DefaultEndCapsPath = connection;

            // This list is thrown away after the pass. In preview mode RenderConnection creates no
            // styled paths, and callback elements land only in this list, so they do not appear in
            // the thumbnail.
            context.CustomPaths = new List<Tuple<FrameworkElement, bool>>( 0 );
            RenderConnections( context );
            // The path is not in the visual tree, so no layout pass would ever arrange it.
            // Arranging it to the bitmap size gives it a layout slot before Render rasterizes it.
            connection.Arrange( new Rect( 0, 0, width, height ) );
            BitmapRender( connection, context );
        }


        /// <summary>
        /// Adds a node layout setting visualization to eh visual tree
        /// </summary>
        /// <param name="nodeLayout"></param>
        internal void AddSettingToVisualTree(NetworkNodeNodeLayout nodeLayout) {
            // The Contains check makes repeated calls harmless, because adding an element that
            // already has a visual parent throws.
            if (_settingsPanel.Children.Contains(nodeLayout)) {
                return;
            }
            _settingsPanel.Children.Add(nodeLayout);
        }

        /// <summary>
        /// Adds  all node layout setting visualizations to eh visual tree
        /// </summary>
        internal void AddSettingsToVisualTree() {
            // Does nothing until an owner with global node layouts is set.
            if (NetworkNode != null && NetworkNode.GlobalNodeLayouts != null) {
                foreach (NetworkNodeNodeLayout nodeLayout in NetworkNode.GlobalNodeLayouts) {
                    AddSettingToVisualTree(nodeLayout);
                }
            }
        }

        /// <summary>
        /// Removes a node layout setting visualization to eh visual tree
        /// </summary>
        /// <param name="nodeLayout"></param>
        internal void RemoveSettingFromVisualTree(NetworkNodeNodeLayout nodeLayout) {
            _settingsPanel.Children.Remove(nodeLayout);
        }

        /// <summary>
        /// Removes all node layout setting visualizations to eh visual tree
        /// </summary>
        internal void RemoveSettingsFromVisualTree() {
            _settingsPanel.Children.Clear();
        }

        /// <summary>
        /// Serves as the pool's factory and also builds the hidden measuring control in the
        /// NetworkNode setter.
        /// </summary>
        private static NetworkNodeNodeControl CreateNode() {
            return new NetworkNodeNodeControl();
        }

        /// <summary>
        /// A popped control becomes visible by joining the panel's Children. RenderNode positions
        /// it afterwards.
        /// </summary>
        private void ActivateNode( NetworkNodeNodeControl node ) {
            Children.Add( node );
        }

        /// <summary>
        /// Breaks the two-way link before removing the control. A pooled control then no longer
        /// refers to a node, and the node's Control is null, which RenderNode reads as needing a
        /// fresh control.
        /// </summary>
        private void DeactivateNode( NetworkNodeNodeControl node ) {
            if ( node.Node != null ) {
                node.Node.Control = null;
                node.Node = null;
            }
            node.Content = null;
            Children.Remove( node );
        }

        /// <summary>
        /// Node controls need no teardown beyond deactivation.
        /// </summary>
        private static void DestroyNode( NetworkNodeNodeControl node ) {
        }

        /// <summary>
        /// ZIndex -1 places every connection path beneath node controls and the bitmap image, which
        /// keep the default ZIndex 0.
        /// </summary>
        private static Path CreateConnection() {
            var result = new Path();
            result.SetValue( Canvas.ZIndexProperty, -1 );
            return result;
        }

        /// <summary>
        /// GeometryGroup uses EvenOdd by default, which would leave holes where filled caps
        /// overlap. Nonzero fills the union of solid arrows, diamonds and squares instead.
        /// </summary>
        private Path CreateDefaultPath() {
            var result = _connectionsPool.Pop();
            var collection = new GeometryGroup() { FillRule = FillRule.Nonzero };
            result.Data = collection;
            Children.Add( result );
            return result;
        }

        /// <summary>
        /// Builds a pooled Path for a connection that overrides the owner's styling. A style set on
        /// the connection wins outright. Otherwise the owner's defaults are bound first, then any
        /// Line, LineThickness or LineEffect the connection sets replaces that one binding, since
        /// SetBinding replaces an earlier binding on the same property.
        /// </summary>
        private Path CreateCustomPath( NetworkNodeConnection connection, Style connectionStyle, string connectionStylePropertyName, Style globalStyle, string globalStylePropertyName ) {
            var result = _connectionsPool.Pop();
            var collection = new GeometryGroup();
            result.Data = collection;
            // Bindings and style setters without an explicit Source on this path resolve against
            // the connection's Data object.
            result.DataContext = connection.Data;
            if ( connectionStyle != null ) {
                result.SetBinding( StyleProperty, new Binding( connectionStylePropertyName ) { Source = connection } );
            } else {
                SetPathBindings( result, globalStyle, globalStylePropertyName );
                if ( connection.Line != null ) {
                    result.SetBinding( Shape.StrokeProperty, new Binding( "Line" ) { Source = connection } );
                }
                if ( connection.LineThickness != null ) {
                    result.SetBinding( Shape.StrokeThicknessProperty, new Binding( "LineThickness" ) { Source = connection } );
                }
                if ( connection.LineEffect != null ) {
                    result.SetBinding( EffectProperty, new Binding( "LineEffect" ) { Source = connection } );
                }
            }
            Children.Add( result );
            return result;
        }

        /// <summary>
        /// Each default path is bound to its matching owner style property, so changing
        /// LineStartCapStyle affects only start caps.
        /// </summary>
        private void SetConnectionsBindings() {
            SetPathBindings( _defaultLinesPath, NetworkNode.LineStyle, "LineStyle" );
            SetPathBindings( _defaultStartCapsPath, NetworkNode.LineStartCapStyle, "LineStartCapStyle" );
            SetPathBindings( _defaultEndCapsPath, NetworkNode.LineEndCapStyle, "LineEndCapStyle" );
        }

        /// <summary>
        /// Binds either the whole Style from the owner property named by styleSourcePropertyName,
        /// or the three Line, LineThickness and LineEffect properties, never both. A set style
        /// therefore fully controls the path's look.
        /// </summary>
        private void SetPathBindings( Path connection, Style customStyle, string styleSourcePropertyName ) {
            if ( customStyle != null ) {
                connection.SetBinding( StyleProperty, new Binding( styleSourcePropertyName ) { Source = NetworkNode } );
            } else {
                connection.SetBinding( Shape.StrokeProperty, new Binding( "Line" ) { Source = NetworkNode } );
                connection.SetBinding( Shape.StrokeThicknessProperty, new Binding( "LineThickness" ) { Source = NetworkNode } );
                connection.SetBinding( EffectProperty, new Binding( "LineEffect" ) { Source = NetworkNode } );
            }
        }

        /// <summary>
        /// Runs before SetConnectionsBindings so that no binding left from the previous style mode
        /// survives.
        /// </summary>
        private void ClearDefaultPathsBindings() {
            ClearPathBindings( _defaultLinesPath );
            ClearPathBindings( _defaultStartCapsPath );
            ClearPathBindings( _defaultEndCapsPath );
        }

        /// <summary>
        /// ClearValue removes local values and bindings together, returning a path to its defaults.
        /// This is needed both before rebinding and before a custom path goes back to the pool.
        /// </summary>
        private static void ClearPathBindings( Path connection ) {
            connection.ClearValue( Shape.StrokeThicknessProperty );
            connection.ClearValue( Shape.StrokeProperty );
            connection.ClearValue( EffectProperty );
            connection.ClearValue( StyleProperty );
        }

        /// <summary>
        /// Paths need no work on activation, deactivation or destruction; adding to and removing
        /// from Children is done by the callers.
        /// </summary>
        private static void ActivateConnection( Path connection ) {
        }

        private static void DeactivateConnection( Path connection ) {
        }

        private static void DestroyConnection( Path connection ) {
        }

        /// <summary>
        /// Returns false as soon as a node sets ShouldResetRearrangement, and true once every node
        /// has been visited.
        /// </summary>
        private bool RenderNodes( RenderContext context ) {
            var viewport = context.ViewportRect;
            var scale = context.Scale;
            // Example: viewport Left 0, window Left 100 and scale 2 give dx = -200, so a node at X
            // 150 appears at 100.
            var dx = viewport.Left - context.WindowRect.Left * scale;
            var dy = viewport.Top - context.WindowRect.Top * scale;

            foreach ( NetworkNodeNode node in NetworkNode.Nodes ) {
                var elementLeft = dx + scale * node.X;
                var elementTop = dy + scale * node.Y;
                var elementRect = new Rect( elementLeft, elementTop, scale * node.Size.Width, scale * node.Size.Height );
                if ( !context.IsPreview ) {
                    // Outside preview, a node off the viewport or with an area under 8 is
                    // released. In preview, live node controls are left untouched.
                    if ( !elementRect.IntersectsWith( viewport ) || RectUtil.GetArea( elementRect ) < 8 ) {
                        Derender( node );
                    }
                }
                // Nodes excluded from layout are never drawn, though the check above may still
                // release their controls.
                if ( node.IsIncludedInLayout ) {
                    RenderNode( node, elementRect, context );
                    // The flag is checked after each drawn node. The first node that sets it stops
                    // the loop, the flag is reset and RearrangeElements runs, and the remaining
                    // nodes are not visited in this pass.
                    if ( NetworkNode.ShouldResetRearrangement ) {
                        NetworkNode.ShouldResetRearrangement = false;
                        NetworkNode.RearrangeElements( false, true );
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Each connection is visited once, through its source's OutConnections, and only when the
        /// source, the connection and the target are all included in layout.
        /// </summary>
        private void RenderConnections( RenderContext context ) {
            foreach ( NetworkNodeNode node in NetworkNode.Nodes ) {
                if ( node.IsIncludedInLayout ) {
                    foreach ( NetworkNodeConnection connection in node.OutConnections ) {
                        if ( connection.IsIncludedInLayout && connection.Target.IsIncludedInLayout ) {
                            RenderConnection( connection, context );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rasterizes the element at its arranged position into the bitmap of the current pass.
        /// </summary>
        private void BitmapRender( FrameworkElement element, RenderContext context ) {
            context.Bitmap.Render( element );
        }

        /// <summary>
        /// Picks a representation from the node's screen area. In preview it is always a rectangle
        /// in the bitmap. Otherwise, an area above MinArea gets a live control, an area above 2
        /// gets a rectangle, and anything smaller gets nothing. If GetArea reports 50 the node gets
        /// a control, at 12.5 a rectangle, and at 2 nothing.
        /// </summary>
        private void RenderNode( NetworkNodeNode node, Rect elementRect, RenderContext context ) {
            // The preview branch returns before the control logic, so RenderThumbnail never pops
            // or releases node controls.
            var area = RectUtil.GetArea( elementRect );
            if ( context.IsPreview ) {
                _previewRectangle.Width = elementRect.Width;
                _previewRectangle.Height = elementRect.Height;
                _previewRectangle.Arrange( elementRect );
                BitmapRender( _previewRectangle, context );
                return;
            }

            var viewport = context.ViewportRect;
            if ( viewport.IntersectsWith( elementRect ) ) {
                // MinArea is 40, so a node covering 40 or less falls through to the bitmap
                // rectangle and loses its control below.
                if ( area > MinArea ) {
                    // The node has no control the first time it is drawn or after a release, so
                    // one is popped and Attached is raised. A node that keeps its control raises
                    // no event.
                    if ( node.Control == null ) { // Derendered earlier
                        node.Control = _nodesPool.Pop();
                        NetworkNode.RaiseNodeControlAttachedEvent( node.Control );
                    }
                    // The expansion indicator is refreshed on every pass, including for controls
                    // kept from the previous one.
                    node.Control.UpdateExpansionIndicatorVisibility( null );
                    node.Control.UpdateExpansionIndicatorStyle();
                    // A new control gets a TransformGroup of the shared scale followed by its own
                    // translate. Scaling comes first, so the control is scaled in its local space
                    // and then moved to the already-scaled screen position. Later passes only
                    // update the translate at index 1, which relies on this order.
                    var transformGroup = node.Control.RenderTransform as TransformGroup;
                    if ( transformGroup == null ) {
                        transformGroup = new TransformGroup();
                        var translateTransform = new TranslateTransform { X = elementRect.X, Y = elementRect.Y };
                        transformGroup.Children.Add( _elementScaleTransform );
                        transformGroup.Children.Add( translateTransform );
                        node.Control.RenderTransform = transformGroup;
                    } else {
                        var translateTransform = (TranslateTransform)transformGroup.Children[1];
                        translateTransform.X = elementRect.X;
                        translateTransform.Y = elementRect.Y;
                    }
                    // Returning keeps the control. Small or off-screen nodes fall through and
                    // release any control they hold.
                    return;
                } else if ( area > 2 ) {
                    _previewRectangle.Width = elementRect.Width;
                    _previewRectangle.Height = elementRect.Height;
                    _previewRectangle.Arrange( elementRect );
                    BitmapRender( _previewRectangle, context );
                }
            }
            // Same release as Derender, but the control goes back to the pool without the
            // Visibility check.
            if ( node.Control != null ) { // Previously rendered node
                var control = node.Control;
                if ( NetworkNode.ActiveNode == node ) {
                    NetworkNode.ActiveNode = null;
                    NetworkNode.Focus();
                }
                NetworkNode.RaiseNodeControlDetachedEvent( control );
                _nodesPool.Push( control );
            }
        }

        /// <summary>
        /// Gets the intersection point between a line segment, defined by two end points and a rectangle defined by the center and its half width and height.
        /// The intersection point is on the same side than the first end point.
        /// </summary>
        /// <param name="a0">The first end point of the line segment.</param>
        /// <param name="a1">The second end point of the line segment.</param>
        /// <param name="halfWidth">The half width of the rectangle, this param should have the same sign than that its from the coordinates.</param>
        /// <param name="halfHeight">The half height of the rectangle, this param should have the same sign than that its from the coordinates.</param>
        /// <returns>The intersection point</returns>
        private static Point GetLineAndRectangleIntersectionPoint( Point a0, Point a1, float halfWidth, float halfHeight ) {
            // Returns where the line from a0 through a1 meets the side of the rectangle centered
            // on a1 that faces a0. It builds that side as the segment b0-b1 and intersects the two
            // lines with the determinant formula. Example: a0 (0,0), a1 (10,0), halfWidth 2,
            // halfHeight 1 give b0 (8,-1), b1 (8,1), det 20 and the result (8,0).
            Point b0 = new Point();
            Point b1 = new Point();

            // A vertical line (equal X) makes the slope infinite. Equal points make it NaN, so
            // both side tests below fail.
            double slope = ( a0.Y - a1.Y ) / ( a0.X - a1.X );

            // When the line's rise across half the width stays within half the height, it leaves
            // through a left or right side, the one facing a0.
            double y = slope * halfWidth;
            if ( y >= -halfHeight && y <= halfHeight ) {
                if ( a0.X > a1.X ) {
                    b0.X = a1.X + halfWidth;
                    b0.Y = a1.Y - halfHeight;
                    b1.X = b0.X;
                    b1.Y = a1.Y + halfHeight;
                } else {
                    b0.X = a1.X - halfWidth;
                    b0.Y = a1.Y - halfHeight;
                    b1.X = b0.X;
                    b1.Y = a1.Y + halfHeight;
                }
            }

            // The top/bottom test runs regardless of the first one. When both hold, as for a line
            // through a corner, this one's segment is used.
            var x = halfHeight / slope;
            if ( x >= -halfWidth && x <= halfWidth ) {
                if ( a0.Y > a1.Y ) {
                    b0.X = a1.X - halfWidth;
                    b0.Y = a1.Y + halfHeight;
                    b1.X = a1.X + halfHeight;
                    b1.Y = b0.Y;
                } else {
                    b0.X = a1.X - halfWidth;
                    b0.Y = a1.Y - halfHeight;
                    b1.X = a1.X + halfHeight;
                    b1.Y = b0.Y;
                }
            }

            // A zero determinant means the lines are parallel, or neither test set b0 and b1. The
            // center a1 is then returned.
            double det = ( a0.X - a1.X ) * ( b0.Y - b1.Y ) - ( a0.Y - a1.Y ) * ( b0.X - b1.X );
            if ( det == 0 ) {
                return a1;
            }

            // Standard intersection of two lines each given by two points: t1 and t2 are the cross
            // products of each pair.
            double t1 = a0.X * a1.Y - a0.Y * a1.X;
            double t2 = b0.X * b1.Y - b0.Y * b1.X;
            x = ( +( b0.X - b1.X ) * t1 - ( a0.X - a1.X ) * t2 ) / ( det );
            y = ( +( b0.Y - b1.Y ) * t1 - ( a0.Y - a1.Y ) * t2 ) / ( det );
            return new Point( x, y );
        }

        private void RenderConnection( NetworkNodeConnection connection, RenderContext context ) {
            // The local names are crossed. target holds connection.Source and source holds
            // connection.Target, so p1 is the source center and p2 the target center.
            NetworkNodeNode target = connection.Source;
            NetworkNodeNode source = connection.Target;
            Point p1 = new Point( target.X + target.Size.Width / 2.0, target.Y + target.Size.Height / 2.0 );
            Point p2 = new Point( source.X + source.Size.Width / 2.0, source.Y + source.Size.Height / 2.0 );

            // point2 lies on the target's border facing the source, and point1 on the source's
            // border facing the target, both still in world units.
            var point2 = GetLineAndRectangleIntersectionPoint( p1, p2, (float)source.Size.Width / 2, (float)source.Size.Height / 2 );
            var point1 = GetLineAndRectangleIntersectionPoint( p2, p1, (float)target.Size.Width / 2, (float)target.Size.Height / 2 );

            // Same world-to-screen offset as RenderNodes. The endpoints are mapped after trimming,
            // so the node half sizes above stay in world units.
            double dx = context.ViewportRect.Left - context.WindowRect.Left * context.Scale;
            double dy = context.ViewportRect.Top - context.WindowRect.Top * context.Scale;

            point1.X = dx + context.Scale * point1.X;
            point1.Y = dy + context.Scale * point1.Y;
            point2.X = dx + context.Scale * point2.X;
            point2.Y = dy + context.Scale * point2.Y;

            // Connections one unit long or shorter on screen are skipped, such as between touching
            // nodes.
            if ( MathUtil.Hypot( point2.X - point1.X, point2.Y - point1.Y ) <= 1 ) {
                return;
            }

            // These flags decide the caps later. A cap is drawn only at an end inside the
            // viewport, because a clipped end is not a node border.
            bool firstInside = context.ViewportRect.Contains( point1 );
            bool secondInside = context.ViewportRect.Contains( point2 );

            Point clippedPoint1, clippedPoint2;
            // The shared Target list is cleared and both endpoints are fed through the Clipper.
            // The list is read only after Target has been reassigned.
            if ( !secondInside || !firstInside ) {
                var clipped = context.Clipper.Target;
                clipped.Clear();
                context.Clipper.Add( point1 );
                context.Clipper.Add( point2 );
                context.Clipper.Target = null;
                context.Clipper.Target = clipped;

                // Anything other than two points, such as a segment that misses the viewport,
                // leaves nothing to draw.
                if ( clipped.Count != 2 ) {
                    return;
                }

                clippedPoint1 = clipped[0];
                clippedPoint2 = clipped[1];
            } else {
                clippedPoint1 = point1;
                clippedPoint2 = point2;
            }

            // A segment clipped down to a single point is skipped.
            if ( clippedPoint1 == clippedPoint2 ) {
                return;
            }

            // The connection's own callback takes precedence over the owner's. It receives both
            // the clipped and the unclipped screen endpoints. Its element is recorded with false,
            // so DerenderConnections only removes it. In preview it is neither added to Children
            // nor rasterized.
            if ( connection.DefineConnectionCallback != null || NetworkNode.DefineConnectionCallback != null ) {
                var callback = connection.DefineConnectionCallback != null ? connection.DefineConnectionCallback : NetworkNode.DefineConnectionCallback;
                var instance = (FrameworkElement)callback( connection, clippedPoint1, clippedPoint2, point1, point2 );
                // No caps or default geometry are added for a callback connection; the returned
                // element replaces all of them.
                context.CustomPaths.Add( new Tuple<FrameworkElement, bool>( instance, false ) );
                if ( !context.IsPreview ) {
                    Children.Add( instance );
                }
            } else {
                // The connection's cap type is used when set, otherwise the owner's. An end cut
                // off by clipping gets None.
                LineCap lineStartCap;
                if ( firstInside ) {
                    lineStartCap = connection.LineStartCap != null ? connection.LineStartCap.Value : NetworkNode.LineStartCap;
                } else {
                    lineStartCap = LineCap.None;
                }

                LineCap lineEndCap;
                if ( secondInside ) {
                    lineEndCap = connection.LineEndCap != null ? connection.LineEndCap.Value : NetworkNode.LineEndCap;
                } else {
                    lineEndCap = LineCap.None;
                }

                // Cap size is resolved in this order: the connection's cap-specific size, the
                // connection's LineCapSize, the owner's cap-specific size, then the owner's
                // LineCapSize. The result is scaled to the screen, so a size of 10 at zoom 0.5
                // becomes 5.
                double startCapSize = 0;
                double endCapSize = 0;
                if ( lineStartCap != LineCap.None ) {
                    if ( connection.LineStartCapSize != null ) {
                        startCapSize = connection.LineStartCapSize.Value;
                    } else if ( connection.LineCapSize != null ) {
                        startCapSize = connection.LineCapSize.Value;
                    } else if ( NetworkNode.LineStartCapSize != null ) {
                        startCapSize = NetworkNode.LineStartCapSize.Value;
                    } else {
                        startCapSize = NetworkNode.LineCapSize;
                    }
                    startCapSize *= context.Scale;
                }

                if ( lineEndCap != LineCap.None ) {
                    if ( connection.LineEndCapSize != null ) {
                        endCapSize = connection.LineEndCapSize.Value;
                    } else if ( connection.LineCapSize != null ) {
                        endCapSize = connection.LineCapSize.Value;
                    } else if ( NetworkNode.LineEndCapSize != null ) {
                        endCapSize = NetworkNode.LineEndCapSize.Value;
                    } else {
                        endCapSize = NetworkNode.LineCapSize;
                    }
                    endCapSize *= context.Scale;
                }

                // Caps of 2 pixels or less are not drawn. cos is half the cap size over the
                // segment length, so the offset is a vector along the line half a cap long. On a
                // horizontal 100-pixel segment with cap 10, cos is 0.05 and the offset is (5,0).
                // The cap is centered 5 in from the start.
                if ( startCapSize > 2 ) {
                    double cos = 0.5 * startCapSize / MathUtil.Hypot( clippedPoint2.X - clippedPoint1.X, clippedPoint2.Y - clippedPoint1.Y );
                    double offsetX = cos * ( clippedPoint2.X - clippedPoint1.X );
                    double offsetY = cos * ( clippedPoint2.Y - clippedPoint1.Y );
                    GeometryCollection geometryCollection;
                    // A separate pooled path is used only outside preview, and only when the
                    // connection sets its own cap style or any brush, thickness or effect. Each
                    // such cap gets its own path, recorded with true.
                    if ( !context.IsPreview && ( connection.LineStartCapStyle != null || connection.Line != null || connection.LineThickness != null || connection.LineEffect != null ) ) {
                        var path = CreateCustomPath( connection, connection.LineStartCapStyle, "LineStartCapStyle", NetworkNode.LineStartCapStyle, "LineStartCapStyle" );
                        context.CustomPaths.Add( new Tuple<FrameworkElement, bool>( path, true ) );
                        geometryCollection = ( path.Data as GeometryGroup ).Children;
                    } else {
                        geometryCollection = ( context.DefaultStartCapsPath.Data as GeometryGroup ).Children;
                    }
                    // Most caps then move the line start by a full cap size, so the line begins at
                    // the cap's far edge. Cross moves it by half a cap and Tee leaves it in place.
                    switch ( lineStartCap ) {
                        case LineCap.Arrow:
                            RenderArrow( geometryCollection, clippedPoint1.X + offsetX, clippedPoint1.Y + offsetY, offsetX, offsetY );
                            clippedPoint1.X += 2 * offsetX;
                            clippedPoint1.Y += 2 * offsetY;
                            break;
                        case LineCap.SolidArrow:
                            RenderSolidArrow( geometryCollection, clippedPoint1.X + offsetX, clippedPoint1.Y + offsetY, offsetX, offsetY );
                            clippedPoint1.X += 2 * offsetX;
                            clippedPoint1.Y += 2 * offsetY;
                            break;
                        case LineCap.Diamond:
                            RenderDiamond( geometryCollection, clippedPoint1.X + offsetX, clippedPoint1.Y + offsetY, offsetX, offsetY );
                            clippedPoint1.X += 2 * offsetX;
                            clippedPoint1.Y += 2 * offsetY;
                            break;
                        case LineCap.Round:
                            RenderEllipse( geometryCollection, clippedPoint1.X + offsetX, clippedPoint1.Y + offsetY, 0.5 * startCapSize );
                            clippedPoint1.X += 2 * offsetX;
                            clippedPoint1.Y += 2 * offsetY;
                            break;
                        case LineCap.Tee:
                            RenderTee( geometryCollection, clippedPoint1.X + offsetX, clippedPoint1.Y + offsetY, offsetX, offsetY );
                            break;
                        case LineCap.Square:
                            RenderSquare( geometryCollection, clippedPoint1.X + offsetX, clippedPoint1.Y + offsetY, offsetX, offsetY );
                            clippedPoint1.X += 2 * offsetX;
                            clippedPoint1.Y += 2 * offsetY;
                            break;
                        case LineCap.Cross:
                            RenderCross( geometryCollection, clippedPoint1.X + offsetX, clippedPoint1.Y + offsetY, offsetX, offsetY );
                            clippedPoint1.X += offsetX;
                            clippedPoint1.Y += offsetY;
                            break;
                    }
                }

                // The end cap's direction and length come from the segment after start-cap
                // trimming. In the 100-pixel example, a start cap of 10 leaves 90.
                if ( endCapSize > 2 ) {
                    double cos = 0.5 * endCapSize / MathUtil.Hypot( clippedPoint2.X - clippedPoint1.X, clippedPoint2.Y - clippedPoint1.Y );
                    double offsetX = cos * ( clippedPoint2.X - clippedPoint1.X );
                    double offsetY = cos * ( clippedPoint2.Y - clippedPoint1.Y );
                    GeometryCollection geometryCollection;
                    // Same rule for a separate path as at the start, keyed on LineEndCapStyle
                    // instead.
                    if ( !context.IsPreview && ( connection.LineEndCapStyle != null || connection.Line != null || connection.LineThickness != null || connection.LineEffect != null ) ) {
                        var path = CreateCustomPath( connection, connection.LineEndCapStyle, "LineEndCapStyle", NetworkNode.LineEndCapStyle, "LineEndCapStyle" );
                        context.CustomPaths.Add( new Tuple<FrameworkElement, bool>( path, true ) );
                        geometryCollection = ( path.Data as GeometryGroup ).Children;
                    } else {
                        geometryCollection = ( context.DefaultEndCapsPath.Data as GeometryGroup ).Children;
                    }
                    // The offset points from start to end, so end caps are centered by subtracting
                    // it. Arrow and Tee leave the end point where it is, Cross pulls it back by
                    // half a cap, and the rest by a full cap.
                    switch ( lineEndCap ) {
                        case LineCap.Arrow:
                            RenderArrow( geometryCollection, clippedPoint2.X - offsetX, clippedPoint2.Y - offsetY, offsetX, offsetY );
                            break;
                        case LineCap.SolidArrow:
                            RenderSolidArrow( geometryCollection, clippedPoint2.X - offsetX, clippedPoint2.Y - offsetY, offsetX, offsetY );
                            clippedPoint2.X -= 2 * offsetX;
                            clippedPoint2.Y -= 2 * offsetY;
                            break;
                        case LineCap.Round:
                            RenderEllipse( geometryCollection, clippedPoint2.X - offsetX, clippedPoint2.Y - offsetY, 0.5 * endCapSize );
                            clippedPoint2.X -= 2 * offsetX;
                            clippedPoint2.Y -= 2 * offsetY;
                            break;
                        case LineCap.Diamond:
                            RenderDiamond( geometryCollection, clippedPoint2.X - offsetX, clippedPoint2.Y - offsetY, offsetX, offsetY );
                            clippedPoint2.X -= 2 * offsetX;
                            clippedPoint2.Y -= 2 * offsetY;
                            break;
                        case LineCap.Tee:
                            RenderTee( geometryCollection, clippedPoint2.X - offsetX, clippedPoint2.Y - offsetY, offsetX, offsetY );
                            break;
                        case LineCap.Square:
                            RenderSquare( geometryCollection, clippedPoint2.X - offsetX, clippedPoint2.Y - offsetY, offsetX, offsetY );
                            clippedPoint2.X -= 2 * offsetX;
                            clippedPoint2.Y -= 2 * offsetY;
                            break;
                        case LineCap.Cross:
                            RenderCross( geometryCollection, clippedPoint2.X - offsetX, clippedPoint2.Y - offsetY, offsetX, offsetY );
                            clippedPoint2.X -= offsetX;
                            clippedPoint2.Y -= offsetY;
                            break;
                    }
                }

                // The line spans only what remains between the caps.
                var lineGeometry = new LineGeometry() {
                    StartPoint = clippedPoint1,
                    EndPoint = clippedPoint2
                };

                // The line itself gets its own path only outside preview and when the connection
                // sets LineStyle or any brush, thickness or effect. Otherwise it joins the shared
                // default lines path.
                if ( !context.IsPreview && ( connection.LineStyle != null || connection.Line != null || connection.LineThickness != null || connection.LineEffect != null ) ) {
                    var path = CreateCustomPath( connection, connection.LineStyle, "LineStyle", NetworkNode.LineStyle, "LineStyle" );
                    ( path.Data as GeometryGroup ).Children.Add( lineGeometry );
                    context.CustomPaths.Add( new Tuple<FrameworkElement, bool>( path, true ) );
                } else {
                    ( context.DefaultLinesPath.Data as GeometryGroup ).Children.Add( lineGeometry );
                }
            }
        }

        /// <summary>
        /// (dxn, dyn) is the offset turned 90 degrees, with the same length. The tip lies at center
        /// plus offset, and the two barbs lie at center minus offset, plus or minus the normal.
        /// With center (5,0) and offset (5,0), the tip is (10,0) and the barbs are (0,-5) and
        /// (0,5).
        /// </summary>
        private static void RenderArrow( GeometryCollection geometryCollection, double cx, double cy, double dx, double dy ) {
            var dxn = -dy;
            var dyn = dx;
            var x1 = cx - dx - dxn;
            var y1 = cy - dy - dyn;
            var x2 = cx + dx;
            var y2 = cy + dy;
            var x3 = cx - dx + dxn;
            var y3 = cy - dy + dyn;

            geometryCollection.Add( new LineGeometry() {
                StartPoint = new Point( x1, y1 ),
                EndPoint = new Point( x2, y2 )
            } );
            geometryCollection.Add( new LineGeometry() {
                StartPoint = new Point( x2, y2 ),
                EndPoint = new Point( x3, y3 )
            } );
        }

        /// <summary>
        /// Same three points as RenderArrow, but joined into one closed figure, so the path's fill
        /// paints a solid triangle.
        /// </summary>
        private static void RenderSolidArrow( GeometryCollection geometryCollection, double cx, double cy, double dx, double dy ) {
            var dxn = -dy;
            var dyn = dx;
            var x1 = cx - dx - dxn;
            var y1 = cy - dy - dyn;
            var x2 = cx + dx;
            var y2 = cy + dy;
            var x3 = cx - dx + dxn;
            var y3 = cy - dy + dyn;

            var pathGeometry = new PathGeometry();
            var pathFigure = new PathFigure() {
                IsClosed = true,
                StartPoint = new Point( x1, y1 ),
            };
            pathFigure.Segments.Add( new LineSegment() { Point = new Point( x2, y2 ) } );
            pathFigure.Segments.Add( new LineSegment() { Point = new Point( x3, y3 ) } );
            pathGeometry.Figures.Add( pathFigure );

            geometryCollection.Add( pathGeometry );
        }

        /// <summary>
        /// The circle's radius is half the cap size, so it just touches both ends of the span it
        /// occupies along the line.
        /// </summary>
        private static void RenderEllipse( GeometryCollection geometryCollection, double cx, double cy, double radius ) {
            geometryCollection.Add( new EllipseGeometry() {
                RadiusX = radius,
                RadiusY = radius,
                Center = new Point( cx, cy )
            } );
        }

        /// <summary>
        /// The corners lie one offset along the line and one normal across it. With a cap of 10,
        /// both diagonals are 10 long.
        /// </summary>
        private static void RenderDiamond( GeometryCollection geometryCollection, double cx, double cy, double dx, double dy ) {
            var dxn = -dy;
            var dyn = dx;
            var p1 = new Point( cx - dx, cy - dy );
            var p2 = new Point( cx - dxn, cy - dyn );
            var p3 = new Point( cx + dx, cy + dy );
            var p4 = new Point( cx + dxn, cy + dyn );

            var pathGeometry = new PathGeometry();
            var pathFigure = new PathFigure() {
                IsClosed = true,
                StartPoint = p1,
            };
            pathFigure.Segments.Add( new LineSegment() { Point = p2 } );
            pathFigure.Segments.Add( new LineSegment() { Point = p3 } );
            pathFigure.Segments.Add( new LineSegment() { Point = p4 } );
            pathGeometry.Figures.Add( pathFigure );

            geometryCollection.Add( pathGeometry );
        }

        /// <summary>
        /// A single bar across the line through the center, as long as the cap size.
        /// </summary>
        private static void RenderTee( GeometryCollection geometryCollection, double cx, double cy, double dx, double dy ) {
            var dxn = -dy;
            var dyn = dx;
            var p1 = new Point( cx - dxn, cy - dyn );
            var p2 = new Point( cx + dxn, cy + dyn );

            geometryCollection.Add( new LineGeometry() {
                StartPoint = p1,
                EndPoint = p2
            } );
        }

        /// <summary>
        /// The corners are center plus or minus the offset, plus or minus the normal. This gives a
        /// square with sides as long as the cap size, turned to follow the line.
        /// </summary>
        private static void RenderSquare( GeometryCollection geometryCollection, double cx, double cy, double dx, double dy ) {
            var dxn = -dy;
            var dyn = dx;
            var p1 = new Point( cx - dx - dxn, cy - dy - dyn );
            var p2 = new Point( cx + dx - dxn, cy + dy - dyn );
            var p3 = new Point( cx + dx + dxn, cy + dy + dyn );
            var p4 = new Point( cx - dx + dxn, cy - dy + dyn );

            var pathGeometry = new PathGeometry();
            var pathFigure = new PathFigure() {
                IsClosed = true,
                StartPoint = p1,
            };
            pathFigure.Segments.Add( new LineSegment() { Point = p2 } );
            pathFigure.Segments.Add( new LineSegment() { Point = p3 } );
            pathFigure.Segments.Add( new LineSegment() { Point = p4 } );
            pathGeometry.Figures.Add( pathFigure );

            geometryCollection.Add( pathGeometry );
        }

        /// <summary>
        /// Uses the RenderSquare corners but draws only the two diagonals, p1 to p3 and p2 to p4.
        /// </summary>
        private static void RenderCross( GeometryCollection geometryCollection, double cx, double cy, double dx, double dy ) {
            var dxn = -dy;
            var dyn = dx;
            var p1 = new Point( cx - dx - dxn, cy - dy - dyn );
            var p2 = new Point( cx + dx - dxn, cy + dy - dyn );
            var p3 = new Point( cx + dx + dxn, cy + dy + dyn );
            var p4 = new Point( cx - dx + dxn, cy - dy + dyn );

            geometryCollection.Add( new LineGeometry() {
                StartPoint = p1,
                EndPoint = p3
            } );
            geometryCollection.Add( new LineGeometry() {
                StartPoint = p2,
                EndPoint = p4
            } );
        }

        /// <summary>
        /// Holds the state of one pass. Render fills it from the live viewport. RenderThumbnail
        /// fills it with preview values and sets IsPreview, which limits nodes to rectangles and
        /// stops separate paths for styled connections.
        /// </summary>
        class RenderContext {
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
            /// In Render this is the panel's own _customPaths, so the next DerenderConnections
            /// finds every path added during the pass. The flag is true for pooled Paths and false
            /// for callback elements.
            /// </summary>
            public IList<Tuple<FrameworkElement, bool>> CustomPaths;
        }
    }
}
