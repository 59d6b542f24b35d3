/*
 * Plain record of a level's names, caption and description, its depth, member count, origin and
 * ordering property, and the unique names of its hierarchy and dimension.
 */
namespace Synetors.Olap.Core.Data
{
    internal class Level : ICoreOlapElement
    {
        #region ICoreOlapElement Members

        public string Name { get; set; }

        public string Caption { get; set; }

        public string UniqueName { get; set; }

        public string Description { get; set; }

        public int Depth { get; set; }

        public string HierarchyUniqueName { get; set; }

        public string DimensionUniqueName { get; set; }

        public int MembersCount { get; set; }

        public int LevelOrigin { get; set; }

        public string LevelOrderingProperty { get; set; }

        #endregion
    }
}
