/*
 * Turns the tuples of one OLAP result axis into a list of OlapLabelInfo entries, one for each
 * tuple that has no total member, with labels linked upward through ParentLabel chains. The axis's
 * OlapAxisSource picks the column or the row axis. Init must run before GetLabels: it rebuilds
 * LabelsInfo from AxisTuples and MaxDepthIndexes, which are cached lazily and dropped when the
 * source changes. GetLabels then takes a range of entries and merges a label shared by
 * neighbouring entries into one wider label. It also adds each ancestor once, with a span that
 * grows on every visit. The returned list and the set of placed parents are fields reused by every
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Olap.Data;


namespace Synetors.Controls.Charts
{
    internal class OlapLabelProvider
    {
        private OlapAxis _olapAxis;
        /// <summary>
        /// Setting the axis subscribes to its PropertyChanged, so a change of OlapAxisSource clears
        /// the cached tuples and depth indexes once tuples were built; the next read rebuilds them
        /// from the other axis.
        /// </summary>
        public OlapAxis OlapAxis
        {
            get { return _olapAxis; }
            set
            {
                _olapAxis = value;
                _olapAxis.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == "OlapAxisSource" && _axisTuples != null)
                        {
                            _axisTuples.Clear();
                            _axisTuples = null;
                            _maxDepthIndexes = null;
                        }
                    };
            }
        }
        /// <summary>
        /// The list GetLabels returns; the same instance is cleared and refilled on each call, so a
        /// caller must use it before calling again.
        /// </summary>
        private List<OlapLabel> _retList = new List<OlapLabel>();
        /// <summary>
        /// Parents already placed during the current GetLabels call; only the keys matter.
        /// </summary>
        private Dictionary<OlapLabel, bool> _addedParents = new Dictionary<OlapLabel, bool>();
        private List<ITuple> _axisTuples;
        /// <summary>
        /// Built on first read from the column axis when OlapAxisSource is ColumnIndex, otherwise
        /// from the row axis, as a new list of the tuples; it stays null while the axis, its data
        /// source or the result is missing.
        /// </summary>
        public List<ITuple> AxisTuples
        {
            get
            {
                if (_axisTuples == null && this.OlapAxis != null && OlapAxis.DataSource != null && OlapAxis.DataSource.Result != null)
                {                                                                 
                        if (OlapAxis.OlapAxisSource == OlapAxisSourceType.ColumnIndex)
                        {
                            _axisTuples = new List<ITuple>(OlapAxis.DataSource.Result.ColumnAxis.Tuples);
                        }
                        else
                        {
                            _axisTuples = new List<ITuple>(OlapAxis.DataSource.Result.RowAxis.Tuples);
                        }
                }
                return _axisTuples;
            }
        }
        private int[] _maxDepthIndexes;
        /// <summary>
        /// Read from the same axis as AxisTuples and cached. Init treats the array as cumulative:
        /// entry i minus entry i - 1 is the band of rows for member position i, and the last entry
        /// is the total.
        /// </summary>
        public int[] MaxDepthIndexes
        {
            get
            {
                if (_maxDepthIndexes == null && this.OlapAxis != null && OlapAxis.DataSource != null && OlapAxis.DataSource.Result != null)
                {
                    if (OlapAxis.OlapAxisSource == OlapAxisSourceType.ColumnIndex)
                    {
                        _maxDepthIndexes = OlapAxis.DataSource.Result.ColumnAxis.MaxDepthAxis;
                    }
                    else
                    {
                        _maxDepthIndexes = OlapAxis.DataSource.Result.RowAxis.MaxDepthAxis;
                    }
                }
                return _maxDepthIndexes;
            }
        }

        /// <summary>
        /// Number of entries built by Init, which skips every tuple holding a total member.
        /// </summary>
        public int ItemsCount { get { return LabelsInfo.Count; } }

        public List<OlapLabelInfo> LabelsInfo = new List<OlapLabelInfo>();

        /// <summary>
        /// Rebuilds LabelsInfo from scratch; OlapAxis must be set because OlapAxis.ItemsCount is
        /// reset before any data check. Tuples are walked from last to first and each new entry is
        /// inserted at index 0, so LabelsInfo ends in axis order while every tuple can compare
        /// itself with the one after it (prevTuple).
        /// </summary>
        public void Init()
        {
            _axisTuples = null;
            _maxDepthIndexes = null;
            LabelsInfo.Clear();
            OlapAxis.ItemsCount = 0;

            // An empty axis, or a first tuple without members, leaves LabelsInfo empty.
            if (AxisTuples == null || AxisTuples.Count == 0 || AxisTuples[0].Members.Count == 0)
            {
                return;
            }

            List<int> rowSpans = new List<int>(MaxDepthIndexes.Length);
            for (int i = 0; i < rowSpans.Count; i++)
            {
                rowSpans[i] = 1;
            }

            ITuple prevTuple = null;
            bool labelInfoAdded = false;
            bool hasGrandTotals = false;

            // Per member position, the label that becomes parent of the next label made there; one
            // null slot for each member of the first tuple.
            List<OlapLabel> previousLabels = new List<OlapLabel>();
            foreach (IMember m in AxisTuples[0].Members)
            {
                previousLabels.Add(null);
            }

            OlapLabel prevLabel = null;
            for (int curTupleIndex = AxisTuples.Count - 1; curTupleIndex > -1; curTupleIndex--)
            {
                labelInfoAdded = false;
                hasGrandTotals = false;
                ITuple currentTuple = AxisTuples[curTupleIndex];
                OlapLabelInfo labelInfo = null;
                // A tuple with any total member gets no entry: its total members only make parent
                // labels and its other members are skipped.
                for (int j = 0; j < currentTuple.Members.Count; j++)
                {
                    IMember testMember = currentTuple.Members[j];
                    hasGrandTotals |= testMember.IsTotal;
                }
                for (int i = 0; i < currentTuple.Members.Count; i++)
                {
                    prevLabel = previousLabels[i];
                    IMember currentMember = currentTuple.Members[i];

                    if (currentMember.IsTotal)
                    {
                        // A total label is made once for a run of equal members: only when the
                        // following tuple had a different member here or there is no parent
                        // candidate yet.
                        if (prevTuple == null || prevTuple.Members[i].UniqueName != currentMember.UniqueName || prevLabel == null)
                        {
                            OlapLabel label = new OlapLabel();                           

                            // When the following tuple's member is deeper, FindParent climbs from
                            // the candidate to the label at one level above this member, and that
                            // label becomes the new candidate. Example: depth 1 here after depth 2
                            // looks for depth 0.
                            if (prevTuple != null && prevTuple.Members[i].LevelDepth > currentMember.LevelDepth)
                            {                                
                                label.ParentLabel = FindParent(currentMember.LevelDepth - 1, prevLabel);
                                previousLabels[i] = label.ParentLabel;
                            }
                            else
                            {
                                label.ParentLabel = prevLabel;
                            }

                            if (currentMember.HasChildren)
                            {
                                label.IsToggleVisible = true;
                            }

                            label.Axis = this.OlapAxis;
                            label.Member = currentMember;
                            label.RowSpan = 1;
                            // A total label covers one row. With MaxDepthIndexes [3, 5], position
                            // 0 at depth 1 gets RowIndex 5 - 0 - 1 - 1 = 3.
                            label.RowIndex = MaxDepthIndexes[MaxDepthIndexes.Length - 1] - (i == 0 ? 0 : MaxDepthIndexes[i - 1]) - currentMember.LevelDepth - label.RowSpan;
                            // Unlike an ordinary label, a total label becomes the candidate
                            // itself, so later labels at this position link under it.
                            previousLabels[i] = label;                            
                        }
                    }
                    else if (!hasGrandTotals)
                    {
                        // When the following tuple repeats this member and the front entry of
                        // LabelsInfo has a label for the same member at this position, that label
                        // object is shared instead of made again; GetLabels relies on this shared
                        // reference to merge columns. Reuse is only tried when i is not the front
                        // entry's last position.
                        if (prevTuple != null && prevTuple.Members[i].UniqueName == currentMember.UniqueName)
                        {
                            if (LabelsInfo.Count > 0)
                            {
                                if (LabelsInfo[0].Lables.Count - 1 > i)
                                {
                                    OlapLabel prevLabelTemp = LabelsInfo[0].Lables[i]; 
                                    if (prevLabelTemp.Member.UniqueName == currentMember.UniqueName)
                                    {
                                        if (labelInfo == null)
                                        {
                                            labelInfo = new OlapLabelInfo();
                                            labelInfo.OriginalTupleIndex = curTupleIndex;
                                        }
                                        labelInfo.Lables.Add(prevLabelTemp);
                                        if (!labelInfoAdded)
                                        {
                                            // Inserted at 0 once per tuple; later members of the
                                            // same tuple only add to labelInfo, and continue skips
                                            // making a new label.
                                            LabelsInfo.Insert(0, labelInfo);
                                            labelInfoAdded = true;
                                        }
                                        continue;
                                    }
                                }
                            }
                        }
                        
                        OlapLabel label = new OlapLabel();                       
                        // When the following member is at the same or a greater depth, the parent
                        // is looked up at depth - 1 from the candidate and stored as the new
                        // candidate; otherwise the candidate is used as it is.
                        if (prevTuple != null && prevTuple.Members[i].LevelDepth >= currentMember.LevelDepth)
                        {
                            label.ParentLabel = FindParent(currentMember.LevelDepth - 1, prevLabel);
                            previousLabels[i] = label.ParentLabel;
                        }
                        else
                        {
                            label.ParentLabel = prevLabel;
                        }                        
                        // RowSpan is this position's band minus the member's depth. With
                        // MaxDepthIndexes [3, 5], position 1 at depth 0 gets span 5 - 3 - 0 = 2
                        // and RowIndex 5 - 3 - 0 - 2 = 0. Position 0 at depth 1 gets span 3 - 1 =
                        // 2 and RowIndex 5 - 0 - 1 - 2 = 2.
                        label.RowSpan = (i == 0 ? MaxDepthIndexes[0] : MaxDepthIndexes[i] - MaxDepthIndexes[i - 1]) - currentMember.LevelDepth;
                        label.RowIndex = MaxDepthIndexes[MaxDepthIndexes.Length - 1] - (i == 0 ? 0 : MaxDepthIndexes[i - 1]) - currentMember.LevelDepth - label.RowSpan;
                        label.Member = currentMember;
                        label.Axis = this.OlapAxis;
                        if (currentMember.HasChildren)
                        {                            
                            label.IsToggleVisible = true;
                        }

                        label.ColumnSpan = 1;
                        if (labelInfo == null)
                        {
                            labelInfo = new OlapLabelInfo();
                            labelInfo.OriginalTupleIndex = curTupleIndex;
                        }
                        labelInfo.Lables.Add(label);

                        if (!labelInfoAdded)
                        {
                            LabelsInfo.Insert(0, labelInfo);
                            labelInfoAdded = true;
                        }
                    }
                }
                prevTuple = currentTuple;
            }
        }

        /// <summary>
        /// Returns the labels for entries from startIndex up to but not including endIndex, which
        /// must be valid LabelsInfo indexes. A label object found in the previous entry too is not
        /// added again but grows by one column, its ColumnIndex moving to the smallest index, or to
        /// the largest when inverted. Example: a label shared by entries 3, 4 and 5 comes out once
        /// with ColumnSpan 3 and ColumnIndex 3, or 5 when inverted.
        /// </summary>
        public List<OlapLabel> GetLabels(int startIndex, int endIndex, bool isInverted)
        {
            _addedParents.Clear();
            _retList.Clear();
            OlapLabelInfo prevInfo = null;
            for (int index = startIndex; index < endIndex; index++)
            {
                OlapLabelInfo info = LabelsInfo[index];
                foreach (OlapLabel label in info.Lables)
                {
                    if (prevInfo != null && prevInfo.Lables.Contains(label))
                    {                        
                        if (isInverted)
                        {
                            label.ColumnIndex = Math.Max(label.ColumnIndex, index);
                        }
                        else
                        {
                            label.ColumnIndex = Math.Min(label.ColumnIndex, index);
                        }
                        label.ColumnSpan = label.ColumnSpan + 1;
                        CheckIfParentIsAdded(label.ParentLabel, index, isInverted);
                    }
                    else
                    {                                                
                        // The first occurrence in this call resets span and index, so values left
                        // from an earlier call do not carry over.
                        label.ColumnSpan = 1;
                        label.ColumnIndex = index;
                        _retList.Add(label);
                        CheckIfParentIsAdded(label.ParentLabel, index, isInverted);
                    }
                }

                prevInfo = info;
            }
            return _retList;
        }
                
        /// <summary>
        /// Places a parent the first time it is met in the current call, marking it expanded
        /// through SetIsExpandedSilent and starting its span at 0. Each visit then adds one column
        /// and moves ColumnIndex as GetLabels does, and the same is repeated for the parent's own
        /// parent up to the root. Example: a child label in columns 4 and 5 visits its parent
        /// twice, giving ColumnIndex 4 and ColumnSpan 2.
        /// </summary>
        private void CheckIfParentIsAdded(OlapLabel olapLabel, int index, bool isInverted)
        {
            if (olapLabel == null)
            {                            
                return;
            }

            bool value;
            if (!_addedParents.TryGetValue(olapLabel, out value))
            {                
                olapLabel.SetIsExpandedSilent(true);
                olapLabel.ColumnIndex = index;
                olapLabel.ColumnSpan = 0;
                _addedParents.Add(olapLabel, true);
                _retList.Add(olapLabel);
            }
            
            olapLabel.ColumnSpan = olapLabel.ColumnSpan + 1;

            if (isInverted)
            {
                olapLabel.ColumnIndex = Math.Max(olapLabel.ColumnIndex, index);
            }
            else
            {
                olapLabel.ColumnIndex = Math.Min(olapLabel.ColumnIndex, index);
            }
            CheckIfParentIsAdded(olapLabel.ParentLabel, index, isInverted);            
        }

        /// <summary>
        /// Walks up the ParentLabel chain from label, itself included, and returns the first label
        /// whose member is at the given depth; returns null when label is null or the chain ends
        /// first.
        /// </summary>
        private OlapLabel FindParent(int depth, OlapLabel label)
        {
            if (label == null)
            {
                return null;
            }

            if (label.Member.LevelDepth == depth)            
            {
                return label;
            }
            else if (label.ParentLabel != null)
            {
                return FindParent(depth, label.ParentLabel);
            }
            else
            {
                return null;
            }
        }        

        private void PrintLabels()
        {
            string result;
            foreach (OlapLabelInfo info in LabelsInfo)
            {
                result = "";
                foreach (OlapLabel label in info.Lables)
                {
                    result = result + label.Member.Caption + " \t(col span: " + label.ColumnSpan.ToString() + " \trow span: " + label.RowSpan.ToString() + " \trow index: " + label.RowIndex.ToString() + " \tcolumn index: " + label.ColumnIndex.ToString() + ")";
                    if (label.ParentLabel != null)
                    {
                        result = result + " | " + Print(label.ParentLabel) + "----\t";
                    }
                    else
                    {
                        result += "----\t";
                    }
                }
            }
        }

        /// <summary>
        /// Builds a tab-separated text of a label's caption, spans and indexes, followed by the
        /// same text for each ancestor, joined by " | ".
        /// </summary>
        private string Print(OlapLabel label)
        {
            string result = label.Member.Caption + " \t(col span: " + label.ColumnSpan.ToString() + " \trow span: " + label.RowSpan.ToString() + " \trow index: " + label.RowIndex.ToString() + " \tcolumn index: " + label.ColumnIndex.ToString() + ")";
            if (label.ParentLabel != null)
            {
                result = result + " | " + Print(label.ParentLabel);
            }
            return result;
        }
    }
}
