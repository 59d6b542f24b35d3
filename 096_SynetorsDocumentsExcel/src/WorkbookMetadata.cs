/*
 * Plain data holders for workbook metadata, with no behavior beyond their constructors.
 * WorkbookMetadataType carries a name, an optional minimum supported version and a fixed set of
 * boolean flags. WorkbookMetadataRecord links one such type with a uint index.
 * WorkbookMetadataItem groups records under an int index. All fields are readonly and set only in
 * constructors, but an item's Records list starts empty and is filled by whoever holds the item.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Documents.Excel
{
    #region WorkbookMetadataRecord Class

    /// <summary>
    /// Pairs a metadata type with an index value; both are fixed once constructed.
    /// </summary>
    internal class WorkbookMetadataRecord
    {
        #region Private/Internal Members

        /// <summary>
        /// Set only by the constructor; the shown code attaches no range check to it.
        /// </summary>
        internal readonly uint VIndex;

        #endregion // Private/Internal Members

        #region Constructor

        /// <summary>
        /// Stores the given type object by reference, so several records can share one
        /// WorkbookMetadataType instance.
        /// </summary>
        public WorkbookMetadataRecord(WorkbookMetadataType t, uint v)
            : base()
        {
            this.MetadataType = t;
            this.VIndex = v;
        }

        #endregion // Constructor

        #region Public Properties

        public readonly WorkbookMetadataType MetadataType;

        #endregion // Public Properties
    }

    #endregion // WorkbookMetadataRecord Class

    #region WorkbookMetadataType Class

    /// <summary>
    /// Describes one kind of metadata: its name, an optional minimum version and one boolean per
    /// flag listed below.
    /// </summary>
    internal class WorkbookMetadataType
    {
        #region Public Properties

        public readonly bool Adjust;
        public readonly bool Assign;
        public readonly bool CellMeta;
        public readonly bool ClearAll;
        public readonly bool ClearComments;
        public readonly bool ClearContents;
        public readonly bool ClearFormats;
        public readonly bool Coerce;
        public readonly bool Copy;
        public readonly bool Delete;
        public readonly bool Edit;
        public readonly bool GhostCol;
        public readonly bool GhostRow;
        public readonly bool Merge;
        /// <summary>
        /// Null when no minimum supported version was supplied, which is distinct from a value of
        /// zero.
        /// </summary>
        public readonly uint? MinSupportedVersion;
        public readonly string Name;
        public readonly bool PasteAll;
        public readonly bool PasteBorders;
        public readonly bool PasteColWidths;
        public readonly bool PasteComments;
        public readonly bool PasteDataValidation;
        public readonly bool PasteFormats;
        public readonly bool PasteFormulas;
        public readonly bool PasteNumberFormats;
        public readonly bool PasteValues;
        public readonly bool RowColShift;
        public readonly bool SplitAll;
        public readonly bool SplitFirst;

        #endregion // Public Properties

        #region Constructor

        /// <summary>
        /// Parameters are positional and follow the same alphabetical order as the fields. Many
        /// bools sit side by side, so swapping two arguments still compiles and silently sets the
        /// wrong flag; each argument is copied straight into its matching field.
        /// </summary>
        public WorkbookMetadataType(
            bool adjust,
            bool assign,
            bool cellMeta,
            bool clearAll,
            bool clearComments,
            bool clearContents,
            bool clearFormats,
            bool coerce,
            bool copy,
            bool delete,
            bool edit,
            bool ghostCol,
            bool ghostRow,
            bool merge,
            uint? minSupportedVersion,
            string name,
            bool pasteAll,
            bool pasteBorders,
            bool pasteColWidths,
            bool pasteComments,
            bool pasteDataValidation,
            bool pasteFormats,
            bool pasteFormulas,
            bool pasteNumberFormats,
            bool pasteValues,
            bool rowColShift,
            bool splitAll,
            bool splitFirst)
            : base()
        {
            this.Adjust = adjust;
            this.Assign = assign;
            this.CellMeta = cellMeta;
            this.ClearAll = clearAll;
            this.ClearComments = clearComments;
            this.ClearContents = clearContents;
            this.ClearFormats = clearFormats;
            this.Coerce = coerce;
            this.Copy = copy;
            this.Delete = delete;
            this.Edit = edit;
            this.GhostCol = ghostCol;
            this.GhostRow = ghostRow;
            this.Merge = merge;
            this.MinSupportedVersion = minSupportedVersion;
            this.Name = name;
            this.PasteAll = pasteAll;
            this.PasteBorders = pasteBorders;
            this.PasteColWidths = pasteColWidths;
            this.PasteComments = pasteComments;
            this.PasteDataValidation = pasteDataValidation;
            this.PasteFormats = pasteFormats;
            this.PasteFormulas = pasteFormulas;
            this.PasteNumberFormats = pasteNumberFormats;
            this.PasteValues = pasteValues;
            this.RowColShift = rowColShift;
            this.SplitAll = splitAll;
            this.SplitFirst = splitFirst;
        }

        #endregion // Constructor
    }
    #endregion // WorkbookMetadataType Class

    #region WorkbookMetadataItem Class

    /// <summary>
    /// Holds an index together with the metadata records that belong to it.
    /// </summary>
    internal class WorkbookMetadataItem
    {
        #region Public/Internal Members

        public readonly int Index;
        /// <summary>
        /// The reference is readonly but the list is not, so records are added after construction.
        /// </summary>
        public readonly List<WorkbookMetadataRecord> Records;

        #endregion // Public/Internal Members

        #region Constructor

        internal WorkbookMetadataItem(int index)
        {
            this.Index = index;
            // Created empty so callers can add records without a null check.
            this.Records = new List<WorkbookMetadataRecord>();
        }

        #endregion // Constructor
    }

    #endregion // WorkbookMetadataItem Class
}
