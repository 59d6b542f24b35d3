/*
 * Builds the column-moving-start detail map from the base detail entries plus this type's own
 * keys. Source, typed as an exported WebColumn, is its only property entry. Register runs the base
 * detail registration and then EnsureMetadata, which fills the static map once. For a context that
 * does not already hold the map, EnsureMetadata marks it seen and registers the column metadata.
 * The constructor and the map follow under the type key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 public class WebColumnMovingStartEventArgsDetailDescriptionMetadata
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
		metadata["__qualifiedNameTS"]="String:ColumnMovingStartEventArgsDetail";
		metadata["__packageNameWC"]="String:grids";
		metadata["__skipModuleRegisterWebComponents"]="Boolean";
		metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"]="Boolean";
		metadata["__skipSuffix"]="Boolean";
		metadata["Source"]="ExportedType:WebColumn";
		}
		public static void Register(TypeDescriptionContext context)
		{	
		  WebBaseEventArgsDetailDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("WebColumnMovingStartEventArgsDetail", delegate() { return new WebColumnMovingStartEventArgsDetailDescription();});
		context.Register("WebColumnMovingStartEventArgsDetail", _metadata);
		}
	}
}
