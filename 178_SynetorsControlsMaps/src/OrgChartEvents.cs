using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using System.Windows.Markup;

namespace Synetors.Controls.Maps
{
    #region NodeLayoutAssignedEventArgs class

    /// <summary>
    /// Extension of EventArgs that allows you to specify a NodeLayout and the datatype it is intended for when a new one is assigned.
    /// </summary>
    public class NodeLayoutAssignedEventArgs : EventArgs
    {
        #region Fields

        private OrgChartNodeLayout _nodeLayout;
        private Type _dataType;
        #endregion

        /// <summary>
        /// Initializes an instance of the NodeLayoutAssignedEventArgs class.
        /// </summary>
        /// <param name="nodeLayout">Sets or gets a Node layout for a control.</param>
        /// <param name="dataType">Sets or gets the datatype that a Node Layout is recommended for.</param>
        public NodeLayoutAssignedEventArgs(OrgChartNodeLayout nodeLayout, Type dataType)
        {
            // NodeLayout has a public setter, so a handler can replace the layout. DataType has a
            // private setter and keeps its constructed value.
            this.NodeLayout = nodeLayout;
            DataType = dataType;
        }

        #region Public Properties

        /// <summary>
        /// Sets or gets a Node layout for a control.
        /// </summary>
        public OrgChartNodeLayout NodeLayout
        {
            get
            {
                return this._nodeLayout;
            }
            set
            {
                this._nodeLayout = value;
            }
        }

        /// <summary>
        /// Sets or gets the datatype that a Node Layout is recommended for.
        /// </summary>
        public Type DataType
        {
            get
            {
                return this._dataType;
            }
            private set
            {
                this._dataType = value;
            }
        }

        #endregion
    }
    #endregion

    #region OrgChartNodeEventArgs classes

    /// <summary>
    /// Extension of EventArgs that includes the a NodeControl.
    /// </summary>
    public class OrgChartNodeEventArgs : EventArgs
    {
        private OrgChartNodeControl _node;

        /// <summary>
        /// Initializes an instance of the OrgChartNodeEventArgs class.
        /// </summary>
        public OrgChartNodeEventArgs(OrgChartNodeControl node)
        {
            // Fixed after construction. Nothing here rejects a null node.
            this.Node = node;
        }

        /// <summary>
        /// Sets or gets the current NodeControl the event is dealing with.
        /// </summary>
        public OrgChartNodeControl Node
        {
            get
            {
                return this._node;
            }
            private set
            {
                this._node = value;
            }
        }
    }

    /// <summary>
    /// Extension of OrgChartNodeEventArgs used by ClickHandlerDownHandler and ClickHandlerUpHandler that contains MouseButtonEventArgs.
    /// </summary>
    public class OrgChartNodeClickEventArgs : OrgChartNodeEventArgs
    {
        /// <summary>
        /// Initializes an instance of the OrgChartNodeClickEventArgs class.
        /// </summary>
        public OrgChartNodeClickEventArgs(OrgChartNodeControl node, MouseButtonEventArgs e) : base(node)
        {
            // The WPF mouse arguments are kept as the same reference, so handlers see the original
            // event's button, position and Handled state.
            this.MouseEventArgs = e;
        }

        /// <summary>
        /// Sets or gets OrgChartNodeControl and MouseButtonEventArgs that triggered this event.
        /// </summary>
        public MouseButtonEventArgs MouseEventArgs
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Extension of OrgChartNodeEventArgs used by OrgChartNodeEnter, OrgChartNodeExit, NodeEntered, NodeLeft and MouseMoveInNode that contains MouseEventArgs.
    /// </summary>
    public class OrgChartNodeMouseEventArgs : OrgChartNodeEventArgs
    {
        /// <summary>
        /// Initializes an instance of the OrgChartNodeMouseEventArgs class.
        /// </summary>
        public OrgChartNodeMouseEventArgs(OrgChartNodeControl node, MouseEventArgs e)
            : base(node)
        {
            // The same reference as the routed mouse event, as in the click variant.
            this.MouseEventArgs = e;
        }

        /// <summary>
        /// Sets or gets OrgChartNodeControl and MouseEventArgs that triggered this event.
        /// </summary>
        public MouseEventArgs MouseEventArgs
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Extension of OrgChartNodeEventArgs used by NodeMouseWheel that contains MouseWheelEventArgs.
    /// </summary>
    public class OrgChartNodeMouseWheelEventArgs : OrgChartNodeEventArgs
    {
        /// <summary>
        /// Initializes an instance of the OrgChartNodeMouseWheelEventArgs class.
        /// </summary>
        public OrgChartNodeMouseWheelEventArgs(OrgChartNodeControl node, MouseWheelEventArgs e)
            : base(node)
        {
            // The same reference as the routed wheel event. The wheel delta is read from it.
            this.MouseEventArgs = e;
        }

        /// <summary>
        /// Sets or gets OrgChartNodeControl and MouseWheelEventArgs that triggered this event.
        /// </summary>
        public MouseWheelEventArgs MouseEventArgs
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Extension of EventArgs that contains the nodes that are currently selected and the nodes that are about to be selected.
    /// </summary>
    public class OrgChartNodeSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Sets or gets the nodes that were selected before the event.
        /// </summary>
        public SelectedOrgChartNodesCollection OriginalSelectedNodes
        {
            // Both collections are null until set, since there is no constructor. Only this
            // assembly or a subclass can assign them.
            get;
            protected internal set;
        }

        /// <summary>
        /// Sets or gets the nodes that are in the process of being selected in the event.
        /// </summary>
        public SelectedOrgChartNodesCollection CurrentSelectedNodes
        {
            get;
            protected internal set;
        }
    }

    #endregion
}
