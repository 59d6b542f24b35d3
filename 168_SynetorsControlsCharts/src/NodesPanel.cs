using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Charts
{
    /// <summary>
	/// Represents a NodesPanel that is used to arrange the <see cref="TreemapNode"/> items in a tree map.
	/// </summary>
	public class NodesPanel : Panel
	{
		#region Members
        
        private TreemapNode _node; 
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="NodesPanel"/> class.
		/// </summary>
		public NodesPanel()
		{
            
		}
		#endregion

		#region Properties
        #region Internal

        /// <summary>
        /// Gets or sets the node.
        /// </summary>
        internal TreemapNode Node
		{
			get
			{
				return _node;
			}
			set
			{
				_node = value;
			}
		}
		#endregion //Internal
		#endregion //Properties

        #region Overrides

		#region MeasureOverride
        /// <summary>
        /// Measures the child nodes and lays them out within the available size.
        /// </summary>
        /// <param name="availableSize"></param>
        /// <returns></returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			// Without a finite size or a node to lay out, use the default measuring
			if (double.IsInfinity(availableSize.Width) ||
				double.IsInfinity(availableSize.Height) ||
                this.Node == null || this.Node.NodeInfo == null)
				return base.MeasureOverride(availableSize);

            // A leaf fills all the space it is given and lays out nothing.
            if (this.Node.NodeInfo.Children.Count == 0)
				return availableSize;

            TreemapNodeInfo info = this.Node.NodeInfo;
            // Only the size is replaced. The position set by the parent's layout is kept.
            info.Bounds = new Rect(info.Bounds.X, info.Bounds.Y, availableSize.Width, availableSize.Height);
            
            Node.AddChildren();

            for (int i = 0; i < Children.Count; i++)
			{
				TreemapNode child = Children[i] as TreemapNode;
				
                if (child != null)
				{
					Rect bounds = child.NodeInfo.Bounds;

					// The child is measured twice with sizes one apart so that WPF sees a changed
					// size and measures it again even when its bounds are unchanged.
					child.Measure(new Size(bounds.Width + 1, bounds.Height + 1));
					child.Measure(new Size(bounds.Width, bounds.Height));
				}
			}

            // The children's bounds are worked out here, after measuring, and the small tiles are
            // then drawn into the image.
            info.ArrangeChildren();
            Node.PrepareImage();

            return availableSize;
		}

		#endregion MeasureOverride

		#region ArrangeOverride
		/// <summary>
		/// Arranges the child nodes in their bounds and the image over the whole panel.
		/// </summary>
		/// <param name="finalSize"></param>
		/// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
		{
			#region Arrange all the child elements
			foreach (System.Windows.UIElement child in this.Children)
			{
				TreemapNode node = child as TreemapNode;
				if (node != null)
				{
					TreemapNodeInfo nodeInfo = node.NodeInfo;
					node.Arrange(nodeInfo.Bounds);
				}
				else
				{
                    System.Windows.Controls.Image img = child as System.Windows.Controls.Image;
					if (img != null)
					{
						// The image covers the whole panel, since it draws every Image-mode tile
						// at that tile's own position.
						Rect bounds = new Rect(0, 0, finalSize.Width, finalSize.Height);
						
                        img.Arrange(bounds);
						
                        Node.DrawImageNodes();
					}
				}
			}
			#endregion //Arrange all the child elements

			return finalSize;
		}
		#endregion ArrangeOverride

        #endregion
    }
}
