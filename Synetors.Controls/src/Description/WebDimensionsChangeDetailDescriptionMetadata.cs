/*
 * Registers the dimensions change detail description under WebDimensionsChangeDetail, with a
 * factory and a static table of property entries built once. EnsureMetadata fills the table on
 * first use and returns early for a context that already holds it. Otherwise it marks the table
 * and registers the pivot dimension metadata that the Dimensions entry uses. This table has a
 * __marshalByValue entry where the dimensions change table has __isPlainObject, matching the
 * static __marshalByValue flag declared on the description class.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class containing method to register metadata for <see cref="Synetors.Controls.Description.WebDimensionsChangeDetailDescription" /> type.
	/// </summary>
	public partial class WebDimensionsChangeDetailDescriptionMetadata 
	{
		#region Type Metadata

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Returning here also skips the pivot dimension registration, though Register still
			// adds the factory and table again afterwards.
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);

			WebPivotDimensionDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:DimensionsChangeDetail";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Dimensions"] = "Array:WebPivotDimensionDescription:PivotDimension";
			metadata["DimensionCollectionType"] = "ExportedType:string:PivotDimensionType";
			metadata["DimensionCollectionType@names"] = "Row;Column;Filter";
			metadata["DimensionCollectionType@constantValues"] = "0;1;2";
		}
		#endregion Type Metadata

		/// <summary>
		/// Registers metadata for <see cref="Synetors.Controls.Description.WebDimensionsChangeDetailDescription"/> type 
		/// </summary>
		/// <param name="context">A <see cref="TypeDescriptionContext"/> that contains registered types metadata.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDimensionsChangeDetail", () => new WebDimensionsChangeDetailDescription());
			context.Register("WebDimensionsChangeDetail", _metadata);
		}
	}
}
