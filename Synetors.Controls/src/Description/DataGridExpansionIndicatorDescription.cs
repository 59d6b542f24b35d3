/*
 * Holds the settable state of a data grid expansion indicator as a description object. Each of its
 * five typed fields is exposed through a property that stores the value and then reports the
 * property's C# name to the base class's MarkDirty. The Type string matches the key under which
 * DataGridExpansionIndicatorDescriptionMetadata registers this description.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class DataGridExpansionIndicatorDescription : Description
    {
        /// <summary>
        /// This must stay equal to the "DataGridExpansionIndicator" key used by
        /// DataGridExpansionIndicatorDescriptionMetadata.Register.
        /// </summary>
        public virtual string Type { get { return "DataGridExpansionIndicator"; } }

		bool _isExpanded;
		string _iconColor;
		bool _isAnimationEnabled;
		double _pixelScalingRatio;
		double _actualPixelScalingRatio;

		/// <summary>
        /// Gets/sets the IsExpanded
        /// </summary>
		[ClientName("isExpanded")]
		public bool IsExpanded
		{
			get
			{
				return _isExpanded;
			}
			set
			{
				// There is no equality check, so assigning the current value again still marks the
				// property dirty.
				this._isExpanded = value;
				base.MarkDirty("IsExpanded");
			}
		}

		/// <summary>
        /// Gets/sets the IconColor
        /// </summary>
		[ClientName("iconColor")]
		public string IconColor
		{
			get
			{
				return _iconColor;
			}
			set
			{
				this._iconColor = value;
				base.MarkDirty("IconColor");
			}
		}

		/// <summary>
        /// Gets/sets the IsAnimationEnabled
        /// </summary>
		[ClientName("isAnimationEnabled")]
		public bool IsAnimationEnabled
		{
			get
			{
				return _isAnimationEnabled;
			}
			set
			{
				this._isAnimationEnabled = value;
				base.MarkDirty("IsAnimationEnabled");
			}
		}

		/// <summary>
        /// Gets/sets the PixelScalingRatio
        /// </summary>
		[ClientName("pixelScalingRatio")]
		public double PixelScalingRatio
		{
			get
			{
				return _pixelScalingRatio;
			}
			set
			{
				// The value is stored as given; zero, negative or NaN ratios are not rejected
				// here.
				this._pixelScalingRatio = value;
				base.MarkDirty("PixelScalingRatio");
			}
		}

		/// <summary>
        /// Gets/sets the ActualPixelScalingRatio
        /// </summary>
		[ClientName("actualPixelScalingRatio")]
		public double ActualPixelScalingRatio
		{
			get
			{
				return _actualPixelScalingRatio;
			}
			set
			{
				this._actualPixelScalingRatio = value;
				base.MarkDirty("ActualPixelScalingRatio");
			}
		}
    }
}
