using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;

namespace Synetors.Olap
{
    /// <summary>
    /// The result of an aggregation: its value and the cache kept to extend it with more values.
    /// </summary>
    public interface IAggregationResult
    {
        object Value { get; }

        object Cache { get; }
    }

    /// <summary>
    /// Something that is aggregated: a measure gives its aggregator and reads its value from an item.
    /// </summary>
    public interface IAggregateable
    {
        object GetValue(object instance);

        IAggregator Aggregator { get; set; }
    }

    /// <summary>
    /// An item of an area (rows, columns, filters, measures) of the view model.
    /// </summary>
    public interface IAreaItemViewModel
    {
        object CompareKey { get; }

        string Caption { get; }
    }

    /// <summary>
    /// An axis of a result: its tuples and their index.
    /// </summary>
    public interface IResultAxis
    {
        ReadOnlyCollection<ITuple> Tuples { get; }

        TupleResolver TupleResolver { get; }

        int GetTupleIndex(ITuple tuple);

        int[] MaxDepthAxis { get; }
    }

    /// <summary>
    /// The settings a data provider connects with.
    /// </summary>
    public interface IConnectionSettings
    {
    }

    /// <summary>
    /// Loads the schema, cubes, dimensions, measures and members of a data source.
    /// </summary>
    public interface IDataProvider
    {
        IConnectionSettings ConnectionSettings { get; }

        event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted;

        event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;

        event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;

        event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;

        event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupsCompleted;

        event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupDimensionsCompleted;

        event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;

        void LoadSchemaAsync();

        void LoadCubesAsync(string catalogName);

        void LoadDimensionsAsync(ICube cube);

        void LoadMeasuresAsync(ICube cube);

        void LoadMeasureGroupsAsync(ICube cube);

        void LoadMeasureGroupDimensionsAsync(ICube cube);

        void LoadMembersAsync(ICube cube, IMember member);

        void LoadMembersAsync(ICube cube, ILevel level);

        void LoadMembersAsync(ICube cube, IHierarchy hierarchy);

        void LoadMembersAsync(ICube cube, IFilterMember filterMember);
    }

    /// <summary>
    /// The OLAP view model: the areas of rows, columns, filters and measures.
    /// </summary>
    public interface IOlapViewModel
    {
        AreaItemsCollection Columns { get; }

        AreaItemsCollection Rows { get; }

        AreaItemsCollection Filters { get; }

        AreaItemsCollection Measures { get; }
    }

    /// <summary>
    /// Aggregates values into an <see cref="IAggregationResult"/>.
    /// </summary>
    public interface IAggregator
    {
        string Identity { get; }

        IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items);

