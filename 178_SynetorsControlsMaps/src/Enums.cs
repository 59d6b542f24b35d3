namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Indicates the strategy that should be used when automatically arranging <see cref="Node"/> items within the <see cref="XamOrgChart"/>.
    /// </summary>
    public enum NodeArrangementStrategy
    {
        /// <summary>
        /// <see cref="Node"/> items at the same level (i.e. <see cref="Node.ChildLevel"/>) will be staggered if there is not enough room to be displayed on the required single line.
        /// </summary>
        Stagger,

        /// <summary>
        /// Node items at the same level will be orthogonal to each other if there is not enough room to be displayed on the required single line.
        /// </summary>
        Orthogonal,
    }

    /// <summary>
    /// Enumerates the options for how links and nodes can flow.
	/// </summary>
    public enum NodeFlowDirection
    {
        /// <summary>
        /// The nodes flow from the left toward the right. The links have a tendency to enter from the left and also exit from the left.
        /// </summary>
		Left,

        /// <summary>
        /// The nodes flow from the right toward the left. The links have a tendency to enter from the right and also exit from the right.
        /// </summary>
		Right,

        /// <summary>
        /// The nodes flow from above downward. The links have a tendency to enter from above and also exit from above.
        /// </summary>
        Above,

        /// <summary>
        /// The nodes flow from below upward. The links have a natural tendency to enter from below and also exit from below.
        /// </summary>
		Below,
    }

    /// <summary>
    /// Enumerates the options that specify whether and how to control what nodes are selected in the XamOrgChart.
    /// </summary>
    public enum OrgChartSelectionType
    {
        /// <summary>
        /// The XamOrgChart will never add nodes to the SelectedItems collection.
        /// This setting must be used if your application requires read-only access to the SelectedItems property.
        /// </summary>
        None,

        /// <summary>
        /// Only one node can be selected at a time.
        /// When the user's action would ordinarily result in selecting multiple nodes,
        /// the last node selected on the XamOrgChart is the only node that will be added to the SelectedItems collection.
        /// </summary>
        Single,

        /// <summary>
        /// Multiple nodes can be selected by navigating the XamOrgChart with the mouse and holding down the CTRL key.
        /// However, if this option is selected and no nodes are added to the <see cref="XamOrgChart.SelectedItems"/> collection
        /// by the user, pressing the keyboard CTRL key will cause the current node to be added.
        /// </summary>
        Multiple,

        /// <summary>
        /// This setting is almost identical to <see cref="OrgChartSelectionType.Multiple"/> setting but will not add the current node to the SelectedItems collection
        /// with a subsequent CTRL key press if no nodes are currently selected.
        /// </summary>
        Extended,
    }

    /// <summary>
    /// This enumeration specifies the possible actions which triggered the invoking of the node.
    /// </summary>
    public enum OrgChartInvokeAction
    {
        /// <summary>
        /// The node was invoked using the keyboard.
        /// </summary>
        Keyboard,

        /// <summary>
        /// The node was invoked by a <b>MouseMove</b> action.
        /// </summary>
        MouseMove,

        /// <summary>
        /// The node was invoked by a <b>MouseDown</b> action.
        /// </summary>
        Click,

        /// <summary>
        /// The node was invoked in code.
        /// </summary>
        Code,
    }

} // namespace Synetors.Controls.Maps
