using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes the 'UserPointAnnotationStylingEventArgs' type.
	/// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
	public class UserPointAnnotationStylingEventArgsDescription : Description
	{
		#region Name Constant

		/// <summary>
		/// Gets type name.
		/// </summary>
		public virtual string Type { get { return "UserPointAnnotationStylingEventArgs"; } }

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UserPointAnnotationStylingEventArgsDescription"/> class.
		/// </summary>
		public UserPointAnnotationStylingEventArgsDescription()
			: base()
		{
		}

		#endregion

		#region Annotation

		/// <summary>
		/// Holds the point annotation being styled when the styling event is raised.
		/// </summary>
		private Synetors.Controls.Description.UserPointAnnotationDescription _annotation;

		/// <summary>
		/// Gets or sets the 'Annotation' property value.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName("annotation")]
		public Synetors.Controls.Description.UserPointAnnotationDescription Annotation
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
