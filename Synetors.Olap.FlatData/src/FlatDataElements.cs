using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reflection;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;

namespace Synetors.Olap.FlatData
{
    /// <summary>
    /// What a field of the flat data becomes: a dimension, a measure, or both.
    /// </summary>
    [Flags]
    public enum DimensionType
    {
        None = 0,
        Dimension = 1,
        Measure = 2
    }

    /// <summary>
    /// How the dimensions are generated from the items' type.
    /// </summary>
    public enum DimensionsGenerationMode
    {
        Property,
        Metadata,
        Mixed
    }

    /// <summary>
    /// How the items source changed.
    /// </summary>
    public enum ItemsSourceChangedAction
    {
        ItemsSourceReset,
        CollectionChanged,
        Reset = ItemsSourceReset
    }

    /// <summary>
    /// The settings of a flat data connection: the items and how their change is told.
    /// </summary>
    public interface IFlatDataConnectionSettings : IConnectionSettings
    {
        IEnumerable ItemsSource { get; }

        event EventHandler<ItemsSourceChangedEventArgs> ItemsSourceChanged;
    }

    /// <summary>
    /// Settings that describe the cube made from items of one type.
    /// </summary>
    public class CubeMetadata
    {
        private readonly List<DimensionMetadata> _dimensionSettings = new List<DimensionMetadata>();

        public string DataTypeFullName { get; set; }

        public string DisplayName { get; set; }

        public List<DimensionMetadata> DimensionSettings { get { return _dimensionSettings; } }
    }

    /// <summary>
    /// Settings that describe a dimension and/or measure made from a property of the items.
    /// </summary>
    public class DimensionMetadata
    {
        private readonly List<HierarchyDescriptor> _hierarchyDescriptors = new List<HierarchyDescriptor>();

        public DimensionMetadata()
        {
            AutoGenerateField = true;
            DimensionType = DimensionType.Dimension | DimensionType.Measure;
            AggregatorType = AggregatorType.Sum;
        }

        public string SourcePropertyName { get; set; }

        public string DisplayName { get; set; }

        public string DisplayFormat { get; set; }

        public string GroupName { get; set; }

        public bool AutoGenerateField { get; set; }

        public DimensionType DimensionType { get; set; }

        public AggregatorType AggregatorType { get; set; }

        public IAggregator Aggregator { get; set; }

        public List<HierarchyDescriptor> HierarchyDescriptors { get { return _hierarchyDescriptors; } }
    }

    /// <summary>
    /// The ids of the members a data row belongs to in one hierarchy, one per level.
    /// </summary>
    public class DataPropertyMetadata
    {
        private readonly List<int> _memberIds;

        public DataPropertyMetadata(int levelsCount)
        {
            _memberIds = new List<int>(levelsCount);
        }

        public IList<int> MemberIds { get { return _memberIds; } }

        public void AddMemberId(int memberId)
        {
            _memberIds.Add(memberId);
        }

        /// <summary>
        /// Keeps the member ids of the first levelsCount levels only.
        /// </summary>
        public void TrimToSize(int levelsCount)
        {
            if (levelsCount < _memberIds.Count)
                _memberIds.RemoveRange(levelsCount, _memberIds.Count - levelsCount);
        }
    }

    /// <summary>
    /// One item of the flat data with what is known of it: the members it belongs to per hierarchy,
    /// its level values, and whether a filter excludes it.
    /// </summary>
    public class DataRowMetadata
    {
        private readonly List<DataPropertyMetadata> _dataProperties = new List<DataPropertyMetadata>();
        private readonly List<object> _dataLevels = new List<object>();
        private readonly List<FlatFilterMember> _excludingMembers = new List<FlatFilterMember>();

        public object DataObject { get; set; }

        public IList<DataPropertyMetadata> DataProperties { get { return _dataProperties; } }

        public int PropertiesCount { get { return _dataProperties.Count; } }

        public IList<object> DataLevels { get { return _dataLevels; } }

        /// <summary>
        /// A row is excluded while any filter member it belongs to is deselected.
        /// </summary>
        public bool IsExcluded { get { return _excludingMembers.Count > 0; } }

