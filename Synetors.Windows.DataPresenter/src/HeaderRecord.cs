using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Windows.DataPresenter
{
    /// <summary>
    /// A purely virtual <see cref="Record"/> that represents the header section of the record it is attached to. 
    /// </summary>
    /// <remarks>
    /// <p class="body">HeaderRecord objects are used to display the field labels of a <see cref="FieldLayout"/>.</p>
    /// <seealso cref="RecordCollectionBase"/>
    /// <seealso cref="Record"/>
    /// </remarks>
    public class HeaderRecord : DataRecord
    {
        /// <summary>
        /// Both attachments are weak references so the header never keeps a record it is attached
        /// to alive.
        /// </summary>
        private WeakReference _attachedToRecord;
        private WeakReference _attachedToRecordPrevious;
        private int _attachedNestingDepth;

        /// <summary>
        /// Placeholder state is kept in these fields and set from outside this class.
        /// </summary>
        internal bool _isPlaceHolder;

        internal TemplateDataRecord _vrcPlaceholderRecord;

        #region Constructor

        internal HeaderRecord(FieldLayout fieldLayout, RecordCollectionBase parentCollection)
            : base(fieldLayout, parentCollection, null)
        {
        }

        #endregion //Constructor

        #region Base class overrrides

        internal override RecordCollectionBase ChildRecordsIfNeeded
        {
            get
            {
                return null;
            }
        }

        internal override RecordCollectionBase ChildRecordsInternal
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// No cell collection is created; the header shows field labels, not cell data.
        /// </summary>
        internal override CellCollection CreateCellCollection()
        {
            return null;
        }

        /// <summary>
        /// Returns/sets a description for this record
        /// </summary>
        /// <remarks>
        /// <p class="body">If no description has been set, "Header record" is returned.</p>
        /// </remarks>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public override string Description
        {
            get
            {
                if (!String.IsNullOrEmpty(base.Description))
                    return base.Description;

                return "Header record";
            }
            set
            {
                base.Description = value;
            }
        }

        /// <summary>
        /// Returns the record associated with this record
        /// </summary>
        /// <returns>Always returns null for a HeaderRecord.</returns>
        public override Record GetAssociatedRecord()
        {
            return null;
        }

        /// <summary>
        /// Returns a value of the passed in field.
        /// </summary>
        /// <param name="fld">The field for which the value is being requested.</param>
        /// <param name="useConverter">Specifies whether to use the Value converter if any specified for the Field.</param>
        /// <returns>Returns the cell value.</returns>
        public override object GetCellValue(Field fld, bool useConverter)
        {
            return this.GetCellValue(fld, useConverter ? CellValueType.Converted : CellValueType.Raw);
        }

        /// <summary>
        /// Returns a value of the passed in field.
        /// </summary>
        /// <param name="fld">The field for which the value is being requested.</param>
        /// <param name="cellValueType">Specifies the type of value which is returned for the cell - e.g. raw, converted or combined display text.</param>
        /// <returns>Returns the label of the field.</returns>
        public override object GetCellValue(Field fld, CellValueType cellValueType)
        {
            // The value type is ignored: every request returns the field's label, which is what
            // the header displays.
            return fld.Label;
        }

        internal override Type GetEditorTypeResolved(Field fld)
        {
            return null;
        }

        internal override bool GetIsEditingAllowed(Field fld)
        {
            return false;
        }

        internal override bool HasChildrenInternal
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Is the record a record that contains data?
        /// </summary>
        public override bool IsDataRecord
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether this <see cref="Record"/> is selectable.
        /// </summary>
        protected internal override bool IsSelectable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the record is a special record.
        /// </summary>
        /// <value>Returns true if the record is a special record.</value>
        /// <seealso cref="RecordType"/>
        public override bool IsSpecialRecord
        {
            get
            {
                return true;
            }
        }

        internal override int NestingDepthOfDataRcds
        {
            get
            {
                // When attached, the header reports the nesting depth of the record it is attached
                // to so it lines up with that record; otherwise it uses its own depth.
                Record associatedRecord = this.AttachedToRecord;

                if (associatedRecord != null)
                    return associatedRecord.NestingDepthOfDataRcds;

                return base.NestingDepthOfDataRcds;
            }
        }

        /// <summary>
        /// Picks the record whose layout the header should copy when it measures and arranges
        /// itself.
        /// </summary>
        internal override Record RecordForLayoutCalculations
        {
            get
            {
                // if not attached to another record the RecordForLayoutCalculations 
                // is this HeaderRecord
                //
                Record attachedTo = this.AttachedToRecord;

                if (attachedTo == null)
                    return this;

                Record attachedToRecord = attachedTo;

                // if the record to which we are attached is an ExpandableFieldRecord
                // then use the ExpandableFieldRecord's first child record
                ExpandableFieldRecord xfr = attachedToRecord as ExpandableFieldRecord;

                // An expandable field record has no cell layout of its own, so its first unsorted
                // child record is used when one exists; with no children the expandable record
                // itself is kept.
                if (xfr != null)
                {
                    RecordManager childRecManager = xfr.ChildRecordManagerIfNeeded;

                    if (childRecManager != null && childRecManager.Unsorted.Count > 0)
                        attachedToRecord = childRecManager.Unsorted[0];
                }

                switch (attachedToRecord.RecordType)
                {
                    case RecordType.GroupByFieldLayout:
                        // use the child of the GroupByRecord for fl
                        RecordCollectionBase childRecords = attachedToRecord.ChildRecordsInternal;
                        // Descends through nested group-by records along the first child at each
                        // level until a non-group record is found; if a level is empty the loop
                        // stops and the group-by layout record is used.
                        while (childRecords != null && childRecords.Count > 0)
                        {
                            GroupByRecord gbr = childRecords[0] as GroupByRecord;
                            if (gbr != null)
                            {
                                childRecords = childRecords[0].ChildRecordsInternal;
                                continue;
                            }

                            return childRecords[0];
                        }
                        break;
                    case RecordType.DataRecord:
                    case RecordType.GroupByField:
                        {
                            FieldLayout recordLayout = attachedToRecord.FieldLayout;
                            // With grouping and headers placed on top only, a single header sits
                            // above the top-level group-by record, so that record drives the
                            // layout.
                            if (recordLayout.HasGroupBySortFields &&
                                recordLayout.HeaderPlacementInGroupByResolved == HeaderPlacementInGroupBy.OnTopOnly)
                            {
                                Record topLevelGroupByRecord = attachedToRecord.TopLevelGroupByFieldRecord;

                                if (topLevelGroupByRecord != null)
                                    attachedToRecord = topLevelGroupByRecord;
                            }
                        }
                        break;

                    // When the grid is grouped the Summary header will not line up with the cells, because a header is not
                    // in the same heirarchy. This must be corrected for the Summary Header to line up properly.
                    //
                    case Synetors.Windows.DataPresenter.RecordType.SummaryRecord:
                        {
                            FieldLayout recordLayout = attachedToRecord.FieldLayout;
                            if (recordLayout.HasGroupBySortFields)
                            {
                                if (recordLayout.HeaderPlacementInGroupByResolved == HeaderPlacementInGroupBy.OnTopOnly)
                                {
                                    Record topLevelGroupByRecord = attachedToRecord.TopLevelGroupByFieldRecord;

                                    if (topLevelGroupByRecord != null)
                                        attachedToRecord = topLevelGroupByRecord;
                                }
                                else
                                {
                                    // With grouping and headers not placed on top only, the
                                    // summary header lines up with the first unsorted record of
                                    // the parent record manager, if there is one.
                                    RecordManager recordManager = attachedToRecord.ParentCollection.ParentRecordManager;
                                    if (null != recordManager && recordManager.Unsorted.Count > 0)
                                        return recordManager.Unsorted[0];
                                }
                            }
                        }
                        break;
                }

                return attachedToRecord;
            }
        }

        /// <summary>
        /// Returns the type of the record.
        /// </summary>
        /// <remarks>
        /// <p class="body">Records can be one of several types. Applications may sometimes need to know fo the specific type of a record.</p>
        /// </remarks>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public override RecordType RecordType
        {
            get
            {
                return RecordType.HeaderRecord;
            }
        }

        internal override bool SetCellValue(Field fld, object value, bool useConverter, out DataErrorInfo errorInfo, bool dontSetDataChanged)
        {
            throw new InvalidOperationException("Header record doesn't support setting values.");
        }

        internal override bool ShouldCollapseCell(FieldItem fld)
        {
            return false;
        }

        /// <summary>
        /// Returns a string representation of the record.
        /// </summary>
        public override string ToString()
        {
            return this.Description;
        }

        internal override ViewableRecordCollection ViewableChildRecordsIfNeeded
        {
            get
            {
                return null;
            }

        }

        #endregion // Base class overrrides

        #region Properties

        #region AttachedNestingDepth

        /// <summary>
        /// Returns/sets the nesting depth at which this HeaderRecord is attached
        /// </summary>
        /// <seealso cref="AttachedToRecord"/>
        internal int AttachedNestingDepth
        {
            get { return _attachedNestingDepth; }
            set
            {
                // Changing the depth forgets the previous attachment, which only makes sense for
                // the old depth.
                if (_attachedNestingDepth != value)
                {
                    this._attachedNestingDepth = value;
                    this.AttachedToRecordPrevious = null;
                }
            }
        }
        #endregion // AttachedNestingDepth

        #region AttachedToRecord

        /// <summary>
        /// Returns/sets a <see cref="Record"/> that the header is attached to.
        /// </summary>
        public Record AttachedToRecord
        {
            get
            {
                if (_attachedToRecord == null)
                    return null;

                // If the attached record has been collected, the stale reference is dropped and
                // the change is raised asynchronously, because this getter can run in the middle
                // of layout or another read.
                Record value = (CoreUtilities.GetWeakReferenceTargetSafe(_attachedToRecord) as Record);

                if (value == null)
                {
                    this._attachedToRecord = null;

                    // Invoke an async call to raise the change notification.
                    DataPresenterBase dp = this.DataPresenter;
                    if (dp != null)
                        dp.Dispatcher.BeginInvoke(new GridUtilities.MethodDelegate(this.OnAttachedToRecordChanged));
                    return null;
                }

                return value;
            }
            internal set
            {
                // The comparison goes through the getter, so a collected target counts as null and
                // setting null then raises nothing.
                if (value != this.AttachedToRecord)
                {
                    // The old weak reference is kept as the previous attachment before being
                    // replaced.
                    this._attachedToRecordPrevious = this._attachedToRecord;

                    if (value == null)
                        this._attachedToRecord = null;
                    else
                        this._attachedToRecord = new WeakReference(value);

                    // Raised synchronously here, unlike the asynchronous notification raised when
                    // the getter finds a collected target.
                    this.OnAttachedToRecordChanged();
                }
            }
        }

        internal Record AttachedToRecordPrevious
        {
            get
            {
                if (_attachedToRecordPrevious == null)
                    return null;

                Record value = (CoreUtilities.GetWeakReferenceTargetSafe(_attachedToRecordPrevious) as Record);

                if (value == null)
                {
                    this._attachedToRecordPrevious = null;
                    return null;
                }

                return value;
            }
            set
            {
                if (value != this.AttachedToRecordPrevious)
                {
                    if (value == null)
                        this._attachedToRecordPrevious = null;
                    else
                        this._attachedToRecordPrevious = new WeakReference(value);
                }
            }
        }
        #endregion AttachedToRecord

        #endregion // Properties

        #region Event handlers

        private void OnAttachedToRecordChanged()
        {
            this.RaisePropertyChangedEvent("AttachedToRecord");
        }

        #endregion //Event handlers
    }
}
