using System;
using System.Collections.Generic;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Class to provide metadata for serializing LiveGridSortIndicator control
	/// </summary>
	public class LiveGridSortIndicatorDescriptionMetadata
	{
		/// <summary>
		/// Filled on the first Register call; later calls reuse the same dictionary.
		/// </summary>
		private static Dictionary<String, String> _metadata;

		static private void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<String, String>();
				FillMetadata(context, _metadata);

				// Registered once, only when the table is first built.
				SortIndicatorRenderCompletedEventArgsDescriptionMetadata.Register(context);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<String, String> metadata)
		{
			// Direction and style are sent as enum names; the third segment names the enum type.
			metadata["SortDirection"] = "ExportedType:string:ColumnSortDirection";
			metadata["IconColor"] = "Brush";
			metadata["IsAnimationEnabled"] = "Boolean";
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			metadata["SortIndicatorStyle"] = "ExportedType:string:SortIndicatorStyle";
			metadata["RenderCompletedRef"] = "EventRef::renderCompleted"; 
		}

		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Ensures the table exists before it is registered under the "LiveGridSortIndicator"
			// key.
			EnsureMetadata(context);

			//register the constructor keyed on Type as it is used by DescriptionMetadataCache
			context.RegisterDescriptionConstructor("LiveGridSortIndicator", () => { return new LiveGridSortIndicatorDescription(); });
			//register metadata keyed on the same constructor
			context.Register("LiveGridSortIndicator", _metadata);
		}
	}
}
