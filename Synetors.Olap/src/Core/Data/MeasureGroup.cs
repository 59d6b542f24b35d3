/*
 * Plain record of a measure group's name, caption and description, and the names of the cube and
 * catalog it belongs to.
 */
namespace Synetors.Olap.Core.Data
{
    internal class MeasureGroup : ICoreOlapElement
    {
        #region ICoreOlapElement Members
        
        public string Description { get; set; }
        
        public string Name { get; set; }
        
        public string Caption { get; set; }
        
        public string CubeName { get; set; }
        
        public string CatalogName { get; set; }

        /// <summary>
        /// The unique name seen through ICoreOlapElement is Name itself; setting it renames the
        /// group.
        /// </summary>
        string ICoreOlapElement.UniqueName
        {
            get { return this.Name; }
            set { this.Name = value; }
        }
        #endregion
    }
}
