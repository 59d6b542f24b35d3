/*
 * Registers the column-moving event arguments type. FillMetadata starts from an empty map with no
 * base entries, and Register makes no base registration call before EnsureMetadata. EnsureMetadata
 * builds the static map once. When the context does not already hold the map, it marks it seen and
 * registers the moving detail metadata. Register then adds the constructor delegate and the map
 * under the "WebColumnMovingEventArgs" key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 public class WebColumnMovingEventArgsDescriptionMetadata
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
		// The Detail entry names this detail type, so its metadata is registered as well.
		WebColumnMovingEventArgsDetailDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		metadata["__qualifiedNameTS"]="String:ColumnMovingEventArgs";
		metadata["__packageNameWC"]="String:grids";
		metadata["__skipModuleRegisterWebComponents"]="Boolean";
		metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"]="Boolean";
		metadata["__skipSuffix"]="Boolean";
		metadata["Detail"]="ExportedType:WebColumnMovingEventArgsDetail";
		}
		public static void Register(TypeDescriptionContext context)
		{	
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("WebColumnMovingEventArgs", delegate() { return new WebColumnMovingEventArgsDescription();});
		context.Register("WebColumnMovingEventArgs", _metadata);
		}
	}
}
