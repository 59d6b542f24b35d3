/*
 * Holds the settings of a tree grid as a description object. Each property is backed by a private
 * field, and its setter marks the property dirty under its own name. Those names are the same
 * strings used as keys by WebTreeGridDescriptionMetadata.FillMetadata. The class adds its
 * tree-specific settings on top of what WebGridBaseDirectiveDescription already carries. A new
 * instance is produced by the constructor that the metadata class registers under "WebTreeGrid".
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description for WebTreeGrid directive.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebTreeGridDescription : WebGridBaseDirectiveDescription
    {
        #region Fields

        /// <summary>
        /// Fields start at the C# defaults (null, false, 0) until a setter runs, and only the
        /// setters mark anything dirty, so the defaults are never marked.
        /// </summary>
        private string _childDataKey;
        private string _foreignKey;
        private string _hasChildrenKey;
        private bool _cascadeOnDelete;
        private string _id;
        /// <summary>
        /// Both record arrays hold WebTreeGridRecordDescription items; the metadata lists each as
        /// an array of that type with the alias TreeGridRecord, the same alias the record class
        /// stores in its __marshalByValueAlias.
        /// </summary>
        private WebTreeGridRecordDescription[] _rootRecords;
        private WebTreeGridRecordDescription[] _processedRootRecords;
        /// <summary>
        /// Unlike the other string fields, its metadata entry is a DataRef form rather than plain
        /// "String".
        /// </summary>
        private string _dataRef;
        /// <summary>
        /// Stored as double to match the "Number:double" entry in the metadata; it is 0 until set.
        /// </summary>
        private double _expansionDepth;
        /// <summary>
        /// Like DataRef, its metadata entry is a TemplateRef form rather than plain "String".
        /// </summary>
        private string _rowLoadingIndicatorTemplateRef;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of description.
        /// </summary>
        /// <value>The type.</value>
        public override string Type
        {
            // Returns the same name, "WebTreeGrid", under which
            // WebTreeGridDescriptionMetadata.Register registers the constructor and the metadata
            // dictionary; renaming one without the others leaves them out of step.
            get { return "WebTreeGrid"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebTreeGridDescription"/> class.
        /// </summary>
        public WebTreeGridDescription()
        {
        }

        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// The ClientName attribute gives the camelCase name, while MarkDirty and the metadata key
        /// use the PascalCase property name.
        /// </summary>
        [ClientName("childDataKey")]
        public string ChildDataKey
        {
            get
            {
                return _childDataKey;
            }
            set
            {
                _childDataKey = value;
                // MarkDirty runs on every assignment, including one that stores an equal value or
                // null; the string passed must stay identical to the metadata key "ChildDataKey".
                MarkDirty("ChildDataKey");
            }
        }

        [ClientName("foreignKey")]
        public string ForeignKey
        {
            get
            {
                return _foreignKey;
            }
            set
            {
                _foreignKey = value;
                MarkDirty("ForeignKey");
            }
        }

        [ClientName("hasChildrenKey")]
        public string HasChildrenKey
        {
            get
            {
                return _hasChildrenKey;
            }
            set
            {
                _hasChildrenKey = value;
                MarkDirty("HasChildrenKey");
            }
        }

        [ClientName("cascadeOnDelete")]
        public bool CascadeOnDelete
        {
            get
            {
                return _cascadeOnDelete;
            }
            set
            {
                _cascadeOnDelete = value;
                // A bool has no null state, so setting it to false still marks it dirty and so
                // stands apart from the untouched default.
                MarkDirty("CascadeOnDelete");
            }
        }

        [ClientName("id")]
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                MarkDirty("Id");
            }
        }

        [ClientName("rootRecords")]
        public WebTreeGridRecordDescription[] RootRecords
        {
            get
            {
                return _rootRecords;
            }
            set
            {
                _rootRecords = value;
                // The array reference itself is stored, so later changes to its elements go
                // through no setter and are not marked dirty here.
                MarkDirty("RootRecords");
            }
        }

        [ClientName("processedRootRecords")]
        public WebTreeGridRecordDescription[] ProcessedRootRecords
        {
            get
            {
                return _processedRootRecords;
            }
            set
            {
                _processedRootRecords = value;
                MarkDirty("ProcessedRootRecords");
            }
        }

        [ClientName("dataRef")]
        public string DataRef
        {
            get
            {
                return _dataRef;
            }
            set
            {
                _dataRef = value;
                MarkDirty("DataRef");
            }
        }

        [ClientName("expansionDepth")]
        public double ExpansionDepth
        {
            get
            {
                return _expansionDepth;
            }
            set
            {
                _expansionDepth = value;
                // Any double is accepted, including negative values or NaN; nothing here checks
                // the range.
                MarkDirty("ExpansionDepth");
            }
        }

        [ClientName("rowLoadingIndicatorTemplateRef")]
        public string RowLoadingIndicatorTemplateRef
        {
            get
            {
                return _rowLoadingIndicatorTemplateRef;
            }
            set
            {
                _rowLoadingIndicatorTemplateRef = value;
                MarkDirty("RowLoadingIndicatorTemplateRef");
            }
        }
        #endregion
    }
}
