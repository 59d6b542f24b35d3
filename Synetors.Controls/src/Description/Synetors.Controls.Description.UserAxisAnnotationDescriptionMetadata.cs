using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides metadata for the 'UserAxisAnnotationDescription' type.
    /// </summary>
	public class UserAxisAnnotationDescriptionMetadata
	{
		#region Registration

		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// Lazily builds the shared dictionary and registers AxisMatcher once per context, guarded
		/// by MarkSeen.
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
			Synetors.Controls.Description.AxisMatcherDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// super type
			Synetors.Controls.Description.UserBaseAnnotationDescriptionMetadata.FillMetadata(metadata);

			#region TargetAxisRef

			// The "(w:...,p:...)" prefix names the target property on each side, and the hint ends
			// with an object data reference.
			metadata["TargetAxisRef"] = "(w:TargetAxis,p:TargetAxis)DataRef::object";
			// Must stay "true" for the producer to hook up name binding for TargetAxisRef.
			metadata["TargetAxisRef@nameBinding"] = "true"; // hint: producer should hookup the name binding for this data ref.

			#endregion

			#region TargetAxisMatcher

			metadata["TargetAxisMatcher"] = "ExportedType:AxisMatcher";

			#endregion

			#region Value

			metadata["Value"] = "Number:double";

			#endregion

		}

		/// <summary>
		/// Registers the descriptions and their metadata for the 'Synetors.Controls.Description.UserAxisAnnotation' component with the specified <see cref="Synetors.Controls.Description.TypeDescriptionContext"/>.
		/// </summary>
		/// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to use when registering the metadata.</param>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// super type
			Synetors.Controls.Description.UserBaseAnnotationDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("UserAxisAnnotation", () => new UserAxisAnnotationDescription());

			context.Register("UserAxisAnnotation", _metadata);
		}

		#endregion
	}
}
