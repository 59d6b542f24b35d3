using System;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class which provides description properties for the filter dialog
	/// </summary>
	[DontObfuscate, DontHide]
	public class LiveGridFilterDialogDescription : Description
	{		
		/// <summary>
		///  Read-only. Returns the type of the control. 
		/// </summary>
		public virtual String Type
		{
			// This string must match the key used in RegisterDescriptionConstructor and
			// context.Register, or the constructor and metadata will not be found.
			get
			{
				return "LiveGridFilterDialog";
			}
		}

		/// <summary>
		/// Constructor for LiveGridFilterDialogDescription
		/// </summary>
		public LiveGridFilterDialogDescription() { }


		/// <summary>
		/// Each setter calls MarkDirty with the C# property name, which matches the metadata key;
		/// renaming one without the other breaks the match.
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
                // MarkDirty runs even when the value is unchanged, so setting the same value still
                // marks the property.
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

		/// <summary>
		/// The Ref properties hold an event reference name, not a value; NativeProperty keeps the
		/// description property as it is, and ClientName gives the client "Ref" name.
		/// </summary>
		private String _dialogOpening;
		/// <summary>
		/// Used for communicating the value of the 'DialogOpening' property
		/// </summary>
		[NativeProperty, ClientName("dialogOpeningRef")]
		public string DialogOpeningRef
		{
			get { return _dialogOpening; }
			set
			{
				_dialogOpening = value;
                MarkDirty("DialogOpeningRef");
			}
		}

		private String _filterChanging;
		/// <summary>
		/// Used for communicating the value of the 'FilterChanging' property
		/// </summary>
		[NativeProperty, ClientName("filterChangingRef")]
		public string FilterChangingRef
		{
			get { return _filterChanging; }
			set
			{
				_filterChanging = value;
                MarkDirty("FilterChangingRef");
			}
		}

		private String _filterChanged;
		/// <summary>
		/// Used for communicating the value of the 'FilterChanged' property
		/// </summary>
		[NativeProperty, ClientName("filterChangedRef")]
		public string FilterChangedRef
		{
			get { return _filterChanged; }
			set
			{
				_filterChanged = value;
                MarkDirty("FilterChangedRef");
			}
		}		
	}
}
