/*
 * Models a filter tree over OLAP members, with OLAP levels and query results. Each FilterMember
 * holds an editable selection (IsSelected) and a committed one (IFilterSource.IsSelected), and
 * keeps the two apart until CommitChanges or RollbackChanges. A change to either value is pushed
 * down to every child and then up to the parent, where mixed child values turn the parent to null.
 * Private flags on parent and child stop that two-way propagation from looping. Level keeps a
 * lookup of its members by unique name, synchronised from its observable collection. Result
 * bundles two axes with a cell grid and lazily builds a shared empty instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
namespace Synetors.Olap.Data.Base
{
public class FilterMember : IFilterMember, IOlapElement, ISupportTransactions, IFilterSource, System.ComponentModel.INotifyPropertyChanged, ICoreMember, ICoreOlapElement
{
private const string FilterMembersPropertyName = "FilterMembers";
private const string HasChildrenPropertyName = "HasChildren";
private const string IsExpandedPropertyName = "IsExpanded";
private const string IsLoadedPropertyName = "IsLoaded";
private bool _isExpanded;
private bool _isLoaded;
/// <summary>
/// Editable selection shown to the user; null marks a parent whose children disagree.
/// </summary>
private bool? _isSelected;
/// <summary>
/// Committed selection, exposed only through IFilterSource.IsSelected; HasPendingChanges compares
/// it with _isSelected.
/// </summary>
private bool? _isSelectedOriginalValue;
private readonly ObservableCollection<IFilterMember> _internalFilterMembers;
private readonly ReadOnlyObservableCollection<IFilterMember> _filterMembers;
/// <summary>
/// Set during batch add or clear so that one FilterMembers notification is raised at the end
/// instead of one per child.
/// </summary>
private bool _suppressPropertyChanged;
/// <summary>
/// True while this member pushes its value to its children, so each child skips recomputing this
/// member from its siblings.
/// </summary>
private bool _isUpdatingChildrenState;
/// <summary>
/// Set on a parent while a child pushes a uniform value up, so the parent does not push that value
/// back down to all its children.
/// </summary>
private bool _skipChildrenUpdate;
/// <summary>
/// True while a committed-value change is being applied, so propagation writes relatives' committed
/// values rather than their editable ones.
/// </summary>
private bool _isFilterSourceSelectionChanged;
/// <summary>
/// Marks a member being changed by propagation, so it does not report itself as IsChangeSource.
/// </summary>
private bool _isModifiedByHierarchyChange;
/// <summary>
/// True inside CommitChanges, so setting the committed value does not re-drive IsSelected and its
/// propagation.
/// </summary>
private bool _commitsIsSelected;
private bool _isReferenceExcluded;
private readonly IList<object> _listenersList = new List<object>();
public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
public event System.EventHandler<System.EventArgs> SelectionChanged;
public event System.EventHandler<System.EventArgs> SelectionChangeCommited;
/// <summary>
/// A child starts with its parent's editable selection, and a null parent value becomes true. If
/// the parent has pending changes, the child's committed value comes from the parent's committed
/// value, so the child shows as pending too. For example, a parent committed true and edited to
/// false gives a child with _isSelected false and committed true.
/// </summary>
public FilterMember(IFilterViewModel filterViewModel, IFilterMember parent, IMember member, IFilterSource filterSource)
{
_internalFilterMembers = new ObservableCollection<IFilterMember>();
_filterMembers = new ReadOnlyObservableCollection<IFilterMember>(_internalFilterMembers);
_isSelected = true;
_isSelectedOriginalValue = true;
FilterViewModel = filterViewModel;
ParentMember = parent;
Member = member;
if (parent != null)
{
if (parent.HasPendingChanges)
{
_isSelected = parent.IsSelected ?? true;
_isSelectedOriginalValue = parent.FilterSource.IsSelected ?? true;
return;
}
_isSelected = parent.IsSelected ?? true;
_isSelectedOriginalValue = _isSelected;
}
}

public IFilterSource FilterSource { get { return this; } }
public bool HasPendingChanges { get { return IsSelected != FilterSource.IsSelected; } }
public string Name { get { return Member.Name; } }
public string UniqueName { get { return Member.UniqueName; } }
public string Caption { get { return Member.Caption; } }
public IMember Member { get; private set; }
public System.Collections.ObjectModel.ReadOnlyObservableCollection<IFilterMember> FilterMembers { get { return _filterMembers; } }
public bool IsExpanded
{
get { return _isExpanded; }
set
{
if (_isExpanded != value)
{
_isExpanded = value;
// Expanding opens every ancestor in turn; collapsing leaves ancestors as they are.
if (_isExpanded && ParentMember != null)
{
ParentMember.IsExpanded = true;
}
OnPropertyChanged(IsExpandedPropertyName);
}
}
}
public bool IsChangeSource { get; protected set; }
System.Nullable<bool> Synetors.Olap.Data.Base.IFilterSource.IsSelected
{
get { return _isSelectedOriginalValue; }
set
{
// Unless a commit is running, the new committed value also becomes the editable value. The flag
// around that assignment makes propagation update the committed values of children and parent as
// well.
if (_isSelectedOriginalValue != value)
{
_isSelectedOriginalValue = value;
if (!_commitsIsSelected)
{
_isFilterSourceSelectionChanged = true;
IsSelected = value;
_isFilterSourceSelectionChanged = false;
}
OnSelectionChangeCommited();
OnPropertyChanged("IsSelected");
}
}
}
bool Synetors.Olap.Data.Base.IFilterSource.IsReferenceExcluded
{
get { return IsReferenceExcluded; }
set { IsReferenceExcluded = value; }
}
protected bool IsReferenceExcluded
{
get { return _isReferenceExcluded; }
set
{
if (_isReferenceExcluded != value)
{
_isReferenceExcluded = value;
OnPropertyChanged("IsReferenceExcluded");
}
}
}
System.Collections.Generic.IList<object> Synetors.Olap.Data.Base.IFilterSource.FilterSourceListeners { get { return _listenersList; } }
public IOlapViewModel ViewModel { get { return FilterViewModel.ViewModel; } }
void Synetors.Olap.Data.Base.IFilterSource.AddFilterSourceListener(object listener)
{
if (!_listenersList.Contains(listener))
{
_listenersList.Add(listener);
}
}

void Synetors.Olap.Data.Base.IFilterSource.RemoveFilterSourceListener(object listener)
{
_listenersList.Remove(listener);
}

protected virtual void OnSelectionChanged()
{
// Suppressed during RollbackChanges, because each member there restores its own committed value
// recursively.
if (!IsHierarchyUpdateSuppressed)
{
UpdateChildrenState(_isSelected);
UpdateParentState();
}
}

protected virtual void OnSelectionChangeCommited()
{
var handler = SelectionChangeCommited;
if (handler != null)
{
handler(this, EventArgs.Empty);
}
}

public System.Nullable<bool> IsSelected
{
get { return _isSelected; }
set
{
if (_isSelected != value)
{
// IsChangeSource is true only for the member set directly, and only while its change handlers run;
// it is reset after SelectionChanged.
if (!_isModifiedByHierarchyChange)
{
IsChangeSource = true;
}
_isSelected = value;
OnSelectionChanged();
OnPropertyChanged("IsSelected");
var handler = SelectionChanged;
if (handler != null)
{
handler(this, EventArgs.Empty);
}
IsChangeSource = false;
}
}
}
public bool IsLoaded
{
get { return _isLoaded; }
set
{
if (_isLoaded != value)
{
_isLoaded = value;
OnPropertyChanged(IsLoadedPropertyName);
OnPropertyChanged(HasChildrenPropertyName);
}
}
}
public bool HasChildren
{
get
{
// The last level of the hierarchy has no children. With three levels, a member at depth 2 returns
// false. Unloaded members report children so they can be expanded and loaded.
if (Member.LevelDepth >= Member.ParentLevel.ParentHierarchy.Levels.Count - 1)
{
return false;
}
if (!IsLoaded)
{
return true;
}
return FilterMembers != null && FilterMembers.Count > 0;
}
}
public IFilterMember ParentMember { get; private set; }
public IFilterViewModel FilterViewModel { get; internal set; }
internal System.Collections.ObjectModel.ObservableCollection<IFilterMember> InternalFilterMembers { get { return _internalFilterMembers; } }
protected bool IsHierarchyUpdateSuppressed { get; set; }
/// <summary>
/// Copies the editable selection into the committed one, parent first, then each child recursively.
/// </summary>
public virtual void CommitChanges()
{
_commitsIsSelected = true;
FilterSource.IsSelected = IsSelected;
if (FilterMembers != null)
{
foreach (IFilterMember filterMember in FilterMembers)
{
filterMember.CommitChanges();
}
}
_commitsIsSelected = false;
}

/// <summary>
/// Restores the committed value while hierarchy updates are suppressed, then repeats this for each
/// child, so parents are not recomputed from partly restored children.
/// </summary>
public virtual void RollbackChanges()
{
IsHierarchyUpdateSuppressed = true;
IsSelected = GetCurrentIsSelectedState();
IsHierarchyUpdateSuppressed = false;
if (FilterMembers != null)
{
foreach (IFilterMember filterMember in FilterMembers)
{
filterMember.RollbackChanges();
}
}
}

public void AddFilterMember(IFilterMember filterMember)
{
if (filterMember == null)
{
throw new ArgumentNullException("filterMember");
}
// Child add and remove lock the collection itself; the lock is re-entrant, so the batch methods
// can call the single-item methods while holding it.
lock (InternalFilterMembers)
{
InternalFilterMembers.Add(filterMember);
OnAddFilterMember(filterMember);
OnPropertyChanged(FilterMembersPropertyName);
OnPropertyChanged(HasChildrenPropertyName);
}
}

/// <summary>
/// HasChildren is not re-raised for a batch, and FilterMembers is raised only if at least one
/// member was given.
/// </summary>
public void AddFilterMembers(System.Collections.ObjectModel.ObservableCollection<IFilterMember> filterMembers)
{
if (filterMembers == null)
{
throw new ArgumentNullException("filterMembers");
}
lock (InternalFilterMembers)
{
_suppressPropertyChanged = true;
foreach (IFilterMember filterMember in filterMembers)
{
AddFilterMember(filterMember);
}
_suppressPropertyChanged = false;
if (filterMembers.Count > 0)
{
OnPropertyChanged(FilterMembersPropertyName);
}
}
}

public void ClearFilterMembers()
{
lock (InternalFilterMembers)
{
if (InternalFilterMembers != null && InternalFilterMembers.Count > 0)
{
_suppressPropertyChanged = true;
// Removing from the end keeps the indices of the members still to visit valid.
for (int i = InternalFilterMembers.Count - 1; i >= 0; i--)
{
IFilterMember filterMember = InternalFilterMembers[i];
RemoveFilterMember(filterMember);
}
_suppressPropertyChanged = false;
OnPropertyChanged(FilterMembersPropertyName);
}
}
}

public void RemoveFilterMember(IFilterMember filterMember)
{
if (filterMember == null)
{
throw new ArgumentNullException("filterMember");
}
lock (InternalFilterMembers)
{
InternalFilterMembers.Remove(filterMember);
OnRemoveFiterMember(filterMember);
OnPropertyChanged(FilterMembersPropertyName);
}
}

protected virtual void OnAddFilterMember(IFilterMember filterMember)
{
}

protected virtual void OnRemoveFiterMember(IFilterMember filterMember)
{
}

protected virtual System.Nullable<bool> GetCurrentIsSelectedState()
{
return FilterSource.IsSelected;
}

protected virtual void OnPropertyChanged(string propertyName)
{
if (_suppressPropertyChanged)
{
return;
}
var handler = PropertyChanged;
if (handler != null)
{
handler(this, new PropertyChangedEventArgs(propertyName));
}
}

private void UpdateChildrenState(bool? isSelected)
{
if (_skipChildrenUpdate)
{
return;
}
_isUpdatingChildrenState = true;
if (FilterMembers != null && isSelected.HasValue)
{
// Each child is cast to FilterMember, so children must be of this concrete type to reach its
// private flags.
foreach (FilterMember child in FilterMembers)
{
child._isModifiedByHierarchyChange = true;
if (_isFilterSourceSelectionChanged)
{
// Writing the child's committed value also sets its editable value through that setter, so both
// stay aligned during a commit-driven change.
child.FilterSource.IsSelected = isSelected;
}
else
{
child.IsSelected = isSelected;
}
child._isModifiedByHierarchyChange = false;
}
}
_isUpdatingChildrenState = false;
}

private void UpdateParentState()
{
FilterMember parent = (FilterMember)ParentMember;
// A parent that is currently pushing its own value down is not recomputed, which prevents the
// parent and child from bouncing values back and forth.
if (parent == null || parent._isUpdatingChildrenState)
{
return;
}
parent._isModifiedByHierarchyChange = true;
if (!IsSelected.HasValue)
{
if (_isFilterSourceSelectionChanged)
{
ParentMember.FilterSource.IsSelected = null;
}
else
{
ParentMember.IsSelected = null;
}
}
else
{
// The siblings include this member. Any sibling that differs makes the parent mixed; for example,
// children true and false give the parent null.
foreach (IFilterMember sibling in ParentMember.FilterMembers)
{
if (sibling.IsSelected != IsSelected)
{
if (_isFilterSourceSelectionChanged)
{
ParentMember.FilterSource.IsSelected = null;
}
else
{
ParentMember.IsSelected = null;
}
parent._isModifiedByHierarchyChange = false;
return;
}
}
// All siblings agree, so the parent takes their value without pushing it back down to them.
parent._skipChildrenUpdate = true;
if (_isFilterSourceSelectionChanged)
{
ParentMember.FilterSource.IsSelected = IsSelected;
}
else
{
ParentMember.IsSelected = IsSelected;
}
parent._skipChildrenUpdate = false;
}
parent._isModifiedByHierarchyChange = false;
}

System.Collections.Generic.IEnumerable<ICoreMember> Synetors.Olap.Data.Base.ICoreMember.GetChildren()
{
return _internalFilterMembers.OfType<ICoreMember>();
}

string Synetors.Olap.Data.Base.ICoreMember.HierarchyUniqueName { get { return FilterViewModel.Hierarchy.UniqueName; } }
int Synetors.Olap.Data.Base.ICoreMember.LevelDepth { get { return Member.LevelDepth; } }
}
public class Level : ILevel, IOlapElement
{
private readonly Dictionary<string, IMember> _memberNames;
private bool _isLoaded;
private readonly ObservableCollection<IMember> _members = new ObservableCollection<IMember>();
public Level(string name, string caption, string uniqueName, string description, int depth, IHierarchy parentHierarchy)
{
Name = name;
Caption = caption;
UniqueName = uniqueName;
Description = description;
Depth = depth;
ParentHierarchy = parentHierarchy;
Members = new OlapElementCollection<IMember>(_members);
_memberNames = new Dictionary<string, IMember>();
// Keeps _memberNames in step with the collection. Adding two members with the same UniqueName
// straight to the collection would throw from the dictionary, so AddMember checks first.
_members.CollectionChanged += (sender, e) =>
{
switch (e.Action)
{
case NotifyCollectionChangedAction.Add:
foreach (IMember added in e.NewItems)
{
_memberNames.Add(added.UniqueName, added);
}
break;
case NotifyCollectionChangedAction.Remove:
foreach (IMember removed in e.OldItems)
{
_memberNames.Remove(removed.UniqueName);
}
break;
case NotifyCollectionChangedAction.Reset:
_memberNames.Clear();
break;
}
};
}

public string Name { get; private set; }
public string Caption { get; private set; }
public string UniqueName { get; private set; }
public string Description { get; private set; }
public int Depth { get; private set; }
public IHierarchy ParentHierarchy { get; private set; }
public OlapElementCollection<IMember> Members { get; private set; }
public int MembersCount { get; protected internal set; }
public bool IsLoaded
{
// A level counts as loaded when it is flagged as loaded or holds as many members as MembersCount.
// With MembersCount 0 and no members, it is loaded.
get { return _isLoaded || MembersCount == MembersCollection.Count; }
protected internal set { _isLoaded = value; }
}
internal System.Collections.ObjectModel.ObservableCollection<IMember> MembersCollection { get { return _members; } }
internal void AddMember(IMember member)
{
lock (MembersCollection)
{
// Members with an already known unique name are ignored, so repeated loads do not duplicate them.
if (_memberNames.ContainsKey(member.UniqueName))
{
return;
}
MembersCollection.Add(member);
}
}

public bool TryGetMember(string memberName, out IMember member)
{
return _memberNames.TryGetValue(memberName, out member);
}
}
public class Result : IResult
{
private static Result empty;
public Result(IResultAxis rowAxis, IResultAxis columnAxis, ICell[,] cells)
{
RowAxis = rowAxis;
ColumnAxis = columnAxis;
Cells = cells;
}

public static Result Empty
{
get
{
// Built on first use as a 1×1 grid holding Cell.Empty, with ResultAxis.Empty used for both axes,
// and reused afterwards.
if (empty == null)
{
ICell[,] cells = new ICell[1, 1];
cells[0, 0] = Cell.Empty;
IResultAxis axis = ResultAxis.Empty;
empty = new Result(axis, axis, cells);
}
return empty;
}
}
public IResultAxis RowAxis { get; private set; }
public IResultAxis ColumnAxis { get; private set; }
public ICell[,] Cells { get; private set; }
}
}
