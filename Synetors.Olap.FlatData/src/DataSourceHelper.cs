using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using Synetors.Olap.FlatData;


namespace Synetors.Olap.FlatData
{
    /// <summary>
    /// This class provides some basic functionality for data retrieval from a datasource that should be cast to IEnumerable.
    /// </summary>
    public class DataSourceHelper
    {
        /// <summary>
        /// The internal IEnumerable collection
        /// </summary>
        private IEnumerable _dataSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceHelper"/> class.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        public DataSourceHelper(IEnumerable dataSource)
        {
            this._dataSource = dataSource;
            // Resolved once from the source as it is now; items added later with another type do
            // not change it.
            this.CachedType = DataSourceHelper.ResolveItemType(dataSource);
        }

        /// <summary>
        /// Gets the resolved type of the collection items.
        /// </summary>
        /// <value>The type of the cached.</value>
        public Type CachedType { get; private set; }

        /// <summary>
        /// A plain IList is counted directly; any other sequence is enumerated in full on every
        /// read, so the cost grows with the record count.
        /// </summary>
        public int TotalRecordCount
        {
            get
            {
                if (this.IListData != null)
                {
                    return this.IListData.Count;
                }
                else
                {
                    int totalCount = 0;
                    foreach (var item in _dataSource)
                    {
                        totalCount++;
                    }
                    return totalCount;
                }
            }
        }

        protected IList IListData
        {
            get
            {
                return _dataSource as IList;
            }
        }
        /// <summary>
        /// Resolves the type of the items in a data source.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <returns></returns>
        public static Type ResolveItemType(IEnumerable dataSource)
        {
            Type firstItemType = null;
            Type bestTypeGuess = null;
            // Only the first item is read from this enumerator; it is not reset, so the source is
            // enumerated again wherever records are read.
            IEnumerator dataSourceEnumerator = dataSource.GetEnumerator();
            if (dataSourceEnumerator == null)
            {
                throw new InvalidEnumeratorException(SR.GetString("InvalidEnumeratorException"));
            }

            // An empty source, or one whose first item is null, leaves firstItemType null, and the
            // generic arguments then decide the type.
            if (dataSourceEnumerator.MoveNext())
            {
                var firstItem = dataSourceEnumerator.Current;
                if (firstItem != null)
                {
                    firstItemType = firstItem.GetType();
                }
            }

            Type dataSourceType = dataSource.GetType();
            if (dataSourceType.IsGenericType)
            {
                Type[] gAs = dataSourceType.GetGenericArguments();
                if (gAs.Length > 0)
                {
                    foreach (var item in gAs)
                    {
                        // A generic argument equal to the first item's runtime type wins;
                        // otherwise the first argument is used, so for a two-argument generic
                        // source with no match, gAs[0] is taken.
                        if (item == firstItemType)
                        {
                            bestTypeGuess = item;
                        }
                    }

                    if (bestTypeGuess == null)
                    {
                        bestTypeGuess = gAs[0];
                    }
                }
            }
            else
            {
                // For a non-generic source, the enumerator's own generic arguments are tried the
                // same way.
                Type dataList = dataSourceEnumerator.GetType();
                if (dataList.IsGenericType)
                {
                    Type[] dataListAs = dataList.GetGenericArguments();
                    if (dataListAs.Length > 0)
                    {
                        foreach (var item in dataListAs)
                        {
                            if (item == firstItemType)
                            {
                                bestTypeGuess = item;
                            }
                        }

                        if (bestTypeGuess == null)
                        {
                            bestTypeGuess = dataListAs[0];
                        }
                    }
                }
            }

            // When both the first item's type and a generic guess exist, the first item's runtime
            // type is kept, so a derived item type wins over a base type argument.
            Type type;
            if (firstItemType != null    
                && bestTypeGuess == null)
            {
                type = firstItemType;
            }
            else if (firstItemType == null                
                && bestTypeGuess != null)
            {
                type = bestTypeGuess;
            }
            else
            {
                type = firstItemType;
            }

            // A null result means no properties, so GetDataProperties returns an empty array.
            if (type != null && type != typeof(object))
            {
                // The following is added to correct the issue with list being cast to entity.
                // RIA and non-RIA objects should not be considered as child to the RIA entity type;
                if (type.FullName == @"System.Windows.Ria.Entity"
                    || type.FullName == @"System.ServiceModel.DomainServices.Client.Entity")
                {
                    type = null;
                }
            }

            return type;
        }

        /// <summary>
        /// Gets the data properties.
        /// </summary>
        /// <returns></returns>
        public PropertyInfo[] GetDataProperties()
        {
            if (this.CachedType == null)
            {
                return new PropertyInfo[0];
            }

            // Only public instance properties are returned, as GetProperties with no binding flags
            // gives.
            return this.CachedType.GetProperties();
        }

        /// <summary>
        /// Gets the record.
        /// </summary>
        /// <param name="recordIndex">Index of the record.</param>
        /// <returns></returns>
        public object GetRecord(int recordIndex)
        {
            if (this._dataSource != null)
            {
                if (this.IListData != null)
                {
                    // The IList indexer decides what happens for an out-of-range index; the
                    // enumerated path returns null instead.
                    return this.IListData[recordIndex];
                }
                else
                {
                    int counter = 0;
                    // This walk is linear, so reading every record this way costs quadratic time
                    // overall.
                    foreach (object dataItem in this._dataSource)
                    {
                        if (counter == recordIndex)
                        {
                            return dataItem;
                        }

                        counter++;
                    }
                }
            }
            return null;
        }

    }
}
