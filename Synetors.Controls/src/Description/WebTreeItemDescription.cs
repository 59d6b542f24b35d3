/*
 * Describes a single tree item as a description object. It holds a Parent link to another item and
 * a Level. It also holds a Label, an untyped Value and five bool state flags. Each setter stores
 * the value and marks the property dirty under its own name, and those names equal the keys in
 * WebTreeItemDescriptionMetadata. Other descriptions refer to this type, such as the Detail of the
 * component event args and the NewSelection array of the selection detail.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description for WebTreeItem component.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebTreeItemDescription : Description
    {
        #region Fields

        /// <summary>
        /// Points at another WebTreeItemDescription; nothing here checks that the chain of parents
        /// ends or matches Level.
        /// </summary>
        private WebTreeItemDescription _parent;
        /// <summary>
        /// Stored as double, matching the "Number:double" metadata entry; nothing links it to
        /// Parent, so the two must be kept consistent by the caller.
        /// </summary>
        private double _level;
        private string _label;
        private bool _expanded;
        private bool _active;
        private bool _disabled;
        private bool _selected;
        private bool _loading;
        /// <summary>
        /// Typed object with an "Unknown" metadata entry, so any value is accepted unchecked.
        /// </summary>
        private object _value;

        #endregion

        #region Properties

        // WebTreeItemDescription

        /// <summary>
        /// Gets the type of the component.
        /// </summary>
        /// <value>The type of the component.</value>
        public virtual string Type
        {
            // "WebTreeItem" is also the name used by the metadata class and by the ExportedType
            // entries that other metadata classes point at.
            get { return "WebTreeItem"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebTreeItemDescription"/> class.
        /// </summary>
        public WebTreeItemDescription()
        {
        }

        #endregion

        #region Public Methods and Properties

        [ClientName("parent")]
        public WebTreeItemDescription Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
                // Each setter marks dirty after storing, on every call, with no comparison against
                // the old value.
                MarkDirty("Parent");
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

        [ClientName("label")]
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
                MarkDirty("Label");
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
                // The bool flags are independent fields; nothing here stops, for example, Disabled
                // and Selected from both being true.
                MarkDirty("Expanded");
            }
        }

        [ClientName("active")]
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
                MarkDirty("Active");
            }
        }

        [ClientName("disabled")]
        public bool Disabled
        {
            get
            {
                return _disabled;
            }
            set
            {
                _disabled = value;
                MarkDirty("Disabled");
            }
        }

        [ClientName("selected")]
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                MarkDirty("Selected");
            }
        }

        [ClientName("loading")]
        public bool Loading
        {
            get
            {
                return _loading;
            }
            set
            {
                _loading = value;
                // Marks Loading dirty on every set, whether true or false.
                MarkDirty("Loading");
            }
        }

        [ClientName("value")]
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                MarkDirty("Value");
            }
        }
        #endregion
    }
}
