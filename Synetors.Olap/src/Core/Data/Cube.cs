/*
 * Plain record of a cube's catalog name, name, type, caption, description and its last-processed
 * and last-updated timestamps.
 */
using System;

namespace Synetors.Olap.Core.Data
{
    internal class Cube : ICoreOlapElement
    {
        #region ICoreOlapElement Members

        public string CatalogName { get; set; }
        public string Name { get; set; }
        public CubeType CubeType { get; set; }
        public string Caption { get; set; }
        public DateTime LastProcessed { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// The interface's unique name is Name itself, so reading or setting it through
        /// ICoreOlapElement reads or changes Name.
        /// </summary>
        string ICoreOlapElement.UniqueName
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        #endregion
    }
}
