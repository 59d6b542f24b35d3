/*
 * Holds the settable state of a DataGridSortIndicator as plain values, which the metadata
 * registered under the same type name describes. Every setter stores the new value and then passes
 * the property name to MarkDirty; the getters return the stored value unchanged. Enumeration-like
 * and brush values are kept as strings, and ClientName gives the camel-cased name used on the
 * client side.
 */
using System;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

using Synetors.Controls.Grids;
using Synetors.Shared;
using Synetors.Controls.Description;
using Synetors.Controls.Editors;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class DataGridSortIndicatorDescription : Description
	{

		public DataGridSortIndicatorDescription()
		{
		}

        /// <summary>
        /// Must equal the name passed to RegisterDescriptionConstructor and Register in the
        /// metadata class, since both are keyed by it.
        /// </summary>
        public virtual string Type { get { return "DataGridSortIndicator"; } }
        

        #region Properties

        private string _sortDirection;
        
        [ClientName("sortDirection")]
        public string SortDirection 
        {
            get
            {
                return this._sortDirection;
            }
            set
            {
                this._sortDirection = value;
                // MarkDirty runs even when the value did not change, and its argument must match
                // the metadata key spelling exactly, including case.
                this.MarkDirty("SortDirection");
            }
        }
        private string _iconColor;
        
        [ClientName("iconColor")]
        public string IconColor 
        {
            get
            {
                return this._iconColor;
            }
            set
            {
                this._iconColor = value;
                this.MarkDirty("IconColor");
            }
        }
        private bool _isAnimationEnabled;
        
        [ClientName("isAnimationEnabled")]
        public bool IsAnimationEnabled 
        {
            get
            {
                return this._isAnimationEnabled;
            }
            set
            {
                this._isAnimationEnabled = value;
                this.MarkDirty("IsAnimationEnabled");
            }
        }
        private double _pixelScalingRatio;
        
        [ClientName("pixelScalingRatio")]
        public double PixelScalingRatio 
        {
            get
            {
                return this._pixelScalingRatio;
            }
            set
            {
                this._pixelScalingRatio = value;
                this.MarkDirty("PixelScalingRatio");
            }
        }
        private double _actualPixelScalingRatio;
        
        [ClientName("actualPixelScalingRatio")]
        public double ActualPixelScalingRatio 
        {
            get
            {
                return this._actualPixelScalingRatio;
            }
            set
            {
                this._actualPixelScalingRatio = value;
                this.MarkDirty("ActualPixelScalingRatio");
            }
        }
        /// <summary>
        /// Expected to hold one of the names listed under SortIndicatorStyle@names in the metadata,
        /// such as FadingUpDownArrows; the setter does not check the value.
        /// </summary>
        private string _sortIndicatorStyle;
        
        [ClientName("sortIndicatorStyle")]
        public string SortIndicatorStyle 
        {
            get
            {
                return this._sortIndicatorStyle;
            }
            set
            {
                this._sortIndicatorStyle = value;
                this.MarkDirty("SortIndicatorStyle");
            }
        }
        private bool _isHitTestVisible;
        
        [ClientName("isHitTestVisible")]
        public bool IsHitTestVisible 
        {
            get
            {
                return this._isHitTestVisible;
            }
            set
            {
                this._isHitTestVisible = value;
                this.MarkDirty("IsHitTestVisible");
            }
        }
        private string _renderCompleted;
        
        /// <summary>
        /// The client name keeps the Ref suffix while the backing field drops it; in the metadata
        /// this property is an EventRef for the renderCompleted event.
        /// </summary>
        [ClientName("renderCompletedRef")]
        [NativeProperty]
        public string RenderCompletedRef 
        {
            get
            {
                return this._renderCompleted;
            }
            set
            {
                this._renderCompleted = value;
                this.MarkDirty("RenderCompletedRef");
            }
        }
        #endregion
    }
}
