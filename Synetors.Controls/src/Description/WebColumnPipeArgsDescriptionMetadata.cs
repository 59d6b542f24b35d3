/*
 * Registers the column pipe arguments type by starting from the field pipe arguments map and
 * overriding its naming and package entries. Unlike the event argument types here, it is flagged
 * __isPlainObject rather than __marshalByValue. Register runs the field pipe registration first.
 * EnsureMetadata fills the static map once and marks it seen in any context that lacks it,
 * registering no further types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 public class WebColumnPipeArgsDescriptionMetadata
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
		WebFieldPipeArgsDescriptionMetadata.FillMetadata(metadata);
		metadata["__qualifiedNameTS"]="String:ColumnPipeArgs";
		metadata["__packageNameWC"]="String:grids";
		metadata["__skipModuleRegisterWebComponents"]="Boolean";
		metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
		metadata["__isPlainObject"]="Boolean";
		metadata["__skipSuffix"]="Boolean";
		}
		public static void Register(TypeDescriptionContext context)
		{	
		  WebFieldPipeArgsDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("WebColumnPipeArgs", delegate() { return new WebColumnPipeArgsDescription();});
		context.Register("WebColumnPipeArgs", _metadata);
		}
	}
}
