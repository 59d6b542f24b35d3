/*
 * Plain record of a dimension's names, caption, description and type; DimensionType can be set
 * only within the assembly.
 */
namespace Synetors.Olap.Core.Data
{
    internal class Dimension : ICoreOlapElement
    {
        #region ICoreOlapElement Members

        public string Name { get; set; }

        public string UniqueName { get; set; }

        public string Caption { get; set; }

        public DimensionType DimensionType { get; internal set; }

        public string Description { get; set; }

        #endregion
    }
}
