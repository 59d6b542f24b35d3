using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides metadata for the 'UserAxisAnnotationStylingEventArgsDescription' type.
    /// </summary>
	public class UserAxisAnnotationStylingEventArgsDescriptionMetadata
	{
		#region Registration

		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// The seen check comes before the dependency call, so the cycle where UserAxisAnnotation
		/// registration reaches back here stops.
		/// </summary>
		private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

			// register dependencies
			Synetors.Controls.Description.UserAxisAnnotationDescriptionMetadata.Register(context);
		}

		/// <summary>
		/// Does not inherit any base metadata; only Annotation is described.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{

			#region Annotation

			metadata["Annotation"] = "ExportedType:UserAxisAnnotation";

			#endregion

		}

		/// <summary>
		/// Registers the descriptions and their metadata for the 'Synetors.Controls.Description.UserAxisAnnotationStylingEventArgs' component with the specified <see cref="Synetors.Controls.Description.TypeDescriptionContext"/>.
		/// </summary>
		/// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to use when registering the metadata.</param>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// No super type registration is done here, because this type derives directly from
			// Description.
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("UserAxisAnnotationStylingEventArgs", () => new UserAxisAnnotationStylingEventArgsDescription());

			context.Register("UserAxisAnnotationStylingEventArgs", _metadata);
		}

		#endregion
	}
}
