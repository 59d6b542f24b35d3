using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides metadata for the 'UserPointAnnotationStylingEventArgsDescription' type.
    /// </summary>
	public class UserPointAnnotationStylingEventArgsDescriptionMetadata
	{
		#region Registration

		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// Marking as seen before registering UserPointAnnotation stops a mutual registration loop.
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
			Synetors.Controls.Description.UserPointAnnotationDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{

			#region Annotation

			metadata["Annotation"] = "ExportedType:UserPointAnnotation";

			#endregion

		}

		/// <summary>
		/// Registers the descriptions and their metadata for the 'Synetors.Controls.Description.UserPointAnnotationStylingEventArgs' component with the specified <see cref="Synetors.Controls.Description.TypeDescriptionContext"/>.
		/// </summary>
		/// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to use when registering the metadata.</param>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// Derives directly from Description, so there is no super type to register first.
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("UserPointAnnotationStylingEventArgs", () => new UserPointAnnotationStylingEventArgsDescription());

			context.Register("UserPointAnnotationStylingEventArgs", _metadata);
		}

		#endregion
	}
}
