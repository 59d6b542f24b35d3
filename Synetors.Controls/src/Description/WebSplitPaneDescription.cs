/*
 * Describes a dock manager split pane as a set of settable values, and each set is recorded
 * through MarkDirty under the C# property name. It extends the generic pane description, and its
 * Panes array is typed as that base, so a split pane can hold any pane description, including
 * other split panes, and build a nested layout. The numeric fields stay at 0 and the flags at
 * false until they are assigned.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebSplitPaneDescription : WebDockManagerPaneDescription
    {
        /// <summary>
        /// Overrides the base Type with WebSplitPane, the same name used for its factory and
        /// metadata registration.
        /// </summary>
        public override System.String Type { get { return "WebSplitPane"; } }

        public WebSplitPaneDescription()
        {
        }

        [DontObfuscate]
        private static Boolean __marshalByValue = true;
        /// <summary>
        /// The alias equals the __qualifiedNameTS value SplitPane in this type's metadata.
        /// </summary>
        [DontObfuscate]
        private static String __marshalByValueAlias = "SplitPane";
        private System.String _id;

//----------------pushDescriptionProperty
        [ClientName("id")]
        public string Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
                MarkDirty("Id");
            }
        }

        /// <summary>
        /// Plain string. The metadata lists four allowed names for it: SplitPane, ContentPane,
        /// TabGroupPane and DocumentHost.
        /// </summary>
        private System.String _paneType;

//----------------pushDescriptionProperty
        [ClientName("paneType")]
        public string PaneType
        {
            get
            {
                return this._paneType;
            }
            set
            {
                this._paneType = value;
                MarkDirty("PaneType");
            }
        }

        /// <summary>
        /// Plain string. The metadata names Horizontal and Vertical as its values.
        /// </summary>
        private System.String _orientation;

//----------------pushDescriptionProperty
        [ClientName("orientation")]
        public string Orientation
        {
            get
            {
                return this._orientation;
            }
            set
            {
                this._orientation = value;
                MarkDirty("Orientation");
            }
        }

        /// <summary>
        /// Null until assigned. The setter keeps the array reference, so later writes to its
        /// elements do not call MarkDirty; only assigning a new array does.
        /// </summary>
        private WebDockManagerPaneDescription[] _panes;

//----------------pushDescriptionProperty
        [ClientName("panes")]
        public WebDockManagerPaneDescription[] Panes
        {
            get
            {
                return this._panes;
            }
            set
            {
                this._panes = value;
                MarkDirty("Panes");
            }
        }

        /// <summary>
        /// A double, so it reads as 0 until set. The metadata types it as Number:double.
        /// </summary>
        private System.Double _size;

//----------------pushDescriptionProperty
        [ClientName("size")]
        public double Size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
                MarkDirty("Size");
            }
        }

        /// <summary>
        /// Its point type's metadata is registered by this pane's EnsureMetadata.
        /// </summary>
        private WebDockManagerPointDescription _floatingLocation;

//----------------pushDescriptionProperty
        [ClientName("floatingLocation")]
        public WebDockManagerPointDescription FloatingLocation
        {
            get
            {
                return this._floatingLocation;
            }
            set
            {
                this._floatingLocation = value;
                MarkDirty("FloatingLocation");
            }
        }

        /// <summary>
        /// Used together with FloatingHeight and FloatingLocation for the floating size and
        /// position. Each is marked dirty on its own.
        /// </summary>
        private System.Double _floatingWidth;

//----------------pushDescriptionProperty
        [ClientName("floatingWidth")]
        public double FloatingWidth
        {
            get
            {
                return this._floatingWidth;
            }
            set
            {
                this._floatingWidth = value;
                MarkDirty("FloatingWidth");
            }
        }

        private System.Double _floatingHeight;

//----------------pushDescriptionProperty
        [ClientName("floatingHeight")]
        public double FloatingHeight
        {
            get
            {
                return this._floatingHeight;
            }
            set
            {
                this._floatingHeight = value;
                MarkDirty("FloatingHeight");
            }
        }

        private System.Boolean _floatingResizable;

//----------------pushDescriptionProperty
        [ClientName("floatingResizable")]
        public bool FloatingResizable
        {
            get
            {
                return this._floatingResizable;
            }
            set
            {
                this._floatingResizable = value;
                MarkDirty("FloatingResizable");
            }
        }

        /// <summary>
        /// False until set, as with the other flags in this class.
        /// </summary>
        private System.Boolean _allowEmpty;

//----------------pushDescriptionProperty
        [ClientName("allowEmpty")]
        public bool AllowEmpty
        {
            get
            {
                return this._allowEmpty;
            }
            set
            {
                this._allowEmpty = value;
                MarkDirty("AllowEmpty");
            }
        }

        private System.Boolean _isMaximized;

//----------------pushDescriptionProperty
        [ClientName("isMaximized")]
        public bool IsMaximized
        {
            get
            {
                return this._isMaximized;
            }
            set
            {
                this._isMaximized = value;
                MarkDirty("IsMaximized");
            }
        }

        private System.Boolean _useFixedSize;

//----------------pushDescriptionProperty
        [ClientName("useFixedSize")]
        public bool UseFixedSize
        {
            get
            {
                return this._useFixedSize;
            }
            set
            {
                this._useFixedSize = value;
                MarkDirty("UseFixedSize");
            }
        }

        /// <summary>
        /// Paired with MinResizeHeight, and both read as 0 until assigned.
        /// </summary>
        private System.Double _minResizeWidth;

//----------------pushDescriptionProperty
        [ClientName("minResizeWidth")]
        public double MinResizeWidth
        {
            get
            {
                return this._minResizeWidth;
            }
            set
            {
                this._minResizeWidth = value;
                MarkDirty("MinResizeWidth");
            }
        }

        private System.Double _minResizeHeight;

//----------------pushDescriptionProperty
        [ClientName("minResizeHeight")]
        public double MinResizeHeight
        {
            get
            {
                return this._minResizeHeight;
            }
            set
            {
                this._minResizeHeight = value;
                MarkDirty("MinResizeHeight");
            }
        }


    }

}
