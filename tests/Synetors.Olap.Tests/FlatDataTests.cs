using System;
using System.Collections;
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
        private static readonly List<Sale> Sales = new List<Sale>
        {
            new Sale { Region = "North", Product = "Tea", Amount = 2 },
            new Sale { Region = "North", Product = "Tea", Amount = 3 },
            new Sale { Region = "North", Product = "Milk", Amount = 7 },
            new Sale { Region = "South", Product = "Tea", Amount = 11 },
        };

        /// <summary>
        /// Pivots the items as the pivot grid does and returns the cell at the row and column captions,
        /// once a result holds both (the areas are laid out one after the other).
        /// </summary>
        private static object Cell(IEnumerable items, string cube, CubeMetadata settings, string row, string column, out IResult result)
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var dataSource = new FlatDataSource
            {
                ItemsSource = items,
                Cube = DataSourceBase.GenerateInitialCube(cube),
                Rows = DataSourceBase.GenerateInitialItems("[Region].[Region]"),
                Columns = DataSourceBase.GenerateInitialItems("[Product].[Product]"),
                Measures = DataSourceBase.GenerateInitialItems("Amount"),
            };
            if (settings != null)
            {
                dataSource.CubesSettings.Add(settings);
            }
            Func<ITuple, string> caption = t => t.Members[0].Caption;
            var done = new ManualResetEventSlim();
            dataSource.ResultChanged += (s, e) =>
            {
                if (dataSource.Result.RowAxis.Tuples.Any(t => caption(t) == row) && dataSource.Result.ColumnAxis.Tuples.Any(t => caption(t) == column))
                {
                    done.Set();
                }
            };
            dataSource.LoadSchemaAsync();
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            result = dataSource.Result;
            var rows = result.RowAxis.Tuples.Select(caption).ToList();
            var columns = result.ColumnAxis.Tuples.Select(caption).ToList();
            return result.Cells[rows.IndexOf(row), columns.IndexOf(column)].Value;
        }

        [Theory]
        [InlineData(AggregatorType.Sum, 5.0)]
        [InlineData(AggregatorType.Count, 2.0)]
        [InlineData(AggregatorType.Average, 2.5)]
        public void S37_FlatDataCubeAggregatesAmountsByRowAndColumnMembers(AggregatorType aggregatorType, double expected)
        {
            var settings = new CubeMetadata { DataTypeFullName = typeof(Sale).FullName, DisplayName = "Sale" };
            settings.DimensionSettings.Add(new DimensionMetadata { SourcePropertyName = "Amount", DisplayName = "Amount", AggregatorType = aggregatorType });
            IResult result;
            Assert.Equal(expected, Convert.ToDouble(Cell(Sales, "Sale", settings, "North", "Tea", out result)));
        }

        [Fact]
        public void S36_ResultTupleIsFoundByItsMembersUniqueNames()
        {
            IResult result;
            Cell(Sales, "Sale", null, "South", "Tea", out result);
            var axis = result.RowAxis;
            ITuple south = axis.Tuples.Single(t => t.Members[0].Caption == "South");
            IMember member = south.Members[0];
            var copy = new Synetors.Olap.Data.Base.Tuple(new OlapElementCollection<IMember>(new List<IMember>
            {
                new Synetors.Olap.Data.Base.Member(member.Name, member.UniqueName, member.Caption, member.ParentUniqueName, "", member.LevelDepth, member.ParentLevel, 0, false, false, false)
            }));
            Assert.Equal(axis.Tuples.IndexOf(south), axis.GetTupleIndex(copy));
        }

        [Fact]
        public void S35_RowsOfAnEmittedTypePivotLikeAnyItems()
        {
            var builder = new DynamicTypeBuilder { DynamicAssemblyName = "SalesRows", DynamicTypeName = "SaleRow" };
            Type rowType = builder.GenerateType(new List<DynamicTypePropertyInfo>
            {
                new DynamicTypePropertyInfo { PropertyName = "Region", PropertyType = typeof(string) },
                new DynamicTypePropertyInfo { PropertyName = "Product", PropertyType = typeof(string) },
                new DynamicTypePropertyInfo { PropertyName = "Amount", PropertyType = typeof(double) },
            });
            var rows = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(rowType));
            foreach (Sale sale in Sales)
            {
                object row = Activator.CreateInstance(rowType);
                rowType.GetProperty("Region").SetValue(row, sale.Region);
                rowType.GetProperty("Product").SetValue(row, sale.Product);
                rowType.GetProperty("Amount").SetValue(row, sale.Amount);
                rows.Add(row);
            }
            IResult result;
            Assert.Equal(7.0, Convert.ToDouble(Cell(rows, "SaleRow", null, "North", "Milk", out result)));
        }
    }
}
