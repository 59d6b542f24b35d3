/*
 * Builds the column group's metadata map on top of the column map and registers it with a
 * TypeDescriptionContext under the "WebColumnGroup" key. Register first runs the column metadata
 * registration, then fills the static map once and marks it seen in the context, and then records
 * a constructor for WebColumnGroupDescription. Unlike the event metadata classes, its
 * EnsureMetadata registers no further dependent types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 public class WebColumnGroupDescriptionMetadata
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
		// Column entries come first, so keys assigned again below, such as __qualifiedNameTS,
		// replace any value the column fill set for them.
		WebColumnDescriptionMetadata.FillMetadata(metadata);
		metadata["__qualifiedNameTS"]="String:ColumnGroup";
		metadata["__tagNameWC"]="String:igc-column-group";
		metadata["__packageNameWC"]="String:grids";
		metadata["__skipModuleRegisterWebComponents"]="Boolean";
		metadata["__importOverrideWebComponents"]="String:igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"]="String:igniteui-webcomponents-grids/grids";
		metadata["__manageCollectionInMarkup"]="Boolean";
		metadata["Children"]="Collection:WebColumn:ColumnCollection:WebColumn";
		metadata["Collapsible"]="Boolean";
		metadata["Expanded"]="Boolean";
		metadata["CollapsibleIndicatorTemplateRef"]="(w:CollapsibleIndicatorTemplate,p:CollapsibleIndicatorTemplate)TemplateRef::object";
		}
		public static void Register(TypeDescriptionContext context)
		{	
		  WebColumnDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("WebColumnGroup", delegate() { return new WebColumnGroupDescription();});
		context.Register("WebColumnGroup", _metadata);
		}
	}
}
