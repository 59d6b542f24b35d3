/*
 * Builds and registers the type tags for the column-visibility-changed event detail. FillMetadata
 * fills a string-to-string map, and Register gives a TypeDescriptionContext a factory for
 * WebColumnVisibilityChangedEventArgsDetailDescription plus that map under one key. The map is
 * held in one static field, filled on first use and reused by every later context. The base
 * event-args detail metadata is registered first, and its entries are copied in before this type's
 * own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Automation;

#pragma warning disable 1591
namespace Synetors.Controls.Description
{
public class WebColumnVisibilityChangedEventArgsDetailDescriptionMetadata
{
	/// <summary>
	/// Built lazily by EnsureMetadata and shared by all contexts; it stays null until the first
	/// Register call.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, string> _metadata;
	
	private static void EnsureMetadata(TypeDescriptionContext context)
	{
		if (_metadata == null)
		{
			_metadata = new System.Collections.Generic.Dictionary<string, string>();
			FillMetadata(_metadata);
		}
		
		// A context that already reports this map only skips MarkSeen; Register still registers
		// the constructor and the map again afterwards.
		if (context.HasMetadata(_metadata))
		{
			return;
		}
		
		context.MarkSeen(_metadata);
	}
	
	internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
	{
		// Base entries go in first, so the assignments below replace any shared key, such as
		// __qualifiedNameTS, with this type's value.
		WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
		// The concatenation stores the single value
		// "String:ColumnVisibilityChangedEventArgsDetail", whereas bare tags such as "Boolean"
		// carry nothing after the type name.
		metadata["__qualifiedNameTS"] = @"String:" + "ColumnVisibilityChangedEventArgsDetail";
		metadata["__packageNameWC"] = @"String:" + "grids";
		metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
		metadata["__importOverrideWebComponents"] = @"String:" + "igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"] = @"String:" + "igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"] = @"Boolean";
		metadata["__skipSuffix"] = @"Boolean";
		metadata["Column"] = @"Unknown";
		metadata["NewValue"] = @"Boolean";
	}

	#region Register
	/// <summary>
	/// Registers the type WebColumnVisibilityChangedEventArgsDetailDescription on the report with the key "WebColumnVisibilityChangedEventArgsDetail"
	/// </summary>
	/// <param name="context">The registration context.</param>
	public static void Register(TypeDescriptionContext context)
	{
		// The base type registers before EnsureMetadata and before this key goes to the context.
		WebBaseEventArgsDetailDescriptionMetadata.Register(context);
		
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor(
			"WebColumnVisibilityChangedEventArgsDetail", 
			delegate() { return new WebColumnVisibilityChangedEventArgsDetailDescription(); });
		context.Register("WebColumnVisibilityChangedEventArgsDetail", _metadata);
	}
	#endregion	
}

}

#pragma warning restore 1591
