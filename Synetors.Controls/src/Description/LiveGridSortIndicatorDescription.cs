using System;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class which provides description properties for the sort indicator
	/// </summary>
	[DontObfuscate, DontHide]
	public class LiveGridSortIndicatorDescription : Description
	{		
		/// <summary>
		///  Read-only. Returns the type of the control. 
		/// </summary>
		public virtual String Type
		{
			get
			{
				// Must equal the key registered in LiveGridSortIndicatorDescriptionMetadata,
				// otherwise lookups by Type fail.
				return "LiveGridSortIndicator";
			}
		}

		/// <summary>
		/// Constructor for LiveGridSortIndicatorDescription
		/// </summary>
		public LiveGridSortIndicatorDescription() { }


		/// <summary>
		/// Held as a string; the metadata declares it an exported enum ColumnSortDirection, so the
		/// value is its name.
		/// </summary>
		private String _sortDirection;
		/// <summary>
		/// Used for communicating the value of the 'SortDirection' property
		/// </summary>
		[ClientName("sortDirection")]
		public string SortDirection
		{
			get { return _sortDirection; }
			set
			{
				_sortDirection = value;
                MarkDirty("SortDirection");
			}
		}

		/// <summary>
		/// Although typed string, IconColor is declared "Brush" in the metadata, so the string
		/// carries a brush description.
		/// </summary>
		private String _iconColor;
		/// <summary>
		/// Used for communicating the value of the 'IconColor' property
		/// </summary>
		[ClientName("iconColor")]
		public string IconColor
		{
			get { return _iconColor; }
			set
			{
				_iconColor = value;
                MarkDirty("IconColor");
			}
		}

		/// <summary>
		/// Setters always call MarkDirty with the property name, which must match a key in the
		/// metadata table.
		/// </summary>
		private bool _isAnimationEnabled;
		/// <summary>
		/// Used for communicating the value of the 'IsAnimationEnabled' property
		/// </summary>
		[ClientName("isAnimationEnabled")]
		public bool IsAnimationEnabled
		{
			get { return _isAnimationEnabled; }
			set
			{
				_isAnimationEnabled = value;
                MarkDirty("IsAnimationEnabled");
			}
		}

		private double _pixelScalingRatio;
		/// <summary>
		/// Used for communicating the value of the 'PixelScalingRatio' property
		/// </summary>
		[ClientName("pixelScalingRatio")]
		public double PixelScalingRatio
		{
			get { return _pixelScalingRatio; }
			set
			{
				_pixelScalingRatio = value;
                MarkDirty("PixelScalingRatio");
			}
		}

		private double _actualPixelScalingRatio;
		/// <summary>
		/// Used for communicating the value of the 'ActualPixelScalingRatio' property
		/// </summary>
		[ClientName("actualPixelScalingRatio")]
		public double ActualPixelScalingRatio
		{
			get { return _actualPixelScalingRatio; }
			set
			{
				_actualPixelScalingRatio = value;
                MarkDirty("ActualPixelScalingRatio");
			}
		}

		private String _sortIndicatorStyle;
		/// <summary>
		/// Used for communicating the value of the 'SortIndicatorStyle' property
		/// </summary>
		[ClientName("sortIndicatorStyle")]
		public string SortIndicatorStyle
		{
			get { return _sortIndicatorStyle; }
			set
			{
				_sortIndicatorStyle = value;
                MarkDirty("SortIndicatorStyle");
			}
		}

		/// <summary>
		/// Holds an event reference name for renderCompleted; the setter marks the "Ref" name,
		/// which is the metadata key.
		/// </summary>
		private String _renderCompleted;
		/// <summary>
		/// Used for communicating the value of the 'RenderCompleted' property
		/// </summary>
		[NativeProperty, ClientName("renderCompletedRef")]
		public string RenderCompletedRef
		{
			get { return _renderCompleted; }
			set
			{
				_renderCompleted = value;
                MarkDirty("RenderCompletedRef");
			}
		}		
	}
}
