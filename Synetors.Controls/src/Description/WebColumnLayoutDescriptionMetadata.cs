/*
 * Registers the column layout's metadata and constructor under the "WebColumnLayout" key. Filling
 * chains through the group fill, which itself starts from the column fill. The map therefore
 * receives column, then group, then layout entries, and each later write replaces an earlier one
 * on the same key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 public class WebColumnLayoutDescriptionMetadata
	{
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
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		// For example, the group fill sets __tagNameWC to the group's tag, and the next lines then
		// replace it with the layout's tag.
		WebColumnGroupDescriptionMetadata.FillMetadata(metadata);
		metadata["__qualifiedNameTS"]="String:ColumnLayout";
		metadata["__tagNameWC"]="String:igc-column-layout";
		metadata["__packageNameWC"]="String:grids";
		metadata["__skipModuleRegisterWebComponents"]="Boolean";
		metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
		metadata["__manageCollectionInMarkup"]="Boolean";
		}
		public static void Register(TypeDescriptionContext context)
		{	
		  WebColumnGroupDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("WebColumnLayout", delegate() { return new WebColumnLayoutDescription();});
		context.Register("WebColumnLayout", _metadata);
		}
	}
}
