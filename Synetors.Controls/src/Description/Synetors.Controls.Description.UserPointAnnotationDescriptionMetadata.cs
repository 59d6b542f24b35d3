using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides metadata for the 'UserPointAnnotationDescription' type.
    /// </summary>
	public class UserPointAnnotationDescriptionMetadata
	{
		#region Registration

		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// Registers SeriesMatcher once per context after marking the context as seen.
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
			Synetors.Controls.Description.SeriesMatcherDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// super type
			Synetors.Controls.Description.UserBaseAnnotationDescriptionMetadata.FillMetadata(metadata);

			#region TargetSeriesRef

			// Same DataRef hint format as the axis reference, with TargetSeries as the property on
			// both sides.
			metadata["TargetSeriesRef"] = "(w:TargetSeries,p:TargetSeries)DataRef::object";
			metadata["TargetSeriesRef@nameBinding"] = "true"; // hint: producer should hookup the name binding for this data ref.

			#endregion

			#region TargetSeriesMatcher

			metadata["TargetSeriesMatcher"] = "ExportedType:SeriesMatcher";

			#endregion

			#region XValue

			metadata["XValue"] = "Number:double";

			#endregion

			#region YValue

			metadata["YValue"] = "Number:double";

			#endregion

		}

		/// <summary>
		/// Registers the descriptions and their metadata for the 'Synetors.Controls.Description.UserPointAnnotation' component with the specified <see cref="Synetors.Controls.Description.TypeDescriptionContext"/>.
		/// </summary>
		/// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to use when registering the metadata.</param>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// super type
			Synetors.Controls.Description.UserBaseAnnotationDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("UserPointAnnotation", () => new UserPointAnnotationDescription());

			context.Register("UserPointAnnotation", _metadata);
		}

		#endregion
	}
}
