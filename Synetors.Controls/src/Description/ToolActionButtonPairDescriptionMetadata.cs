/*
 * Builds and registers the member table for ToolActionButtonPair. A static dictionary maps each
 * property name of ToolActionButtonPairDescription to a type string, with the
 * ToolActionDescription entries written first. Register passes that dictionary to a
 * TypeDescriptionContext along with a factory for new descriptions. The table is built once and
 * the same instance is handed to every context that registers afterwards.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	using Synetors;

	
	/// <summary>
	/// Describes the configuration, events and supported members of a <ToolActionButtonPairDescription> object.
	/// </summary>
	public class ToolActionButtonPairDescriptionMetadata
	{
        #region Static Properties

		/// <summary>
		/// Shared across all contexts; filled on the first EnsureMetadata call and not rebuilt
		/// later.
		/// </summary>
		private static Dictionary<string, string> _metadata;
        
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// Only the first call allocates and fills the dictionary; later calls reuse that
			// instance, so its keys reflect FillMetadata as it ran that first time.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// If the context already reports this dictionary, the method returns without calling
			// MarkSeen again.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			
			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Writes into the dictionary it is given rather than creating one, so a further derived
		/// metadata class can chain onto it the same way this method chains onto
		/// ToolActionDescriptionMetadata.FillMetadata.
		/// </summary>
		static internal void FillMetadata(Dictionary<string, string> metadata)
		{
            // Base entries go in first; because the indexer overwrites, any key set below with the
            // same name replaces the base entry.
            ToolActionDescriptionMetadata.FillMetadata(metadata);
		    // Each key is a property name exactly as MarkDirty receives it; the values used here
		    // are Boolean, String, Number:double, Brush and BrushCollection:string.
		    metadata["LeftIsSelected"] = "Boolean";
		    metadata["RightIsSelected"] = "Boolean";
		    metadata["LeftIsDisabled"] = "Boolean";
		    metadata["RightIsDisabled"] = "Boolean";
		    metadata["LeftIconName"] = "String";
		    metadata["LeftCommandArgument"] = "String";
		    metadata["IsToggleDisabled"] = "Boolean";
		    metadata["LeftIconCollectionName"] = "String";
		    metadata["LeftIconViewBoxLeft"] = "Number:double";
		    metadata["LeftIconViewBoxTop"] = "Number:double";
		    metadata["LeftIconViewBoxWidth"] = "Number:double";
		    metadata["LeftIconViewBoxHeight"] = "Number:double";
		    metadata["LeftIconFill"] = "Brush";
		    metadata["ActualLeftIconFill"] = "Brush";
		    metadata["LeftIconFillColors"] = "BrushCollection:string";
		    metadata["LeftIconStroke"] = "Brush";
		    metadata["ActualLeftIconStroke"] = "Brush";
		    metadata["LeftIconStrokeColors"] = "BrushCollection:string";
		    metadata["LeftIconStrokeWidth"] = "Number:double";
		    metadata["LeftTitle"] = "String";
		    metadata["RightIconName"] = "String";
		    metadata["RightCommandArgument"] = "String";
		    metadata["RightIconCollectionName"] = "String";
		    metadata["RightIconViewBoxLeft"] = "Number:double";
		    metadata["RightIconViewBoxTop"] = "Number:double";
		    metadata["RightIconViewBoxWidth"] = "Number:double";
		    metadata["RightIconViewBoxHeight"] = "Number:double";
		    metadata["RightIconFill"] = "Brush";
		    metadata["ActualRightIconFill"] = "Brush";
		    metadata["RightIconFillColors"] = "BrushCollection:string";
		    metadata["RightIconStroke"] = "Brush";
		    metadata["ActualRightIconStroke"] = "Brush";
		    metadata["RightIconStrokeColors"] = "BrushCollection:string";
		    metadata["RightIconStrokeWidth"] = "Number:double";
		    metadata["RightTitle"] = "String";
		    // DisplayType is an exported type whose value is a string from the
		    // ToolActionButtonGroupDisplayType set; the companion "@names" key lists the allowed
		    // names separated by semicolons, here two: Flat and Outlined.
		    metadata["DisplayType"] = "ExportedType:string:ToolActionButtonGroupDisplayType";
		    metadata["DisplayType@names"] = "Flat;Outlined";
		    metadata["CornerRadius"] = "Number:double";
		}

        #endregion

		/// <summary>
		/// Registers a specified <see cref="TypeDescriptionContext"/> object with information regarding the supported members of the <see cref="ToolActionButtonPairDescription"/> type.
		/// </summary>
		/// <param name="context">The specified context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// setup any base-class level metadata
			ToolActionDescriptionMetadata.Register(context);
		
			// make sure the type-level metadata is setup
			EnsureMetadata(context);

			// introduce the type-specific description constructor.
			context.RegisterDescriptionConstructor("ToolActionButtonPair", ()=> new ToolActionButtonPairDescription());
			
			// register the type itself along with all of its supported members
			context.Register("ToolActionButtonPair", _metadata);

		}
	}
}
