using System;
using System.ComponentModel;
using System.Windows;

using Synetors;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a
    /// class that describes the types for serieslayerpropertyoverlay description.
    /// </summary>
    [DontHide()]
    [System.Reflection.Obfuscation(Exclude=true)]
    public class SeriesLayerPropertyOverlayDescription: Description
    {
        #region Members

        bool _isSourceOverlay;
        /// <summary>
        /// Gets or sets the IsSourceOverlay of the SeriesLayerPropertyOverlayDescription being  described.
        /// </summary>
        [ClientName("isSourceOverlay" )]
        public bool IsSourceOverlay
        {
            get { return this._isSourceOverlay; }
            set { _isSourceOverlay = value; this.MarkDirty("IsSourceOverlay"); }
        }

        bool _isAlwaysApplied;
        /// <summary>
        /// Gets or sets the IsAlwaysApplied of the SeriesLayerPropertyOverlayDescription being  described.
        /// </summary>
        [ClientName("isAlwaysApplied" )]
        public bool IsAlwaysApplied
        {
            get { return this._isAlwaysApplied; }
            set { _isAlwaysApplied = value; this.MarkDirty("IsAlwaysApplied"); }
        }

        string _propertyName;
        /// <summary>
        /// Gets or sets the PropertyName of the SeriesLayerPropertyOverlayDescription being  described.
        /// </summary>
        [ClientName("propertyName" )]
        public string PropertyName
        {
            get { return this._propertyName; }
            set { _propertyName = value; this.MarkDirty("PropertyName"); }
        }

        string _currentValuePropertyName;
        /// <summary>
        /// Gets or sets the CurrentValuePropertyName of the SeriesLayerPropertyOverlayDescription being  described.
        /// </summary>
        [ClientName("currentValuePropertyName" )]
        public string CurrentValuePropertyName
        {
            get { return this._currentValuePropertyName; }
            set { _currentValuePropertyName = value; this.MarkDirty("CurrentValuePropertyName"); }
        }

        string _valueRef;
        /// <summary>
        /// Gets or sets the ValueRef of the SeriesLayerPropertyOverlayDescription being  described.
        /// </summary>
        [ClientName("valueRef" )]
        public string ValueRef
        {
            get { return this._valueRef; }
            set { _valueRef = value; this.MarkDirty("ValueRef"); }
        }

        string _propertyUpdated;
        /// <summary>
        /// Gets or sets the PropertyUpdatedRef of the SeriesLayerPropertyOverlayDescription being  described.
        /// </summary>
        [ClientName("propertyUpdatedRef" )]
        [NativeProperty]
        public string PropertyUpdatedRef
        {
            // The backing field names drop the "Ref" suffix that the property names keep.
            get { return this._propertyUpdated; }
            set { _propertyUpdated = value; this.MarkDirty("PropertyUpdatedRef"); }
        }

        string _valueResolving;
        /// <summary>
        /// Gets or sets the ValueResolvingRef of the SeriesLayerPropertyOverlayDescription being  described.
        /// </summary>
        [ClientName("valueResolvingRef" )]
        [NativeProperty]
        public string ValueResolvingRef
        {
            get { return this._valueResolving; }
            set { _valueResolving = value; this.MarkDirty("ValueResolvingRef"); }
        }

        /// <summary>
        /// Gets the type of the object this description describes.
        /// </summary>
        public virtual string Type { get { return "SeriesLayerPropertyOverlay"; } }
        #endregion
    }
}
