using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Charts.Util;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Windows.Automation.Peers;
using Synetors.Controls.Charts.AutomationPeers;
using System.Windows.Input;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a custom Control that is specifically used to display the nodes of a <see cref="XamTreemap"/> control.
	/// </summary>
	[TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "Pressed")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "Disabled")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "ReadOnly")]
	[TemplateVisualState(GroupName = "FocusStates", Name = "Focused")]
	[TemplateVisualState(GroupName = "FocusStates", Name = "Unfocused")]
	public class TreemapNode : Control, IUpdateVisualState
	{
		/// <summary>
		/// Template part name; OnApplyTemplate needs a NodesPanel by this name, or the lines that
		/// use the panel throw.
		/// </summary>
		private const string NodesPanelName = "NodesPanel";

		/// <summary>
		/// Identifies the <see cref="ToolTip"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ToolTipProperty =
			DependencyProperty.Register("ToolTip", typeof(object), typeof(TreemapNode), 
			new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
				{
					// Passes the value to ToolTipService, so setting ToolTip here is what attaches
					// a tooltip to the node.
					var tn = sender as TreemapNode;
					ToolTipService.SetToolTip(tn, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="Text"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(string), typeof(TreemapNode), new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="Fill"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FillProperty =
			DependencyProperty.Register("Fill", typeof(Brush), typeof(TreemapNode), new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="CornerRadius"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CornerRadiusProperty =
			DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(TreemapNode), new PropertyMetadata(new CornerRadius(0)));

		private Image _image;
		private WriteableBitmap _writeableBitmap;
		private TreemapNodeInfo _nodeInfo;
		private NodesPanel _nodesPanel;

		private bool _isImageNodeFound;
		private bool _isMouseCaptured;

		/// <summary>
		/// Creates an instance of the <see cref="TreemapNode"/>.
		/// </summary>
		public TreemapNode()
		{
			// The constructor creates the interaction helper, so overrides and visual-state
			// updates can use Interaction without a null check.
			this.DefaultStyleKey = typeof(TreemapNode);
			this.Interaction = new InteractionHelper(this);
		}

		/// <summary>
		/// Gets or sets the ToolTip.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The ToolTip is a string that will be displayed when the mouse hovers over a node. 
		/// </para>
		/// </remarks>
		public ToolTip ToolTip
		{
			get { return this.GetValue(ToolTipProperty) as ToolTip; }
			set { this.SetValue(ToolTipProperty, value); }
		}

		/// <summary>
		/// Gets or sets the text displayed within the node.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The text displayed within the node can be set with the Text property.
		/// </para>
		/// </remarks>
		public string Text
		{
			get { return (string)this.GetValue(TextProperty); }
			set { this.SetValue(TextProperty, value); }
		}

		/// <summary>
		/// Gets or sets the color used to fill the node.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The color used to fill the node can be set with the Fill property.
		/// </para>
		/// </remarks>
		public Brush Fill
		{
			get { return (Brush)this.GetValue(FillProperty); }
			set { this.SetValue(FillProperty, value); }
		}

		/// <summary>
		/// Gets or sets the radius for the corners of the node.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The radius used for the corners of the node can be set with the CornerRadius property.
		/// </para>
		/// </remarks>
		public CornerRadius CornerRadius
		{
			get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
			set { this.SetValue(CornerRadiusProperty, value); }
		}

		/// <summary>
		/// Gets the child nodes of this node.
		/// </summary>
		public List<TreemapNode> Children
		{
			get
			{
				// Returns a new list on each call, holding only the TreemapNode children of the
				// panel, so the bitmap Image is not included. Returns an empty list before a
				// template is applied.
				List<TreemapNode> result = new List<TreemapNode>();

				if (this.NodesPanel != null)
				{
					foreach (UIElement element in this.NodesPanel.Children)
					{
						TreemapNode node = element as TreemapNode;
						if (node != null)
						{
							result.Add(node);
						}
					}
				}

				return result;
			}
		}

		internal Image Image
		{
			get { return _image; }
			set { _image = value; }
		}

		internal WriteableBitmap WriteableBitmap
		{
			get { return _writeableBitmap; }
			set { _writeableBitmap = value; }
		}

		internal TreemapNodeInfo NodeInfo
		{
			get { return _nodeInfo; }
			set { _nodeInfo = value; }
		}

		internal NodesPanel NodesPanel
		{
			get
			{
				return _nodesPanel;
			}
			set
			{
				_nodesPanel = value;
			}
		}

		internal bool IsImageNodeFound
		{
			get { return _isImageNodeFound; }
			set { _isImageNodeFound = value; }
		}

		private bool IsMouseCaptured
		{
			get { return _isMouseCaptured; }
			set { _isMouseCaptured = value; }
		}

		#region OnEvents Overrides
		/// <summary>
		/// Raises the System.Windows.Controls.Control.MouseLeftButtonDown routed event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
		{
			// Mouse capture makes the button-up reach this node even when the pointer is released
			// outside it. The flag stops a second capture while one is held.
			if (this.Interaction.AllowMouseLeftButtonDown(e))
			{
				base.OnMouseLeftButtonDown(e);
				// The event is raised only when no child node is under the pointer, so only the
				// innermost node reports the click.
				if (NodeInfo != null && IsTopNode(e))
				{
					if (this.IsMouseCaptured == false)
					{
						this.CaptureMouse();
						this.IsMouseCaptured = true;
					}
					this.Interaction.OnMouseLeftButtonDownBase();
					TreemapNodeClickEventArgs args = new TreemapNodeClickEventArgs(this, e);
					this.NodeInfo.Treemap.RaiseNodeMouseLeftButtonDown(args);
				}
			}
		}

		/// <summary>
		/// Raises the System.Windows.Controls.Control.MouseLeftButtonUp routed event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
		{
			// Capture is released and the flag is reset before the Allow check, so a refused
			// button-up does not leave the mouse captured.
			this.ReleaseMouseCapture();
			this.IsMouseCaptured = false;
			if (this.Interaction.AllowMouseLeftButtonUp(e))
			{
				base.OnMouseLeftButtonUp(e);
				if (NodeInfo != null && IsTopNode(e))
				{
					this.Interaction.OnMouseLeftButtonUpBase();
					TreemapNodeClickEventArgs args = new TreemapNodeClickEventArgs(this, e);
					this.NodeInfo.Treemap.RaiseNodeMouseLeftButtonUp(args);
				}
			}
		}

		/// <summary>
		/// Raises the System.Windows.UIElement.MouseRightButtonDown routed event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseRightButtonDown(System.Windows.Input.MouseButtonEventArgs e)
		{
			base.OnMouseRightButtonDown(e);
			if (NodeInfo != null && IsTopNode(e))
			{
				// Marking the event handled stops it from bubbling to enclosing nodes.
				e.Handled = true;
				TreemapNodeClickEventArgs args = new TreemapNodeClickEventArgs(this, e);
				this.NodeInfo.Treemap.RaiseNodeMouseRightButtonDown(args);
			}
		}

		/// <summary>
		/// Raises the System.Windows.UIElement.MouseRightButtonUp routed event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseRightButtonUp(System.Windows.Input.MouseButtonEventArgs e)
		{
			base.OnMouseRightButtonUp(e);
			if (NodeInfo != null && IsTopNode(e))
			{
				TreemapNodeClickEventArgs args = new TreemapNodeClickEventArgs(this, e);
				this.NodeInfo.Treemap.RaiseNodeMouseRightButtonUp(args);
			}
		}

		/// <summary>
		/// Raises the System.Windows.UIElement.MouseMove routed event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (NodeInfo != null && IsTopNode(e))
			{
				TreemapNodeMouseEventArgs args = new TreemapNodeMouseEventArgs(this, e);
				this.NodeInfo.Treemap.RaiseNodeMouseMove(args);
			}
		}

        /// <summary>
        /// Raises the System.Windows.Controls.Control.MouseEnter routed event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
		{
            // Entering a child takes hover from its ancestors, because MouseLeaveParents walks up
            // the whole chain. This is skipped while the mouse is captured, so a pressed node
            // keeps its state.
            if (this.Interaction.AllowMouseEnter(e) && IsTopNode(e))
			{
				if (this.IsMouseCaptured == false)
				{
					this.MouseLeaveParents(e, true);
				}
				this.Interaction.OnMouseEnterBase();
				base.OnMouseEnter(e);
			}
			// The tooltip opens even when a child is the top node; only the visual state depends
			// on IsTopNode.
			if (this.ToolTip != null)
				this.ToolTip.IsOpen = true;
		}

		/// <summary>
		/// Raises the System.Windows.Controls.Control.MouseLeave routed event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
		{
			// Leaving a child gives hover back only to the direct parent, because recursive is
			// false.
			if (this.Interaction.AllowMouseLeave(e) && IsTopNode(e))
			{
				if (this.IsMouseCaptured == false)
				{
					this.MouseEnterParents(e, false);
				}
				this.Interaction.OnMouseLeaveBase();
				base.OnMouseLeave(e);
			}
			if (this.ToolTip != null)
				this.ToolTip.IsOpen = false;
		}

		/// <summary>
		/// Called when the MouseWheel attached event reaches an element in its route that is derived from this class.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseWheel(System.Windows.Input.MouseWheelEventArgs e)
		{
			base.OnMouseWheel(e);
			if (NodeInfo != null && IsTopNode(e))
			{
				TreemapNodeMouseWheelEventArgs args = new TreemapNodeMouseWheelEventArgs(this, e);
				this.NodeInfo.Treemap.RaiseNodeMouseWheel(args);
			}
		}

		/// <summary>
		/// Called before the MouseDoubleClick event occurs.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDoubleClick(System.Windows.Input.MouseButtonEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (NodeInfo != null && IsTopNode(e))
			{
				TreemapNodeClickEventArgs args = new TreemapNodeClickEventArgs(this, e);
				this.NodeInfo.Treemap.RaiseNodeMouseDoubleClick(args);
			}
		}

		protected override void OnGotFocus(RoutedEventArgs e)
		{
			if (this.Interaction.AllowGotFocus(e))
			{
				this.Interaction.OnGotFocusBase();
				base.OnGotFocus(e);
			}
		}

		protected override void OnLostFocus(RoutedEventArgs e)
		{
			if (this.Interaction.AllowLostFocus(e))
			{
				this.Interaction.OnLostFocusBase();
				base.OnLostFocus(e);
			}
		}

		#endregion
		#region other internal methods

		
		/// <summary>
		/// Both-way link and DataContext are set before SetStyle, so the style's bindings see the
		/// node's data.
		/// </summary>
		internal void Init(TreemapNodeInfo nodeInfo)
		{
			this.NodeInfo = nodeInfo;
			this.DataContext = nodeInfo.DataContext;
			nodeInfo.Node = this;
			SetStyle();
		}

		/// <summary>
		/// The binder's style wins, then the treemap default. With neither, the local Style is
		/// cleared so a style from an earlier Init does not stay. Text comes only from a binder.
		/// </summary>
		internal void SetStyle()
		{
			if (this.NodeInfo.NodeBinder != null)
			{
				if (this.NodeInfo.NodeBinder.NodeStyle != null)
				{
					this.Style = this.NodeInfo.NodeBinder.NodeStyle;
				}
				else
				{
					this.ClearValue(FrameworkElement.StyleProperty);
				}

				this.Text = this.NodeInfo.NodeBinder.RetrieveText(this.NodeInfo.DataContext);
			}
			else
			{
				if (this.NodeInfo.Treemap.DefaultStyle != null)
				{
					this.Style = this.NodeInfo.Treemap.DefaultStyle;
				}
				else
				{
					this.ClearValue(FrameworkElement.StyleProperty);
				}

				this.Text = null;
			}
		}

		internal void AddChildren()
		{
			// A leaf has nothing to lay out, so it also keeps its old IsImageNodeFound value.
			if (this.NodeInfo.Children.Count == 0)
			{
				return;
			}

			// Children must be arranged first, because the switch below depends on the DisplayMode
			// set by the layout.
			this.NodeInfo.ArrangeChildren();

			this.IsImageNodeFound = false;

			foreach (TreemapNodeInfo child in this.NodeInfo.Children)
			{
				switch (child.DisplayMode)
				{
					case TreemapNodeDisplayMode.UIElement:
						// Existing nodes are reused; a new control is made only for a child that
						// has none.
						if (child.Node == null)
						{
							TreemapNode newNode = new TreemapNode();
							newNode.Init(child);

							//initialize values once there is a template
							if (newNode.Template != null)
							{
								this.NodeInfo.Treemap.ValueMappers.SetMappers(newNode);
							}

							// Keeps the font size the node had before joining the tree, so a value
							// inherited from the panel's ancestors does not replace it.
							double currentNodeFontSize = newNode.FontSize;
							this.NodesPanel.Children.Add(newNode);
							if (newNode.FontSize != currentNodeFontSize)
							{
								newNode.FontSize = currentNodeFontSize;
							}
						}
						break;

					case TreemapNodeDisplayMode.Image:
						// Image children get no control. The flag makes PrepareImage build a
						// bitmap, and DrawImageNodes then paints them.
						this.IsImageNodeFound = true;
						if (child.Node != null)
						{
							this.RemoveChild(child);
						}
						break;

					case TreemapNodeDisplayMode.TooSmall:
					case TreemapNodeDisplayMode.TooDeep:
						if (child.Node != null)
						{
							this.RemoveChild(child);
						}
						break;
				}
			}

			NodeInfo.Treemap.ValueMappers.SetGroupMappers(this);
		}

		/// <summary>
		/// Removes descendants depth first, each from its own parent's panel. Node is cleared so a
		/// later AddChildren builds a fresh control.
		/// </summary>
		internal void RemoveChild(TreemapNodeInfo child)
		{
			// remove all children of this child node
			foreach (TreemapNodeInfo childChild in child.Children)
			{
				if (child.Node != null)
				{
					child.Node.RemoveChild(childChild);
				}
			}

			// remove this child node
			this.NodesPanel.Children.Remove(child.Node);
			child.Node = null;
		}

		internal void ArrangeNode()
		{
			if (this.NodesPanel != null)
			{
				// The panel is invalidated first so it measures its children again, even when this
				// node's size has not changed.
				this.NodesPanel.InvalidateMeasure();
			}

			this.Measure(new Size(this.NodeInfo.Bounds.Width, this.NodeInfo.Bounds.Height));
		}

		internal void PrepareImage()
		{
			// Image children at this level get a bitmap; otherwise any earlier bitmap and its
			// Image are dropped.
			if (this.IsImageNodeFound == true)
			{
				this.CreateImage();
			}
			else
			{
				this.RemoveImage();
			}
		}

		internal void DrawImageNodes()
		{
			// arranged is true because AddChildren has already arranged this level and found Image
			// children. Drawing starts at offset (0,0) of this node's bitmap.
			this.DrawImageNodes(this.NodeInfo, true, new Point(0.0, 0.0), this.WriteableBitmap);
		}

		#endregion

		#region Overrides

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// When the template is re-applied, children already built are moved into the new panel
			// in their old order. Taking index 0 each time keeps the order.
			if (this.NodesPanel != null && this.NodesPanel.Children.Count > 0)
			{
				NodesPanel template = this.GetTemplateChild(NodesPanelName) as NodesPanel;
				while (this.NodesPanel.Children.Count > 0)
				{
					UIElement element = this.NodesPanel.Children[0];
					this.NodesPanel.Children.RemoveAt(0);
					template.Children.Add(element);
				}
				this.NodesPanel = template;
			}
			else
			{
				this.NodesPanel = this.GetTemplateChild(NodesPanelName) as NodesPanel;
			}
			this.NodesPanel.Node = this;
			if (this.NodeInfo != null)
			{
				// Mappings are applied only after the panel exists and NodeInfo is set; a node
				// with no Init yet has none.
				this.NodeInfo.SetMappings();
			}

			this.Interaction.OnApplyTemplateBase();
		}

		/// <summary>
		/// When implemented in a derived class, returns class-specific subclasses of AutomationPeer.
		/// </summary>
		/// <returns></returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new TreemapNodeAutomationPeer(this);
		}
		#endregion

		#region Private Methods

		private void CreateImage()
		{
			int width, height;
			Rect parentBounds = this.NodeInfo.Bounds;
			// Bounds are truncated to whole pixels for the bitmap, e.g. 120.7 x 80.2 gives 120 x
			// 80.
			width = (int)(parentBounds.Width);
			height = (int)(this.NodeInfo.Bounds.Height);

			if (this.Image == null)
			{
				this.Image = new Image();
				// The bitmap must not take hits, so mouse events still reach the node under it.
				this.Image.IsHitTestVisible = false;
				// The Image is added once and reused, but each call makes a new bitmap at the
				// current size.
				this.NodesPanel.Children.Add(this.Image);
			}

			this.WriteableBitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgra32, null);
			this.Image.Source = this.WriteableBitmap;
			this.Image.Width = width;
			this.Image.Height = height;
		}

		private void RemoveImage()
		{
			if (this.Image == null)
			{
				return;
			}

			this.NodesPanel.Children.Remove(this.Image);
			this.Image = null;
			this.WriteableBitmap = null;
		}

		private void DrawImageNodes(TreemapNodeInfo node, bool arranged, Point offset, WriteableBitmap writeableBitmap)
		{
			bool imageNodeFound = false;

			// Levels below the first have no controls and were never arranged, so they are laid
			// out here. A level with no Image child stops the descent.
			if (arranged)
			{
				imageNodeFound = true;
			}
			else
			{
				node.ArrangeChildren();
				foreach (TreemapNodeInfo childNode in node.Children)
				{
					if (childNode.DisplayMode == TreemapNodeDisplayMode.Image)
					{
						imageNodeFound = true;
					}
				}
			}

			if (imageNodeFound == false)
			{
				return;
			}

			foreach (TreemapNodeInfo childNode in node.Children)
			{
				if (childNode.DisplayMode == TreemapNodeDisplayMode.Image)
				{
					SolidColorBrush brush = null;

					if (brush == null)
					{
						brush = new SolidColorBrush(Colors.Transparent);
					}

					Rect bounds = childNode.Bounds;
					// Child bounds are relative to the parent, so offsets add up. For example, a
					// child at (10,20) holding a grandchild at (5,5) is drawn at (15,25).
					Rect childRect = new Rect(bounds.X + offset.X, childNode.Bounds.Y + offset.Y,
						childNode.Bounds.Width, childNode.Bounds.Height);

					this.DrawRectangle(writeableBitmap, childRect, brush.Color, Colors.Black);

					Point childOffset = new Point(offset.X + childNode.Bounds.X, offset.Y + childNode.Bounds.Y);
					// The descent follows only Image-mode children, since UIElement children draw
					// themselves.
					if (childNode.Children.Count > 0)
					{
						this.DrawImageNodes(childNode, false, childOffset, writeableBitmap);
					}
				}
			}
		}

		private void DrawRectangle(WriteableBitmap writeableBitmap, Rect rect, Color fillColor, Color strokeColor)
		{
			int x1 = (int)Math.Round(rect.Left);
			int y1 = (int)Math.Round(rect.Top);
			// Right and bottom edges are inclusive. For example, Left 10 and Width 5 give x1=10
			// and x2=14.
			int x2 = Math.Min((int)Math.Round(rect.Left + rect.Width - 1), writeableBitmap.PixelWidth - 1);
			int y2 = Math.Min((int)Math.Round(rect.Top + rect.Height - 1), writeableBitmap.PixelHeight - 1);

			// The color is packed as 0xAARRGGBB. On little-endian hardware this is stored as
			// B,G,R,A bytes, the Bgra32 layout.
			this.DrawFrame(writeableBitmap, x1, y1, x2, y2, strokeColor.A << 24 | strokeColor.R << 16 | strokeColor.G << 8 | strokeColor.B);
			// The frame writes zeros over its inner area, so the fill must come after it.
			this.DrawFill(writeableBitmap, x1, y1, x2, y2, fillColor.A << 24 | fillColor.R << 16 | fillColor.G << 8 | fillColor.B);
		}

		private void DrawFrame(WriteableBitmap bmp, int x1, int y1, int x2, int y2, int color)
		{
			// The frame covers the full rectangle, e.g. x1=10 and x2=14 give a width of 5.
			int width = x2 - x1 + 1;
			int height = y2 - y1 + 1;
			uint[] pixels = new uint[width * height];

			//top & bottom
			int topSpanOffset = 0;
			int bottomSpanOffset = width * (height - 1);
			for (int i = 0; i < width; i++)
			{
				pixels[topSpanOffset + i] = (uint)color;
				pixels[bottomSpanOffset + i] = (uint)color;
			}

			//left & right
			int leftSpanOffset = 0;
			int rightSpanOffset = width - 1;
			for (int i = 0; i < height; i++)
			{
				pixels[leftSpanOffset] = (uint)color;
				pixels[rightSpanOffset] = (uint)color;

				leftSpanOffset += width;
				rightSpanOffset += width;
			}

			// With Bgra32 the stride is 4 bytes per pixel, e.g. a width of 10 gives 40.
			int stride = (width * WriteableBitmap.Format.BitsPerPixel + 7) / 8;
			bmp.WritePixels(new Int32Rect(x1, y1, width, height), pixels, stride, 0);
		}

		private void DrawFill(WriteableBitmap bmp, int x1, int y1, int x2, int y2, int color)
		{
			// This is the inner size without the 1-pixel frame, e.g. x1=10 and x2=14 give 3.
			// Rectangles 2 pixels or less across get no fill.
			int width = x2 - x1 - 1;
			int height = y2 - y1 - 1;

			if (width > 0 && height > 0)
			{
				uint[] pixels = new uint[width * height];

				int span, spanOffset, index;
				//spans
				for (span = 0; span < height; span++)
				{
					spanOffset = span * width;
					for (index = 0; index < width; index++)
					{
						int offset = spanOffset + index;
						pixels[offset] = (uint)color;
					}
				}

				int stride = (width * WriteableBitmap.Format.BitsPerPixel + 7) / 8;
				bmp.WritePixels(new Int32Rect(x1 + 1, y1 + 1, width, height), pixels, stride, 0);
			}
		}

		#endregion

		#region Interactivty
        internal InteractionHelper Interaction { get; set; }
		#endregion

        #region Update Visual State

        /// <summary>
        /// Updates the visual state of the TreemapNode
        /// </summary>
        /// <param name="useTransitions">True to use a transition when moving from one state to another; otherwise false. </param>
        public void UpdateVisualState(bool useTransitions)
        {
            // call base method
            this.Interaction.UpdateVisualStateBase(useTransitions);
        }

        void IUpdateVisualState.UpdateVisualState(bool useTransitions)
        {
            // call update visual state of the node.
            this.UpdateVisualState(useTransitions);            
        }

        #endregion

        #region mouse helper methods

        private bool IsTopNode(RoutedEventArgs e)
        {
            // A node with no child controls is always the top node.
            if (this.Children.Count == 0)
            {
                return true;
            }

            double width;
            double height;

            foreach (TreemapNode childNode in this.Children)
            {
                // Before a child is arranged its ActualWidth and ActualHeight are NaN or 0, so its
                // layout Bounds are used for hit testing.
                if (double.IsNaN(childNode.ActualWidth) ||
                    childNode.ActualWidth > 0 == false)
                {
                    width = childNode.NodeInfo.Bounds.Width;
                }
                else
                {
                    width = childNode.ActualWidth;
                }

                if (double.IsNaN(childNode.ActualHeight) == false &&
                    childNode.ActualHeight > 0)
                {
                    height = childNode.ActualHeight;
                }
                else
                {
                    height = childNode.NodeInfo.Bounds.Height;
                }

                Point mousePos = new Point();
                if (e is MouseEventArgs)
                {
                    mousePos = ((MouseEventArgs)e).GetPosition(childNode);
                }

                // The position is relative to the child. Any point inside a child means that
                // child, not this node, is under the pointer.
                if (mousePos.X >= 0 &&
                    mousePos.Y >= 0 &&
                    mousePos.X < width &&
                    mousePos.Y < height)
                {
                    return false;
                }
            }

            return true;
        }

		private void MouseEnterParents(MouseEventArgs e, bool recursive)
		{
			if (this.NodeInfo != null &&
				this.NodeInfo.Parent != null &&
				this.NodeInfo.Parent.Node != null)
			{
				if (this.NodeInfo.Parent.Node.Interaction.AllowMouseEnter(e))
				{
					this.NodeInfo.Parent.Node.Interaction.OnMouseEnterBase();
				}
				if (recursive)
				{
					this.NodeInfo.Parent.Node.MouseEnterParents(e, recursive);
				}
			}
		}

		private void MouseLeaveParents(MouseEventArgs e, bool recursive)
		{
			if (this.NodeInfo != null &&
				this.NodeInfo.Parent != null &&
				this.NodeInfo.Parent.Node != null)
			{
				if (this.NodeInfo.Parent.Node.Interaction.AllowMouseLeave(e))
				{
					this.NodeInfo.Parent.Node.Interaction.OnMouseLeaveBase();
					// OnMouseLeave on the parent only closes its tooltip, because the pointer is
					// over this child and fails the parent's IsTopNode check.
					this.NodeInfo.Parent.Node.OnMouseLeave(e);
				}
				if (recursive)
				{
					this.NodeInfo.Parent.Node.MouseLeaveParents(e, recursive);
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// A class containing a TreemapNode, Mouse message arguments, and position, 
	/// it is passed to events fired by XamTreemap related to direct node mouse interaction. 
	/// </summary>
	public class TreemapNodeClickEventArgs : EventArgs
	{
		/// <summary>
		/// Creates an instance of the <see cref="TreemapNodeClickEventArgs"/> class.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="e"></param>
		public TreemapNodeClickEventArgs(TreemapNode node, MouseButtonEventArgs e)
		{
			this.Node = node;
			this.MouseEventArgs = e;
		}

		/// <summary>
		/// Gets the TreemapNode.
		/// </summary>
		public TreemapNode Node { get; private set; }

		/// <summary>
		/// Gets the args
		/// </summary>
		public MouseButtonEventArgs MouseEventArgs { get; private set; }
	}

	/// <summary>
	/// A class containing a TreemapNode and Mouse message arguments,
	/// it is passed to events fired by XamTreemap related direct node mouse interaction. 
	/// </summary>
	public class TreemapNodeMouseEventArgs : EventArgs
	{
		/// <summary>
		/// Creates an instance of the <see cref="TreemapNodeMouseEventArgs"/> class.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="e"></param>
		public TreemapNodeMouseEventArgs(TreemapNode node, MouseEventArgs e)
		{
			this.Node = node;
			this.MouseEventArgs = e;
		}

		/// <summary>
		/// Gets the TreemapNode.
		/// </summary>
		public TreemapNode Node { get; private set; }

		/// <summary>
		/// Gets the mouse args.
		/// </summary>
		public MouseEventArgs MouseEventArgs { get; private set; }
	}

	/// <summary>
	/// A class containing a TreemapNode and mouse wheel message arguments, it is
	/// passed to events fired by XamTreemap related direct node mouse interaction.
	/// </summary>
	public class TreemapNodeMouseWheelEventArgs : EventArgs
	{
		/// <summary>
		/// Creates an instance of the <see cref="TreemapNodeMouseWheelEventArgs"/> class.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="e"></param>
		public TreemapNodeMouseWheelEventArgs(TreemapNode node, MouseWheelEventArgs e)
		{
			this.Node = node;
			this.MouseEventArgs = e;
		}
		/// <summary>
		/// Gets the TreemapNode.
		/// </summary>
		public TreemapNode Node { get; private set; }

		/// <summary>
		/// Gets the mouse wheel args.
		/// </summary>
		public MouseWheelEventArgs MouseEventArgs { get; private set; }
	}

	/// <summary>
	/// A class containing new orientation
	/// </summary>
	public class LayoutOrientationChangedEventArgs : EventArgs
	{
		private Orientation _newLayoutOrientation;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="newLayoutOrientation"></param>
		public LayoutOrientationChangedEventArgs(Orientation newLayoutOrientation)
		{
			this.NewLayoutOrientation = newLayoutOrientation;
		}

		/// <summary>
		/// Gets the new layout orientation 
		/// </summary>
		public Orientation NewLayoutOrientation
		{
			get
			{
				return _newLayoutOrientation;
			}
			private set
			{
				_newLayoutOrientation = value;
			}
		}
	}

	/// <summary>
	/// A class containing the new layout type.
	/// </summary>
	public class LayoutTypeChangedEventArgs : EventArgs
	{
		private LayoutType _newLayoutType;

		/// <summary>
		/// Construcotr
		/// </summary>
		/// <param name="newLayoutType"></param>
		public LayoutTypeChangedEventArgs(LayoutType newLayoutType)
		{
			this.NewLayoutType = newLayoutType;
		}

		/// <summary>
		/// Gets the new <see cref = "LayoutType"/>.
		/// </summary>
		public LayoutType NewLayoutType
		{
			get
			{
				return _newLayoutType;
			}
			private set
			{
				_newLayoutType = value;
			}
		}
	}
}
