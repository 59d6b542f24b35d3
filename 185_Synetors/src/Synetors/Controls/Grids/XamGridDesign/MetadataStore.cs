/*
 * Declares part of a designer metadata class implementing IProvideAttributeTable, with an empty
 * public parameterless constructor.
 */
namespace Synetors.Controls.Grids.XamGridDesign
{
    using Microsoft.Windows.Design.Metadata;

    internal partial class MetadataStore : IProvideAttributeTable
    {
        #region Constructors

        public MetadataStore()
        {
        }

        #endregion // Constructors

    }


}
