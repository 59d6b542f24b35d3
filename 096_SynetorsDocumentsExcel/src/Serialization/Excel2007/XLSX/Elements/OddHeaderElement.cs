/*
 * Moves a worksheet's odd-page header text between the oddHeader element and the PrintOptions
 * found on the serialization context stack. Load needs a ChildDataItem wrapping a Worksheet as
 * well as a PrintOptions on the stack. Save needs a Worksheet and a PrintOptions.
 */
using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.Elements
{
    internal class OddHeaderElement : XLSXElementBase
    {
        public const string LocalName = "oddHeader";
        public const string QualifiedName = "http://schemas.openxmlformats.org/spreadsheetml/2006/main/oddHeader";

        protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
        {
            ChildDataItem parentChildItem = manager.ContextStack[typeof(ChildDataItem)] as ChildDataItem;
            if (parentChildItem == null)
                return;

            Worksheet worksheet = parentChildItem.Data as Worksheet;
            if (worksheet == null)
                return;

            string header = (string)XmlElementBase.GetValue(value, DataType.String, string.Empty);

            PrintOptions printOptions = manager.ContextStack[typeof(PrintOptions)] as PrintOptions;
            // If no PrintOptions is on the stack, the text just read is discarded.
            if (printOptions == null)
                return;

            printOptions.Header = header;
        }

        protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
        {
            Worksheet worksheet = manager.ContextStack[typeof(Worksheet)] as Worksheet;
            if (worksheet == null)
                return;

            PrintOptions printOptions = manager.ContextStack[typeof(PrintOptions)] as PrintOptions;
            if (printOptions == null)
                return;

            // The header is passed back through the ref value, and it may be null if Header was
            // never set.
            value = printOptions.Header;
        }
    }
}
