namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents types of available Mdx Elements
    /// </summary>
    public enum MdxElementType
    {
        /// <summary>
        /// Member element.
        /// </summary>
        Member,
        /// <summary>
        /// Member tree with application of a tree operator.
        /// </summary>
        MemberTree,
        /// <summary>
        /// Calculated member element.
        /// </summary>
        Calculated,
        /// <summary>
        /// Axis filter element.
        /// </summary>
        Filter,
        /// <summary>
        /// Element collection.
        /// </summary>
        Collection,
        /// <summary>
        /// User defined element type that does not belong to any other categories listed here.
        /// </summary>
        UserDefined
    }
}
