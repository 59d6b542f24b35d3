/*
 * Builds and registers the metadata table for the dimensions change description under the key
 * WebDimensionsChange, along with a factory that creates empty instances. The table is filled once
 * into a static dictionary. On a context that has not seen it, the table is marked and the pivot
 * dimension metadata is registered too, because the Dimensions entry refers to that type. Register
 * must call EnsureMetadata before it uses _metadata.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A class containing method to register metadata for <see cref="Synetors.Controls.Description.WebDimensionsChangeDescription" /> type.
	/// </summary>
	public partial class WebDimensionsChangeDescriptionMetadata 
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

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);

			WebPivotDimensionDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:DimensionsChange";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			// Array entries name the element description type first, then its client-side type.
			metadata["Dimensions"] = "Array:WebPivotDimensionDescription:PivotDimension";
			metadata["DimensionCollectionType"] = "ExportedType:string:PivotDimensionType";
			// Three names and three constant values in the same order: Row with 0, Column with 1,
			// Filter with 2.
			metadata["DimensionCollectionType@names"] = "Row;Column;Filter";
			metadata["DimensionCollectionType@constantValues"] = "0;1;2";
		}
		#endregion Type Metadata

		/// <summary>
		/// Registers metadata for <see cref="Synetors.Controls.Description.WebDimensionsChangeDescription"/> type 
		/// </summary>
		/// <param name="context">A <see cref="TypeDescriptionContext"/> that contains registered types metadata.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebDimensionsChange", () => new WebDimensionsChangeDescription());
			context.Register("WebDimensionsChange", _metadata);
		}
	}
}
