// A stand-in for the Synetors data-source contracts that the DataPresenter's data sources (186)
// implement: the dynamic data item the grid asks whether its data has arrived (as 102's DataRecord
// does), the asynchronous paging source and its consumer (the grid), and the sparse array whose
// slots are filled on first read; written from the members 102 and 186 call.
using System;
using System.Collections;
using System.Collections.Generic;
using Synetors.Windows.Controls;

namespace Synetors.Windows.DataSources
{
    public interface IDynamicDataItem
    {
        bool IsDataAvailable { get; }
    }

    public enum AsyncPagingDataSourceStatus { Initializing, Ready }

    public interface IAsyncPagingDataSource
    {
        AsyncPagingDataSourceStatus Status { get; }
        bool RegisterConsumer(IAsyncPagingDataSourceConsumer consumerToRegister);
        bool UnregisterConsumer(IAsyncPagingDataSourceConsumer consumerToUnregister);
        void OnFilterCriteriaChanged(IEnumerable<Tuple<string, Type, ConditionGroup>> filterCriteria, LogicalOperator overallLogicalOperator);
        bool GetIsSpecialFilterOperandSupported(SpecialFilterOperandBase specialFilterOperand);
        ComparisonOperatorFlags GetSupportedComparisonOperators();
        bool IsDistinctValuesSupported { get; }
    }

    public interface IAsyncPagingDataSourceConsumer
    {
        void OnDataSourceStatusChanged(AsyncPagingDataSourceStatus newStatus);
        List<Tuple<string, Type>> GetRequestedFieldNamesAndTypes();
        int GetFirstVisibleIndex();
    }
}

namespace Synetors.Collections
{
    /// <summary>
    /// Creates the item for a slot that holds none yet.
    /// </summary>
    public interface ICreateItemCallback
    {
        object CreateItem(SparseArray array, int relativeIndex);
    }

    /// <summary>
    /// The suite's sparse item array: slots may be empty (null) until read through GetItem, which
    /// fills them from the callback.
    /// </summary>
    public class SparseArray
    {
        private readonly List<object> _items = new List<object>();

        public int Count { get { return _items.Count; } }

        public object this[int index] { get { return _items[index]; } }

        public void Insert(int index, object item) { _items.Insert(index, item); }

        public void Clear() { _items.Clear(); }

        /// <summary>
        /// Grows the array to count slots, the new ones empty.
        /// </summary>
        public void Expand(int count)
        {
            while (_items.Count < count)
                _items.Add(null);
        }

        public object GetItem(int index, ICreateItemCallback callback)
        {
            if (_items[index] == null && callback != null)
                _items[index] = callback.CreateItem(this, index);
            return _items[index];
        }

        public int IndexOf(object item) { return item == null ? -1 : _items.IndexOf(item); }

        public bool Contains(object item) { return this.IndexOf(item) >= 0; }

        public IEnumerator GetEnumerator(ICreateItemCallback callback)
        {
            for (int i = 0; i < _items.Count; i++)
                yield return this.GetItem(i, callback);
        }
    }

    public interface ISparseArrayItem
    {
        object GetOwnerData(SparseArray context);

        void SetOwnerData(object ownerData, SparseArray context);
    }
}
