/*
 * Supplies a TypeDescriptionContext with the metadata map and constructor for the exporting event
 * detail. Register runs the base detail registration first, then EnsureMetadata, and then records
 * the constructor delegate and the map under the same key as the description's Type. The map is a
 * static cache shared by every context, while the seen check is made per context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 public class WebColumnExportingEventArgsDetailDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
		if (_metadata == null)
		{
		_metadata = new Dictionary<string, string>();
		FillMetadata(_metadata);
		}
		// When the context reports that it already holds this map, MarkSeen and the grid directive
		// registration are both skipped for that context.
		if (context.HasMetadata(_metadata))
		{
		return;
		}
		context.MarkSeen(_metadata);
		WebGridBaseDirectiveDescriptionMetadata.Register(context);
		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		// Base entries are written first, so any key assigned again below through the overwriting
		// indexer ends up with this type's value.
		WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
		metadata["__qualifiedNameTS"]="String:ColumnExportingEventArgsDetail";
		metadata["__packageNameWC"]="String:grids";
		metadata["__skipModuleRegisterWebComponents"]="Boolean";
		metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"]="Boolean";
		metadata["__skipSuffix"]="Boolean";
		metadata["Header"]="String";
		metadata["Field"]="String";
		metadata["ColumnIndex"]="Number:double";
		metadata["Cancel"]="Boolean";
		metadata["SkipFormatter"]="Boolean";
		metadata["Grid"]="ExportedType:WebGridBaseDirective";
		}
		public static void Register(TypeDescriptionContext context)
		{	
		  WebBaseEventArgsDetailDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("WebColumnExportingEventArgsDetail", delegate() { return new WebColumnExportingEventArgsDetailDescription();});
		context.Register("WebColumnExportingEventArgsDetail", _metadata);
		}
	}
}
