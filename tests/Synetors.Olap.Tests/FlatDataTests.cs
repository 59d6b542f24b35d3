using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Synetors.Olap.Data;
using Synetors.Olap.FlatData;
using Xunit;

namespace Synetors.Olap.Tests
{
    public class Sale
    {
        public string Region { get; set; }
        public string Product { get; set; }
        public double Amount { get; set; }
    }

    public class FlatDataTests
    {
        [Fact]
        public void S37_FlatDataCubeSumsAmountsByRowAndColumnMembers()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var sales = new List<Sale>
            {
                new Sale { Region = "North", Product = "Tea", Amount = 2 },
                new Sale { Region = "North", Product = "Tea", Amount = 3 },
                new Sale { Region = "North", Product = "Milk", Amount = 7 },
                new Sale { Region = "South", Product = "Tea", Amount = 11 },
            };
            var dataSource = new FlatDataSource
            {
                ItemsSource = sales,
                Cube = DataSourceBase.GenerateInitialCube("Sale"),
                Rows = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount"),
            };
            var done = new ManualResetEventSlim();
            dataSource.ResultChanged += (s, e) => done.Set();
            // As the pivot grid does when its data source is set.
            dataSource.LoadSchemaAsync();
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            IResult result = dataSource.Result;
            var rows = result.RowAxis.Tuples.Select(t => t.Members[0].Caption).ToList();
            var columns = result.ColumnAxis.Tuples.Select(t => t.Members[0].Caption).ToList();
            Assert.Equal(5.0, Convert.ToDouble(result.Cells[rows.IndexOf("North"), columns.IndexOf("Tea")].Value));
        }
    }
}
