/*
 * Registers the component array data value changed event args. It uses a two-entry static map that
 * names the type and tags Detail as "Array:object". A factory for
 * WebComponentArrayDataValueChangedEventArgsDescription and the map are registered under
 * "WebComponentArrayDataValueChangedEventArgs". There is no base type, and EnsureMetadata
 * registers no dependencies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Automation;

#pragma warning disable 1591
namespace Synetors.Controls.Description
{
public class WebComponentArrayDataValueChangedEventArgsDescriptionMetadata
{
	private static System.Collections.Generic.Dictionary<string, string> _metadata;
	
	private static void EnsureMetadata(TypeDescriptionContext context)
	{
		if (_metadata == null)
		{
			_metadata = new System.Collections.Generic.Dictionary<string, string>();
			FillMetadata(_metadata);
		}
		
		// A context that already reports the map only skips MarkSeen; Register still registers the
		// constructor and the map again.
		if (context.HasMetadata(_metadata))
		{
			return;
		}
		
		context.MarkSeen(_metadata);
	}
	
	internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
	{
		metadata["__qualifiedNameTS"] = @"String:" + "ComponentArrayDataValueChangedEventArgs";
		// Matches the object[] Detail property. Unlike the other event args maps, this one sets no
		// __marshalByValue tag.
		metadata["Detail"] = @"Array:" + "object";
	}

	#region Register
	/// <summary>
	/// Registers the type WebComponentArrayDataValueChangedEventArgsDescription on the report with the key "WebComponentArrayDataValueChangedEventArgs"
	/// </summary>
	/// <param name="context">The registration context.</param>
	public static void Register(TypeDescriptionContext context)
	{
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor(
			"WebComponentArrayDataValueChangedEventArgs", 
			delegate() { return new WebComponentArrayDataValueChangedEventArgsDescription(); });
		context.Register("WebComponentArrayDataValueChangedEventArgs", _metadata);
	}
	#endregion	
}

}

#pragma warning restore 1591