        IAggregationResult Evaluate(IAggregationResult oldResult, object value);
    }

    /// <summary>
    /// An element known to the OLAP core by its unique name.
    /// </summary>
    public interface ICoreOlapElement
    {
        string UniqueName { get; }
    }

    /// <summary>
    /// A view model of a value or top-N filter condition.
    /// </summary>
    public interface IValueConditionViewModel : IViewModel
    {
        ILevel SelectedLevel { get; set; }

        ValueConditionExpression ValueExpression { get; }

        TopValueConditionExpression TopValueExpression { get; }

        ValueFilterConditionWrapper SelectedValueFilterCondition { get; set; }

        bool IsComplete { get; }

        void UpdateExpression();
    }

    /// <summary>
    /// A measure in an area of the view model.
    /// </summary>
    public interface IMeasureViewModel : IAreaItemViewModel
    {
        IMeasure Measure { get; }
    }

    /// <summary>
    /// A measure that value filters can be set on.
    /// </summary>
    public interface IFilterableMeasureViewModel
    {
    }

    /// <summary>
    /// Resolves the parts of an OLAP composition.
    /// </summary>
    public interface IOlapComposition
    {
        T ResolveOlapPart<T>(params object[] parameters) where T : class;
    }

    /// <summary>
    /// An aggregator computed from the results of its parts, for the cells and for the totals.
    /// </summary>
    public interface ICompoundAggregator : IAggregator
    {
        List<IAggregator> Parts { get; }

        IAggregationResult Evaluate(IList<IAggregationResult> totalsCache, IList<IAggregationResult> cellsCache);
    }

    public interface IAggregationResult<TResult, TCache> : IAggregationResult
    {
        new TResult Value { get; set; }

        new TCache Cache { get; }
    }

    public interface IAggregator<T> : IAggregator
    {
        IAggregationResult<T, T> Evaluate(IAggregationResult<T, T> oldResult, IAggregateable aggregateable, IEnumerable items);

        IAggregationResult<T, T> Evaluate(IAggregationResult<T, T> oldResult, T value);
    }

    public interface IAggregator<TResult, TCache> : IAggregator
    {
        IAggregationResult<TResult, TCache> Evaluate(IAggregationResult<TResult, TCache> oldResult, IAggregateable aggregateable, IEnumerable items);

        IAggregationResult<TResult, TCache> Evaluate(IAggregationResult<TResult, TCache> oldResult, TResult value);
    }

    public interface IAggregator<TResult, TCache, T> : IAggregator
    {
        IAggregationResult<TResult, TCache> Evaluate(IAggregationResult<TResult, TCache> oldResult, IAggregateable aggregateable, IEnumerable items);

        IAggregationResult<TResult, TCache> Evaluate(IAggregationResult<TResult, TCache> oldResult, T value);
    }

    /// <summary>
    /// The filter view model of a hierarchy: its filter members and their selection.
    /// </summary>
    public interface IFilterViewModel : IAreaItemViewModel, INotifyPropertyChanged
    {
        IHierarchy Hierarchy { get; }

        IOlapViewModel ViewModel { get; }

        IDataProvider DataProvider { get; }

        ReadOnlyObservableCollection<IFilterMember> FilterMembers { get; }

        bool IsLoadingMembers { get; }

        event EventHandler<AsyncCompletedEventArgs> LoadFilterMembersCompleted;

        IFilterMember GetFilterMember(IMember member);

        void LoadFilterMembersAsync();

        void AttachToProvider();

        bool IsDirty { get; set; }

        IFilterMember GetFilterMember(int memberUniqueId);

        bool? IsAllSelected { get; set; }

        bool HasPendingChanges { get; }

        void CommitChanges();
    }

    /// <summary>
    /// A filter expression on a level.
    /// </summary>
    public interface IFilterExpression
    {
        IFilterExpressionGroup Group { get; set; }

        ILevel Level { get; set; }
    }

    /// <summary>
    /// A group of filter expressions.
    /// </summary>
    public interface IFilterExpressionGroup
    {
        IList<IFilterExpression> Expressions { get; }
    }

    /// <summary>
    /// A view model of the label and value filters of a hierarchy.
    /// </summary>
    public interface IAdvancedFilterViewModel
    {
    }

    /// <summary>
    /// The list of measures as one item of an area.
    /// </summary>
    public interface IMeasureListViewModel : IAreaItemViewModel
    {
        int Index { get; set; }

        MeasureListLocation MeasureListLocation { get; set; }

        OlapElementCollection<IMeasure> Measures { get; }
    }

    /// <summary>
    /// A calculated member or measure of the view model.
    /// </summary>
    public interface ICalculatedItemViewModel : ICalculatedOlapElement, ICoreCalculatedElement
    {
        ICalculatedOlapElement Member { get; }
    }

    /// <summary>
    /// A view model that releases what it holds when it is destroyed.
    /// </summary>
    public interface IViewModel
    {
        void Destroy();
    }

    /// <summary>
    /// A data provider whose source can change and be updated.
    /// </summary>
    public interface IChangeableDataProvider : IDataProvider
    {
        event EventHandler<DataProviderSourceChangedEventArgs> DataProviderSourceChanged;

        bool HasChanges { get; }

        void Update();

        int UpdateTimeout { get; set; }
    }

    /// <summary>
    /// A connection to an OLAP server.
    /// </summary>
    public interface IOlapConnection : Synetors.Olap.Core.IConnection
    {
    }

    /// <summary>
    /// The settings of a connection to an OLAP server.
    /// </summary>
    public interface IOlapConnectionSettings : IConnectionSettings
    {
    }

    /// <summary>
    /// A calculated element: its MDX expression under its unique name.
    /// </summary>
    public interface ICoreCalculatedElement : ICoreOlapElement
    {
        string Expression { get; }
    }
}
