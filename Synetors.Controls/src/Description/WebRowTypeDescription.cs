/*
 * Describes one grid row as a set of properties: position, kind flags, state flags, key and data,
 * cells, tree links to parent and children, and the owning grid. Every setter stores the value and
 * calls the inherited MarkDirty with the C# property name, without comparing it to the old value.
 * Other row-related descriptions are held by reference, so a row can form a graph through
 * RowParent, Children, GroupRow, TreeRow and Grid.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class WebRowTypeDescription : Description
    {
        /// <summary>
        /// Both indices are doubles, so an integer position such as row 3 is held as 3.0; the
        /// metadata lists them as "Number:double".
        /// </summary>
        private double _index;
        /// <summary>
        /// Kept separately from _index, and nothing here keeps the two in step; each changes only
        /// through its own setter.
        /// </summary>
        private double _viewIndex;
        private bool _isGroupByRow;
        private bool _isSummaryRow;
        /// <summary>
        /// Held by reference: replacing it marks GroupRow dirty, but changes made inside the
        /// referenced description do not pass through this setter.
        /// </summary>
        private WebGroupByRecordDescription _groupRow;
        /// <summary>
        /// Typed as object because the key and the data can be any value, which matches the
        /// "Unknown" entries in WebRowTypeDescriptionMetadata.
        /// </summary>
        private object _key;
        private WebGridValidationStateDescription _validation;
        private object _data;
        /// <summary>
        /// Array setters store the array reference as given. Writing into an element such as
        /// Cells[0] does not call MarkDirty; only assigning a new array does.
        /// </summary>
        private WebCellTypeDescription[] _cells;
        private bool _disabled;
        private bool _pinned;
        private bool _selected;
        private bool _expanded;
        private bool _deleted;
        private bool _inEditMode;
        /// <summary>
        /// Kept independent of _rowParent: setting one never updates the other, so the caller must
        /// keep parent and child links consistent.
        /// </summary>
        private WebRowTypeDescription[] _children;
        private WebRowTypeDescription _rowParent;
        /// <summary>
        /// Stored as given, not computed from _children, so a row can report true while its
        /// Children array is null or empty.
        /// </summary>
        private bool _hasChildren;
        private WebTreeGridRecordDescription _treeRow;
        private bool _addRowUI;
        private bool _focused;
        private WebGridBaseDirectiveDescription _grid;
        /// <summary>
        /// The only string field; null is stored as is.
        /// </summary>
        private string _ephemeralKey;

        /// <summary>
        /// Must match "WebRowType", the name WebRowTypeDescriptionMetadata uses for its factory and
        /// metadata registration.
        /// </summary>
        virtual public string Type
        {
            get
            {
                return "WebRowType";
            }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("index")]
        public double Index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
                // Reports "Index" so the change is tracked by name; every setter below repeats
                // this pattern with its own property name.
                MarkDirty("Index");
            }
        }

        /// <summary>
        /// Gets or sets the view index.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("viewIndex")]
        public double ViewIndex
        {
            get
            {
                return this._viewIndex;
            }
            set
            {
                this._viewIndex = value;
                MarkDirty("ViewIndex");
            }
        }

        /// <summary>
        /// Gets or sets the is group by row.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("isGroupByRow")]
        public bool IsGroupByRow
        {
            get
            {
                return this._isGroupByRow;
            }
            set
            {
                // IsGroupByRow and IsSummaryRow are independent flags; nothing here stops both
                // being true or ties either one to GroupRow.
                this._isGroupByRow = value;
                MarkDirty("IsGroupByRow");
            }
        }

        /// <summary>
        /// Gets or sets the is summary row.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("isSummaryRow")]
        public bool IsSummaryRow
        {
            get
            {
                return this._isSummaryRow;
            }
            set
            {
                this._isSummaryRow = value;
                MarkDirty("IsSummaryRow");
            }
        }

        /// <summary>
        /// Gets or sets the group row.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("groupRow")]
        public WebGroupByRecordDescription GroupRow
        {
            get
            {
                return this._groupRow;
            }
            set
            {
                this._groupRow = value;
                MarkDirty("GroupRow");
            }
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("key")]
        public object Key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
                // Key and EphemeralKey are separate values, so changing one leaves the other as it
                // was.
                MarkDirty("Key");
            }
        }

        /// <summary>
        /// Gets or sets the validation.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("validation")]
        public WebGridValidationStateDescription Validation
        {
            get
            {
                return this._validation;
            }
            set
            {
                this._validation = value;
                // Assigning null clears the reference and still marks Validation dirty.
                MarkDirty("Validation");
            }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("data")]
        public object Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
                // Data may be null, and MarkDirty runs whatever the value is.
                MarkDirty("Data");
            }
        }

        /// <summary>
        /// Gets or sets the cells.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("cells")]
        public WebCellTypeDescription[] Cells
        {
            get
            {
                return this._cells;
            }
            set
            {
                this._cells = value;
                // Assigning the same array reference again still marks Cells dirty.
                MarkDirty("Cells");
            }
        }

        /// <summary>
        /// Gets or sets the disabled.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("disabled")]
        public bool Disabled
        {
            get
            {
                return this._disabled;
            }
            set
            {
                // Disabled and the flags that follow are stored independently, so setting one
                // never clears or sets another.
                this._disabled = value;
                MarkDirty("Disabled");
            }
        }

        /// <summary>
        /// Gets or sets the pinned.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("pinned")]
        public bool Pinned
        {
            get
            {
                return this._pinned;
            }
            set
            {
                this._pinned = value;
                MarkDirty("Pinned");
            }
        }

        /// <summary>
        /// Gets or sets the selected.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("selected")]
        public bool Selected
        {
            get
            {
                return this._selected;
            }
            set
            {
                this._selected = value;
                MarkDirty("Selected");
            }
        }

        /// <summary>
        /// Gets or sets the expanded.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("expanded")]
        public bool Expanded
        {
            get
            {
                return this._expanded;
            }
            set
            {
                this._expanded = value;
                MarkDirty("Expanded");
            }
        }

        /// <summary>
        /// Gets or sets the deleted.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("deleted")]
        public bool Deleted
        {
            get
            {
                return this._deleted;
            }
            set
            {
                this._deleted = value;
                MarkDirty("Deleted");
            }
        }

        /// <summary>
        /// Gets or sets the in edit mode.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("inEditMode")]
        public bool InEditMode
        {
            get
            {
                return this._inEditMode;
            }
            set
            {
                this._inEditMode = value;
                MarkDirty("InEditMode");
            }
        }

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("children")]
        public WebRowTypeDescription[] Children
        {
            get
            {
                return this._children;
            }
            set
            {
                this._children = value;
                // Marks only Children; the RowParent of each child is left as it was.
                MarkDirty("Children");
            }
        }

        /// <summary>
        /// Gets or sets the row parent.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("rowParent")]
        public WebRowTypeDescription RowParent
        {
            get
            {
                return this._rowParent;
            }
            set
            {
                this._rowParent = value;
                // Marks only RowParent; the parent's Children array is not touched.
                MarkDirty("RowParent");
            }
        }

        /// <summary>
        /// Gets or sets the has children.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("hasChildren")]
        public bool HasChildren
        {
            get
            {
                return this._hasChildren;
            }
            set
            {
                this._hasChildren = value;
                MarkDirty("HasChildren");
            }
        }

        /// <summary>
        /// Gets or sets the tree row.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("treeRow")]
        public WebTreeGridRecordDescription TreeRow
        {
            get
            {
                return this._treeRow;
            }
            set
            {
                this._treeRow = value;
                // TreeRow and GroupRow are separate references, so a row may carry either, both or
                // neither.
                MarkDirty("TreeRow");
            }
        }

        /// <summary>
        /// Gets or sets the add row UI.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("addRowUI")]
        public bool AddRowUI
        {
            get
            {
                return this._addRowUI;
            }
            set
            {
                this._addRowUI = value;
                // A plain flag that nothing here ties to Deleted or InEditMode.
                MarkDirty("AddRowUI");
            }
        }

        /// <summary>
        /// Gets or sets the focused.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("focused")]
        public bool Focused
        {
            get
            {
                return this._focused;
            }
            set
            {
                this._focused = value;
                // Focused is independent of Selected; setting one leaves the other unchanged.
                MarkDirty("Focused");
            }
        }

        /// <summary>
        /// Gets or sets the grid.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("grid")]
        public WebGridBaseDirectiveDescription Grid
        {
            get
            {
                return this._grid;
            }
            set
            {
                this._grid = value;
                // Holds the owning grid's description by reference; setting it does not add this
                // row to that grid.
                MarkDirty("Grid");
            }
        }

        /// <summary>
        /// Gets or sets the ephemeral key.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("ephemeralKey")]
        public string EphemeralKey
        {
            get
            {
                return this._ephemeralKey;
            }
            set
            {
                this._ephemeralKey = value;
                MarkDirty("EphemeralKey");
            }
        }
        /// <summary>
        /// Set to true and never changed in this class; WebRowTypeDescriptionMetadata lists a
        /// Boolean "__marshalByValue" entry for the same type.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscate]
        private static bool __marshalByValue = true;

        /// <summary>
        /// Equals the name after "String:" in the "__qualifiedNameTS" entry for this type.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscate]
        private static string __marshalByValueAlias = "RowType";

    }
}
