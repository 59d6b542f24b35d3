/*
 * Defines the schema objects a data provider fills in: cube, dimension, hierarchy, measure,
 * measure group, member, KPI and KPI measure. Each class that owns children keeps a private
 * ObservableCollection. The constructor hands that collection to a public OlapElementCollection,
 * and an internal property returns the same collection object so code in the assembly can add to
 * it. Member also implements IHierarchicalPositionItem so axis code can use it as a position item
 * keyed by its unique name. Members take ids from one shared counter. Clone keeps the source
 * member's id and a link back to it, and AddMember and RemoveMember keep the child-to-parent link
 * in step under a lock on the child collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Synetors.Olap.Core;

namespace Synetors.Olap.Data.Base
{
    /// <summary>
    /// A cube: its dimensions, measures and measure groups, filled by the data provider.
    /// </summary>
    public class Cube : ICube, IOlapElement
    {
        /// <summary>
        /// These collections are created once and never replaced. The constructor passes them to
        /// the public wrappers, and the internal *Collection properties return the same objects.
        /// </summary>
        private readonly ObservableCollection<IDimension> _dimensions = new ObservableCollection<IDimension>();
        private readonly ObservableCollection<IMeasure> _measures = new ObservableCollection<IMeasure>();
        private readonly ObservableCollection<IMeasureGroup> _measureGroups = new ObservableCollection<IMeasureGroup>();
        private readonly ObservableCollection<Kpi> _kpis = new ObservableCollection<Kpi>();

        public Cube(string name, string catalogName, string caption, string description)
        {
            Name = name;
            CatalogName = catalogName;
            Caption = caption;
            Description = description;
            Dimensions = new OlapElementCollection<IDimension>(_dimensions);
            Measures = new OlapElementCollection<IMeasure>(_measures);
            MeasureGroups = new OlapElementCollection<IMeasureGroup>(_measureGroups);
            // Starts empty. MeasureGroup does not override Equals or GetHashCode, so keys match by
            // reference. A second MeasureGroup object with the same name will not find another
            // group's entry.
            MeasureGroupDimensions = new Dictionary<IMeasureGroup, List<IDimension>>();
            Kpis = new OlapElementCollection<Kpi>(_kpis);
        }

        public string Name { get; private set; }
        // A cube is known by its name.
        public string UniqueName { get { return Name; } }
        public string Caption { get; private set; }
        public string Description { get; private set; }
        public string CatalogName { get; private set; }
        public OlapElementCollection<IDimension> Dimensions { get; private set; }
        public OlapElementCollection<IMeasure> Measures { get; private set; }
        public OlapElementCollection<IMeasureGroup> MeasureGroups { get; private set; }
        public Dictionary<IMeasureGroup, List<IDimension>> MeasureGroupDimensions { get; private set; }
        /// <summary>
        /// Nothing in this class sets these flags and they start false. Whoever fills the matching
        /// collection sets its flag afterwards.
        /// </summary>
        public bool DimensionsLoaded { get; set; }
        public bool MeasuresLoaded { get; set; }
        public bool MeasureGroupsLoaded { get; set; }
        public bool MeasureGroupDimensionsLoaded { get; set; }
        public OlapElementCollection<Kpi> Kpis { get; private set; }
        /// <summary>
        /// Internal access to the backing collections, so code in the assembly can add elements the
        /// public wrappers are built over.
        /// </summary>
        internal ObservableCollection<Kpi> KpisCollection { get { return _kpis; } }
        internal ObservableCollection<IDimension> DimensionsCollection { get { return _dimensions; } }
        internal ObservableCollection<IMeasure> MeasuresCollection { get { return _measures; } }
        internal ObservableCollection<IMeasureGroup> MeasureGroupsCollection { get { return _measureGroups; } }
    }

    /// <summary>
    /// A dimension of a cube and its hierarchies.
    /// </summary>
    public class Dimension : IDimension, IOlapElement
    {
        private readonly ObservableCollection<IHierarchy> _hierarchies = new ObservableCollection<IHierarchy>();

        public Dimension(string name, string uniqueName, string caption, string description)
        {
            Name = name;
            UniqueName = uniqueName;
            Caption = caption;
            Description = description;
            Hierarchies = new OlapElementCollection<IHierarchy>(_hierarchies);
        }

        public string Name { get; private set; }
        public string UniqueName { get; private set; }
        public string Caption { get; private set; }
        public string Description { get; private set; }
        public OlapElementCollection<IHierarchy> Hierarchies { get; private set; }
        internal ObservableCollection<IHierarchy> HierarchiesCollection { get { return _hierarchies; } }
    }

    /// <summary>
    /// A hierarchy of a dimension and its levels.
    /// </summary>
    public class Hierarchy : IHierarchy, IOlapElement
    {
        private readonly ObservableCollection<ILevel> _levels = new ObservableCollection<ILevel>();

        /// <summary>
        /// Every argument is stored as given, with no null checks. ParentDimension is only a
        /// reference and does not add this hierarchy to that dimension's Hierarchies.
        /// </summary>
        public Hierarchy(string name, string uniqueName, string caption, string description, string defaultMember,
            string allMember, IDimension parentDimension, string displayFolder, HierarchyOrigin hierarchyOrigin)
        {
            Name = name;
            UniqueName = uniqueName;
            Caption = caption;
            Description = description;
            DefaultMember = defaultMember;
            AllMember = allMember;
            ParentDimension = parentDimension;
            DisplayFolder = displayFolder;
            HierarchyOrigin = hierarchyOrigin;
            Levels = new OlapElementCollection<ILevel>(_levels);
        }

        public string Name { get; private set; }
        public string UniqueName { get; private set; }
        public string Caption { get; private set; }
        public string Description { get; private set; }
        public string DefaultMember { get; private set; }
        public string AllMember { get; private set; }
        public IDimension ParentDimension { get; private set; }
        public string DisplayFolder { get; private set; }
        public HierarchyOrigin HierarchyOrigin { get; private set; }
        // The display folder under which the hierarchy is grouped.
        public string GroupName { get { return DisplayFolder; } }
        public OlapElementCollection<ILevel> Levels { get; private set; }
        // Set once the members of all levels have been loaded.
        public bool IsLoaded { get; set; }
        internal ObservableCollection<ILevel> LevelsCollection { get { return _levels; } }
    }

    /// <summary>
    /// A measure of a cube.
    /// </summary>
    public class Measure : IMeasure, IOlapElement, ICoreOlapElement
    {
        /// <summary>
        /// AggregatorType can only be set here. MeasureDisplayFolder is the one property settable
        /// after construction, which KpiMeasure uses to copy the KPI's folder.
        /// </summary>
        public Measure(string name, string uniqueName, string caption, string description, string groupName, AggregatorType aggregatorType)
        {
            Name = name;
            UniqueName = uniqueName;
            Caption = caption;
            Description = description;
            GroupName = groupName;
            AggregatorType = aggregatorType;
        }

        public string Name { get; private set; }
        public string UniqueName { get; private set; }
        public string Caption { get; private set; }
        public string Description { get; private set; }
        public string GroupName { get; private set; }
        public AggregatorType AggregatorType { get; private set; }
        public string MeasureDisplayFolder { get; set; }
    }

    /// <summary>
    /// A measure group of a cube.
    /// </summary>
    public class MeasureGroup : IMeasureGroup, IOlapElement
    {
        /// <summary>
        /// A single shared instance built when the class is first used. Since equality is by
        /// reference, code recognises the all-measures group by comparing against this instance.
        /// </summary>
        private static readonly MeasureGroup allMeasureGroup = new MeasureGroup(string.Empty, string.Empty, string.Empty);

        /// <summary>
        /// The group that stands for all measures of a cube.
        /// </summary>
        public static MeasureGroup AllMeasureGroup { get { return allMeasureGroup; } }

        public MeasureGroup(string name, string caption, string description)
        {
            Name = name;
            Caption = caption;
            Description = description;
        }

        public string Name { get; private set; }
        // A measure group is known by its name.
        public string UniqueName { get { return Name; } }
        public string Caption { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>
    /// A member of a level; on an axis it is an item of its tuple.
    /// </summary>
    public class Member : IMember, IOlapElement, IHierarchicalPositionItem<string, object>
    {
        /// <summary>
        /// One shared placeholder member with no parent level, no children and every flag false.
        /// Code that needs a non-null member can use it.
        /// </summary>
        private static readonly Member empty = new Member(string.Empty, string.Empty, string.Empty, null, string.Empty, 0, null, 0, false, false, false);
        private readonly ObservableCollection<IMember> _members = new ObservableCollection<IMember>();
        /// <summary>
        /// Set only by Clone, to the member the copy was made from, so HasChildren on a copy also
        /// asks its source.
        /// </summary>
        private Member _source;

        /// <summary>
        /// Shared by all threads. The first constructor advances it with Interlocked.Increment,
        /// which returns the new value, so members built at the same time each get their own value.
        /// </summary>
        private static int lastUniqueId = -1;

        /// <summary>
        /// Each member made with this constructor gets the next unique id (0, 1, 2, ...).
        /// </summary>
        public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth,
            ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
            : this(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, parentLevel, childCount, drilledDown, parentSameAsPrevious, isTotal,
                System.Threading.Interlocked.Increment(ref lastUniqueId))
        {
        }

        /// <summary>
        /// Takes the id as given and leaves the counter untouched. Clone uses it to keep its
        /// source's id, so two objects can share a UniqueId on purpose.
        /// </summary>
        public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth,
            ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal, int uniqueId)
        {
            Name = name;
            UniqueName = uniqueName;
            Caption = caption;
            ParentUniqueName = parentUniqueName;
            LevelName = levelName;
            LevelDepth = levelDepth;
            ParentLevel = parentLevel;
            ChildCount = childCount;
            DrilledDown = drilledDown;
            ParentSameAsPrevious = parentSameAsPrevious;
            IsTotal = isTotal;
            UniqueId = uniqueId;
            Members = new OlapElementCollection<IMember>(_members);
        }

        public static Member Empty { get { return empty; } }

        /// <summary>
        /// A copy of this member with the same unique id; its children are copied too when asked.
        /// The copy has children whenever this member has them, also ones loaded after the copy.
        /// </summary>
        public Member Clone(bool withChildren)
        {
            // Tuple is not copied, so the clone starts with a null Tuple and must be placed on a
            // tuple separately.
            var clone = new Member(Name, UniqueName, Caption, ParentUniqueName, LevelName, LevelDepth, ParentLevel, ChildCount,
                DrilledDown, ParentSameAsPrevious, IsTotal, UniqueId);
            // The parent is copied by reference. The clone points at the same parent but is not in
            // that parent's Members.
            clone.ParentMember = ParentMember;
            clone.OrderByKey = OrderByKey;
            clone.Ordinal = Ordinal;
            clone.Tag = Tag;
            clone.IsLoaded = IsLoaded;
            // Links the copy to this member so HasChildren sees children loaded here after the
            // copy. For example, a clone made with no children still reports true once this member
            // gets one.
            clone._source = this;
            if (withChildren)
            {
                // Children go straight into the clone's collection, not through AddMember, so each
                // child's ParentMember still points to this member and not to the clone. No lock
                // is taken here, unlike AddMember.
                foreach (IMember child in Members)
                {
                    clone.MembersCollection.Add(child);
                }
            }
            return clone;
        }

        public string Name { get; private set; }
        public string UniqueName { get; private set; }
        public string Caption { get; set; }
        public string ParentUniqueName { get; private set; }
        public string LevelName { get; private set; }
        public int LevelDepth { get; private set; }
        public ILevel ParentLevel { get; private set; }
        public int ChildCount { get; set; }
        public bool DrilledDown { get; set; }
        public bool ParentSameAsPrevious { get; set; }
        public bool IsTotal { get; set; }
        public int UniqueId { get; private set; }
        public IMember ParentMember { get; internal set; }
        public object OrderByKey { get; set; }
        // User data taken from the items for this member.
        public object Tag { get; set; }
        // Members are not calculated unless a derived member says so.
        public virtual bool IsCalculated { get { return false; } }
        /// <summary>
        /// True if any one source says so. For example, ChildCount 0 with two loaded children gives
        /// true, and so does a childless clone whose source has ChildCount 3. The check follows
        /// _source through clones of clones.
        /// </summary>
        public bool HasChildren { get { return ChildCount > 0 || _members.Count > 0 || (_source != null && _source.HasChildren); } }
        /// <summary>
        /// -1 when there is no parent member; otherwise the parent's id.
        /// </summary>
        public int ParentUniqueId { get { return ParentMember != null ? ParentMember.UniqueId : -1; } }
        public int Ordinal { get; set; }
        // Set once the children of this member have been loaded.
        public bool IsLoaded { get; set; }
        public ITuple Tuple { get; set; }
        public OlapElementCollection<IMember> Members { get; private set; }
        internal ObservableCollection<IMember> MembersCollection { get { return _members; } }

        /// <summary>
        /// Locks on the child collection object itself. Only concrete Member children get their
        /// ParentMember set; other IMember types are added without a link back. Duplicates are not
        /// checked, so adding the same member twice lists it twice.
        /// </summary>
        internal void AddMember(IMember member)
        {
            lock (MembersCollection)
            {
                MembersCollection.Add(member);
                var child = member as Member;
                if (child != null)
                {
                    child.ParentMember = this;
                }
            }
        }

        /// <summary>
        /// The back-link is cleared only if it still points here, so a child already moved under
        /// another parent keeps its new parent. If the member is not in the collection, the Remove
        /// call leaves the collection unchanged.
        /// </summary>
        internal void RemoveMember(IMember member)
        {
            lock (MembersCollection)
            {
                MembersCollection.Remove(member);
                var child = member as Member;
                if (child != null && child.ParentMember == this)
                {
                    child.ParentMember = null;
                }
            }
        }

        /// <summary>
        /// Returns the caption as is, which may be null when the member was built with no caption.
        /// </summary>
        public override string ToString()
        {
            return Caption;
        }

        #region IHierarchicalPositionItem Members

        /// <summary>
        /// Axis code finds this item by its unique name.
        /// </summary>
        string IPositionItem<string, object>.Key { get { return UniqueName; } }

        /// <summary>
        /// Sorts by OrderByKey when one is set, else by caption. For example, with OrderByKey null
        /// and Caption "2020", the sort key is "2020".
        /// </summary>
        object IPositionItem<string, object>.SortKey { get { return OrderByKey ?? Caption; } }

        /// <summary>
        /// Null unless the assigned Tuple also implements IPosition&lt;string, object&gt;.
        /// </summary>
        IPosition<string, object> IPositionItem<string, object>.Position { get { return Tuple as IPosition<string, object>; } }

        string IHierarchicalPositionItem<string, object>.HierarchyKey
        {
            // Null for a member with no parent level, such as Empty. Otherwise it is the unique
            // name of the hierarchy that owns the level.
            get { return ParentLevel != null ? ParentLevel.ParentHierarchy.UniqueName : null; }
        }

        string IHierarchicalPositionItem<string, object>.ParentKey { get { return ParentUniqueName; } }

        int IHierarchicalPositionItem<string, object>.Depth { get { return LevelDepth; } }

        /// <summary>
        /// Looks only at ChildCount, unlike HasChildren. A member with loaded children but
        /// ChildCount 0 has HasChildren true yet is not expandable.
        /// </summary>
        bool IHierarchicalPositionItem<string, object>.IsExpandable { get { return ChildCount > 0; } }

        #endregion
    }

    /// <summary>
    /// A key performance indicator of a cube: the expressions of its value, goal, status and trend.
    /// </summary>
    public class Kpi : IOlapElement
    {
        /// <summary>
        /// A plain holder for settable data. Every property starts null, and nothing here checks or
        /// links the values, such as ParentKpiName to another Kpi.
        /// </summary>
        public string Name { get; set; }
        public string UniqueName { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public string KpiDisplayFolder { get; set; }
        public string MeasureGroupName { get; set; }
        public string KpiValue { get; set; }
        public string KpiGoal { get; set; }
        public string KpiStatus { get; set; }
        public string KpiTrend { get; set; }
        public string KpiStatusGraphic { get; set; }
        public string KpiTrendGraphic { get; set; }
        public string KpiWeight { get; set; }
        public string ParentKpiName { get; set; }
    }

    /// <summary>
    /// A measure that shows an expression of a key performance indicator (its value, goal, status
    /// or trend) that no measure of the cube stands for.
    /// </summary>
    public class KpiMeasure : Measure
    {
        /// <summary>
        /// The unique name is also used as the name. The group comes from the KPI's
        /// MeasureGroupName and the aggregator is always Unknown. The kpi argument is read in the
        /// base call, so it must not be null.
        /// </summary>
        public KpiMeasure(Kpi kpi, string uniqueName, string caption, string description)
            : base(uniqueName, uniqueName, caption, description, kpi.MeasureGroupName, AggregatorType.Unknown)
        {
            Kpi = kpi;
            // Set after the base constructor, since Measure takes no display folder argument.
            MeasureDisplayFolder = kpi.KpiDisplayFolder;
        }

        public Kpi Kpi { get; private set; }
    }
}
