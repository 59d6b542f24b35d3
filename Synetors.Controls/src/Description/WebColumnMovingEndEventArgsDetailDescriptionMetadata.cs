/*
 * Builds and registers the metadata map for the column-moving-end detail, starting from the base
 * detail entries and then adding Source, Target and Cancel. Register runs the base detail
 * registration first. EnsureMetadata fills the static map once, and for a context that has not yet
 * seen the map, it marks it seen and registers the column metadata.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 public class WebColumnMovingEndEventArgsDetailDescriptionMetadata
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
		// Source and Target are both typed as the exported WebColumn, so the column metadata is
		// registered along with this map.
		WebColumnDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
		metadata["__qualifiedNameTS"]="String:ColumnMovingEndEventArgsDetail";
		metadata["__packageNameWC"]="String:grids";
		metadata["__skipModuleRegisterWebComponents"]="Boolean";
		metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"]="Boolean";
		metadata["__skipSuffix"]="Boolean";
		metadata["Source"]="ExportedType:WebColumn";
		metadata["Target"]="ExportedType:WebColumn";
		metadata["Cancel"]="Boolean";
		}
		public static void Register(TypeDescriptionContext context)
		{	
		  WebBaseEventArgsDetailDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("WebColumnMovingEndEventArgsDetail", delegate() { return new WebColumnMovingEndEventArgsDetailDescription();});
		context.Register("WebColumnMovingEndEventArgsDetail", _metadata);
		}
	}
}
