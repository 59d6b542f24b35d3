using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Describes the StackedSeriesCreatedEventArgs clientType class
    /// </summary>
    #pragma warning disable 108, 1720
    #pragma warning disable 419, 419, 1574, 1584, 1591, 1573
    [DontHide()]
    [System.Runtime.CompilerServices.DontObfuscate()]
    public class StackedSeriesCreatedEventArgsDescription : Description
    {
        /// <summary>
        /// Holds the value for the Brush member
        /// </summary>
        private string _brush;
        
        /// <summary>
        /// Holds the value for the LegendItemTemplate member
        /// </summary>
        private string _legendItemTemplateRef;
        
        /// <summary>
        /// Holds the value for the LegendItemBadgeTemplate member
        /// </summary>
        private string _legendItemBadgeTemplateRef;
        
        /// <summary>
        /// Holds the value for the LegendItemVisibility member
        /// </summary>
        private string _legendItemVisibility;
        
        /// <summary>
        /// Holds the value for the Outline member
        /// </summary>
        private string _outline;
        
        /// <summary>
        /// Holds the value for the DashArray member
        /// </summary>
        private double[] _dashArray;
        
        /// <summary>
        /// Holds the value for the Thickness member
        /// </summary>
        private double _thickness;
        
        /// <summary>
        /// Holds the value for the Title member
        /// </summary>
        private string _titleRef;
        
        /// <summary>
        /// Holds the value for the TransitionDuration member
        /// </summary>
        private int _transitionDuration;
        
        /// <summary>
        /// Holds the value for the TransitionEasingFunction member
        /// </summary>
        private string _transitionEasingFunctionRef;
        
        /// <summary>
        /// Holds the value for the MarkerBrush member
        /// </summary>
        private string _markerBrush;
        
        /// <summary>
        /// Holds the value for the MarkerOutline member
        /// </summary>
        private string _markerOutline;
        
        /// <summary>
        /// Holds the value for the MarkerStyle member
        /// </summary>
        private StyleDescription _markerStyle;
        
        /// <summary>
        /// Holds the value for the MarkerTemplate member
        /// </summary>
        private string _markerTemplateRef;
        
        /// <summary>
        /// Holds the value for the MarkerType member
        /// </summary>
        private string _markerType;
        
        /// <summary>
        /// Holds the value for the MarkerThickness member
        /// </summary>
        private double _markerThickness;
        
        /// <summary>
        /// Holds the value for the LineCap member
        /// </summary>
        private string _lineCap;
        
        /// <summary>
        /// Gets the type for this StackedSeriesCreatedEventArgs
        /// </summary>
        public virtual string Type
        {
            // Virtual rather than override. This class derives directly from Description and names
            // its own type.
            get
            {
                return "StackedSeriesCreatedEventArgs";
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("brush")]
        public string Brush
        {
            get
            {
                return this._brush;
            }
            set
            {
                this._brush = value;
                this.MarkDirty("Brush");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("legendItemTemplateRef")]
        public string LegendItemTemplateRef
        {
            get
            {
                return this._legendItemTemplateRef;
            }
            set
            {
                this._legendItemTemplateRef = value;
                this.MarkDirty("LegendItemTemplateRef");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("legendItemBadgeTemplateRef")]
        public string LegendItemBadgeTemplateRef
        {
            get
            {
                return this._legendItemBadgeTemplateRef;
            }
            set
            {
                this._legendItemBadgeTemplateRef = value;
                this.MarkDirty("LegendItemBadgeTemplateRef");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("legendItemVisibility")]
        public string LegendItemVisibility
        {
            get
            {
                return this._legendItemVisibility;
            }
            set
            {
                this._legendItemVisibility = value;
                this.MarkDirty("LegendItemVisibility");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("outline")]
        public string Outline
        {
            get
            {
                return this._outline;
            }
            set
            {
                this._outline = value;
                this.MarkDirty("Outline");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("dashArray")]
        public double[] DashArray
        {
            // Returns the stored array reference, not a copy, so changing its elements does not
            // mark the property dirty.
            get
            {
                return this._dashArray;
            }
            set
            {
                this._dashArray = value;
                this.MarkDirty("DashArray");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("thickness")]
        public double Thickness
        {
            // Defaults to 0 until it is set. The metadata declares it as a double number.
            get
            {
                return this._thickness;
            }
            set
            {
                this._thickness = value;
                this.MarkDirty("Thickness");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("titleRef")]
        public string TitleRef
        {
            // The client name is "titleRef", but the metadata maps this entry to the Title member
            // on each platform.
            get
            {
                return this._titleRef;
            }
            set
            {
                this._titleRef = value;
                this.MarkDirty("TitleRef");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("transitionDuration")]
        public int TransitionDuration
        {
            // An integer duration, matching "Number:int" in the metadata.
            get
            {
                return this._transitionDuration;
            }
            set
            {
                this._transitionDuration = value;
                this.MarkDirty("TransitionDuration");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("transitionEasingFunctionRef")]
        public string TransitionEasingFunctionRef
        {
            get
            {
                return this._transitionEasingFunctionRef;
            }
            set
            {
                this._transitionEasingFunctionRef = value;
                this.MarkDirty("TransitionEasingFunctionRef");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("markerBrush")]
        public string MarkerBrush
        {
            get
            {
                return this._markerBrush;
            }
            set
            {
                this._markerBrush = value;
                this.MarkDirty("MarkerBrush");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("markerOutline")]
        public string MarkerOutline
        {
            get
            {
                return this._markerOutline;
            }
            set
            {
                this._markerOutline = value;
                this.MarkDirty("MarkerOutline");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("markerStyle")]
        public StyleDescription MarkerStyle
        {
            // A nested description, so its type metadata is registered in this type's
            // EnsureMetadata.
            get
            {
                return this._markerStyle;
            }
            set
            {
                this._markerStyle = value;
                this.MarkDirty("MarkerStyle");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("markerTemplateRef")]
        public string MarkerTemplateRef
        {
            get
            {
                return this._markerTemplateRef;
            }
            set
            {
                this._markerTemplateRef = value;
                this.MarkDirty("MarkerTemplateRef");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("markerType")]
        public string MarkerType
        {
            // Holds an enum member name as a string. The valid names are listed under
            // "MarkerType@names" in the metadata.
            get
            {
                return this._markerType;
            }
            set
            {
                this._markerType = value;
                this.MarkDirty("MarkerType");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("markerThickness")]
        public double MarkerThickness
        {
            get
            {
                return this._markerThickness;
            }
            set
            {
                this._markerThickness = value;
                this.MarkDirty("MarkerThickness");
            }
        }
        
        /// <summary>
        /// Gets or sets the  value for this StackedSeriesCreatedEventArgs
        /// </summary>
        [ClientName("lineCap")]
        public string LineCap
        {
            // Holds a PenLineCap member name: Flat, Square, Round or Triangle.
            get
            {
                return this._lineCap;
            }
            set
            {
                this._lineCap = value;
                this.MarkDirty("LineCap");
            }
        }
    }
}
