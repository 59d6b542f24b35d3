// A stand-in for Excel-DNA's marker values (Excel-DNA is not served), written from the Excel add-in
// in 017: the host passes ExcelMissing for an omitted optional argument and ExcelEmpty for an empty
// cell.
namespace ExcelDna.Integration
{
    public sealed class ExcelMissing
    {
        public static readonly ExcelMissing Value = new ExcelMissing();

        private ExcelMissing() { }
    }

    public sealed class ExcelEmpty
    {
        public static readonly ExcelEmpty Value = new ExcelEmpty();

        private ExcelEmpty() { }
    }
}
