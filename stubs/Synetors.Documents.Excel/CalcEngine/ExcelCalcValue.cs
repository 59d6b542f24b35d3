// Part of the stand-in for the Synetors Excel workbook, written from 169's calls: the conversion of
// a date serial number into a date in the workbook's date system.
using System;

namespace Synetors.Documents.Excel.CalcEngine
{
    public static class ExcelCalcValue
    {
        /// <summary>
        /// Serial 1 is 1 January 1900 (or 2 January 1904 in the 1904 system); the fraction is the
        /// time of day. The 1900 system counts a 29 February 1900 as day 60, which has no date, so
        /// later serials are one day behind the count. A negative serial or day 60 gives null.
        /// </summary>
        public static DateTime? ExcelDateToDateTime(Workbook workbook, double excelDate)
        {
            if (excelDate < 0)
                return null;
            if (workbook != null && workbook.Use1904DateSystem)
                return new DateTime(1904, 1, 1).AddDays(excelDate);
            if (excelDate >= 60 && excelDate < 61)
                return null;
            return new DateTime(1899, 12, 31).AddDays(excelDate < 60 ? excelDate : excelDate - 1);
        }
    }
}
