using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Synetors.Olap.Data;
using System.Collections.ObjectModel;
using System.Collections;
using System.Collections.Specialized;
using System.Threading;
using System.Windows.Threading;
using Synetors.Olap.Data.Base;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents a base class for hierarchy filter view model.
    /// </summary>
    public class FilterViewModelBase : ViewModelBase, IFilterViewModel
    {
        #region Private fields
        /// <summary>
        /// Gets the name for <see cref="FilterMembers"/> property.
        /// </summary>
        /// <value>The FilterMembers property name.</value>
        public const string FilterMembersPropertyName = "FilterMembers";

        /// <summary>
        /// Gets the property name for <see cref="IsExpanded"/> property.
        /// </summary>
        /// <value>The IsExpanded property name.</value>
        public const string IsExpandedPropertyName = "IsExpanded";

        /// <summary>
        /// Root-level filter members in load order; the only list the public FilterMembers wraps,
        /// so replacing it also needs the wrapper rebuilt and the change handlers re-hooked.
        /// </summary>
        private ObservableCollection<IFilterMember> _filterMembersCollection;
        private ReadOnlyObservableCollection<IFilterMember> _filterMembers;
        /// <summary>
        /// Lookup from member UniqueId to its loaded filter member. Only the first entry per id is
        /// kept, so registering the same members twice changes nothing.
        /// </summary>
        private IDictionary<Int32, IFilterMember> _memberFilterMembers = new Dictionary<Int32, IFilterMember>();
        /// <summary>
        /// Counts nested AttachToProvider calls. The LoadMembersCompleted handler is added when the
        /// count goes from 0 to 1 and removed when it drops back to 0, so it is never attached
        /// twice.
        /// </summary>
        private Int32 _providerSimultaneouslyCalls;
        private Boolean _isLoadingMembers;
        private Boolean? _isAllSelected;
        private Boolean _hasPendingChanges;
        private Boolean _hierarchyIsLoaded;
        private Boolean _hierarchyIsLoading;
        private DispatcherTimer _selectTimer;
        private EventHandler _selectTimerHandler;
        private Boolean _postponeHasPendingChangesUpdate;
        /// <summary>
        /// Released once a load completes and no attach is still outstanding, which unblocks
        /// WaitToLoad.
        /// </summary>
        private ManualResetEvent _waitToLoad = new ManualResetEvent(false);
        /// <summary>
        /// Cleared while IsAllSelected is being set from the current members' states, so the setter
        /// does not push that value back down to every member.
        /// </summary>
        private Boolean _setAllItems = true; // Set all items when reading IsAllSelected property
        /// <summary>
        /// Members whose selection differs from the committed state. The whole filter has pending
        /// changes exactly when this list is not empty.
        /// </summary>
        private IList<IFilterMember> _nonCommitedSelectionStateMembers = new List<IFilterMember>();
        #endregion // Private fields

        #region Public events
        /// <summary>
        /// Occurs when <see cref="FilterMembers"/> are loaded. The property will not change otherwise.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadFilterMembersCompleted;

        /// <summary>
        /// Occurs when <see cref="FilterMembers"/> are selected, unselected or expanded/collapsed by user action.
        /// </summary>
        public event EventHandler<EventArgs> SelectionChanged;
        #endregion // Public events

        #region Public properties
        internal ObservableCollection<IFilterMember> FilterMembersCollection
        {
            get { return _filterMembersCollection; }
        }

        /// <summary>
        /// Gets the parent OLAP view model.
        /// </summary>
        public IOlapViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gets a value indicating whether there are pending filter changes that have to be commited.
        /// </summary>
        /// <value><c>true</c> if there are pending filter changes that have to be commited; otherwise, <c>false</c>.</value>
        public Boolean HasPendingChanges
        {
            get { return _hasPendingChanges; }
            protected set
            {
                if (_hasPendingChanges != value)
                {
                    _hasPendingChanges = value;
                    OnPropertyChanged("HasPendingChanges");
                }
            }
        }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public String Caption
        {
            get
            {
                if (Hierarchy == null)
                {
                    return null; 
                }

                return Hierarchy.Caption;
            }
        }

        /// <summary>
        /// Gets the compare key.
        /// </summary>
        /// <value>The compare key.</value>
        public Object CompareKey
        {
            get { return Hierarchy; }
        }

        /// <summary>
        /// Gets or sets whether filter changes are dirty and have to be commited either manually or automatically.
        /// <para>
        /// Value is true after to actual commit after then value have to be set back to false. If not and another commit is called it will actually commit one more time
        /// can cause issues when filter messed up - if allowed to change filter.
        /// </para>
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        public Boolean IsDirty { get; set; }

        /// <summary>
        /// Gets the collection of <see cref="IFilterMember"/> objects that make up <see cref="Hierarchy"/> filter.
        /// </summary>
        public ReadOnlyObservableCollection<IFilterMember> FilterMembers
        {
            get { return _filterMembers; }
            private set
            {
                _filterMembers = value;
                OnPropertyChanged(FilterMembersPropertyName);
            }
        }

        /// <summary>
        /// Gets the data provider this object is bound to.
        /// </summary>
        public IDataProvider DataProvider { get; private set; }

        /// <summary>
        /// Gets the filtering hierarchy.
        /// </summary>
        public IHierarchy Hierarchy { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether parent filter dialog is displayed in the front.
        /// </summary>
        public Boolean ParentInFront { get; set; }

        /// <summary>
        /// Gets a value indicating whether members are been loaded e.g. user just expanded un unloaded member in
        /// the filtering view.
        /// </summary>
        public Boolean IsLoadingMembers
        {
            get { return _isLoadingMembers; }
            private set
            {
                if (_isLoadingMembers != value)
                {
                    _isLoadingMembers = value;
                    OnPropertyChanged("IsLoadingMembers");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether all filter members are selected.
        /// </summary>
        public Boolean? IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                // Setting null shows the mixed state only. It never changes the members, because
                // SelectAll runs only when there is a value.
                if (_isAllSelected != value)
                {
                    _isAllSelected = value;

                    // This is needed so we get nice editor experience i.e. switching select all check boux does not cause switching back to intermediate state
                    if (_isAllSelected.HasValue && _setAllItems)
                    {
                        SelectAll(_isAllSelected == true);
                    }

                    OnPropertyChanged("IsAllSelected");
                }
            }
        }

        /// <summary>
        /// Gets the advanced filter view model.
        /// </summary>
        /// <value>The advanced filter view model.</value>
        public IAdvancedFilterViewModel AdvancedFilterViewModel { get; private set; }

        #endregion // Public properties

        #region Private properties
        private ICube Cube { get; set; }
        #endregion // Private properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterViewModelBase"/> class.
        /// </summary>
        /// <param name="olapViewModel">The parent olap view model object.</param>
        /// <param name="provider">The data provider object.</param>
        /// <param name="cube">The cube object.</param>
        /// <param name="hierarchy">The <see cref="IHierarchy"/> object.</param>
        public FilterViewModelBase(IOlapViewModel olapViewModel, IDataProvider provider, ICube cube, IHierarchy hierarchy) : this()
        {
            ViewModel = olapViewModel;
            this.DataProvider = provider;
            this.Cube = cube;
            this.Hierarchy = hierarchy;

            // The advanced filter is created only when the parent view model supports filters;
            // otherwise AdvancedFilterViewModel stays null.
            if (olapViewModel as ISupportFilters != null)
            {
                this.AdvancedFilterViewModel = new AdvancedFilterViewModel(this, olapViewModel, hierarchy);
            }
        }
        #endregion // Constructors

        #region Protected constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterViewModelBase"/> class.
        /// </summary>
        protected FilterViewModelBase()
        {
            ParentInFront = true;
        }
        #endregion // Protected constructors

        #region Public methods
        /// <summary>
        /// Blocks until the hierarchy has been loaded.
        /// </summary>
        public void WaitToLoad()
        {
            // The event is reset when a load starts, so a load that finished before this call
            // releases it at once. Otherwise the caller blocks until a completed load calls Set.
            _waitToLoad.WaitOne();
        }

        /// <summary>
        /// Loads <see cref="FilterMembers"/> which are made of <see cref="IFilterMember"/> objects of first <see cref="Hierarchy"/> level expanded (drilled-down)
        /// to show second level. The <see cref="LoadFilterMembersCompleted"/> event is raised when loading is complete however the <see cref="FilterMembers"/>
        /// property is updated before so its value can be used right away.
        /// </summary>
        /// <seealso cref="LoadFilterMembersCompleted"/>
        public void LoadFilterMembersAsync()
        {
            if (this.Hierarchy != null)
            {
                this.AttachToProvider();
                // Only the first level is requested here. Deeper members load when a member is
                // expanded; see FilterMemberPropertyChanged.
                this.DataProvider.LoadMembersAsync(this.Cube, this.Hierarchy.Levels[0]);
            }
        }

        /// <summary>
        /// Use this function to manually detach from previously attached data provider. Library assures its invoked again when attach to it is needed.
        /// </summary>
        public virtual void DetachFromProvider()
        {
            // Guarded so extra detach calls cannot drive the count below zero. When it reaches
            // zero, the handler is removed and the loading flag is cleared.
            if (_providerSimultaneouslyCalls > 0)
            {
                _providerSimultaneouslyCalls--;
            }

            if (_providerSimultaneouslyCalls == 0)
            {
                IsLoadingMembers = false;
                this.DataProvider.LoadMembersCompleted -= ProviderLoadMembersCompleted;
            }
        }

        /// <summary>
        /// Use this function to manually attach to data provider.
        /// </summary>
        public virtual void AttachToProvider()
        {
            if (_providerSimultaneouslyCalls == 0)
            {
                _waitToLoad.Reset();
                IsLoadingMembers = true;
                this.DataProvider.LoadMembersCompleted += ProviderLoadMembersCompleted;
            }

            _providerSimultaneouslyCalls++;
        }

        /// <summary>
        /// Rollbacks any pending changes.
        /// </summary>
        public void RollbackChanges()
        {
            // Rollback is applied only to root members. Each member is expected to roll back its
            // own subtree.
            if (HasPendingChanges)
            {
                if (this.FilterMembers != null)
                {
                    foreach (IFilterMember filterMember in this.FilterMembers)
                    {
                        filterMember.RollbackChanges();
                    }
                }

                HasPendingChanges = false;
            }
        }

        /// <summary>
        /// Commits any pending filtering changes.
        /// </summary>
        public void CommitChanges()
        {
            if (HasPendingChanges)
            {
                // Sorted by depth so that ancestors come before descendants.
                // CommitChangesForMemberHierarchy then commits each ancestor once and drops its
                // pending descendants from the list.
                IList<IFilterMember> fmToCommit = _nonCommitedSelectionStateMembers.OrderBy(
                    fm => fm.Member.LevelDepth).ToList();

                CommitChangesForMemberHierarchy(fmToCommit);

                _nonCommitedSelectionStateMembers.Clear();

                HasPendingChanges = false;
            }
        }

        /// <summary>
        /// Gets an instance of <see cref="IFilterMember"/> corresponding to given <see cref="IMember"/> used to generate this filtering view.
        /// Returns nothing if corresponding <see cref="IFilterMember"/> is not loaded.
        /// </summary>
        /// <param name="member">The member to find associated <see cref="IFilterMember"/> for.</param>
        /// <returns>Returns corresponding <see cref="IFilterMember "/> or <value>null</value> if associated <see cref="IFilterMember"/>
        /// object is not loaded yet.</returns>
        public IFilterMember GetFilterMember(IMember member)
        {
            // A null member throws here rather than returning null; only a member that has not
            // been loaded yet gives null.
            Int32 id = member.UniqueId;

            IFilterMember out_result;
            _memberFilterMembers.TryGetValue(id, out out_result);

            return out_result;
        }

        /// <summary>
        /// Gets an instance of <see cref="IFilterMember"/> based on unique id of its member.
        /// </summary>
        /// <param name="memberUniqueId">The unique id of the member.</param>
        /// <returns></returns>
        public IFilterMember GetFilterMember(Int32 memberUniqueId)
        {
            IFilterMember out_result;
            _memberFilterMembers.TryGetValue(memberUniqueId, out out_result);

            return out_result;
        }

        /// <summary>
        /// Gets a value that indicates whether the hierarchy filter contains specific member.
        /// </summary>
        /// <param name="member">The member.</param>
        /// <returns></returns>
        public Boolean ContainsFilterMember(IMember member)
        {
            return _memberFilterMembers.ContainsKey(member.UniqueId);
        }

        /// <summary>
        /// Selects and also expands as necessary filter members that correspond to given search string.
        /// </summary>
        /// <param name="search">The search string; matching ignores case.</param>
        public void SelectMatchingFilterMembers(String search)
        {
            // The full hierarchy is requested only once. Later searches just restart the debounce
            // timer, and its tick waits until _hierarchyIsLoaded is set.
            if (!_hierarchyIsLoaded && !_hierarchyIsLoading)
            {
                EventHandler<AsyncCompletedEventArgs> loadCompletedHandler = null;
                loadCompletedHandler = (s, e) =>
                    {
                        // The one-shot handler unhooks itself first, so it runs at most once per
                        // request. If the load is cancelled, the pending search is dropped and
                        // _hierarchyIsLoading is cleared so a later search requests it again.
                        DataProvider.LoadMembersCompleted -= loadCompletedHandler;

                        if (e.Cancelled)
                        {
                            _hierarchyIsLoading = false;
                            ClearSelect();
                            return;
                        }

                        _hierarchyIsLoaded = true;
                    };

                DataProvider.LoadMembersCompleted += loadCompletedHandler;
                DataProvider.LoadMembersAsync(this.Cube, this.Hierarchy);
                _hierarchyIsLoading = true;
            }

            PushSelect(search);
        }

        /// <summary>
        /// Compare this instance with another.
        /// </summary>
        /// <param name="obj">The other object to compare to this instance.</param>
        /// <returns>Returns -1 if not equal otherwise 0.</returns>
        public virtual Int32 CompareTo(Object obj)
        {
            IAreaItemViewModel other = obj as IAreaItemViewModel;

            if (other != null && other.CompareKey != null && other.CompareKey.Equals(this.CompareKey))
            {
                return 0;
            }

            return -1;
        }

        #endregion // Public methods

        #region Protected virtual functions
        /// <summary>
        /// Generates the filter members.
        /// </summary>
        /// <param name="members">The members from which generate filter members.</param>
        /// <param name="parent">The parent filter member object.</param>
        /// <returns></returns>
        protected virtual ObservableCollection<IFilterMember> GenerateFilterMembers(IEnumerable<IMember> members, IFilterMember parent)
        {
            ObservableCollection<IFilterMember> filterMembers = new ObservableCollection<IFilterMember>();

            // Members are ordered by OrderByKey. A member already registered reuses its existing
            // filter member so that its selection and expansion are kept.
            foreach (IMember member in members.OrderBy(m => m.OrderByKey))
            {
                // Is the member already in filtering as expanded member?
                IFilterMember filterMember = GetFilterMember(member.UniqueId);

                if (filterMember == null)
                {
                    // Is this member inside expanded member?
                    filterMember = (IFilterMember)GetMemberFilterSource(member);
                }

                filterMembers.Add(filterMember);
            }

            return filterMembers;
        }

        /// <summary>
        /// Returns filtering source item for given <see cref="IMember"/>.
        /// <para>
        /// Nominal mechanism well developed in <see cref="GenerateFilterMembers"/> does not enumerate query again to
        /// get a count of children in filtered state.
        /// </para>
        /// </summary>
        /// <param name="member">The member.</param>
        /// <returns>Returns filtering source item for given <see cref="IMember"/>.</returns>
        /// <seealso cref="IFilterMember.FilterSource"/>
        protected virtual IFilterSource GetMemberFilterSource(IMember member)
        {
            IFilterMember ifm_parent = null;

            if (member.ParentMember != null)
            {
                ifm_parent = GetFilterMember(member.ParentMember);
            }

            // This cast assumes the parent view model derives from DataSourceBase, and throws
            // otherwise.
            var of_filterMember = ((DataSourceBase)(Object)ViewModel).CreateFilterMember(this, ifm_parent, member, null);

            return of_filterMember.FilterSource;
        }

        /// <summary>
        /// Raises the <see cref="SelectionChanged"/> event.
        /// </summary>
        protected virtual void OnSelectionChanged()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, EventArgs.Empty);
            }
        }
        #endregion // Protected virtual functions

        #region Internal functions
        /// <summary>
        /// Registers loaded filter members in a dictionary structure or equivalent. Nothing bad happens if some members are passed more then once.
        /// <para>
        /// Currently only going from higher depth level to lower. Will not scan other way. Not need though because whole
        /// filter is initially loaded for <see cref="QueryCubeBase"/>.
        /// </para>
        /// </summary>
        /// <param name="filterMembers">The filter members list to register.</param>
        internal void RegisterFilterMembers(IEnumerable<IFilterMember> filterMembers)
        {
            foreach (IFilterMember filterMember in filterMembers)
            {
                Int32 memberUniqueId = filterMember.Member.UniqueId;

                if (!_memberFilterMembers.ContainsKey(memberUniqueId))
                {
                    _memberFilterMembers.Add(memberUniqueId, filterMember);
                }
            }
        }
        #endregion // Internal functions

        #region Private functions
        private void SelectAll(Boolean select)
        {
            if (this.FilterMembers != null)
            {
                foreach (IFilterMember filterMember in this.FilterMembers)
                {
                    filterMember.IsSelected = select;
                }
            }
        }

        private Boolean? GetSelectAllCurrentValue()
        {
            if (this.FilterMembers != null)
            {
                // Two counts are needed because IsSelected can be neither true nor false; such a
                // member makes the result null. An empty list gives true.
                Int32 selectedCount = FilterMembers.Where(fm => fm.IsSelected == true).Count();
                Int32 unselectedCount = FilterMembers.Where(fm => fm.IsSelected == false).Count();

                if (selectedCount == FilterMembers.Count)
                {
                    return true;
                }
                else if (unselectedCount == FilterMembers.Count)
                {
                    return false;
                }
            }

            return null;
        }

        private void FillFromFilterMemberMembers(IFilterMember filterMemberToFill, Boolean drillDown = false)
        {
            Boolean wasLoaded = filterMemberToFill.IsLoaded;
            // The generated members are registered every time. The member's children are replaced
            // only if it was not already loaded before the call and did not become loaded while
            // they were generated.
            ObservableCollection<IFilterMember> fms = GenerateFilterMembers(filterMemberToFill.Member.Members, filterMemberToFill);

            RegisterFilterMembers(fms);

            if (!wasLoaded && !filterMemberToFill.IsLoaded)
            {
                filterMemberToFill.ClearFilterMembers();
                filterMemberToFill.AddFilterMembers(fms);

                filterMemberToFill.IsLoaded = true;
            }

            // With drillDown the fill recurses through every loaded descendant, as used after the
            // whole hierarchy has been loaded.
            if (drillDown)
            {
                foreach (IFilterMember fm in filterMemberToFill.FilterMembers)
                {
                    FillFromFilterMemberMembers(fm, true);
                }
            }
        }

        private void ClearSelect()
        {
            if (_selectTimer == null)
            {
                return;
            }

            // Stops the timer and detaches the current tick handler. Doing both means a superseded
            // search can never fire, and calling it again does nothing.
            if (_selectTimer.IsEnabled)
            {
                _selectTimer.Stop();
            }

            if (_selectTimerHandler != null)
            {
                _selectTimer.Tick -= _selectTimerHandler;
                _selectTimerHandler = null;
            }
        }

        private void PushSelect(String search)
        {
            if (_selectTimer == null)
            {
                _selectTimer = new DispatcherTimer();
                // 150 ms debounce. Each new search restarts the interval, so only the last
                // keystroke within 150 ms runs. Ticks repeat until the hierarchy is loaded.
                _selectTimer.Interval = new TimeSpan(0, 0, 0, 0, 150);
            }

            ClearSelect();

            _selectTimerHandler = (s, e) =>
                {
                    if (_hierarchyIsLoaded)
                    {
                        ClearSelect();
                        SelectLoadedMatchingFilterMembers(search);
                    }
                };

            _selectTimer.Tick += _selectTimerHandler;
            _selectTimer.Start();
        }

        private void SelectLoadedMatchingFilterMembers(String search)
        {
            // Per-member pending-change tracking is paused while many members change. All members
            // are then reprocessed in the loop below.
            _postponeHasPendingChangesUpdate = true;

            // An empty search selects every root member and collapses it.
            if (String.IsNullOrEmpty(search))
            {
                foreach (IFilterMember filterMember in this.FilterMembers)
                {
                    filterMember.IsSelected = true;
                    filterMember.IsExpanded = false;
                }
            }
            else if (this.Hierarchy != null && this.Hierarchy.Levels != null && this.Hierarchy.Levels.Count > 0)
            {
                MemberWrapper[] matchingMembers = FindMatchingMembers(this.Hierarchy.Levels[0].Members, search);

                // A null result means nothing matched, so all roots are deselected and collapsed.
                if (matchingMembers != null)
                {
                    SelectLoadedMatchingFilterMembersImpl(matchingMembers, this.FilterMembers);
                }
                else
                {
                    foreach (IFilterMember filterMember in this.FilterMembers)
                    {
                        filterMember.IsSelected = false;
                        filterMember.IsExpanded = false;
                    }
                }
            }

            _postponeHasPendingChangesUpdate = false;

            // May or may not have been applied because of _postponeHasPendingChangesUpdate switch so check the switch again
            foreach (IFilterMember filterMember in this.FilterMembers)
            {
                ProcessIsSelectedStateCommited(filterMember);

                this.HasPendingChanges = _nonCommitedSelectionStateMembers.Count > 0;
            }
        }

        private void SelectLoadedMatchingFilterMembersImpl(MemberWrapper[] matchingMembers, IEnumerable<IFilterMember> filterMembers)
        {
            foreach (IFilterMember filterMember in filterMembers)
            {
                MemberWrapper wrapper = matchingMembers.FirstOrDefault(m => m.Member == filterMember.Member);

                if (wrapper != null)
                {
                    // A member with matching descendants is expanded and its own IsSelected is
                    // left unchanged. Only leaves of the match tree get IsSelected set from
                    // IsMatch.
                    if (wrapper.Children != null && wrapper.Children.Length > 0)
                    {
                        filterMember.IsExpanded = true;

                        SelectLoadedMatchingFilterMembersImpl(wrapper.Children, filterMember.FilterMembers);
                    }
                    else
                    {
                        filterMember.IsSelected = wrapper.IsMatch;
                        filterMember.IsExpanded = false;
                    }
                }
                else
                {
                    filterMember.IsSelected = false;
                    filterMember.IsExpanded = false;
                }
            }
        }

        private MemberWrapper[] FindMatchingMembers(IEnumerable<IMember> members, String search)
        {
            return this.FindMatchingMembersImpl(members, search, new Stack<MemberWrapper>());
        }

        /// <summary>
        /// Depth-first search. Each call pushes its own hits after its children's hits have already
        /// been popped, then pops exactly count items back in the original order. Returns null when
        /// nothing matched, never an empty array.
        /// </summary>
        private MemberWrapper[] FindMatchingMembersImpl(IEnumerable<IMember> members, String search, Stack<MemberWrapper> workingStack)
        {
            Int32 count = 0;

            foreach (IMember member in members)
            {
                MemberWrapper[] children = null;

                if (member.Members != null && member.Members.Count > 0)
                {
                    children = FindMatchingMembersImpl(member.Members, search, workingStack);
                }

                // Matching ignores case using invariant uppercase, so "abc" matches the caption
                // "xABCy". A null Caption throws here.
                Boolean isMatch = member.Caption.ToUpperInvariant().Contains(search.ToUpperInvariant());

                if (children != null || isMatch)
                {
                    MemberWrapper wrapper = new MemberWrapper()
                    {
                        Member = member,
                        IsMatch = isMatch,
                        Children = children
                    };

                    workingStack.Push(wrapper);

                    ++count;
                }
            }

            MemberWrapper[] workingArray = null;

            if (count > 0)
            {
                workingArray = new MemberWrapper[count];

                for (Int32 i = count - 1; i >= 0; --i)
                {
                    workingArray[i] = workingStack.Pop();
                }
            }

            return workingArray;
        }

        void FillFromLevelMembers(ILevel levelToFill)
        {
            _filterMembersCollection = GenerateFilterMembers(levelToFill.Members, null);

            RegisterFilterMembers(_filterMembersCollection);

            //subscribe to changes in FilterMemberCollection
            foreach (Synetors.Olap.Data.Base.FilterMember filterMember in _filterMembersCollection)
            {
                filterMember.PropertyChanged += FilterMemberPropertyChanged;
                // Handlers are hooked on roots and on each child collection. Children added later
                // are hooked in FilterMembersCollectionChanged.
                filterMember.InternalFilterMembers.CollectionChanged += FilterMembersCollectionChanged;
            }
            _filterMembersCollection.CollectionChanged += FilterMembersCollectionChanged;

            FilterMembers = new ReadOnlyObservableCollection<IFilterMember>(_filterMembersCollection);

            // Syncs the tri-state checkbox without overwriting the newly loaded members'
            // selection.
            _setAllItems = false;
            IsAllSelected = GetSelectAllCurrentValue();
            _setAllItems = true;
        }

        void FillFromHierarchyMembers(IHierarchy hierarchy)
        {
            ILevel level = hierarchy.Levels[0];

            FillFromLevelMembers(level);

            foreach (IFilterMember filterMember in this.FilterMembers)
            {
                FillFromFilterMemberMembers(filterMember, true);
            }
        }

        void ProviderLoadMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Hierarchy resultHierarchy = e.UserState as Hierarchy;
            Level resultLevel = e.UserState as Level;
            FilterMember resultFilterMember = e.UserState as FilterMember;

            if (!e.Cancelled)
            {
                Boolean fill = false;

                // A load result is routed by the type of its UserState: first level, one expanded
                // member, or whole hierarchy. Results for other hierarchies or levels are ignored
                // and do not detach.
                if (resultLevel != null && Hierarchy.Levels[0] == resultLevel)
                {
                    FillFromLevelMembers(resultLevel);
                    fill = true;
                }

                if (resultFilterMember != null && resultFilterMember.Member.ParentLevel.ParentHierarchy == Hierarchy)
                {
                    FillFromFilterMemberMembers(resultFilterMember);
                    fill = true;
                }

                if (resultHierarchy != null && resultHierarchy == Hierarchy)
                {
                    FillFromHierarchyMembers(resultHierarchy);
                    fill = true;
                }

                if (fill)
                {
                    DetachFromProvider();

                    if (LoadFilterMembersCompleted != null)
                    {
                        LoadFilterMembersCompleted(this, e);
                    }
                }
            }

            // Set is called even for cancelled or unrelated results, as long as no attach is still
            // outstanding.
            if (!IsLoadingMembers)
            {
                _waitToLoad.Set();
            }
        }

        void FilterMembersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (Synetors.Olap.Data.Base.FilterMember filterMember in e.OldItems)
                {
                    // Removed members are cleared and unhooked so that the dictionary and event
                    // handlers do not keep stale subtrees alive.
                    filterMember.ClearFilterMembers();
                    filterMember.InternalFilterMembers.CollectionChanged -= FilterMembersCollectionChanged;
                    filterMember.PropertyChanged -= FilterMemberPropertyChanged;

                    Int32 memberUniqueId = filterMember.Member.UniqueId;

                    if (_memberFilterMembers.ContainsKey(memberUniqueId))
                    {
                        _memberFilterMembers.Remove(filterMember.Member.UniqueId);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Register the sub members
                foreach (Synetors.Olap.Data.Base.FilterMember filterMember in e.NewItems)
                {
                    filterMember.InternalFilterMembers.CollectionChanged += FilterMembersCollectionChanged;
                    filterMember.PropertyChanged += FilterMemberPropertyChanged;

                    Int32 memberUniqueId = filterMember.Member.UniqueId;

                    if (!_memberFilterMembers.ContainsKey(memberUniqueId))
                    {
                        _memberFilterMembers.Add(memberUniqueId, filterMember);
                    }
                }
            }
        }

        void FilterMemberPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IFilterMember filterMember = sender as IFilterMember;

            if (filterMember == null)
            {
                return;
            }

            // Expanding an unloaded member fills it from memory if the member data is already
            // loaded; otherwise it starts an async load. No load starts while another is in
            // progress.
            if (e.PropertyName == IsExpandedPropertyName && filterMember.IsExpanded && !filterMember.IsLoaded && !IsLoadingMembers)
            {
                Member m = (Member)filterMember.Member;

                if (m.IsLoaded)
                {
                    FillFromFilterMemberMembers(filterMember);

                    if (LoadFilterMembersCompleted != null)
                    {
                        LoadFilterMembersCompleted(this, new AsyncCompletedEventArgs(null, false, m));
                    }
                }
                else
                {
                    this.AttachToProvider();
                    this.DataProvider.LoadMembersAsync(this.Cube, filterMember);
                }
            }

            if (e.PropertyName == "IsSelected")
            {
                if (!_postponeHasPendingChangesUpdate)
                {
                    ProcessIsSelectedStateCommited(filterMember);

                    this.HasPendingChanges = _nonCommitedSelectionStateMembers.Count > 0;
                }

                // Only changes the user made update the select-all checkbox and raise
                // SelectionChanged. Cascaded changes do neither.
                if (filterMember.IsChangeSource)
                {
                    _setAllItems = false;
                    IsAllSelected = GetSelectAllCurrentValue();
                    _setAllItems = true;

                    this.OnSelectionChanged();
                }
            }
        }

        private void ProcessIsSelectedStateCommited(IFilterMember filterMember)
        {
            // Removing before adding keeps each member in the list at most once.
            _nonCommitedSelectionStateMembers.Remove(filterMember);

            if (filterMember.HasPendingChanges)
            {
                _nonCommitedSelectionStateMembers.Add(filterMember);
            }
        }

        private void CommitChangesForMemberHierarchy(IList<IFilterMember> filterMembers)
        {
            if (filterMembers.Count > 0)
            {
                IFilterMember currentMember = filterMembers[0];
                filterMembers.Remove(currentMember);

                // Pending descendants are dropped before the commit, since committing the parent
                // is expected to cover them. Recursion depth grows with the number of remaining
                // members.
                this.RemoveMemberChildrenFromList(currentMember, filterMembers);

                currentMember.CommitChanges();

                this.CommitChangesForMemberHierarchy(filterMembers);
            }
        }

        private void RemoveMemberChildrenFromList(IFilterMember parentFilterMember, IList<IFilterMember> filterMembers)
        {
            // Recursion continues only through pending children, so pending members below a child
            // with no pending changes stay in the list.
            if (parentFilterMember.FilterMembers != null)
            {
                foreach (IFilterMember filterMember in parentFilterMember.FilterMembers)
                {
                    if (filterMember.HasPendingChanges)
                    {
                        filterMembers.Remove(filterMember);
                        this.RemoveMemberChildrenFromList(filterMember, filterMembers);
                    }
                }
            }
        }
        #endregion // Private functions

        #region Private classes
        private class MemberWrapper
        {
            public IMember Member { get; set; }

            public MemberWrapper[] Children { get; set; }

            public Boolean IsMatch { get; set; }
        }
        #endregion // Private classes
    }
}
