/*
 * Draws the org chart onto a canvas in a mixed way: nodes large enough on screen get a live
 * OrgChartNodeControl placed by a shared scale plus a per-node translate, smaller ones are painted
 * as gray rectangles into a bitmap shown by a bottom image, and connector lines with end caps are
 * gathered as geometry into one pooled path. Render and RenderThumbnail each build a RenderContext
 * and hand it to the layout's RenderWindowContent; RenderElement and ConnectToParent write into
 * that context. GetElementSize measures nodes with a hidden control. The OrgChart property has to
 * be set before rendering or measuring, since the line path and the measuring control are created
 * there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Synetors;

using System.Windows.Shapes;
using System.Windows.Data;
using Synetors.Controls;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Synetors.Controls.Maps
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class OrgChartNodesPanel : Canvas
    {
        private const double MinLineDistance = 3d;

        /// <summary>
        /// Pool of connector paths; its activate and deactivate callbacks add or remove a path from
        /// this canvas, and its create callback binds a new path's stroke, thickness and effect to
        /// the chart.
        /// </summary>
        private readonly StackPool<Path> ArrowPool;

        /// <summary>
        /// Smallest on-screen area a node needs to get a live control; set by CalculateMinArea at
        /// the start of each Render and compared in RenderElement.
        /// </summary>
        private int MinArea { get; set; }

        /// <summary>
        /// Invisible, non-interactive control kept among the children only to measure node content
        /// in GetElementSize; GetNodes leaves it out.
        /// </summary>
        private OrgChartNodeControl SecretItem { get; set; }

        /// <summary>
        /// Non-interactive grid that holds the node layout objects so they are part of the visual
        /// tree.
        /// </summary>
        private Panel SettingsPanel { get; set; }

        /// <summary>
        /// Single path that shows every connector line of the main view; Render replaces its Data
        /// on each successful pass.
        /// </summary>
        private Path Arrows { get; set; }

        /// <summary>
        /// Bottom-most child, showing the bitmap into which small nodes are painted as rectangles.
        /// </summary>
        private Image Image { get; set; }
        /// <summary>
        /// Image placed on the overview pane's canvas to show the thumbnail bitmap.
        /// </summary>
        private Image PreviewImage { get; set; }
        /// <summary>
        /// Gray rectangle reused for every node that is painted into a bitmap instead of getting a
        /// live control.
        /// </summary>
        private Rectangle PreviewRectangle { get; set; }
        private TranslateTransform PreviewRectangleTransform { get; set; }
        /// <summary>
        /// Shared by every node control's transform group, so setting its scale once in Render
        /// rescales all live controls.
        /// </summary>
        private ScaleTransform ElementScaleTransform { get; set; }
        private XamOrgChart _orgChart;

        public OrgChartNodesPanel()
            : base()
        {
            // The pool only stores the four callbacks here; CreateArrow reads OrgChart when it
            // runs, so no path should be created before the chart is assigned.
            this.ArrowPool = new StackPool<Path>
            {
                Create = this.CreateArrow,
                Activate = this.ActivateArrow,
                Deactivate = this.DeactivateArrow,
                Destroy = this.DestroyArrow
            };

            // Added first so it sits beneath everything added later, keeping live node controls
            // and lines drawn above the bitmap.
            this.Image = new Image();
            this.Image.IsHitTestVisible = false;
            this.Children.Add(this.Image);

            this.SettingsPanel = new Grid();
            this.SettingsPanel.IsHitTestVisible = false;
            this.Children.Add(this.SettingsPanel);

            this.PreviewImage = new Image();

            this.PreviewRectangle = new Rectangle
            {
                Fill = new SolidColorBrush(Colors.Gray),
            };
            this.PreviewRectangleTransform = new TranslateTransform
            {
            };

            this.ElementScaleTransform = new ScaleTransform
            {
            };
        }

        #region OrgChart

        internal XamOrgChart OrgChart 
        {
            get
            {
                return this._orgChart; 
            }
            set
            {
                // The field is set before popping from the pool so the new path's bindings get the
                // chart as their source.
                this._orgChart = value;
                this.Arrows = this.ArrowPool.Pop();
                // Zero opacity, no hit testing and no tab stop keep the measuring control present
                // for layout but out of sight and out of the focus order.
                this.SecretItem = new OrgChartNodeControl();
                this.SecretItem.Opacity = .0;
                this.SecretItem.IsHitTestVisible = false;
                this.SecretItem.IsTabStop = false;
                this.Children.Add(this.SecretItem);
            } 
        }

        #endregion
        #region Methods

        #region Internal 

        /// <summary>
        /// Rebuilds the settings grid from the chart's global layouts and then its own layouts,
        /// flattening each through GetAllLayouts; does nothing without a chart.
        /// </summary>
        internal void AddSettingsToVisualTree()
        {
            if (this.OrgChart == null)
            {
                return;
            }

            // Clearing first lets layouts that were removed from the chart drop out of the grid.
            this.RemoveSettingsToVisualTree();

            if (this.OrgChart.GlobalNodeLayouts != null)
            {
                foreach (var l in this.OrgChart.GlobalNodeLayouts)
                {
                    foreach (var nl in l.GetAllLayouts())
                    {
                        // A layout listed twice, or in both collections, is added only once, since
                        // an element can't be a child of a panel twice.
                        if (!this.SettingsPanel.Children.Contains(nl))
                        {
                            this.SettingsPanel.Children.Add(nl);
                        }
                    }
                }
            }

            if (this.OrgChart.NodeLayouts != null)
            {

                foreach (var l in this.OrgChart.NodeLayouts)
                {
                    foreach (var nl in l.GetAllLayouts())
                    {
                        if (!this.SettingsPanel.Children.Contains(nl))
                        {
                            this.SettingsPanel.Children.Add(nl);
                        }
                    }
                }
            }
        }

        internal void RemoveSettingsToVisualTree()
        {
            this.SettingsPanel.Children.Clear();
        }

        /// <summary>
        /// Returns a node's desired size and stores it on the node. Each call resets the shared
        /// measuring control, lets the node fill it, forces layout and reads DesiredSize, so the
        /// result reflects that node's own style, template and content.
        /// </summary>
        internal Size GetElementSize(OrgChartNode node)
        {
            if (this.OrgChart.RootNode == node)
            {
                // The root node is not rendered so we cannot make the assumption that its size is the same as other nodes.
                node.ElementSize = new Size(0, 0);
                return node.ElementSize;
            }

            // Style, template and content left by the previously measured node must be cleared, or
            // they would carry over into this node's size.
            this.SecretItem.ClearValue(FrameworkElement.StyleProperty);
            this.SecretItem.ClearValue(ContentControl.ContentTemplateProperty);
            this.SecretItem.Content = null;

            node.InitializeContent(this.SecretItem);
            // Null or empty-string content is the case the workaround below handles; any other
            // content is measured directly.
            if (null == SecretItem.Content || (SecretItem.Content as string) == string.Empty)
            {
                this.SecretItem.UpdateLayout();
                /*
                 * Workaround to fix problem where autosized label has width of 0 in first render.
                 */
                this.Children.Remove(this.SecretItem);
                // Moves the measuring control to the front of the child list, beneath all other
                // children.
                this.Children.Insert(0, this.SecretItem);
            }

            // UpdateLayout runs a synchronous measure pass so DesiredSize is current when it is
            // read.
            this.SecretItem.UpdateLayout();
            node.ElementSize = this.SecretItem.DesiredSize;

            return node.ElementSize;
        }

        /// <summary>
        /// Adds one line segment, with optional caps at its ends, to geometryCollection and returns
        /// that same collection. A segment with an end outside the viewport is clipped and drawn
        /// only if two points remain. Each cap is centered half a cap size inside its end, and for
        /// most cap kinds the line is then shortened so it stops at the cap's far side instead of
        /// running through it.
        /// </summary>
        internal GeometryCollection RenderArrow(GeometryCollection geometryCollection, Point startPoint, LineCap startCap, Point endPoint, LineCap endCap, RenderContext context)
        {
            // Return if the arrow is too small to render.
            if (MathUtil.Hypot((endPoint.X - startPoint.X), (endPoint.Y - startPoint.Y)) <= 1)
            {
                return geometryCollection;
            }

            // These flags come from the unclipped points and are reused below to drop caps at ends
            // that lie off screen.
            var isStartInViewport = context.ViewportRect.Contains(startPoint);
            var isEndInViewport = context.ViewportRect.Contains(endPoint);

            if (!isEndInViewport || !isStartInViewport)
            {
                // The clipper writes into its Target list, which is emptied before the two ends
                // are added.
                var k = context.Clipper.Target;
                k.Clear();
                context.Clipper.Add(startPoint);
                context.Clipper.Add(endPoint);
                context.Clipper.Target = null;
                context.Clipper.Target = k;
                // Exactly two points means a visible part of the segment remains; any other count
                // drops the segment and its caps.
                if (k.Count == 2)
                {
                    startPoint = k[0];
                    endPoint = k[1];
                }
                else
                {
                    return geometryCollection;
                }
            }

            // Remove caps that point to items outside viewport.
            endCap = isEndInViewport ? endCap : LineCap.None;
            startCap = isStartInViewport ? startCap : LineCap.None;

            // Cap size in screen units; zero when neither end has a cap, which skips all cap
            // drawing below.
            double cs = (endCap != LineCap.None || startCap != LineCap.None) ? this.OrgChart.LineCapSize * context.Scale : 0;

            // Caps of 2 units or less are too small to see, so the plain line is drawn without
            // them.
            if (cs > 2)
            {
                // (cx, cy) is the segment direction scaled to half a cap size. Example: from (0,0)
                // to (100,0) with LineCapSize 10 and scale 1, cs is 10, the length 100 and d 0.05,
                // so cx is 5 and cy 0; a start cap is centered at (5,0) and the line then begins
                // at (10,0).
                double d = .5 * cs / MathUtil.Hypot((endPoint).X - startPoint.X, (endPoint).Y - startPoint.Y); 
                double cx = d * ((endPoint).X - startPoint.X);
                double cy = d * ((endPoint).Y - startPoint.Y);

                switch (startCap)
                {
                    case LineCap.ArrowOpen:
                        this.RenderArrow(geometryCollection, startPoint.X + cx, startPoint.Y + cy, cx, cy);
                        startPoint.X += 2 * cx;
                        startPoint.Y += 2 * cy;
                        break;

                    case LineCap.ArrowSolid:
                        this.RenderSolidArrow(geometryCollection, startPoint.X + cx, startPoint.Y + cy, cx, cy);
                        startPoint.X += 2 * cx;
                        startPoint.Y += 2 * cy;
                        break;

                    case LineCap.Diamond:
                        this.RenderDiamond(geometryCollection, startPoint.X + cx, startPoint.Y + cy, cx, cy);
                        startPoint.X += 2 * cx;
                        startPoint.Y += 2 * cy;
                        break;

                    case LineCap.Dot:
                        this.RenderEllipse(geometryCollection, startPoint.X + cx, startPoint.Y + cy, .5 * cs);
                        startPoint.X += 2 * cx;
                        startPoint.Y += 2 * cy;
                        break;

                    // A tee is a crossbar, so the line keeps its original start and runs through
                    // it.
                    case LineCap.Tee:
                        this.RenderTee(geometryCollection, startPoint.X + cx, startPoint.Y + cy, cx, cy);
                        break;

                    case LineCap.Square:
                        this.RenderSquare(geometryCollection, startPoint.X + cx, startPoint.Y + cy, cx, cy);
                        startPoint.X += 2 * cx;
                        startPoint.Y += 2 * cy;
                        break;

                    // The line is shortened by half a cap only, so it begins at the cross's
                    // center.
                    case LineCap.Cross:
                        this.RenderCross(geometryCollection, startPoint.X + cx, startPoint.Y + cy, cx, cy);
                        startPoint.X += cx;
                        startPoint.Y += cy;
                        break;

                    case LineCap.None:
                        break;
                }

                // End caps mirror the start caps, centered half a cap size back from the end
                // point.
                switch (endCap)
                {
                    // The end point is left in place for the open arrow, so the line runs up to
                    // its tip.
                    case LineCap.ArrowOpen:
                        this.RenderArrow(geometryCollection, endPoint.X - cx, endPoint.Y - cy, cx, cy);
                        break;

                    case LineCap.ArrowSolid:
                        this.RenderSolidArrow(geometryCollection, endPoint.X - cx, endPoint.Y - cy, cx, cy);
                        endPoint.X -= 2 * cx;
                        endPoint.Y -= 2 * cy;
                        break;

                    case LineCap.Dot:
                        this.RenderEllipse(geometryCollection, endPoint.X - cx, endPoint.Y - cy, .5 * cs);
                        endPoint.X -= 2 * cx;
                        endPoint.Y -= 2 * cy;
                        break;

                    case LineCap.Diamond:
                        this.RenderDiamond(geometryCollection, endPoint.X - cx, endPoint.Y - cy, cx, cy);
                        endPoint.X -= 2 * cx;
                        endPoint.Y -= 2 * cy;
                        break;

                    case LineCap.Tee:
                        this.RenderTee(geometryCollection, endPoint.X - cx, endPoint.Y - cy, cx, cy);
                        break;

                    case LineCap.Square:
                        this.RenderSquare(geometryCollection, endPoint.X - cx, endPoint.Y - cy, cx, cy);
                        endPoint.X -= 2 * cx;
                        endPoint.Y -= 2 * cy;
                        break;

                    case LineCap.Cross:
                        this.RenderCross(geometryCollection, endPoint.X - cx, endPoint.Y - cy, cx, cy);
                        endPoint.X -= cx;
                        endPoint.Y -= cy;
                        break;

                    case LineCap.None:
                        break;
                }
            }

            // Whatever caps were drawn, the possibly clipped and shortened line itself is added
            // last.
            geometryCollection.Add(new LineGeometry()
            {
                StartPoint = startPoint,
                EndPoint = endPoint
            });

            return geometryCollection;
        }

        /// <summary>
        /// Draws the elbow connector from a node's parent to the node as three segments, with the
        /// chart's start cap only on the first and its end cap only on the last, so caps appear
        /// just at the two node edges. Nothing is drawn for nodes whose parent is the unrendered
        /// root.
        /// </summary>
        internal void ConnectToParent(OrgChartNode node, RenderContext context)
        {
            var pNode = node.ParentNode;

            if (pNode == null || pNode == this.OrgChart.RootNode)
            {
                return;
            }

            var parentNodeBounds = pNode.Bounds;
            var nodeBounds = node.Bounds;

            var parent = RectUtil.GetCenter(parentNodeBounds);
            var child = RectUtil.GetCenter(nodeBounds);

            // Centers less than 3 units apart on both axes mean the two nodes nearly coincide on
            // screen, so no connector is drawn.
            if (Math.Abs(parent.X - child.X) < 3 && Math.Abs(parent.Y - child.Y) < 3)
            {
                return;
            }

            var start = this.OrgChart.LineStartCap;
            var end = this.OrgChart.LineEndCap;

            // The parent's buffer sets how far from the parent's edge the elbow bends.
            var points = this.GetLinePoints(parentNodeBounds, nodeBounds, context.Scale, pNode.ActualBuffer);

            this.RenderArrow(context.Arrows, points[0], start, points[1], LineCap.None, context);
            this.RenderArrow(context.Arrows, points[1], LineCap.None, points[2], LineCap.None, context);
            this.RenderArrow(context.Arrows, points[2], LineCap.None, points[3], end, context);
        }

        /// <summary>
        /// Shows one node for the current pass. In preview only gray rectangles are painted.
        /// Otherwise a node inside the viewport with area above MinArea gets or keeps a live
        /// control moved to elementRect; a smaller one with area above 2 is painted gray; every
        /// node not given a live control loses any control it had. Example: with 1200 nodes MinArea
        /// is 80, so a node of area 50 is painted gray and its control, if any, is detached.
        /// </summary>
        internal void RenderElement(OrgChartNode node, Rect elementRect, RenderContext context)
        {
            if (this.OrgChart.RootNode == node)
            {
                //root node has no visual representation.
                return;
            }

            // The on-screen area decides between a live control, a gray bitmap rectangle, or
            // nothing.
            var area = RectUtil.GetArea(elementRect);

            // Thumbnail passes never create controls; rectangles of area 2 or less are skipped as
            // too small to see.
            if (context.IsPreview)
            {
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
                    // A control is created only the first time a node becomes visible and large
                    // enough; it stays on the node until deactivated.
                    if (node.Control == null)
                    {
                        var control = new OrgChartNodeControl();
                        this.ActivateItem(control);
                        node.Control = control;

                        // Handlers of the attached event get the new control after it is on the
                        // canvas and set as node.Control.
                        OrgChartNodeEventArgs args = new OrgChartNodeEventArgs( node.Control );
                        this.OrgChart.RaiseNodeControlAttachedEvent( args );

                    }


               
                    node.Control.UpdateExpansionIndicatorVisibility();
                    node.Control.UpdateExpansionIndicatorStyle();
                    // The transform group is built once per control: the shared scale first, then
                    // a translate to elementRect's position, so content is scaled about its origin
                    // and then moved into place.
                    var transformGroup = node.Control.RenderTransform as TransformGroup;

                    if (transformGroup == null)
                    {
                        transformGroup = new TransformGroup();
                        var t = new TranslateTransform
                        {
                            X = elementRect.X,
                            Y = elementRect.Y
                        };

                        transformGroup.Children.Add(this.ElementScaleTransform);
                        transformGroup.Children.Add(t);
                        node.Control.RenderTransform = transformGroup;
                    }
                    else
                    {
                        // Index 1 is the translate added when the group was built; only the
                        // position changes between passes, since the scale is shared.
                        var translateTransform = transformGroup.Children[1] as TranslateTransform;
                        translateTransform.X = elementRect.X;
                        translateTransform.Y = elementRect.Y;
                    }

                    return;
                }
                else if (area > 2)
                {
                    this.PreviewRectangle.Width = elementRect.Width;
                    this.PreviewRectangle.Height = elementRect.Height;
                    this.PreviewRectangle.Arrange(elementRect);
                    this.BitmapRender(this.PreviewRectangle, context);
                }
            }

            // Reached for nodes outside the viewport or too small for a live control; their
            // control is detached and removed.
            if (node.Control != null)
            {
                this.DeactivateItem(node.Control);
            }
        }

        /// <summary>
        /// Detaches the control of a node and, recursively, the controls of all its descendants.
        /// </summary>
        internal void Derender(OrgChartNode node)
        {
            if (node.Control != null)
            {
                this.DeactivateItem(node.Control);
            }
            foreach (var n in node.ChildItems)
            {
                this.Derender(n);
            }
        }

        /// <summary>
        /// Runs one pass of the main view. If the viewport, window or world rect is empty, every
        /// control under root is detached and the lines cleared. Otherwise it sets MinArea, makes a
        /// fresh bitmap the size of the viewport and a clipper on that rect, hands them to the
        /// layout, and on success shows the collected lines.
        /// </summary>
        internal void Render(OrgChartNode root)
        {
            var vpRect = this.OrgChart.ViewportRect;

            if (vpRect.IsEmpty || this.OrgChart.WindowRect.IsEmpty || this.OrgChart.WorldRect.IsEmpty)
            {
                this.Derender(root);
                this.Arrows.Data = new GeometryGroup();
                return;
            }

            // MinArea must be set before the layout runs, since RenderElement compares against it.
            this.CalculateMinArea();
            this.OrgChart.UpdateActualDepth();
            var rect = this.OrgChart.ViewportRect;
            // The casts truncate fractional sizes; at 96 DPI one bitmap pixel matches one
            // device-independent unit.
            int pixelWidth = (int)rect.Width;
            int pixelHeight = (int)rect.Height;
            var context = new RenderContext
            {
                Scale = this.OrgChart.ZoomLevel,
                ViewportRect = rect,
                WindowRect = this.OrgChart.WindowRect,
                Bitmap = new RenderTargetBitmap(pixelWidth, pixelHeight, 96, 96, PixelFormats.Default),
                Clipper = new Clipper(rect, false)
                {
                    Target = new List<Point>()
                },
                Arrows = new GeometryCollection(),
            };

            // One assignment rescales every live node control through the shared transform.
            this.ElementScaleTransform.ScaleX = context.Scale;
            this.ElementScaleTransform.ScaleY = context.Scale;
            this.Image.Source = context.Bitmap;
            this.Image.Width = pixelWidth;
            this.Image.Height = pixelHeight;

            // When the layout reports failure, the previous lines stay on screen.
            if (!this.OrgChart.Layout.RenderWindowContent(root, context))
            {
                return;
            }

            this.Arrows.Data = new GeometryGroup
            {
                Children = context.Arrows
            };
        }

        /// <summary>
        /// Paints a thumbnail of the whole chart into a bitmap on the overview pane's canvas: nodes
        /// as gray rectangles, then all connectors as a gray path rendered into the same bitmap.
        /// Returns early without a chart, with a missing or hidden pane, an unsized preview canvas,
        /// an empty pane window, or a zero pixel size.
        /// </summary>
        internal void RenderThumbnail(OrgChartNode root)
        {
            if (this.OrgChart == null)
            {
                return;
            }

            var pane = this.OrgChart.OverviewPlusDetailPane;
            if (pane == null || pane.Visibility != Visibility.Visible)
            {
                return;
            }
            if (double.IsNaN(pane.PreviewCanvas.Width) || double.IsNaN(pane.PreviewCanvas.Height) || pane.Window.IsEmpty)
            {
                return;
            }

            var rect = pane.World;
            var pixelWidth = (int)pane.PreviewCanvas.Width;
            var pixelHeight = (int)pane.PreviewCanvas.Height;
            // Scale that fits the chart's world width into the preview width; a 200-pixel canvas
            // and a 4000-unit world give 0.05.
            var scale = pixelWidth / this.OrgChart.WorldRect.Width;

            if (pixelWidth == 0 || pixelHeight == 0)
            {
                return;
            }

            var context = new RenderContext
            {
              IsPreview = true
            };

            // The viewport origin is the pane window scaled into preview pixels; its size is the
            // main window rect's size.
            context.ViewportRect = new Rect(scale * pane.Window.X, scale * pane.Window.Y, this.OrgChart.WindowRect.Width, this.OrgChart.WindowRect.Height);
            context.WindowRect = pane.Window;
            context.Scale = scale;
            context.Bitmap = new RenderTargetBitmap(pixelWidth, pixelHeight, 96, 96, PixelFormats.Default);
            context.Clipper = new Clipper(rect, false)
            {
                Target = new List<Point>()
            };
            context.Arrows = new GeometryCollection();

            this.PreviewImage.Width = pixelWidth;
            this.PreviewImage.Height = pixelHeight;
            this.PreviewImage.Source = context.Bitmap;

            // The preview image is added to the canvas once and reused on later calls.
            if (!pane.PreviewCanvas.Children.Contains(this.PreviewImage))
            {
                pane.PreviewCanvas.Children.Add(this.PreviewImage);
            }

            // Its return value is not checked here; lines are drawn either way.
            this.OrgChart.Layout.RenderWindowContent(root, context);
            // A fresh path outside the pool, used only to render the lines into the bitmap; the
            // gray brush set next replaces the Stroke binding with a local value.
            var a = this.CreateArrow();
            a.Stroke = new SolidColorBrush(Colors.Gray);
            a.StrokeStartLineCap = PenLineCap.Round;
            a.StrokeEndLineCap = PenLineCap.Round;
            a.Data = new GeometryGroup
            {
                Children = context.Arrows
            };
            a.Arrange(new Rect(0, 0, pixelWidth, pixelHeight));
            this.BitmapRender(a, context);
        }

        /// <summary>
        /// Lists the node of each live node control on the canvas, leaving out the measuring
        /// control.
        /// </summary>
        internal List<OrgChartNode> GetNodes()
        {
            var list = new List<OrgChartNode>();
            foreach (UIElement e in this.Children)
            {
                var c = e as OrgChartNodeControl;
                if (c != null && c != this.SecretItem)
                {
                    list.Add(c.Node);
                }
            }
            return list;
        }
        #endregion
        #region Private
        /// <summary>
        /// Marks a new control as rendering and adds it to the canvas; RenderElement links it to
        /// its node afterwards.
        /// </summary>
        private void ActivateItem(OrgChartNodeControl item)
        {
            item.IsRendering = true;
            this.Children.Add(item);
        }

        /// <summary>
        /// Raises the detached event first, while the control is still linked to its node, then
        /// clears the link in both directions, drops the content and removes the control from the
        /// canvas.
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

        /// <summary>
        /// Builds a connector path whose Stroke, StrokeThickness and Effect follow the chart's
        /// Line, LineThickness and LineEffect properties, with round line ends.
        /// </summary>
        private Path CreateArrow()
        {
            var arrow = new Path();

            var slThickness = new Binding("Line")
            {
                Source = this.OrgChart
            };
            arrow.SetBinding(Path.StrokeProperty, slThickness);

            var slColor = new Binding("LineThickness")
            {
                Source = this.OrgChart
            };
            arrow.SetBinding(Path.StrokeThicknessProperty, slColor);

            var slEffect = new Binding("LineEffect")
            {
                Source = this.OrgChart
            };
            arrow.SetBinding(Path.EffectProperty, slEffect);

            arrow.StrokeStartLineCap = PenLineCap.Round;
            arrow.StrokeEndLineCap = PenLineCap.Round;

            return arrow;
        }

        private void ActivateArrow(Path arrow)
        {
            this.Children.Add(arrow);
        }

        private void DeactivateArrow(Path arrow)
        {
            this.Children.Remove(arrow);
        }

        /// <summary>
        /// Called when the pool discards a path; clears its thickness and stroke bindings.
        /// </summary>
        private void DestroyArrow(Path arrow)
        {
         
            arrow.SetBinding(Path.StrokeThicknessProperty, (BindingBase)null);
            arrow.SetBinding(Path.StrokeProperty, (BindingBase)null);
        }

        /// <summary>
        /// Open arrowhead centered at (cx, cy) along direction (dx, dy): two strokes meeting at the
        /// tip (cx+dx, cy+dy), with their tails at the back corners, the point cx−dx, cy−dy moved
        /// either way along the perpendicular.
        /// </summary>
        private void RenderArrow(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
        {
            // (−dy, dx) is (dx, dy) turned 90 degrees with the same length, giving the arrowhead's
            // half-width.
            var d1x = -dy;
            var d1y = dx;
            var d2x = cx - dx - d1x;
            var d2y = cy - dy - d1y;
            var d3x = cx + dx;
            var d3y = cy + dy;
            var d4x = cx - dx + d1x;
            var d4y = cy - dy + d1y;

            geometryCollection.Add(new LineGeometry
            {
                StartPoint = new Point(d2x, d2y),
                EndPoint = new Point(d3x, d3y)
            });
            geometryCollection.Add(new LineGeometry
            {
                StartPoint = new Point(d3x, d3y),
                EndPoint = new Point(d4x, d4y)
            });
        }

        /// <summary>
        /// Same three points as the open arrow, closed with a third stroke into a triangle outline.
        /// </summary>
        private void RenderSolidArrow(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
        {
            var d1x = -dy;
            var d1y = dx;
            var d2x = cx - dx - d1x;
            var d2y = cy - dy - d1y;
            var d3x = cx + dx;
            var d3y = cy + dy;
            var d4x = cx - dx + d1x;
            var d4y = cy - dy + d1y;

            geometryCollection.Add(new LineGeometry
            {
                StartPoint = new Point(d2x, d2y),
                EndPoint = new Point(d3x, d3y)
            });
            geometryCollection.Add(new LineGeometry
            {
                StartPoint = new Point(d3x, d3y),
                EndPoint = new Point(d4x, d4y)
            });
            geometryCollection.Add(new LineGeometry
            {
                StartPoint = new Point(d4x, d4y),
                EndPoint = new Point(d2x, d2y)
            });
        }

        /// <summary>
        /// Circle of the given radius; RenderArrow passes half a cap size, so the dot spans exactly
        /// one cap length.
        /// </summary>
        private void RenderEllipse(GeometryCollection geometryCollection, double cx, double cy, double radius)
        {
            geometryCollection.Add(new EllipseGeometry
            {
                RadiusX = radius,
                RadiusY = radius,
                Center = new Point(cx, cy)
            });
        }

        /// <summary>
        /// Diamond whose corners are the center plus and minus the direction vector and plus and
        /// minus its perpendicular.
        /// </summary>
        private void RenderDiamond(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
        {
            var x = -dy;
            var y = dx;

            var pa = new Point(cx - dx, cy - dy);
            var pb = new Point(cx - x, cy - y);
            var pc = new Point(cx + dx, cy + dy);
            var pd = new Point(cx + x, cy + y);

            geometryCollection.Add(new LineGeometry
            {
                StartPoint = pa,
                EndPoint = pb
            });
            geometryCollection.Add(new LineGeometry
            {
                StartPoint = pb,
                EndPoint = pc
            });
            geometryCollection.Add(new LineGeometry
            {
                StartPoint = pc,
                EndPoint = pd
            });
            geometryCollection.Add(new LineGeometry
            {
                StartPoint = pd,
                EndPoint = pa
            });
        }

        /// <summary>
        /// Single crossbar through (cx, cy), perpendicular to the line and one cap size long.
        /// </summary>
        private void RenderTee(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
        {
            var t1x = -dy;
            var t1y = dx;

            var ptA = new Point(cx - t1x, cy - t1y);
            var ptB = new Point(cx + t1x, cy + t1y);

            geometryCollection.Add(new LineGeometry
            {
                StartPoint = ptA,
                EndPoint = ptB
            });
        }

        /// <summary>
        /// Square outline centered at (cx, cy) with sides along and across the line, each twice the
        /// direction vector's length.
        /// </summary>
        private void RenderSquare(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
        {
            var t1x = -dy;
            var t1y = dx;

            var pA = new Point(cx - dx - t1x, cy - dy - t1y);
            var pB = new Point(cx + dx - t1x, cy + dy - t1y);
            var pC = new Point(cx + dx + t1x, cy + dy + t1y);
            var pD = new Point(cx - dx + t1x, cy - dy + t1y);

            geometryCollection.Add(new LineGeometry
            {
                StartPoint = pA,
                EndPoint = pB
            });
            geometryCollection.Add(new LineGeometry
            {
                StartPoint = pB,
                EndPoint = pC
            });
            geometryCollection.Add(new LineGeometry
            {
                StartPoint = pC,
                EndPoint = pD
            });
            geometryCollection.Add(new LineGeometry
            {
                StartPoint = pD,
                EndPoint = pA
            });
        }

        /// <summary>
        /// The two diagonals of the same square that RenderSquare outlines, forming an X.
        /// </summary>
        private void RenderCross(GeometryCollection geometryCollection, double cx, double cy, double dx, double dy)
        {
            var t1x = -dy;
            var t1y = dx;

            var pA = new Point(cx - dx - t1x, cy - dy - t1y);
            var pB = new Point(cx + dx - t1x, cy + dy - t1y);
            var pC = new Point(cx + dx + t1x, cy + dy + t1y);
            var pD = new Point(cx - dx + t1x, cy - dy + t1y);

            geometryCollection.Add(new LineGeometry
            {
                StartPoint = pA,
                EndPoint = pC
            });
            geometryCollection.Add(new LineGeometry
            {
                StartPoint = pB,
                EndPoint = pD
            });
        }

        /// <summary>
        /// Picks the minimum on-screen area for a live control from the chart's total node count:
        /// more nodes raise the threshold, so more of them are painted as bitmap rectangles.
        /// Example: 600 nodes are above 500 but not above 1000, giving 40.
        /// </summary>
        private void CalculateMinArea()
        {
            var count = this.OrgChart.TotalNodesCount;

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
        /// Returns four points for an elbow connector: the parent's edge center facing the child,
        /// the bend point level with it, the bend point level with the child, and the child's edge
        /// center facing the parent. The bend lies half the parent's buffer, multiplied by scale,
        /// away from the parent's edge.
        /// </summary>
        private List<Point> GetLinePoints(Rect parentNodeBounds, Rect nodeBounds, double scale, Size actualBuffer)
        {
            var points = new List<Point>();

            double sx, sy, ex, ey, cx, cy, juncX, juncY;
            switch (this.OrgChart.NodeFlowDirection)
            {
                // Example: parent bounds (0,0,100,40), child bounds (50,100,100,40), buffer height
                // 40 and scale 1 give (50,40), (50,60), (100,60), (100,100).
                case NodeFlowDirection.Below:
                    {
                        sx = parentNodeBounds.X + parentNodeBounds.Width / 2;
                        sy = parentNodeBounds.Bottom;
                        ex = nodeBounds.X + nodeBounds.Width / 2;
                        ey = nodeBounds.Y;
                        cy = actualBuffer.Height / 2;
                        juncY = sy + scale * cy;
                        points.Add(new Point(sx, sy));
                        points.Add(new Point(sx, juncY));
                        points.Add(new Point(ex, juncY));
                        points.Add(new Point(ex, ey));
                        break;
                    }
                case NodeFlowDirection.Right:
                    {
                        sx = parentNodeBounds.Right;
                        sy = parentNodeBounds.Y + parentNodeBounds.Height / 2;
                        ex = nodeBounds.X;
                        ey = nodeBounds.Y + nodeBounds.Height / 2;
                        cx = actualBuffer.Width / 2;
                        juncX = sx + scale * cx;
                        points.Add(new Point(sx, sy));
                        points.Add(new Point(juncX, sy));
                        points.Add(new Point(juncX, ey));
                        points.Add(new Point(ex, ey));
                        break;
                    }
                case NodeFlowDirection.Above:
                    {
                        sx = parentNodeBounds.X + parentNodeBounds.Width / 2;
                        sy = parentNodeBounds.Top;
                        ex = nodeBounds.X + nodeBounds.Width / 2;
                        ey = nodeBounds.Bottom;
                        cy = actualBuffer.Height / 2;
                        juncY = sy - scale * cy;
                        points.Add(new Point(sx, sy));
                        points.Add(new Point(sx, juncY));
                        points.Add(new Point(ex, juncY));
                        points.Add(new Point(ex, ey));
                        break;
                    }
                case NodeFlowDirection.Left:
                // Any direction other than Below, Right and Above is laid out like Left.
                default:
                    {
                        sx = parentNodeBounds.Left;
                        sy = parentNodeBounds.Y + parentNodeBounds.Height / 2;
                        ex = nodeBounds.Right;
                        ey = nodeBounds.Y + nodeBounds.Height / 2;
                        cx = actualBuffer.Width / 2;
                        juncX = sx - scale * cx;
                        points.Add(new Point(sx, sy));
                        points.Add(new Point(juncX, sy));
                        points.Add(new Point(juncX, ey));
                        points.Add(new Point(ex, ey));
                        break;
                    }
            }

            return points;
        }

        /// <summary>
        /// Every call draws onto the same bitmap, so the elements painted during a pass accumulate
        /// in it.
        /// </summary>
        private void BitmapRender(FrameworkElement element, RenderContext context)
        {
            context.Bitmap.Render(element);
        }

        #endregion Private 
        #endregion
    }
}
