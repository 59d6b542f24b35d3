/*
 * Loads a sheet of an in-memory Excel workbook into flat data items and then pivots them. The
 * workbook is built with ClosedXML and handed to the connection settings as a stream. The settings
 * load it asynchronously, and the test waits on ItemsSourceChanged before it checks the row type
 * made for the sheet. The same settings then feed a flat data source, and the test waits for a
 * pivot cell it can check.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading;
using ClosedXML.Excel;
using Synetors.Olap;
using Synetors.Olap.Data;
using Synetors.Olap.Excel;
using Synetors.Olap.FlatData;
using Xunit;

namespace Synetors.Misc.Tests
{
    // The OLAP container is created on first use without a lock, so the OLAP tests run one at a time.
    [Collection("Olap")]
    public class ExcelFlatDataTests
    {
        /// <summary>
        /// Puts a decoy sheet in front of "Sales", so the test fails if the settings read the first
        /// sheet instead of the named one.
        /// </summary>
        private static MemoryStream Workbook()
        {
            var stream = new MemoryStream();
            using (var book = new XLWorkbook())
            {
                book.Worksheets.Add("Notes").Cell(1, 1).Value = "not this one";
                var sheet = book.Worksheets.Add("Sales");
                object[][] rows =
                {
                    new object[] { "Region", "Product", "Amount", "Sold" },
                    new object[] { "North", "Tea", 2, new DateTime(2024, 3, 1) },
                    new object[] { "North", "Tea", 3.5, new DateTime(2024, 3, 2) },
                    new object[] { "South", "Tea", 11, new DateTime(2024, 3, 3) },
                };
                // ClosedXML cells are 1-based, so row and column indexes are shifted by one.
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        sheet.Cell(r + 1, c + 1).Value = XLCellValue.FromObject(rows[r][c]);
                book.SaveAs(stream);
            }
            // SaveAs leaves the position at the end of the stream, so it is rewound before the
            // reader gets it.
            stream.Position = 0;
            return stream;
        }

        [Fact]
        public void S43_WorksheetRowsBecomeTypedFlatDataThatPivots()
        {
            // The base SynchronizationContext runs posted callbacks on the thread pool, so this
            // thread can block on the waits below without stopping them.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var settings = new ExcelDataConnectionSettings { WorksheetName = "Sales" };
            var loaded = new ManualResetEventSlim();
            // Subscribing before FileStream is assigned means a load that ends quickly still sets
            // the event.
            settings.ItemsSourceChanged += (s, e) => loaded.Set();

            settings.FileStream = Workbook();

            Assert.True(loaded.Wait(TimeSpan.FromSeconds(20)));
            var items = settings.ItemsSource.Cast<object>().ToList();
            Type rowType = items[0].GetType();
            // The header row supplies the property names; Amount mixes whole and fractional
            // numbers (2, 3.5, 11) and still comes out as double.
            Assert.Equal(new[] { typeof(string), typeof(string), typeof(double), typeof(DateTime) }, rowType.GetProperties().Select(p => p.PropertyType));
            // items[1] is the second data row, since the header row is not an item.
            Assert.Equal(new DateTime(2024, 3, 2), rowType.GetProperty("Sold").GetValue(items[1]));
            Assert.Equal("M/d/yyyy", ((DisplayFormatAttribute)rowType.GetProperty("Sold").GetCustomAttributes(typeof(DisplayFormatAttribute), false).Single()).DataFormatString);

            var dataSource = new FlatDataSource
            {
                ConnectionSettings = settings,
                Cube = DataSourceBase.GenerateInitialCube("ExcelData"),
                Rows = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount"),
            };
            var done = new ManualResetEventSlim();
            object northTea = null;
            // ResultChanged can fire more than once; the handler waits until the North/Tea cell
            // exists and holds a non-string value.
            dataSource.ResultChanged += (s, e) =>
            {
                IResult result = dataSource.Result;
                int r = result.RowAxis.Tuples.Select(t => t.Members[0].Caption).ToList().IndexOf("North");
                int c = result.ColumnAxis.Tuples.Select(t => t.Members[0].Caption).ToList().IndexOf("Tea");
                if (r >= 0 && c >= 0 && result.Cells[r, c] != null && !(result.Cells[r, c].Value is string))
                {
                    northTea = result.Cells[r, c].Value;
                    done.Set();
                }
            };
            dataSource.LoadSchemaAsync();

            Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            // North/Tea sums its two rows: 2 + 3.5 = 5.5.
            Assert.Equal(5.5, Convert.ToDouble(northTea));
        }
    }
}
