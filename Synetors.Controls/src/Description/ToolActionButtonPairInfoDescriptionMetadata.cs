using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	using Synetors;

	
	/// <summary>
	/// Describes the configuration, events and supported members of a <ToolActionButtonPairInfoDescription> object.
	/// </summary>
	public class ToolActionButtonPairInfoDescriptionMetadata
	{
        #region Static Properties

		/// <summary>
		/// Filled once per process and shared across contexts.
		/// </summary>
		private static Dictionary<string, string> _metadata;
        
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Registering again with the same context does nothing further.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			
			context.MarkSeen(_metadata);
		}

		static internal void FillMetadata(Dictionary<string, string> metadata)
		{
            // Builds on the info base members, unlike ToolActionButtonPair, which builds on
            // ToolActionDescription.
            ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
		    metadata["LeftTitle"] = "String";
		    metadata["LeftCommandArgument"] = "String";
		    metadata["LeftIconName"] = "String";
		    metadata["LeftIconCollectionName"] = "String";
		    // Unlike the non-info pair, fills and strokes here are declared as plain String rather
		    // than Brush, and there are no Actual or color-array members.
		    metadata["LeftIconFill"] = "String";
		    metadata["LeftIconStroke"] = "String";
		    metadata["LeftIconStrokeWidth"] = "Number:double";
		    // This has no per-side selected or disabled flags; only the shared toggle flag is
		    // described.
		    metadata["IsToggleDisabled"] = "Boolean";
		    metadata["LeftIconViewBoxLeft"] = "Number:double";
		    metadata["LeftIconViewBoxTop"] = "Number:double";
		    metadata["LeftIconViewBoxWidth"] = "Number:double";
		    metadata["LeftIconViewBoxHeight"] = "Number:double";
		    metadata["RightTitle"] = "String";
		    metadata["RightCommandArgument"] = "String";
		    metadata["RightIconName"] = "String";
		    metadata["RightIconCollectionName"] = "String";
		    metadata["RightIconFill"] = "String";
		    metadata["RightIconStroke"] = "String";
		    metadata["RightIconStrokeWidth"] = "Number:double";
		    metadata["RightIconViewBoxLeft"] = "Number:double";
		    metadata["RightIconViewBoxTop"] = "Number:double";
		    metadata["RightIconViewBoxWidth"] = "Number:double";
		    metadata["RightIconViewBoxHeight"] = "Number:double";
		}

        #endregion

		/// <summary>
		/// Registers a specified <see cref="TypeDescriptionContext"/> object with information regarding the supported members of the <see cref="ToolActionButtonPairInfoDescription"/> type.
		/// </summary>
		/// <param name="context">The specified context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// setup any base-class level metadata
			ToolActionInfoDescriptionMetadata.Register(context);
		
			// make sure the type-level metadata is setup
			EnsureMetadata(context);

			// introduce the type-specific description constructor.
			context.RegisterDescriptionConstructor("ToolActionButtonPairInfo", ()=> new ToolActionButtonPairInfoDescription());
			
			// register the type itself along with all of its supported members
			context.Register("ToolActionButtonPairInfo", _metadata);

		}
	}
}
