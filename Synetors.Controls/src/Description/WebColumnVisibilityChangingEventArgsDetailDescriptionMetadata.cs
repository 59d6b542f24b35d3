/*
 * Registers the column-visibility-changing event detail. FillMetadata tags the Column, NewValue
 * and Cancel properties of WebColumnVisibilityChangingEventArgsDetailDescription, and Register
 * gives the context a factory for it and the shared static map under
 * "WebColumnVisibilityChangingEventArgsDetail". It runs when called directly and also when the
 * event args metadata's EnsureMetadata calls this Register.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Automation;

#pragma warning disable 1591
namespace Synetors.Controls.Description
{
public class WebColumnVisibilityChangingEventArgsDetailDescriptionMetadata
{
	private static System.Collections.Generic.Dictionary<string, string> _metadata;
	
	private static void EnsureMetadata(TypeDescriptionContext context)
	{
		// The map is filled only while the static field is still null, so every context after the
		// first receives the same instance.
		if (_metadata == null)
		{
			_metadata = new System.Collections.Generic.Dictionary<string, string>();
			FillMetadata(_metadata);
		}
		
		if (context.HasMetadata(_metadata))
		{
			return;
		}
		
		context.MarkSeen(_metadata);
	}
	
	internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
	{
		metadata["__qualifiedNameTS"] = @"String:" + "ColumnVisibilityChangingEventArgsDetail";
		metadata["__packageNameWC"] = @"String:" + "grids";
		metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
		metadata["__importOverrideWebComponents"] = @"String:" + "igniteui-webcomponents-grids/grids/combined";
		metadata["__importTypesWebComponents"] = @"String:" + "igniteui-webcomponents-grids/grids";
		metadata["__marshalByValue"] = @"Boolean";
		metadata["__skipSuffix"] = @"Boolean";
		// Column is an object in the description and is tagged "Unknown" rather than with a
		// concrete type. NewValue and Cancel are plain Boolean.
		metadata["Column"] = @"Unknown";
		metadata["NewValue"] = @"Boolean";
		metadata["Cancel"] = @"Boolean";
	}

	#region Register
	/// <summary>
	/// Registers the type WebColumnVisibilityChangingEventArgsDetailDescription on the report with the key "WebColumnVisibilityChangingEventArgsDetail"
	/// </summary>
	/// <param name="context">The registration context.</param>
	public static void Register(TypeDescriptionContext context)
	{
		
		// No base registration precedes this one, and FillMetadata starts from an empty map with
		// no parent entries.
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor(
			"WebColumnVisibilityChangingEventArgsDetail", 
			delegate() { return new WebColumnVisibilityChangingEventArgsDetailDescription(); });
		context.Register("WebColumnVisibilityChangingEventArgsDetail", _metadata);
	}
	#endregion	
}

}

#pragma warning restore 1591
