/*
 * Writes a worksheet's mergeCells element on save, while loading it does nothing here. Save sets
 * count to the number of merged regions and adds one empty mergeCell child per region. It then
 * pushes a ListContext holding the regions, in that same order, onto the context stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.Elements
{
    internal class MergeCellsElement : XLSXElementBase
    {
        public const string LocalName = "mergeCells";
        public const string QualifiedName = "http://schemas.openxmlformats.org/spreadsheetml/2006/main/mergeCells";

        private const string CountAttributeName = "count";

        /// <summary>
        /// Loading is a no-op, so this element reads no merged regions.
        /// </summary>
        protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
        {
        }

        protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
        {
            Worksheet worksheet = manager.ContextStack[typeof(Worksheet)] as Worksheet;
            if (worksheet == null)
                return;

            string countString = XmlElementBase.GetXmlString(worksheet.MergedCellsRegions.Count, DataType.UInt);

            XmlElementBase.AddAttribute(element, CountAttributeName, countString);

            List<WorksheetMergedCellsRegion> mergedCellsRegions = new List<WorksheetMergedCellsRegion>(worksheet.MergedCellsRegions.Count);

            for (int i = 0; i < worksheet.MergedCellsRegions.Count; i++)
            {
                XmlElementBase.AddElement(element, "http://schemas.openxmlformats.org/spreadsheetml/2006/main/mergeCell");
                mergedCellsRegions.Add(worksheet.MergedCellsRegions[i]);
            }

            ListContext<WorksheetMergedCellsRegion> mergedCellsListContext = new ListContext<WorksheetMergedCellsRegion>(mergedCellsRegions);
            // The list has one entry per mergeCell element added above, at the same index, and
            // stays on the context stack after this method returns.
            manager.ContextStack.Push(mergedCellsListContext);
        }
    }
}
