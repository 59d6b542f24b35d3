namespace Synetors.Controls.Description
{
    using Synetors.Controls.Interactions;
    using Synetors.Description;
    using Synetors.Controls.Layouts;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.ComponentModel;
    using System.Windows.Automation.Peers;
    using System.Runtime.CompilerServices;
    using Synetors;
    using Synetors.Controls.Schedules;
    using Synetors.Controls.Primitives;
    using Synetors.Controls.Charts;
    /// <summary>
    /// Default description for the PropertyEditorPanel type.
    /// </summary>
    [DontHide]
    [DontObfuscateAttribute]
    public class PropertyEditorPanelDescription : Description
    {
        /// <summary>
        /// Each field mirrors one public property; the metadata below maps the property names to
        /// platform names and value kinds.
        /// </summary>
        PropertyEditorPropertyDescriptionDescription[] _actualDataSource;
        PropertyEditorPropertyDescriptionDescription[] _properties;
        int _rowHeight;
        string _updateMode;
        double _actualRowHeight;
        string _cellFontFamily;
        double _cellFontSize;
        string _cellFontStyle;
        string _cellFontWeight;
        string _descriptionContextRef;
        string _componentRendererRef;
        string _targetRef;
        string _descriptionType;
        bool _isHorizontal;
        bool _isWrappingEnabled;
        bool _isIndirectModeEnabled;
        string _backgroundColor;
        string _textColor;
        string _width;
        string _height;
        string _background;
        #region Type Property

        // leaf type

        /// <summary>Gets the type of this description.</summary>
		/// <value>The type of this description, which is PropertyEditorPanel.</value>
		public virtual string Type
        {
            // This string is the registration key used by PropertyEditorPanelDescriptionMetadata,
            // so both must change together.
            get { return "PropertyEditorPanel"; }
        }

        #endregion
        #region Properties 

        ///<ignore />
		public PropertyEditorPanelDescription()
        {
        }
        /// <summary>Gets or sets an actual flattened list of data source items.</summary>
		[ClientName("actualDataSource")]
        public PropertyEditorPropertyDescriptionDescription[] ActualDataSource
        {
            // Per the metadata, this maps to ActualProperties on several platforms, while
            // Properties below holds the list that was assigned.
            get { return _actualDataSource; }
            set
            {
                _actualDataSource = value;
				MarkDirty("ActualDataSource");
            }
        }
        /// <summary>Gets or sets the list of properties to use as data source items.</summary>
		[ClientName("properties")]
        public PropertyEditorPropertyDescriptionDescription[] Properties
        {
            get { return _properties; }
            set
            {
                _properties = value;
				MarkDirty("Properties");
            }
        }
        /// <summary>Gets or sets the height of the displayed rows.</summary>
		[ClientName("rowHeight")]
        public int RowHeight
        {
            get { return _rowHeight; }
            set
            {
                // Stored as an int and described as Number:int, while ActualRowHeight is a double.
                _rowHeight = value;
				MarkDirty("RowHeight");
            }
        }
        /// <summary>Gets or sets the update method that is used for fetching data from the data source of the panel.</summary>
		[ClientName("updateMode")]
        public string UpdateMode
        {
            get { return _updateMode; }
            set
            {
                // Expected to be one of the names listed under UpdateMode@names in the metadata,
                // though the setter accepts any string.
                _updateMode = value;
				MarkDirty("UpdateMode");
            }
        }
        /// <summary>Gets or sets the actual height of the displayed rows.</summary>
		[ClientName("actualRowHeight")]
        public double ActualRowHeight
        {
            get { return _actualRowHeight; }
            set
            {
                _actualRowHeight = value;
				MarkDirty("ActualRowHeight");
            }
        }

        ///<ignore />
		[NativeProperty]
		[ClientName("cellFontFamily")]
        public string CellFontFamily
        {
            // NativeProperty font settings map to different targets per platform, such as
            // CellTextStyle with a transform on some of them.
            get { return _cellFontFamily; }
            set
                {
                    _cellFontFamily = value;
                    MarkDirty("CellFontFamily");
                }
        }

        ///<ignore />
		[NativeProperty]
		[ClientName("cellFontSize")]
        public double CellFontSize
        {
            get { return _cellFontSize; }
            set
                {
                    _cellFontSize = value;
                    MarkDirty("CellFontSize");
                }
        }

        ///<ignore />
		[NativeProperty]
		[ClientName("cellFontStyle")]
        public string CellFontStyle
        {
            get { return _cellFontStyle; }
            set
                {
                    _cellFontStyle = value;
                    MarkDirty("CellFontStyle");
                }
        }

        ///<ignore />
		[NativeProperty]
		[ClientName("cellFontWeight")]
        public string CellFontWeight
        {
            get { return _cellFontWeight; }
            set
                {
                    _cellFontWeight = value;
                    MarkDirty("CellFontWeight");
                }
        }
        /// <summary>Gets or sets the description context of the PropertyEditorPanel.</summary>
		[ClientName("descriptionContextRef")]
        public string DescriptionContextRef
        {
            get { return _descriptionContextRef; }
            set
            {
                // The Ref properties hold a reference name as a string, not the object itself; the
                // metadata marks them as DataRef.
                _descriptionContextRef = value;
				MarkDirty("DescriptionContextRef");
            }
        }
        /// <summary>Gets or sets the component renderer of the PropertyEditorPanel.</summary>
		[ClientName("componentRendererRef")]
        public string ComponentRendererRef
        {
            get { return _componentRendererRef; }
            set
            {
                _componentRendererRef = value;
				MarkDirty("ComponentRendererRef");
            }
        }
        /// <summary>Gets or sets the the target of the PropertyEditorPanel.</summary>
		[ClientName("targetRef")]
        public string TargetRef
        {
            get { return _targetRef; }
            set
            {
                _targetRef = value;
				MarkDirty("TargetRef");
            }
        }
        /// <summary>Gets or sets the property description type.</summary>
		[ClientName("descriptionType")]
        public string DescriptionType
        {
            get { return _descriptionType; }
            set
            {
                _descriptionType = value;
				MarkDirty("DescriptionType");
            }
        }
        /// <summary>Gets or sets a value indicating whether PropertyEditorPanel should be displayed horizontally or vertically.</summary>
		[ClientName("isHorizontal")]
        public bool IsHorizontal
        {
            get { return _isHorizontal; }
            set
            {
                // Setting false still marks the property dirty, so an explicit false can be told
                // apart from one never set.
                _isHorizontal = value;
				MarkDirty("IsHorizontal");
            }
        }
        /// <summary>Gets or sets a value indicating whether PropertyEditorPanel wraps properties or not.</summary>
		[ClientName("isWrappingEnabled")]
        public bool IsWrappingEnabled
        {
            get { return _isWrappingEnabled; }
            set
            {
                _isWrappingEnabled = value;
				MarkDirty("IsWrappingEnabled");
            }
        }
        /// <summary>Gets or sets a value indicating whether Complex/Collection is represented as link or not.</summary>
		[ClientName("isIndirectModeEnabled")]
        public bool IsIndirectModeEnabled
        {
            get { return _isIndirectModeEnabled; }
            set
            {
                _isIndirectModeEnabled = value;
				MarkDirty("IsIndirectModeEnabled");
            }
        }
        /// <summary>Gets or sets the backgroundColor.</summary>
		[ClientName("backgroundColor")]
        public string BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                // Colors are kept as strings here but described as Brush in the metadata.
                _backgroundColor = value;
				MarkDirty("BackgroundColor");
            }
        }
        /// <summary>Gets or sets the textColor.</summary>
		[ClientName("textColor")]
        public string TextColor
        {
            get { return _textColor; }
            set
            {
                _textColor = value;
				MarkDirty("TextColor");
            }
        }

        ///<ignore />
		public string Width
        {
            // Width, Height and Background have no ClientName; their platform mapping comes only
            // from RegisterOtherMetadata.
            get { return _width; }
            set
                {
                    _width = value;
                    MarkDirty("Width");
                }
        }

        ///<ignore />
		public string Height
        {
            get { return _height; }
            set
                {
                    _height = value;
                    MarkDirty("Height");
                }
        }

        ///<ignore />
		public string Background
        {
            get { return _background; }
            set
                {
                    _background = value;
                    MarkDirty("Background");
                }
        }
        #endregion
    }
}
