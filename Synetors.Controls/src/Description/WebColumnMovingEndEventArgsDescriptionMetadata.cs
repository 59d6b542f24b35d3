/*
 * Registers the column-moving-end event arguments type under the "WebColumnMovingEndEventArgs"
 * key. FillMetadata starts from an empty map and Register makes no base registration call,
 * matching a description that derives from Description directly. The first time a context sees
 * this map, EnsureMetadata also registers the detail metadata. That registration in turn pulls in
 * the base detail and column metadata.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 public class WebColumnMovingEndEventArgsDescriptionMetadata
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
		// The Detail entry names this detail type, so the detail type's metadata is registered
		// here.
		WebColumnMovingEndEventArgsDetailDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		metadata["__qualifiedNameTS"]="String:ColumnMovingEndEventArgs";
		metadata["__packageNameWC"]="String:grids";
		metadata["__skipModuleRegisterWebComponents"]="Boolean";
		metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"]="Boolean";
		metadata["__skipSuffix"]="Boolean";
		metadata["Detail"]="ExportedType:WebColumnMovingEndEventArgsDetail";
		}
		public static void Register(TypeDescriptionContext context)
		{	
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("WebColumnMovingEndEventArgs", delegate() { return new WebColumnMovingEndEventArgsDescription();});
		context.Register("WebColumnMovingEndEventArgs", _metadata);
		}
	}
}
