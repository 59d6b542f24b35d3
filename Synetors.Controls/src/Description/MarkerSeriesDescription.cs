/*
 * Defines the abstract description shared by marker-based series, adding marker shape, outline,
 * fill, template, size and brush settings on top of SeriesDescription. Each property pairs a
 * private field with a getter and a setter that stores the value and then calls MarkDirty with the
 * property name, which matches the keys in the MarkerSeries metadata. Enumeration choices and
 * brushes are held as strings. Four settings come in pairs of a plain form and an Actual-prefixed
 * form.
 */
using System;

using System.Runtime.CompilerServices;

using Synetors.Controls;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Styling;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.DataVisualization;
using Synetors.Shared;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public abstract class MarkerSeriesDescription : SeriesDescription
	{

		#region Constructor

		/// <summary>
		/// Concrete series descriptions derive from this class; until set, strings stay null,
		/// numbers stay zero and flags stay false.
		/// </summary>
		public MarkerSeriesDescription()
		{
		}
		
		#endregion
	
		#region Properties
        /// <summary>
        /// Overrides the base type name with MarkerSeries, the key its metadata is registered
        /// under; derived descriptions override it again with their own names.
        /// </summary>
        public override string Type { get { return "MarkerSeries"; } }
        
        private string _markerType;
        
        [ClientName("markerType")]
        public string MarkerType 
        {
            get
            {
                return this._markerType;
            }
            set
            {
                this._markerType = value;
                // Setting a value always marks the property dirty, even when the value is
                // unchanged; the name string must match the metadata key exactly.
                this.MarkDirty("MarkerType");
            }
        }
        /// <summary>
        /// Stored independently of MarkerType; nothing here derives it from the plain value, and
        /// both share the same list of allowed names.
        /// </summary>
        private string _actualMarkerType;
        
        [ClientName("actualMarkerType")]
        public string ActualMarkerType 
        {
            get
            {
                return this._actualMarkerType;
            }
            set
            {
                this._actualMarkerType = value;
                this.MarkDirty("ActualMarkerType");
            }
        }
        private bool _isCustomMarkerCircular;
        
        [ClientName("isCustomMarkerCircular")]
        public bool IsCustomMarkerCircular 
        {
            get
            {
                return this._isCustomMarkerCircular;
            }
            set
            {
                this._isCustomMarkerCircular = value;
                this.MarkDirty("IsCustomMarkerCircular");
            }
        }
        /// <summary>
        /// Expected values are Auto, Normal or MatchMarkerBrush, as listed in the metadata; the
        /// string is stored without checking.
        /// </summary>
        private string _markerOutlineMode;
        
        [ClientName("markerOutlineMode")]
        public string MarkerOutlineMode 
        {
            get
            {
                return this._markerOutlineMode;
            }
            set
            {
                this._markerOutlineMode = value;
                this.MarkDirty("MarkerOutlineMode");
            }
        }
        private string _markerFillMode;
        
        [ClientName("markerFillMode")]
        public string MarkerFillMode 
        {
            get
            {
                return this._markerFillMode;
            }
            set
            {
                this._markerFillMode = value;
                this.MarkDirty("MarkerFillMode");
            }
        }
        /// <summary>
        /// Holds a reference string, described in the metadata as a DataRef, not the template
        /// object itself.
        /// </summary>
        private string _markerTemplateRef;
        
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
        /// Thickness and size are doubles and stay zero until a value is set.
        /// </summary>
        private double _markerThickness;
        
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
        private double _markerSize;
        
        [ClientName("markerSize")]
        public double MarkerSize 
        {
            get
            {
                return this._markerSize;
            }
            set
            {
                this._markerSize = value;
                this.MarkDirty("MarkerSize");
            }
        }
        private string _actualMarkerTemplateRef;
        
        [ClientName("actualMarkerTemplateRef")]
        public string ActualMarkerTemplateRef 
        {
            get
            {
                return this._actualMarkerTemplateRef;
            }
            set
            {
                this._actualMarkerTemplateRef = value;
                this.MarkDirty("ActualMarkerTemplateRef");
            }
        }
        /// <summary>
        /// Brush properties are strings here, matching the Brush type in the metadata, and are
        /// stored without parsing.
        /// </summary>
        private string _markerBrush;
        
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
        private string _actualMarkerBrush;
        
        [ClientName("actualMarkerBrush")]
        public string ActualMarkerBrush 
        {
            get
            {
                return this._actualMarkerBrush;
            }
            set
            {
                this._actualMarkerBrush = value;
                this.MarkDirty("ActualMarkerBrush");
            }
        }
        private string _markerOutline;
        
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
        private string _actualMarkerOutline;
        
        [ClientName("actualMarkerOutline")]
        public string ActualMarkerOutline 
        {
            get
            {
                return this._actualMarkerOutline;
            }
            set
            {
                this._actualMarkerOutline = value;
                this.MarkDirty("ActualMarkerOutline");
            }
        }
		#endregion

	}
}