        public void AddPropertyMetadata(DataPropertyMetadata propertyMetadata)
        {
            _dataProperties.Add(propertyMetadata);
        }

        public void AddLevelDescriptorMetadata(object value)
        {
            _dataLevels.Add(value);
        }

        /// <summary>
        /// Takes the committed selection of a filter member the row belongs to into account; returns
        /// true when the row is included afterwards.
        /// </summary>
        internal bool UpdateIsExcluded(FlatFilterMember filterMember)
        {
            if (filterMember.FilterSource.IsSelected == false)
            {
                if (!_excludingMembers.Contains(filterMember))
                {
                    _excludingMembers.Add(filterMember);
                }
            }
            else
            {
                _excludingMembers.Remove(filterMember);
            }
            return !IsExcluded;
        }
    }

    /// <summary>
    /// The data rows of one member, and how many of them are selected (not excluded).
    /// </summary>
    public class DataMemberMetadata
    {
        private readonly List<DataRowMetadata> _rows = new List<DataRowMetadata>();
        private readonly ReadOnlyCollection<DataRowMetadata> _metadataItems;

        public DataMemberMetadata(IMember member)
        {
            Member = member;
            _metadataItems = new ReadOnlyCollection<DataRowMetadata>(_rows);
        }

        public event EventHandler<EventArgs> SelectedItemsCountChanged;

        public IMember Member { get; private set; }

        public ReadOnlyCollection<DataRowMetadata> MetadataItems { get { return _metadataItems; } }

        /// <summary>
        /// The rows of the member that no filter excludes.
        /// </summary>
        public IList<DataRowMetadata> RelevantMetadataItems
        {
            get { return _rows.Where(r => !r.IsExcluded).ToList(); }
        }

        public int SelectedItemsCount { get; private set; }

        internal void AddDataRow(DataRowMetadata dataRow)
        {
            _rows.Add(dataRow);
            if (!dataRow.IsExcluded)
            {
                SelectedItemsCount++;
            }
        }

        internal bool RemoveDataRow(DataRowMetadata dataRow)
        {
            if (!_rows.Remove(dataRow))
            {
                return false;
            }
            if (!dataRow.IsExcluded)
            {
                SelectedItemsCount--;
            }
            return true;
        }

        /// <summary>
        /// Recounts the selected rows after the exclusion of a row changed.
        /// </summary>
        internal void DataRowIsExcludedChanged(DataRowMetadata dataRow)
        {
            SelectedItemsCount = _rows.Count(r => !r.IsExcluded);
        }

        internal void NotifySelectedItemsCountChanged()
        {
            SelectedItemsCount = _rows.Count(r => !r.IsExcluded);
            var handler = SelectedItemsCountChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A tuple of the flat data: its members, the rows it covers and the measure it shows.
    /// </summary>
    public class FlatTuple : Synetors.Olap.Data.Base.Tuple
    {
        public FlatTuple(OlapElementCollection<IMember> members, IEnumerable<DataRowMetadata> rowsMetadata, FlatMeasure measure)
            : base(members)
        {
            RowsMetadata = rowsMetadata;
            Measure = measure;
        }

        public IEnumerable<DataRowMetadata> RowsMetadata { get; private set; }

        public FlatMeasure Measure { get; private set; }
    }

    /// <summary>
    /// A filter view model over a hierarchy of flat data.
    /// </summary>
    public class FlatDataFilterViewModel : FilterViewModelBase
    {
        public FlatDataFilterViewModel(IOlapViewModel olapViewModel, IDataProvider provider, ICube cube, IHierarchy hierarchy)
            : base(olapViewModel, provider, cube, hierarchy)
        {
        }
    }

    /// <summary>
    /// Builds compiled property getters, so values are not read through reflection on each call.
    /// </summary>
    internal static class ReflectionHelper
    {
        public static Func<object, object> CreatePropertyGetMethod(PropertyInfo propertyInfo)
        {
            ParameterExpression instance = Expression.Parameter(typeof(object), "instance");
            Expression body = Expression.Convert(
                Expression.Property(Expression.Convert(instance, propertyInfo.DeclaringType), propertyInfo), typeof(object));
            return Expression.Lambda<Func<object, object>>(body, instance).Compile();
        }
    }
}
