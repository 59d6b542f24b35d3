/*
 * Drives LocalDataSource and its providers over the five-row Sales data with no UI dispatcher.
 * QueueContext collects the callbacks the source hands to its execution context, and the tests
 * force work with FlushAutoRefresh instead of running the queue. RecordingNotifier turns update
 * notifications into strings so a test can assert which kind arrived and at which row. Further
 * tests cover summary calculators, filter expressions and the OData filter parser, edit tracking
 * with undo, redo and commits, and the TransactionService on its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Synetors.Controls.DataSource;
using Synetors.Controls.DataSource.Transactions;
using Xunit;

namespace Synetors.Controls.Tests
{
    public class Sale
    {
        public int Id { get; set; }
        public string Region { get; set; }
        public string Product { get; set; }
        public double Amount { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// Queues actions like a dispatcher; Run drains them on the test thread.
    /// </summary>
    public class QueueContext : IDataSourceExecutionContext
    {
        /// <summary>
        /// All access is under a lock on the queue itself.
        /// </summary>
        private readonly Queue<DataSourceExecutionContextExecuteCallback> _queue = new Queue<DataSourceExecutionContextExecuteCallback>();

        public void Execute(DataSourceExecutionContextExecuteCallback callback) { lock (_queue) _queue.Enqueue(callback); }
        public void EnqueueAction(DataSourceExecutionContextExecuteCallback callback) { Execute(callback); }
        /// <summary>
        /// The delay is ignored; a delayed callback simply joins the queue in order.
        /// </summary>
        public void ExecuteDelayed(DataSourceExecutionContextExecuteCallback callback, int delayMilliseconds) { Execute(callback); }

        /// <summary>
        /// Each callback runs outside the lock, so it can queue more work, which the same loop then
        /// runs. Run returns only once the queue is empty.
        /// </summary>
        public void Run()
        {
            while (true)
            {
                DataSourceExecutionContextExecuteCallback next;
                lock (_queue)
                {
                    if (_queue.Count == 0) return;
                    next = _queue.Dequeue();
                }
                next();
            }
        }
    }

    public class RecordingNotifier : IDataSourceUpdateNotifier
    {
        /// <summary>
        /// Calls are recorded in arrival order, e.g. "insert 1" or "set 2"; range actualization is
        /// recorded as "range start-end".
        /// </summary>
        public List<string> Calls = new List<string>();
        public void RangeActualized(int startIndex, int endIndex) { Calls.Add("range " + startIndex + "-" + endIndex); }
        public void NotifySetItem(int index, object oldItem, object newItem) { Calls.Add("set " + index); }
        public void NotifyClearItems() { Calls.Add("clear"); }
        public void NotifyInsertItem(int index, object newItem) { Calls.Add("insert " + index); }
        public void NotifyRemoveItem(int index, object oldItem) { Calls.Add("remove " + index); }
    }

    public class DataSourceTests
    {
        public DataSourceTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test.
            MonoWindowsBase.Ensure();
        }

        /// <summary>
        /// Amounts 30, 50, 20, 5 and 8 total 113; East holds ids 2, 3 and 5, and West ids 1 and 4.
        /// Ids 1, 4 and 5 share the first date, id 2 is a month later and id 3 a year later.
        /// </summary>
        internal static ObservableCollection<Sale> Sales()
        {
            var d = new DateTime(2024, 3, 15);
            return new ObservableCollection<Sale>
            {
                new Sale { Id = 1, Region = "West", Product = "Widget", Amount = 30, Date = d },
                new Sale { Id = 2, Region = "East", Product = "Widget", Amount = 50, Date = d.AddMonths(1) },
                new Sale { Id = 3, Region = "East", Product = "Gadget", Amount = 20, Date = d.AddYears(1) },
                new Sale { Id = 4, Region = "West", Product = "Gadget", Amount = 5, Date = d },
                new Sale { Id = 5, Region = "East", Product = "Widget", Amount = 8, Date = d },
            };
        }

        /// <summary>
        /// Each test passes in its own QueueContext, which none of them runs; results come from
        /// calling FlushAutoRefresh.
        /// </summary>
        internal static LocalDataSource Local(System.Collections.IEnumerable items, QueueContext context)
        {
            var ds = new LocalDataSource();
            ds.ExecutionContext = context;
            ds.ItemsSource = items;
            return ds;
        }

        [Fact]
        public void S53_LocalDataSourceFiltersSortsGroupsSummarizesAndFollowsChanges()
        {
            var items = Sales();
            var ds = Local(items, new QueueContext());
            // Rows over 10 are kept, grouped by region and sorted by amount within each group,
            // with a sum per group and one over all rows.
            ds.FilterExpressions.Add(FilterFactory.Instance.Property("Amount").IsGreaterThan(10.0));
            ds.GroupDescriptions.Add(new SortDescription("Region", ListSortDirection.Ascending));
            ds.SortDescriptions.Add(new SortDescription("Amount", ListSortDirection.Descending));
            ds.SummaryDescriptions.Add(new SummaryDescription("Amount", DataSourceSummaryOperand.Sum));
            ds.FlushAutoRefresh();

            // [East] 50 20 [West] 30; the 5 and the 8 are filtered out.
            Assert.Equal(5, ds.ActualCount);
            Assert.Equal(DataSourceRowType.SectionHeader, ds.GetRowType(0));
            var east = (DataSourceSpecialRow)ds.GetItemAtIndex(0);
            Assert.Equal("East", east.GetSectionValue("Region"));
            Assert.Equal(70.0, east.SummaryResults[0].Value);
            Assert.Equal(new object[] { 50.0, 20.0 }, new[] { ds.GetItemPropertyAtIndex(1, "Amount"), ds.GetItemPropertyAtIndex(2, "Amount") });
            Assert.Equal("West", ((DataSourceSpecialRow)ds.GetItemAtIndex(3)).GetSectionValue("Region"));
            Assert.Equal(100.0, ds.GetRootSummaryResults()[0].Value);
            // Indexes count the header rows: East header 0, 50 at 1, 20 at 2, West header 3, then
            // items[0] with 30 at 4.
            Assert.Equal(4, ds.IndexOfItem(items[0]));

            var notifier = new RecordingNotifier();
            ds.UpdateNotifier = notifier;
            // The new East 25 sorts between 50 and 20, so it sits at index 2, adds one row and
            // raises the total to 125.
            items.Add(new Sale { Id = 6, Region = "East", Product = "Gadget", Amount = 25 });
            Assert.Equal(6, ds.ActualCount);
            Assert.Equal(25.0, ds.GetItemPropertyAtIndex(2, "Amount"));
            Assert.Equal(125.0, ds.GetRootSummaryResults()[0].Value);
            // With groups active, the change reaches the notifier as a clear rather than a
            // single-row insert.
            Assert.Contains("clear", notifier.Calls);

            // Without groups a change is passed on at the row it lands on.
            ds.GroupDescriptions.Clear();
            ds.FlushAutoRefresh();
            notifier.Calls.Clear();
            // Rows are now 50, 30, 25, 20 by descending amount, so 40 is inserted at index 1, and
            // that is the only call recorded.
            items.Add(new Sale { Id = 7, Region = "West", Amount = 40 });
            Assert.Equal(new[] { "insert 1" }, notifier.Calls);
        }

        [Fact]
        public void S54_AggregatedProviderFlattensGroupsIntoSummaryRows()
        {
            var context = new QueueContext();
            var ds = Local(Sales(), context);
            ds.GroupDescriptions.Add(new SortDescription("Region", ListSortDirection.Ascending));
            ds.GroupDescriptions.Add(new SortDescription("Product", ListSortDirection.Ascending));
            ds.SummaryDescriptions.Add(new SummaryDescription("Amount", DataSourceSummaryOperand.Sum));
            ds.FlushAutoRefresh();

            var agg = new AggregatedDataProvider();
            agg.TargetDataSource = ds;
            agg.FlushAutoRefresh();

            // Two rows, one per region. Each product sum is a column named product + property +
            // operand, and AmountSum totals the region.
            Assert.Equal(2, agg.ActualCount);
            var east = agg.GetItemAtIndex(0);
            Assert.Equal("East", agg.GetItemValue(east, "Region"));
            // East: 50 + 20 + 8 = 78, of which Gadget 20 and Widget 58; West: 30 + 5 = 35, Gadget
            // 5.
            Assert.Equal(78.0, agg.GetItemValue(east, "AmountSum"));
            Assert.Equal(20.0, agg.GetItemValue(east, "GadgetAmountSum"));
            Assert.Equal(58.0, agg.GetItemValue(east, "WidgetAmountSum"));
            var west = agg.GetItemAtIndex(1);
            Assert.Equal(35.0, agg.GetItemValue(west, "AmountSum"));
            Assert.Equal(5.0, agg.GetItemValue(west, "GadgetAmountSum"));

            // A flat provider joins the sales to a second source on Region.
            var targets = Local(new[] { new RegionTarget { Region = "East", Target = 100 }, new RegionTarget { Region = "West", Target = 40 } }, context);
            targets.FlushAutoRefresh();
            var sales = Local(Sales(), context);
            sales.FlushAutoRefresh();
            var flat = new FlatDataProvider();
            flat.TargetDataSource = sales;
            flat.RightDataSource = targets;
            flat.LeftJoinProperty = "Region";
            flat.RightJoinProperty = "Region";
            // A left join keeps each sale once, in source order, with Target taken from the
            // matching region's row.
            flat.JoinType = FlatDataProviderJoinType.Left;
            flat.FlushAutoRefresh();
            Assert.Equal(5, flat.ActualCount);
            var sourceRows = Sales();
            for (int i = 0; i < 5; i++)
            {
                var row = flat.GetItemAtIndex(i);
                Assert.Equal(sourceRows[i].Region, flat.GetItemValue(row, "Region"));
                Assert.Equal(sourceRows[i].Amount, Convert.ToDouble(flat.GetItemValue(row, "Amount")));
                Assert.Equal(sourceRows[i].Region == "East" ? 100.0 : 40.0, Convert.ToDouble(flat.GetItemValue(row, "Target")));
            }
        }

        public class RegionTarget
        {
            public string Region { get; set; }
            public double Target { get; set; }
        }

        /// <summary>
        /// Keyed by Area rather than Region, so the join has to use a different property name on
        /// each side.
        /// </summary>
        public class AreaTarget
        {
            public string Area { get; set; }
            public double Target { get; set; }
        }

        [Fact]
        public void S54_FlatProviderJoinsRowsWithoutAKeyAndRightJoinsOnTheRightKey()
        {
            var context = new QueueContext();
            var items = Sales();
            // Region stays null for this sale, so it has no key to match.
            items.Add(new Sale { Id = 6, Amount = 1 });
            var sales = Local(items, context);
            sales.FlushAutoRefresh();
            var targets = Local(new[] { new AreaTarget { Area = "East", Target = 100 } }, context);
            targets.FlushAutoRefresh();
            var flat = new FlatDataProvider();
            flat.TargetDataSource = sales;
            flat.RightDataSource = targets;
            flat.LeftJoinProperty = "Region";
            flat.RightJoinProperty = "Area";
            flat.JoinType = FlatDataProviderJoinType.Left;
            flat.FlushAutoRefresh();

            // The sale with no region is kept, unmatched.
            Assert.Equal(6, flat.ActualCount);
            // The unmatched sale is kept, last at index 5, with its own amount.
            Assert.Equal(1.0, Convert.ToDouble(flat.GetItemValue(flat.GetItemAtIndex(5), "Amount")));

            // A right join is driven by the right rows and their own key.
            flat.JoinType = FlatDataProviderJoinType.Right;
            flat.FlushAutoRefresh();
            // The single right row yields one row, carrying the right row's values and the matched
            // sale's Region.
            Assert.Equal(1, flat.ActualCount);
            var row = flat.GetItemAtIndex(0);
            Assert.Equal("East", flat.GetItemValue(row, "Area"));
            Assert.Equal(100.0, Convert.ToDouble(flat.GetItemValue(row, "Target")));
            Assert.Equal("East", flat.GetItemValue(row, "Region"));
        }

        [Fact]
        public void S55_SummaryCalculatorsFollowAddedAndRemovedItems()
        {
            var items = Sales();
            var ds = Local(items, new QueueContext());
            ds.FlushAutoRefresh();
            var extra = new Sale { Id = 9, Amount = 15 };

            var average = new AverageSummaryCalculator();
            average.BeginCalculation(ds, "Amount");
            foreach (var s in items) average.Aggregate(s);
            ISummaryResult result = average.GetResults();
            // The average of 30, 50, 20, 5 and 8 is 113 / 5 = 22.6. The last argument of ItemAdded
            // and ItemRemoved is the count after the change.
            Assert.Equal(22.6, (double)result.Value, 6);
            result = average.ItemAdded(extra, result, 6);
            // Adding 15 gives 128 / 6 = 21.333…, and removing it again returns 22.6.
            Assert.Equal(21.3333333, (double)result.Value, 6);
            result = average.ItemRemoved(extra, result, 5);
            Assert.Equal(22.6, (double)result.Value, 6);

            var sum = new SumSummaryCalculator();
            sum.BeginCalculation(ds, "Amount");
            // Sum starts from a null previous result, giving the added amount alone.
            Assert.Equal(15.0, sum.ItemAdded(extra, null, 1).Value);

            var min = new MinSummaryCalculator();
            min.BeginCalculation(ds, "Amount");
            foreach (var s in items) min.Aggregate(s);
            result = min.GetResults();
            Assert.Equal(5.0, result.Value);
            // 3 is below the minimum of 5, so it becomes the new result.
            Assert.Equal(3.0, min.ItemAdded(new Sale { Amount = 3 }, result, 6).Value);
            // items[3] holds the current minimum of 5; removing it is expected to mark the summary
            // dirty rather than yield a new minimum.
            min.ItemRemoved(items[3], result, 4);
            Assert.True(min.IsSummaryDirty);
        }

        [Theory]
        [InlineData(FilterExpressionOperatorType.Add, 50.0, 60.0)]
        [InlineData(FilterExpressionOperatorType.Modulo, 50.0, 0.0)]
        [InlineData(FilterExpressionOperatorType.Divide, 50.0, 5.0)]
        public void S56_OperationExpressionsEvaluateArithmetic(FilterExpressionOperatorType op, double amount, double expected)
        {
            var ds = Local(new[] { new Sale { Amount = amount } }, new QueueContext());
            ds.FlushAutoRefresh();
            var expression = new OperationFilterExpression(FilterExpression.Property("Amount"), op, 10.0);
            Assert.Equal(expected, expression.EvaluateWithEnvironment(ds.GetItemAtIndex(0), ds.ActualDataProvider, ds.ActualSchema, null));
        }

        [Fact]
        public void S56_FunctionAndLogicalExpressionsEvaluateAgainstAnItem()
        {
            var ds = Local(Sales(), new QueueContext());
            ds.FlushAutoRefresh();
            // Row 0 is the first sale: West, Widget, 30, in 2024. "West" contains "es", and Widget
            // upper-cased is WIDGET.
            var item = ds.GetItemAtIndex(0);
            var provider = ds.ActualDataProvider;

            var text = FilterExpression.Property("Region").Contains("es").And(
                new FunctionFilterExpression(FilterExpressionFunctionType.ToUpper, FilterExpression.Property("Product")).IsEqualTo("WIDGET"));
            Assert.True(text.MatchWithEnvironment(item, provider, ds.ActualSchema, null));
            Assert.Equal(2024, FilterExpression.Property("Date").Year().Evaluate(item, provider, ds.ActualSchema));
            // IsLessThan is strict, so 30 is not less than 30.
            Assert.False(FilterExpression.Property("Amount").IsLessThan(30).Match(item, provider, ds.ActualSchema));
            // A NaN operand makes every comparison false.
            Assert.False(FilterExpression.Literal(double.NaN).IsNotEqualTo(1.0).Match(item, provider, ds.ActualSchema));
        }

        [Fact]
        public void S57_ODataFilterStringParsesIntoAnExpressionThatFilters()
        {
            // OData syntax: gt means greater than, and startswith takes the property and a quoted
            // prefix.
            var parsed = FilterExpressionParsingHelper.GetFilterExpression("Amount gt 10 and startswith(Region,'E')");
            Assert.Null(parsed.Errors);

            var ds = Local(Sales(), new QueueContext());
            ds.FilterExpressions.Add(parsed.Result);
            ds.FlushAutoRefresh();
            var ids = Enumerable.Range(0, ds.ActualCount).Select(i => ((Sale)ds.GetItemAtIndex(i)).Id).ToArray();
            // Only East sales over 10 remain: ids 2 (50) and 3 (20); id 5 is East but only 8.
            Assert.Equal(new[] { 2, 3 }, ids);

            // A comparison missing its right operand returns no Result and a non-empty Errors
            // string, with no exception.
            var broken = FilterExpressionParsingHelper.GetFilterExpression("Region eq");
            Assert.Null(broken.Result);
            Assert.False(string.IsNullOrEmpty(broken.Errors));
        }

        /// <summary>
        /// Left association makes the first two cases match. (Amount - 10) + 10 = 20 selects id 3,
        /// where grouping to the right would need 40, and (Amount / 10) × 2 = 6 selects id 1, where
        /// the right would need 120. Not binds to the first comparison only, leaving the West sale
        /// over 10. 3000000000 lies beyond Int32 range and must keep its value for all five rows to
        /// pass.
        /// </summary>
        [Theory]
        [InlineData("Amount sub 10 add 10 eq 20", new[] { 3 })]
        [InlineData("Amount div 10 mul 2 eq 6", new[] { 1 })]
        [InlineData("not Region eq 'East' and Amount gt 10", new[] { 1 })]
        [InlineData("Amount lt 3000000000", new[] { 1, 2, 3, 4, 5 })]
        public void S57_OperatorsOfOneLevelAssociateLeftAndLiteralsKeepTheirValue(string filter, int[] expected)
        {
            var ds = Local(Sales(), new QueueContext());
            ds.FilterExpressions.Add(FilterExpressionParsingHelper.GetFilterExpression(filter).Result);
            ds.FlushAutoRefresh();
            Assert.Equal(expected, Enumerable.Range(0, ds.ActualCount).Select(i => ((Sale)ds.GetItemAtIndex(i)).Id).ToArray());
        }

        [Fact]
        public void S58_EditsAreRecordedUndoneRedoneAndCommitted()
        {
            var ds = Local(Sales(), new QueueContext());
            ds.PrimaryKey = new[] { "Id" };
            ds.FlushAutoRefresh();
            // IndexOfKey maps the Id primary key to a row index, here Id 3 with amount 20.
            int row = ds.IndexOfKey(new object[] { 3 });
            Assert.Equal(20.0, ds.GetItemPropertyAtIndex(row, "Amount"));

            // The edit shows in the row at once and is tracked per key and property, which is what
            // Undo and Redo toggle.
            ds.UpdatePropertyAtKey(new object[] { 3 }, "Amount", 99.0);
            Assert.True(ds.HasEdit(new object[] { 3 }, "Amount"));
            Assert.Equal(99.0, ds.GetItemPropertyAtIndex(row, "Amount"));
            ds.Undo();
            Assert.False(ds.HasEdit(new object[] { 3 }, "Amount"));
            Assert.Equal(20.0, ds.GetItemPropertyAtIndex(row, "Amount"));
            ds.Redo();
            Assert.Equal(99.0, ds.GetItemPropertyAtIndex(row, "Amount"));

            // Passing true leaves the commit pending. Its id then reads the aggregated changes,
            // one record with only Amount, and rejecting it restores 20.
            int commit = ds.CommitEdits(true);
            Assert.True(ds.IsPendingCommit(commit));
            var changes = ds.GetAggregatedChanges(commit);
            Assert.Single(changes);
            Assert.Equal(new[] { "Amount" }, changes[0].Keys);
            ds.RejectPendingCommit(commit);
            Assert.False(ds.IsPendingCommit(commit));
            Assert.Equal(20.0, ds.GetItemPropertyAtIndex(row, "Amount"));
        }

        [Fact]
        public void S58_CommitRefreshesTheEditedRowThroughTheUpdateNotifier()
        {
            var ds = Local(Sales(), new QueueContext());
            ds.PrimaryKey = new[] { "Id" };
            ds.FlushAutoRefresh();
            var notifier = new RecordingNotifier();
            ds.UpdateNotifier = notifier;

            ds.UpdatePropertyAtKey(new object[] { 3 }, "Amount", 99.0);
            // Committing with false produces a single set notification at the edited row.
            ds.CommitEdits(false);

            Assert.Equal(new[] { "set " + ds.IndexOfKey(new object[] { 3 }) }, notifier.Calls);
        }

        [Fact]
        public void S58_TransactionServiceKeepsLogAndStateInStep()
        {
            // The constructor's callbacks do nothing and return values unchanged, so only the
            // service's own log and state are under test.
            var service = new TransactionService((to, from) => { }, v => v, null);
            Func<TransactionType, object, Transaction> t = (type, id) => new Transaction { Type = type, ID = id };

            // Undo replays the remaining entries oldest first: the record stays an add.
            service.Add(t(TransactionType.Add, "a"));
            service.Add(t(TransactionType.Update, "a"));
            service.Add(t(TransactionType.Update, "b"));
            // Undo drops the last entry, the update of b, leaving a's add followed by its update.
            service.Undo();
            Assert.Equal(TransactionType.Add, service.GetState("a").TransactionType);

            // Two pending commits accepted in order.
            int first = service.Commit(true, false);
            service.Add(t(TransactionType.Update, "c"));
            int second = service.Commit(true, false);
            service.AcceptCommit(first);
            service.AcceptCommit(second);
            // After both commits are accepted in turn, the second is no longer pending.
            Assert.Null(service.GetPendingCommit(second));

            // A record added and deleted while pending is saved without its pending state.
            service.StartPending();
            service.Add(t(TransactionType.Add, "d"));
            service.Add(t(TransactionType.Delete, "d"));
            // new string builds a separate instance equal to "d", so the lookup has to match by
            // value; both the add and the delete are listed.
            Assert.Equal(2, service.GetPendingTransactions(new string('d', 1)).Length);
            service.EndPending(true);
            // Once EndPending(true) has run, GetState finds nothing for d.
            Assert.Null(service.GetState("d"));

            // Clearing by an equal boxed ID removes the log entries with the state.
            service.Clear(true, null);
            // Clear(true, null) first empties everything, so this update is the only entry, and
            // clearing it leaves nothing to undo.
            service.Add(t(TransactionType.Update, 5));
            service.Clear(false, 5);
            Assert.False(service.CanUndo);
        }
    }
}
