/*
 * Connects one flat-data filter member to the shared row metadata that the flat provider keeps for
 * its member id. The constructor loads that metadata, subscribes to its selected-count event and
 * starts the member as reference-excluded when no rows are selected. On commit, it re-evaluates
 * each row's exclusion and notifies the metadata of members on every populated level of every
 * loaded hierarchy. Each count change recomputes IsReferenceExcluded. Removing a flat child makes
 * its parent re-read its selection from the filter source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using System.Collections.ObjectModel;

namespace Synetors.Olap.FlatData
{
    public class FlatFilterMember : FilterMember
    {
        private ReadOnlyCollection<DataRowMetadata> _metadataItems;

        /// <summary>
        /// The view model must be a FlatDataSource, or the cast throws InvalidCastException. The
        /// event subscription ties this member's IsReferenceExcluded to the shared metadata object
        /// for its lifetime.
        /// </summary>
        internal FlatFilterMember(IFilterViewModel filterViewModel, IFilterMember parent, IMember member, IFilterSource filterSource)
            : base(filterViewModel, parent, member, filterSource)
        {
            this.FlatDataSource = (FlatDataSource)base.FilterViewModel.ViewModel;

            this.DataMemberMetadata = FlatDataSource.FlatDataProvider.GetMemberMetadata(member.UniqueId);
            this.DataMemberMetadata.SelectedItemsCountChanged += new EventHandler<EventArgs>(SelectedItemsCountChanged);

            IList<DataRowMetadata> metadata = FlatDataSource.FlatDataProvider.GetMemberDataRows(member.UniqueId);
            _metadataItems = new ReadOnlyCollection<DataRowMetadata>(metadata);

            // At construction only the count is checked, not IsSelected as
            // UpdateIsReferenceExcluded does.
            if (SelectedMetadataItemsCount == 0)
            {
                this.IsReferenceExcluded = true;
            }
        }

        public FlatDataSource FlatDataSource { get; private set; }

        /// <summary>
        /// Members that are not FlatFilterMember are ignored. For a flat member with a parent, the
        /// parent takes its state from its own filter source and applies it through
        /// UpdateCheckState.
        /// </summary>
        protected override void OnRemoveFiterMember(IFilterMember filterMember)
        {
            FlatFilterMember x = filterMember as FlatFilterMember;
            if (x == null)
            {
                return;
            }

            if (filterMember.ParentMember != null)
            {
                FlatFilterMember member = (FlatFilterMember)filterMember.ParentMember;
                bool? currentState = member.GetCurrentIsSelectedState();
                ((FlatFilterMember)filterMember.ParentMember).UpdateCheckState(currentState);
            }

        }

        /// <summary>
        /// The state is read straight from FilterSource.IsSelected and is not derived from child
        /// members.
        /// </summary>
        protected override bool? GetCurrentIsSelectedState() {
            return GetCurrentIsSelectedStateImpl();
        }

        private bool? GetCurrentIsSelectedStateImpl()
        {
            return this.FilterSource.IsSelected;
        }

        private void UpdateCheckState(bool? currentState)
        {
            // An uncommitted choice on the parent wins over the passed state, so that pending
            // choice is not overwritten.
            if (this.ParentMember != null && this.ParentMember.HasPendingChanges)
            {
                this.IsSelected = this.ParentMember.IsSelected;
                return;
            }
            this.IsSelected = currentState;
        }

        #region Properties

        public ReadOnlyCollection<DataRowMetadata> MetadataItems
        {
            get
            {
                return this.DataMemberMetadata.MetadataItems;
            }
        }

        public int SelectedMetadataItemsCount
        {
            get
            {
                return this.DataMemberMetadata.SelectedItemsCount;
            }
        }

        internal DataMemberMetadata DataMemberMetadata { get; private set; }
        #endregion // Properties

        protected override void OnSelectionChangeCommited() {

            IList<DataRowMetadata> included = new List<DataRowMetadata>();
            IList<DataRowMetadata> excluded = new List<DataRowMetadata>();

          
            // Rows for which UpdateIsExcluded returns true go to the included list and all others
            // to the excluded list.
            foreach (DataRowMetadata metadata in this.MetadataItems)
            {
                if (metadata.UpdateIsExcluded(this))
                {
                    included.Add(metadata);
                }
                else
                {
                    excluded.Add(metadata);
                }
            }

            // Rows are grouped by their member id at each level, so each member's metadata gets
            // one count notification per commit. Example: included rows with ids A, A, B at level
            // 0 give A two DataRowIsExcludedChanged calls and one NotifySelectedItemsCountChanged,
            // and give B one of each.
            foreach(IHierarchy hier in this.FlatDataSource.FlatDataProvider.LoadedHierarchies)
            {
                int hierarchyIndex = this.FlatDataSource.FlatDataProvider.GetHierarchyCacheIndex(hier);

                for (int i = 0; i < hier.Levels.Count; i++)
                {
                    // The loop stops at the first level without members, so deeper levels of that
                    // hierarchy are not visited.
                    if (hier.Levels[i].Members.Count == 0)
                    {
                        // DataMemberMetadata is only created when non-empty sets are explored.
                        break;
                    }
                    // The copy fixes the level index for the GroupBy lambdas below.
                    int levelIndex = i;

                    var includedGroups = included.GroupBy(drm => drm.DataProperties[hierarchyIndex].MemberIds[levelIndex]);
                    foreach(var includedGroup in includedGroups)
                    {
                        var memberId = includedGroup.Key;
                        var metadata = FlatDataSource.FlatDataProvider.GetMemberMetadata(memberId);
                        if (metadata != null)
                        {
                            foreach (var drm in includedGroup)
                            {
                                metadata.DataRowIsExcludedChanged(drm);
                            }
                            metadata.NotifySelectedItemsCountChanged();
                        }
                    }

                    // Excluded rows get only the count notification and no
                    // DataRowIsExcludedChanged call.
                    var excludedGroups = excluded.GroupBy(drm => drm.DataProperties[hierarchyIndex].MemberIds[levelIndex]);
                    foreach (var excludedGroup in excludedGroups)
                    {
                        var memberId = excludedGroup.Key;
                        var metadata = FlatDataSource.FlatDataProvider.GetMemberMetadata(memberId);
                        if (metadata != null)
                        {
                            metadata.NotifySelectedItemsCountChanged();
                        }
                    }
                }
            }

            // The base handler runs only after every affected member's metadata has been notified.
            base.OnSelectionChangeCommited();
        }

        /// <summary>
        /// The member is reference-excluded only when no rows are selected and IsSelected is true
        /// or null. For example, a count of 0 with IsSelected false gives false.
        /// </summary>
        private void UpdateIsReferenceExcluded() {
            if (this.SelectedMetadataItemsCount == 0) {
                // We are checking for null to cover the case where the member is excluded from the slicer lists.
                if (this.IsSelected == true || this.IsSelected == null)
                {
                    IsReferenceExcluded = true;
                    return;
                }
            } 
            IsReferenceExcluded = false;
        }

        /// <summary>
        /// Registered in the constructor on this member's DataMemberMetadata.
        /// </summary>
        private void SelectedItemsCountChanged(object sender, EventArgs e)
        {
            UpdateIsReferenceExcluded();
        }

    }
}
