/*
 * Registers the WebCellPosition description with a type description context. The map holds
 * type-level keys that begin with two underscores, plus the RowIndex and VisibleColumnIndex
 * properties, both tagged as double. EnsureMetadata fills the map once and marks it seen, and
 * Register then adds the factory and the map. Unlike several sibling types, this one registers no
 * dependent descriptions.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Layouts.Primitives;
namespace Synetors.Controls.Description
{
	/// <summary>
	///  Provides metadata for the WebCellPosition.
	/// </summary>
	public class WebCellPositionDescriptionMetadata
	{
		#region Members

		private static Dictionary<string, string> _metadata;

		#endregion

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			// When the context already reports this map, the method returns without calling
			// MarkSeen. Nothing follows MarkSeen here, so the check affects only that single call.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:CellPosition";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["RowIndex"] = "Number:double";
			metadata["VisibleColumnIndex"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebCellPosition",()=> new WebCellPositionDescription() );
			context.Register("WebCellPosition", _metadata);
		}
	}
}
