/*
 * Builds the column-moving detail's metadata map by copying the base detail entries and then
 * writing this type's own keys. These include Source as an exported WebColumn and Cancel as
 * Boolean. Register first performs the base detail registration and then calls EnsureMetadata. For
 * a context that does not already hold the map, EnsureMetadata marks it seen and registers the
 * column metadata that Source refers to. The constructor and the map are registered last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 public class WebColumnMovingEventArgsDetailDescriptionMetadata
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
		WebColumnDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
		metadata["__qualifiedNameTS"]="String:ColumnMovingEventArgsDetail";
		metadata["__packageNameWC"]="String:grids";
		metadata["__skipModuleRegisterWebComponents"]="Boolean";
		metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"]="Boolean";
		metadata["__skipSuffix"]="Boolean";
		metadata["Source"]="ExportedType:WebColumn";
		metadata["Cancel"]="Boolean";
		}
		public static void Register(TypeDescriptionContext context)
		{	
		  WebBaseEventArgsDetailDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("WebColumnMovingEventArgsDetail", delegate() { return new WebColumnMovingEventArgsDetailDescription();});
		context.Register("WebColumnMovingEventArgsDetail", _metadata);
		}
	}
}
