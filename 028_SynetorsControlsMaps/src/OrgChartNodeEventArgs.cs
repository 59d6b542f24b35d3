using System;
using System.Windows.Input;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Descendant of <see cref="EventArgs"/> that exposes one more property - <see cref="NodeLayout"/>
	/// </summary>
	public class NodeLayoutAssignedEventArgs : EventArgs
	{
		/// <summary>
		/// The public setter lets a handler replace the layout. DataType stays fixed after
		/// construction.
		/// </summary>
		private OrgChartNodeLayout _nodeLayout;
		private Type _dataType;

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeLayoutAssignedEventArgs"/> class. 
		/// </summary>
		/// <param name="nodeLayout">The <see cref="OrgChartNodeLayout"/> that was just created for a specific data type.</param>
		/// <param name="dataType">The type for which the node layout was created.</param>
		public NodeLayoutAssignedEventArgs(OrgChartNodeLayout nodeLayout, Type dataType)
		{
			NodeLayout = nodeLayout;
			DataType = dataType;
		}

		/// <summary>
		/// Gets or sets the <see cref="NodeLayout"/> of the last processed node that belongs to <see cref="DataType"/> of the event arguments instance.
		/// </summary>
		public OrgChartNodeLayout NodeLayout 
		{
			get { return this._nodeLayout; }
			set { this._nodeLayout = value; }
		}

		/// <summary>
		/// Gets the type of the data for which the node layout was created.
		/// </summary>
		public Type DataType
		{
			get { return this._dataType; }
			private set { this._dataType = value; }
		}
	}

    /// <summary>
    /// Descendant of <see cref="EventArgs"/> that exposes one more property - <see cref="Node"/>
    /// </summary>
    public class OrgChartNodeEventArgs : EventArgs
    {
        /// <summary>
        /// This holds the node's control element, not the data node.
        /// </summary>
        private OrgChartNodeControl _node;

        /// <summary>
        /// Initializes a new instance of the <see cref="OrgChartNodeEventArgs"/> class. 
        /// </summary>
        /// <param name="node">An instance of the <see cref="OrgChartNodeControl"/> class that represents the node.</param>
        public OrgChartNodeEventArgs(OrgChartNodeControl node)
        {
            this.Node = node;
        }

        /// <summary>
        /// Gets the node the event relates to.
        /// </summary>
        public OrgChartNodeControl Node
        {
            get { return this._node; }
            private set { this._node = value; }
        }
    }

    /// <summary>
    /// Descendant of <see cref="OrgChartNodeEventArgs"/> that exposes one more property - <see cref="MouseButtonEventArgs"/>
    /// </summary>
    public class OrgChartNodeClickEventArgs : OrgChartNodeEventArgs
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="OrgChartNodeClickEventArgs"/> class. 
		/// </summary>
		/// <param name="node"><see cref="OrgChartNodeControl"/> that is clicked.</param>
		/// <param name="e">Event arguments.</param>
        public OrgChartNodeClickEventArgs(OrgChartNodeControl node, MouseButtonEventArgs e)
            : base(node)
        {
            // The raw WPF mouse arguments are kept so handlers can read the button, the position
            // and Handled.
            this.MouseEventArgs = e;
        }

        /// <summary>
        /// Gets additional state information for the click on the node.
        /// </summary>
        public MouseButtonEventArgs MouseEventArgs
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Descendant of <see cref="OrgChartNodeEventArgs"/> that exposes one more property - <see cref="MouseEventArgs"/>
    /// </summary>
    public class OrgChartNodeMouseEventArgs : OrgChartNodeEventArgs
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="OrgChartNodeMouseEventArgs"/> class. 
		/// </summary>
		/// <param name="node"><see cref="OrgChartNodeControl"/> the mouse event relates to.</param>
		/// <param name="e">Event arguments.</param>
        public OrgChartNodeMouseEventArgs(OrgChartNodeControl node, MouseEventArgs e)
            : base(node)
        {
            // This subclass declares its own MouseEventArgs, typed to match the WPF event it
            // wraps.
            this.MouseEventArgs = e;
        }

        /// <summary>
        /// Gets additional state information for the mouse event on the node.
        /// </summary>
        public MouseEventArgs MouseEventArgs
        {
            get;
            private set;
        }
    }

	/// <summary>
	/// Descendant of <see cref="OrgChartNodeEventArgs"/> that exposes one more property - <see cref="MouseEventArgs"/>
	/// </summary>
	public class OrgChartNodeMouseWheelEventArgs : OrgChartNodeEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OrgChartNodeMouseWheelEventArgs"/> class. 
		/// </summary>
		/// <param name="node"><see cref="OrgChartNodeControl"/> the mouse wheel event relates to.</param>
		/// <param name="e">Event arguments.</param>
		public OrgChartNodeMouseWheelEventArgs(OrgChartNodeControl node, MouseWheelEventArgs e)
			: base(node)
		{
			// The MouseWheelEventArgs type gives handlers access to Delta.
			this.MouseEventArgs = e;
		}

		/// <summary>
		/// Gets additional state information for the mouse wheel event on the node.
		/// </summary>
		public MouseWheelEventArgs MouseEventArgs
		{
			get;
			private set;
		}
	}

	/// <summary>
	/// Descendant of <see cref="EventArgs"/> that exposes one more property - <see cref="OriginalSelectedNodes"/>
	/// </summary>
	public class OrgChartNodeSelectionEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the collection of the selected nodes before the current operation.
		/// </summary>
		public SelectedOrgChartNodesCollection OriginalSelectedNodes
		{
			get;
			// These are set only within the assembly or by subclasses. Original is the snapshot
			// before the operation, and Current is the state after it. Either stays null if never
			// assigned.
			protected internal set;
		}

		/// <summary>
		/// Gets the collection of all currently selected nodes.
		/// </summary>
		public SelectedOrgChartNodesCollection CurrentSelectedNodes
		{
			get;
			protected internal set;
		}
	}
}
