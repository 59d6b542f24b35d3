/*
 * Registers the column-visibility-changing event args with a TypeDescriptionContext: a static map
 * of type tags built once by FillMetadata, a factory for
 * WebColumnVisibilityChangingEventArgsDescription, and both under
 * "WebColumnVisibilityChangingEventArgs". It has no base type. EnsureMetadata registers the detail
 * type because the Detail entry names it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Automation;

#pragma warning disable 1591
namespace Synetors.Controls.Description
{
public class WebColumnVisibilityChangingEventArgsDescriptionMetadata
{
	private static System.Collections.Generic.Dictionary<string, string> _metadata;
	
	private static void EnsureMetadata(TypeDescriptionContext context)
	{
		if (_metadata == null)
		{
			_metadata = new System.Collections.Generic.Dictionary<string, string>();
			FillMetadata(_metadata);
		}
		
		// When the context already holds this map, the nested detail registration is skipped as
		// well. MarkSeen comes before that nested call, so the map is already marked when the
		// detail type registers.
		if (context.HasMetadata(_metadata))
		{
			return;
		}
		
		context.MarkSeen(_metadata);
		WebColumnVisibilityChangingEventArgsDetailDescriptionMetadata.Register(context);
		
	}
	
	internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
	{
		metadata["__qualifiedNameTS"] = @"String:" + "ColumnVisibilityChangingEventArgs";
		metadata["__packageNameWC"] = @"String:" + "grids";
		metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
		metadata["__importOverrideWebComponents"] = @"String:" + "igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"] = @"String:" + "igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"] = @"Boolean";
		metadata["__skipSuffix"] = @"Boolean";
		// Stores "ExportedType:WebColumnVisibilityChangingEventArgsDetail", the same key under
		// which the detail metadata registers.
		metadata["Detail"] = @"ExportedType:" + "WebColumnVisibilityChangingEventArgsDetail";
	}

	#region Register
	/// <summary>
	/// Registers the type WebColumnVisibilityChangingEventArgsDescription on the report with the key "WebColumnVisibilityChangingEventArgs"
	/// </summary>
	/// <param name="context">The registration context.</param>
	public static void Register(TypeDescriptionContext context)
	{
		// EnsureMetadata must run first, because _metadata is null until it does and
		// context.Register would otherwise receive null.
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor(
			"WebColumnVisibilityChangingEventArgs", 
			delegate() { return new WebColumnVisibilityChangingEventArgsDescription(); });
		context.Register("WebColumnVisibilityChangingEventArgs", _metadata);
	}
	#endregion	
}

}

#pragma warning restore 1591
