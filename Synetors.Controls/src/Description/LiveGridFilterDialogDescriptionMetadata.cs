using System;
using System.Collections.Generic;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Class to provide metadata for serializing LiveGridFilterDialog control
	/// </summary>
	public class LiveGridFilterDialogDescriptionMetadata
	{
		/// <summary>
		/// Built once, on the first Register call, and shared by all later calls.
		/// </summary>
		private static Dictionary<String, String> _metadata;

		static private void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<String, String>();
				FillMetadata(context, _metadata);

				// Event arguments for the dialog opening and filter change events, registered once
				// together with the table.
				GridFilterDialogOpeningEventArgsDescriptionMetadata.Register(context);
				GridFilterDialogFilterChangeEventArgsDescriptionMetadata.Register(context);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<String, String> metadata)
		{
			metadata["IsAnimationEnabled"] = "Boolean";
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			// Event reference keys carry the "Ref" suffix, while the client event names do not.
			metadata["DialogOpeningRef"] = "EventRef::dialogOpening";
			metadata["FilterChangingRef"] = "EventRef::filterChanging";
			metadata["FilterChangedRef"] = "EventRef::filterChanged"; 
		}

		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Must run first so _metadata is not null when it is passed to context.Register.
			EnsureMetadata(context);

			//register the constructor keyed on Type as it is used by DescriptionMetadataCache
			context.RegisterDescriptionConstructor("LiveGridFilterDialog", () => { return new LiveGridFilterDialogDescription(); });
			//register metadata keyed on the same constructor
			context.Register("LiveGridFilterDialog", _metadata);
		}
	}
}
