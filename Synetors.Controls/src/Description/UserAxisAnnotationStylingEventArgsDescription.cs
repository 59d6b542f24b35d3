using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the 'UserAxisAnnotationStylingEventArgs' type.
	/// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
	public class UserAxisAnnotationStylingEventArgsDescription : Description
	{
		#region Name Constant

		/// <summary>
		/// Gets type name.
		/// </summary>
		public virtual string Type { get { return "UserAxisAnnotationStylingEventArgs"; } }

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UserAxisAnnotationStylingEventArgsDescription"/> class.
		/// </summary>
		public UserAxisAnnotationStylingEventArgsDescription()
			: base()
		{
		}

		#endregion

		#region Annotation

		/// <summary>
		/// The styling arguments carry the annotation being styled, so a handler can read and
		/// change its label and badge properties.
		/// </summary>
		private Synetors.Controls.Description.UserAxisAnnotationDescription _annotation;

		/// <summary>
		/// Gets or sets the 'Annotation' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("annotation")]
		public Synetors.Controls.Description.UserAxisAnnotationDescription Annotation
		{
			get
			{
				return this._annotation;
			}
			set
			{
				this._annotation = value;
				MarkDirty("Annotation");
			}
		}

		#endregion

	}
}
