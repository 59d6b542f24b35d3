using System.Linq;

namespace Synetors.Olap.Core.Data
{
    /// <summary>
    /// Plain data holder for a member. Its cube, hierarchy and level are referenced by name strings
    /// only.
    /// </summary>
    internal class Member : ICoreOlapElement
    {
        #region ICoreOlapElement Members

        public string CubeName { get; set; }

        public string CatalogName { get; set; }

        public string DimensionUniqueName { get; set; }

        public string HierarchyUniqueName { get; set; }

        public string LevelUniqueName { get; set; }

        public int LevelDepth { get; set; }

        public string Name { get; set; }

        public string UniqueName { get; set; }

        public MemberType MemberType { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// The setter is internal, so only this assembly can assign the cardinality.
        /// </summary>
        public int ChildrenCardinality { get; internal set; }


        /// <summary>
        /// Gets or sets the parent level from root member.
        /// </summary>
        public int ParentLevel { get; set; }

        /// <summary>
        /// Gets or sets the parent unique name - <c>null</c> if no parent.
        /// </summary>
        public string ParentUniqueName { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// This flag, when specified, allows the display of additional data values that are associated with
        /// measures that are filtered out by the Cube Slice property.         
        /// </summary>
        public int? Scope { get; set; }

        #endregion
    }
}
