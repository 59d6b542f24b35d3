/*
 * Describes one record of a tree grid as a description object. Each record links down to its
 * Children and up to its RecordParent, and carries a Level and flags alongside its Key and Data.
 * Every setter stores the value and marks the property dirty by name, matching the keys in
 * WebTreeGridRecordDescriptionMetadata. Two private static fields pair with the __marshalByValue
 * entry in that metadata and carry the alias TreeGridRecord.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description for Record definition to support hierarchical tree grid data
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebTreeGridRecordDescription : Description
    {
        #region Fields

        /// <summary>
        /// Key and Data are typed object, and their metadata entries are "Unknown", so any value
        /// can be stored and nothing checks its type here.
        /// </summary>
        private object _key;
        private object _data;
        /// <summary>
        /// Children and RecordParent are set independently; nothing here keeps a child's
        /// RecordParent in step with the parent's Children array, so both sides must be assigned by
        /// the caller.
        /// </summary>
        private WebTreeGridRecordDescription[] _children;
        private WebTreeGridRecordDescription _recordParent;
        /// <summary>
        /// Stored as double to match the "Number:double" metadata entry; it stays 0 until set.
        /// </summary>
        private double _level;
        private bool _isFilteredOutParent;
        private bool _expanded;


        #endregion

        #region Properties

        //WebTreeGridRecordDescription
        /// <summary>
        /// Gets the type of description.
        /// </summary>
        /// <value>The type.</value>
        public virtual string Type
        {
            // "WebTreeGridRecord" is the name under which the metadata class registers this type's
            // constructor and dictionary.
            get { return "WebTreeGridRecord"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebTreeGridRecordDescription"/> class.
        /// </summary>
        public WebTreeGridRecordDescription()
        {
        }

        #endregion

        #region Public Methods and Properties

        [ClientName("key")]
        public object Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
                // Every assignment marks Key dirty, even a repeat of the same value; the name must
                // equal the metadata key.
                MarkDirty("Key");
            }
        }

        [ClientName("data")]
        public object Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                MarkDirty("Data");
            }
        }

        [ClientName("children")]
        public WebTreeGridRecordDescription[] Children
        {
            get
            {
                return _children;
            }
            set
            {
                _children = value;
                MarkDirty("Children");
            }
        }

        [ClientName("recordParent")]
        public WebTreeGridRecordDescription RecordParent
        {
            get
            {
                return _recordParent;
            }
            set
            {
                _recordParent = value;
                MarkDirty("RecordParent");
            }
        }

        [ClientName("level")]
        public double Level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
                MarkDirty("Level");
            }
        }

        [ClientName("isFilteredOutParent")]
        public bool IsFilteredOutParent
        {
            get
            {
                return _isFilteredOutParent;
            }
            set
            {
                _isFilteredOutParent = value;
                MarkDirty("IsFilteredOutParent");
            }
        }

        [ClientName("expanded")]
        public bool Expanded
        {
            get
            {
                return _expanded;
            }
            set
            {
                _expanded = value;
                MarkDirty("Expanded");
            }
        }

        /// <summary>
        /// The metadata dictionary also lists __marshalByValue as "Boolean", in line with this
        /// flag.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;

        /// <summary>
        /// The alias equals the value of __qualifiedNameTS in the metadata and the alias in the
        /// Children and RootRecords array entries.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "TreeGridRecord";

        #endregion

    }
}
