/*
 * Registers the column-moving-start event arguments type under the "WebColumnMovingStartEventArgs"
 * key. The map gets no base entries and Register makes no base call, in line with the description
 * deriving from Description directly. EnsureMetadata builds the static map on first use. For a
 * context that does not yet hold the map, it marks the map seen and registers the start detail
 * metadata. Register then records the constructor and the map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 public class WebColumnMovingStartEventArgsDescriptionMetadata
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
		WebColumnMovingStartEventArgsDetailDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		metadata["__qualifiedNameTS"]="String:ColumnMovingStartEventArgs";
		metadata["__packageNameWC"]="String:grids";
		metadata["__skipModuleRegisterWebComponents"]="Boolean";
		metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"]="Boolean";
		metadata["__skipSuffix"]="Boolean";
		metadata["Detail"]="ExportedType:WebColumnMovingStartEventArgsDetail";
		}
		public static void Register(TypeDescriptionContext context)
		{	
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("WebColumnMovingStartEventArgs", delegate() { return new WebColumnMovingStartEventArgsDescription();});
		context.Register("WebColumnMovingStartEventArgs", _metadata);
		}
	}
}
