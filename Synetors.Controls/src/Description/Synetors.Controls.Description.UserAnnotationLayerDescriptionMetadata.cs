/*
 * Builds the string metadata for the UserAnnotationLayer description type and registers it with a
 * TypeDescriptionContext. Register first registers the series super type. EnsureMetadata then
 * builds the shared static dictionary once and registers dependency types once per context.
 * Finally the constructor and dictionary are registered under "UserAnnotationLayer". FillMetadata
 * copies the series entries before adding this type's own, so its keys win on any clash.
 */
using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides metadata for the 'UserAnnotationLayerDescription' type.
    /// </summary>
	public class UserAnnotationLayerDescriptionMetadata
	{
		#region Registration

		/// <summary>
		/// Built on first use and kept for the life of the process, so every context is handed the
		/// same dictionary instance.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Once this dictionary is marked for a context, later calls skip the dependency
			// registrations, but Register still runs its own steps.
			if (context.HasMetadata(_metadata))
				return;

			// Marked before the dependencies run, so a dependency that registers this type again
			// stops at the check above instead of recursing.
			context.MarkSeen(_metadata);

			// register dependencies
			Synetors.Controls.Description.UserAnnotationInformationEventArgsDescriptionMetadata.Register(context);
			// These five calls cover the five event-argument types named by the @args entries in
			// FillMetadata, so each new event entry needs a matching line here.
			Synetors.Controls.Description.UserAxisAnnotationStylingEventArgsDescriptionMetadata.Register(context);
			Synetors.Controls.Description.UserSliceAnnotationStylingEventArgsDescriptionMetadata.Register(context);
			Synetors.Controls.Description.UserStripAnnotationStylingEventArgsDescriptionMetadata.Register(context);
			Synetors.Controls.Description.UserPointAnnotationStylingEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			// super type
			Synetors.Controls.Description.SeriesDescriptionMetadata.FillMetadata(metadata);

			#region Annotations

			metadata["Annotations"] = "Collection:UserBaseAnnotation:UserAnnotationCollection:UserBaseAnnotation";

			#endregion

			#region UserAnnotationInformationRequestedRef

			metadata["UserAnnotationInformationRequestedRef"] = "EventRef:UserAnnotationInformationRequestedEventHandler:userAnnotationInformationRequested";
			// Each event key has a companion @args key naming the argument type that event
			// carries.
			metadata["UserAnnotationInformationRequestedRef@args"] = "UserAnnotationInformationEventArgs";

			#endregion

			#region StylingAxisAnnotationRef

			metadata["StylingAxisAnnotationRef"] = "EventRef:UserAxisAnnotationEventHandler:stylingAxisAnnotation";
			metadata["StylingAxisAnnotationRef@args"] = "UserAxisAnnotationStylingEventArgs";

			#endregion

			#region StylingSliceAnnotationRef

			metadata["StylingSliceAnnotationRef"] = "EventRef:UserSliceAnnotationEventHandler:stylingSliceAnnotation";
			metadata["StylingSliceAnnotationRef@args"] = "UserSliceAnnotationStylingEventArgs";

			#endregion

			#region StylingStripAnnotationRef

			metadata["StylingStripAnnotationRef"] = "EventRef:UserStripAnnotationEventHandler:stylingStripAnnotation";
			metadata["StylingStripAnnotationRef@args"] = "UserStripAnnotationStylingEventArgs";

			#endregion

			#region StylingPointAnnotationRef

			metadata["StylingPointAnnotationRef"] = "EventRef:UserPointAnnotationEventHandler:stylingPointAnnotation";
			metadata["StylingPointAnnotationRef@args"] = "UserPointAnnotationStylingEventArgs";

			#endregion

		}

		/// <summary>
		/// Registers the descriptions and their metadata for the 'Synetors.Controls.Description.UserAnnotationLayer' component with the specified <see cref="Synetors.Controls.Description.TypeDescriptionContext"/>.
		/// </summary>
		/// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to use when registering the metadata.</param>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// super type
			Synetors.Controls.Description.SeriesDescriptionMetadata.Register(context);

			// Must precede the final Register, since _metadata is null until EnsureMetadata has
			// run.
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("UserAnnotationLayer", () => new UserAnnotationLayerDescription());

			context.Register("UserAnnotationLayer", _metadata);
		}

		#endregion
	}
}
