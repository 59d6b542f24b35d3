/*
 * Supplies placeholder items through the create-item callback: CreateItem ignores the array and
 * index, and returns whatever CreatePlaceholderCallback builds, or null when no callback is set.
 */
using System;
using Synetors.Collections;

namespace Synetors.Windows.DataPresenter.DataSources
{
    internal class AsyncPagingDataSourceSparseArray : SparseArray, ICreateItemCallback
    {
        internal AsyncPagingDataSourceSparseArray() : base() { }
        internal Func<DynamicDataItem> CreatePlaceholderCallback { get; set; }
        public object CreateItem(SparseArray array, int relativeIndex)
        {
            if (this.CreatePlaceholderCallback != null)
            {
                return this.CreatePlaceholderCallback();
            }
            return null;
        }
    }
}
