using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the 'UserAnnotationLayer' type.
	/// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
	public class UserAnnotationLayerDescription : Synetors.Controls.Description.SeriesDescription
	{
		#region Name Constant

		/// <summary>
		/// Represents the type of this description.
		/// </summary>
		public override string Type { get { return "UserAnnotationLayer"; } }

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UserAnnotationLayerDescription"/> class.
		/// </summary>
		public UserAnnotationLayerDescription()
			: base()
		{
		}

		#endregion

		#region Annotations

		/// <summary>
		/// Holds the array reference as given; setting it again with the same or a changed array
		/// always marks the property dirty, but changing elements in place does not.
		/// </summary>
		private Synetors.Controls.Description.UserBaseAnnotationDescription[] _annotations;

		/// <summary>
		/// Gets or sets the 'Annotations' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("annotations")]
		public Synetors.Controls.Description.UserBaseAnnotationDescription[] Annotations
		{
			get
			{
				return this._annotations;
			}
			set
			{
				this._annotations = value;
				// The string passed to MarkDirty must match the property name, because the
				// metadata keys in the metadata class use the same names.
				MarkDirty("Annotations");
			}
		}

		#endregion

		#region UserAnnotationInformationRequestedRef

		/// <summary>
		/// Holds the name of an event handler rather than a delegate, so the description stays
		/// serializable as plain strings.
		/// </summary>
		private string _userAnnotationInformationRequested;

		/// <summary>
		/// Gets or sets the 'userAnnotationInformationRequestedRef' property value.
		/// </summary>
		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("userAnnotationInformationRequestedRef")]
		public string UserAnnotationInformationRequestedRef
		{
			get
			{
				return this._userAnnotationInformationRequested;
			}
			set
			{
				this._userAnnotationInformationRequested = value;
				// Every setter marks dirty even when the new value equals the old one, so
				// assigning the same value still counts as a change.
				MarkDirty("UserAnnotationInformationRequestedRef");
			}
		}

		#endregion

		#region StylingAxisAnnotationRef

		/// <summary>
		/// Reference string for the handler of the axis annotation styling event; the metadata
		/// types its arguments as UserAxisAnnotationStylingEventArgs.
		/// </summary>
		private string _stylingAxisAnnotation;

		/// <summary>
		/// Gets or sets the 'stylingAxisAnnotationRef' property value.
		/// </summary>
		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("stylingAxisAnnotationRef")]
		public string StylingAxisAnnotationRef
		{
			get
			{
				return this._stylingAxisAnnotation;
			}
			set
			{
				this._stylingAxisAnnotation = value;
				MarkDirty("StylingAxisAnnotationRef");
			}
		}

		#endregion

		#region StylingSliceAnnotationRef

		/// <summary>
		/// Reference string for the slice annotation styling handler; null leaves the event
		/// unbound.
		/// </summary>
		private string _stylingSliceAnnotation;

		/// <summary>
		/// Gets or sets the 'stylingSliceAnnotationRef' property value.
		/// </summary>
		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("stylingSliceAnnotationRef")]
		public string StylingSliceAnnotationRef
		{
			get
			{
				return this._stylingSliceAnnotation;
			}
			set
			{
				this._stylingSliceAnnotation = value;
				MarkDirty("StylingSliceAnnotationRef");
			}
		}

		#endregion

		#region StylingStripAnnotationRef

		/// <summary>
		/// Reference string for the strip annotation styling handler; null leaves the event
		/// unbound.
		/// </summary>
		private string _stylingStripAnnotation;

		/// <summary>
		/// Gets or sets the 'stylingStripAnnotationRef' property value.
		/// </summary>
		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("stylingStripAnnotationRef")]
		public string StylingStripAnnotationRef
		{
			get
			{
				return this._stylingStripAnnotation;
			}
			set
			{
				this._stylingStripAnnotation = value;
				MarkDirty("StylingStripAnnotationRef");
			}
		}

		#endregion

		#region StylingPointAnnotationRef

		/// <summary>
		/// Reference string for the point annotation styling handler; its arguments are described
		/// by UserPointAnnotationStylingEventArgsDescription.
		/// </summary>
		private string _stylingPointAnnotation;

		/// <summary>
		/// Gets or sets the 'stylingPointAnnotationRef' property value.
		/// </summary>
		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName("stylingPointAnnotationRef")]
		public string StylingPointAnnotationRef
		{
			get
			{
				return this._stylingPointAnnotation;
			}
			set
			{
				this._stylingPointAnnotation = value;
				MarkDirty("StylingPointAnnotationRef");
			}
		}

		#endregion

	}
}
