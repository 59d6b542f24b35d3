using System.Collections.Generic;

namespace Synetors.Olap.Data
{
    ///<summary>
    /// Represents an axis node member.
    /// </summary>
    public class AxisNode : IAxisNode
    {
        /// <summary>
        /// Initializes a new instance of <see cref="AxisNode"/>.
        /// </summary>
        public AxisNode()
        {
            // Children is created here and is never replaced, so it is never null.
            this.Children = new List<IAxisNode>();
        }

        /// <summary>
        /// Gets the parent node.
        /// </summary>
        public IAxisNode ParentNode { get; private set; }

        /// <summary>
        /// Gets the list of children nodes.
        /// </summary>
        public IList<IAxisNode> Children { get; private set; }

        /// <summary>
        /// Gets or sets the member.
        /// </summary>
        public IMember Member { get; set; }

        /// <summary>
        /// Gets or sets the tuple index.
        /// </summary>
        public int TupleIndex { get; set; }

        /// <summary>
        /// Sets the parent node to be the specified node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="postOrder">Post order.</param>
        public void SetParent(IAxisNode parentNode, bool postOrder)
        {
            // Setting the same parent again does nothing, so a node is never listed twice under
            // one parent.
            if (this.ParentNode != parentNode)
            {
                if (this.ParentNode != null)
                {
                    // The node is detached from its old parent first, so it appears in exactly one
                    // child list.
                    this.ParentNode.Children.Remove(this);
                }

                this.ParentNode = parentNode;

                // With postOrder, each node is inserted at the front. Nodes attached in reverse
                // order therefore end up in their natural order.
                if (postOrder)
                {
                    this.ParentNode.Children.Insert(0, this);
                }
                else
                {
                    this.ParentNode.Children.Add(this);
                }
            }
        }
    }
}
