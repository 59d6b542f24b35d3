/*
 * Plain record of a hierarchy's names, caption and description, plus its default and all members,
 * its dimension's unique name, its origin and its display folder.
 */
namespace Synetors.Olap.Core.Data
{
    internal class Hierarchy : ICoreOlapElement
    {
        #region ICoreOlapElement Members

        public string Name { get; set; }

        public string UniqueName { get; set; }

        public string Caption { get; set; }

        public string Description { get; set; }

        public string DefaultMember { get; set; }

        public string AllMember { get; set; }

        public string DimensionUniqueName { get; set; }

        public HierarchyOrigin HierarchyOrigin { get; set; }

        public string HierarchyDisplayFolder { get; set; }

        #endregion
    }
}
