using System;
using System.Windows.Input;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Information about an event that occurs when you interact with a NetworkNodeNode. 
	/// </summary>
	public class NetworkNodeEventArgs : EventArgs
    {
        /// <summary>
		/// Creates a new instance of the NetworkNodeEventArgs class.
        /// </summary>
        /// <param name="nodeControl">The node control that sourced the event.</param>
        public NetworkNodeEventArgs( NetworkNodeNodeControl nodeControl )
        {
            // The control is stored as given; null is not rejected, so handlers should not assume
            // a control is present.
            this.NodeControl = nodeControl;
        }

        /// <summary>
		/// Gets the node that sourced the event.
        /// </summary>
        public NetworkNodeNodeControl NodeControl { get; private set; }
    }

	/// <summary>
	/// Information about a click event that occurs when you interact with a NetworkNodeNode. 
	/// </summary>
	/// <seealso cref="NetworkNodeEventArgs" />
	public class NetworkNodeClickEventArgs : NetworkNodeEventArgs
	{
		/// <summary>
		/// Creates a new instance of the NetworkNodeClickEventArgs class.
		/// </summary>
		/// <param name="nodeControl">The node control that sourced the event.</param>
		/// <param name="e">The MouseButtonEventArgs raw event args.</param>
		public NetworkNodeClickEventArgs(NetworkNodeNodeControl nodeControl, MouseButtonEventArgs e) : base(nodeControl)
		{
			// The raw arguments are kept so handlers can read the button, the position, or set
			// Handled on the original input event.
			this.MouseEventArgs = e;
		}

		/// <summary>
		/// Gets the raw MouseButtonEventArgs object associated with the event.  
		/// </summary>
		public MouseButtonEventArgs MouseEventArgs { get; private set; }
	}

    /// <summary>
    /// Information about an event that occurs when a node has been assigned a layout.
    /// </summary>
    public class NetworkNodeLayoutAssignedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new instance of the NetworkNodeLayoutAssignedEventArgs class.
        /// </summary>
        /// <param name="nodeLayout">The assigned node layout.</param>
        /// <param name="dataType">The type of data that the layout will be applied to.</param>
        public NetworkNodeLayoutAssignedEventArgs( NetworkNodeNodeLayout nodeLayout, Type dataType )
        {
            // NodeLayout has a public setter, so a handler can replace the layout that was
            // assigned. DataType cannot be changed after construction.
            this.NodeLayout = nodeLayout;
            this.DataType = dataType;
        }

        /// <summary>
        /// Gets or sets the node layout that has been assigned for the type of data that the layout will be applied to.
        /// </summary>
        public NetworkNodeNodeLayout NodeLayout { get; set; }

        /// <summary>
        /// Gets the type of data that the layout will be applied to.
        /// </summary>
        public Type DataType { get; private set; }
    }

	/// <summary>
	/// Information about an event that occurs when you move the mouse over a NetworkNodeNode. 
	/// </summary>
	/// <seealso cref="NetworkNodeEventArgs" />
	public class NetworkNodeMouseEventArgs : NetworkNodeEventArgs
    {
        /// <summary>
		/// Creates a new instance of the NetworkNodeMouseEventArgs class.
        /// </summary>
        /// <param name="nodeControl">The node control that sourced the event.</param>
		/// <param name="e">The MouseEventArgs raw event args.</param>
        public NetworkNodeMouseEventArgs( NetworkNodeNodeControl nodeControl, MouseEventArgs e )
            : base( nodeControl )
        {
            // The raw mouse arguments are kept so handlers can read the position relative to any
            // element.
            this.MouseEventArgs = e;
        }

		/// <summary>
		/// Gets the raw MouseEventArgs object associated with the event.  
		/// </summary>
		public MouseEventArgs MouseEventArgs { get; private set; }
    }

	/// <summary>
	/// Information about an event that occurs when you interact with a NetworkNodeNode using the mouse wheel. 
	/// </summary>
	public class NetworkNodeMouseWheelEventArgs : NetworkNodeEventArgs
    {
		/// <summary>
		/// Creates a new instance of the NetworkNodeMouseWheelEventArgs class.
		/// </summary>
		/// <param name="nodeControl">The node control that sourced the event.</param>
		/// <param name="e">The MouseWheelEventArgs</param>
		public NetworkNodeMouseWheelEventArgs( NetworkNodeNodeControl nodeControl, MouseWheelEventArgs e )
            : base( nodeControl )
        {
            // The raw wheel arguments are kept so handlers can read Delta and set Handled.
            this.MouseEventArgs = e;
        }

		/// <summary>
		/// Gets the raw MouseWheelEventArgs object associated with the event.  
		/// </summary>
        public MouseWheelEventArgs MouseEventArgs { get; private set; }
    }

	/// <summary>
	/// Information about a selection event that occurs when you select a NetworkNodeNode. 
	/// </summary>
	public class NetworkNodeSelectionEventArgs : EventArgs
    {
		/// <summary>
		/// Gets the set of nodes that were selected prior to the event being called.
		/// </summary>
		public SelectedNetworkNodesCollection OriginalSelectedNodes { get; protected internal set; }

		/// <summary>
		/// Gets the set of nodes that are currently selected.
		/// </summary>
        public SelectedNetworkNodesCollection CurrentSelectedNodes { get; protected internal set; }
    }

	/// <summary>
	/// Information about an event that occurs when you expand or collapse a NetworkNodeNode. 
	/// </summary>
	public class NodeExpansionChangedEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// Creates an instance of NodeExpansionChangedEventArgs.
        /// </summary>
        /// <param name="node">The node whose expansion has changed.</param>
        public NodeExpansionChangedEventArgs( NetworkNodeNode node )
        {
            // The node is stored as given; null is not rejected.
            this.Node = node;
        }

        #endregion // Constructor

        #region Node

        /// <summary>
        /// Gets the node whose expansion has changed.
        /// </summary>
        public NetworkNodeNode Node { get; private set; }

        #endregion // Node
    }
}
