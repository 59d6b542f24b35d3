/*
 * Plain record of a catalog's name, unique name, caption and description, exposed through
 * ICoreOlapElement.
 */
namespace Synetors.Olap.Core.Data
{
    internal class Catalog : ICoreOlapElement
    {
        #region ICoreOlapElement Members

        public string Name { get; set; }

        public string UniqueName { get; set; }

        public string Caption { get; set; }

        public string Description { get; set; }

        #endregion
    }
}
