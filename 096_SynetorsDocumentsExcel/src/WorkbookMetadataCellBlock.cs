/*
 * Immutable pairing of a short block index with an array of metadata items; copies of the struct
 * share the same array, so changing an element is visible through every copy.
 */
namespace Synetors.Documents.Excel
{
    internal struct WorkbookMetadataCellBlock
    {
        public readonly short BlockIndex;
        public readonly WorkbookMetadataItem[] Items;

        #region Constructor

        public WorkbookMetadataCellBlock(short blockIndex, WorkbookMetadataItem[] items)
        {
            this.BlockIndex = blockIndex;
            this.Items = items;
        }

        #endregion // Constructor
    }
}
