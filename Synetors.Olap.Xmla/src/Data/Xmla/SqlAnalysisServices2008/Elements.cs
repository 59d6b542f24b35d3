using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Synetors.Olap.Data.Base;
using CoreData = Synetors.Olap.Core.Data;

namespace Synetors.Olap.Data.Xmla.SqlAnalysisServices2008
{
    /// <summary>
    /// The catalogs (databases) and cubes an analysis server offers.
    /// </summary>
    public class OlapSchema : Synetors.Olap.Data.Base.OlapSchema
    {
        private readonly ObservableCollection<IDatabase> _databases = new ObservableCollection<IDatabase>();

        public OlapSchema()
        {
            Database = new OlapElementCollection<IDatabase>(_databases);
        }

        public OlapElementCollection<IDatabase> Database { get; private set; }

        internal ObservableCollection<IDatabase> DatabasesCollection { get { return _databases; } }
    }

    /// <summary>
    /// A catalog of an analysis server.
    /// </summary>
    public class Database : IDatabase
    {
        public Database(string name, string uniqueName, string caption, string description)
        {
            Name = name;
            UniqueName = uniqueName;
            Caption = caption;
            Description = description;
        }

        public string Name { get; private set; }
        public string UniqueName { get; private set; }
        public string Caption { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>
    /// A cube of an analysis server, with its key performance indicators.
    /// </summary>
    public class Cube : Synetors.Olap.Data.Base.Cube
    {
        private readonly ObservableCollection<KeyPerformanceIndicator> _keyPerformanceIndicators = new ObservableCollection<KeyPerformanceIndicator>();

        internal Cube(string name, string caption, string description, CoreData.CubeType cubeType, string catalogName,
            DateTime lastProcessed, DateTime lastUpdated)
            : this(name, caption, description, (CubeType)(int)cubeType, catalogName, lastProcessed, lastUpdated)
        {
        }

        public Cube(string name, string caption, string description, CubeType cubeType, string catalogName,
            DateTime lastProcessed, DateTime lastUpdated)
            : base(name, catalogName, caption, description)
        {
            CubeType = cubeType;
            LastProcessed = lastProcessed;
            LastUpdated = lastUpdated;
            KeyPerformanceIndicators = new ReadOnlyObservableCollection<KeyPerformanceIndicator>(_keyPerformanceIndicators);
        }

        public CubeType CubeType { get; private set; }
        public DateTime LastProcessed { get; private set; }
        public DateTime LastUpdated { get; private set; }
        public IDimension MeasureDimension { get; set; }
        public ReadOnlyObservableCollection<KeyPerformanceIndicator> KeyPerformanceIndicators { get; private set; }
        internal ObservableCollection<KeyPerformanceIndicator> KeyPerformanceIndicatorsCollection { get { return _keyPerformanceIndicators; } }
    }

    /// <summary>
    /// A key performance indicator of a cube: the expressions of its value, goal, status and trend.
    /// </summary>
    public class KeyPerformanceIndicator : IOlapElement
    {
        public KeyPerformanceIndicator(string name, string caption, string description, string value, string goal, string status, string trend)
        {
            Name = name;
            Caption = caption;
            Description = description;
            Value = value;
            Goal = goal;
            Status = status;
            Trend = trend;
        }

        public string Name { get; private set; }
        public string UniqueName { get { return Name; } }
        public string Caption { get; private set; }
        public string Description { get; private set; }
        public string Value { get; private set; }
        public string Goal { get; private set; }
        public string Status { get; private set; }
        public string Trend { get; private set; }
    }

    /// <summary>
    /// A dimension of a cube and its type.
    /// </summary>
    public class Dimension : Synetors.Olap.Data.Base.Dimension
    {
        internal Dimension(string name, string uniqueName, string caption, string description, CoreData.DimensionType dimensionType)
            : this(name, uniqueName, caption, description, (DimensionType)(int)dimensionType)
        {
        }

        public Dimension(string name, string uniqueName, string caption, string description, DimensionType dimensionType)
            : base(name, uniqueName, caption, description)
        {
            DimensionType = dimensionType;
        }

        public DimensionType DimensionType { get; private set; }
    }

    /// <summary>
    /// A hierarchy of a dimension.
    /// </summary>
    public class Hierarchy : Synetors.Olap.Data.Base.Hierarchy
    {
        public Hierarchy(string name, string uniqueName, string caption, string description, string defaultMember,
            string allMember, IDimension parentDimension, string displayFolder, HierarchyOrigin hierarchyOrigin)
            : base(name, uniqueName, caption, description, defaultMember, allMember, parentDimension, displayFolder, hierarchyOrigin)
        {
        }
    }

    /// <summary>
    /// A level of a hierarchy.
    /// </summary>
    public class Level : Synetors.Olap.Data.Base.Level
    {
        public Level(string name, string caption, string uniqueName, string description, int depth, IHierarchy parentHierarchy)
            : base(name, caption, uniqueName, description, depth, parentHierarchy)
        {
        }
    }

    /// <summary>
    /// A measure of a cube with its format string.
    /// </summary>
    public class Measure : Synetors.Olap.Data.Base.Measure
    {
        public Measure(string name, string uniqueName, string caption, string description, string defaultFormatString,
            string measureGroupName, AggregatorType aggregatorType)
            : base(name, uniqueName, caption, description, measureGroupName, aggregatorType)
        {
            DefaultFormatString = defaultFormatString;
        }

        public string DefaultFormatString { get; private set; }
    }

    /// <summary>
    /// A member of a level, as the server describes it.
    /// </summary>
    public class Member : Synetors.Olap.Data.Base.Member
    {
        public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth,
            ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
            : base(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, parentLevel, childCount, drilledDown, parentSameAsPrevious, isTotal)
        {
        }

        public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth,
            ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal, int uniqueId)
            : base(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, parentLevel, childCount, drilledDown, parentSameAsPrevious, isTotal, uniqueId)
        {
        }

        /// <summary>
        /// The scope of the member (SCOPE of the members rowset), when the server gives one.
        /// </summary>
        public int? Scope { get; set; }
    }

    /// <summary>
    /// A tuple of a result axis.
    /// </summary>
    public class Tuple : Synetors.Olap.Data.Base.Tuple
    {
        public Tuple(OlapElementCollection<IMember> members)
            : base(members)
        {
        }
    }

    /// <summary>
    /// An axis of an execute result.
    /// </summary>
    public class ResultAxis : Synetors.Olap.Data.Base.ResultAxis
    {
        public ResultAxis(IList<ITuple> tuples)
            : base(tuples)
        {
        }
    }
}

namespace Synetors.Olap.Core.Data
{
    /// <summary>
    /// A data holder of a schema rowset, known by its unique name.
    /// </summary>
    internal interface ICoreOlapElement
    {
        string UniqueName { get; set; }
    }

    /// <summary>
    /// CUBE_TYPE of the cubes rowset.
    /// </summary>
    internal enum CubeType
    {
        Cube,
        Dimension,
        Unknown
    }

    /// <summary>
    /// DIMENSION_TYPE of the dimensions rowset (the values of the public DimensionType).
    /// </summary>
    internal enum DimensionType
    {
    }

    /// <summary>
    /// MEMBER_TYPE of the members rowset.
    /// </summary>
    internal enum MemberType
    {
    }

    /// <summary>
    /// MEASUREGROUP_CARDINALITY and DIMENSION_CARDINALITY of the measure group dimensions rowset.
    /// </summary>
    internal enum CardinalityType
    {
        One,
        Many
    }
}
