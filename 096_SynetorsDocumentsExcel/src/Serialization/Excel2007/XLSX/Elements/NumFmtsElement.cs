/*
 * Writes the numFmts element from the manager's NumberFormats list, while Load does nothing. Save
 * pushes a ListContext over that list, sets count to its size and adds that many empty numFmt
 * children.
 */
using System.Collections.Generic;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.Elements
{
    internal class NumFmtsElement : XLSXElementBase
    {
        public const string LocalName = "numFmts";
        public const string QualifiedName = "http://schemas.openxmlformats.org/spreadsheetml/2006/main/numFmts";

        protected override void Load(Excel2007WorkbookSerializationManager manager,
            ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
        {
        }

        protected override void Save(Excel2007WorkbookSerializationManager manager,
            ExcelXmlElement element, ref string value)
        {
            List<NumberFormatInfo> numFmts = manager.NumberFormats;

            // The context is pushed before the children are added, with one list entry for each
            // numFmt element created below.
            manager.ContextStack.Push(new ListContext<NumberFormatInfo>(numFmts));

            int cellStylesCount = numFmts.Count;

            XmlElementBase.AddAttribute(element, "count", XmlElementBase.GetXmlString(cellStylesCount, DataType.Integer));
            XmlElementBase.AddElements(element, "http://schemas.openxmlformats.org/spreadsheetml/2006/main/numFmt", cellStylesCount);
        }
    }
}
