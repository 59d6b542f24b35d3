/*
 * Registers the combo change event args: the static tag map, a factory for
 * WebComboChangeEventArgsDescription, and both under "WebComboChangeEventArgs". Its single Detail
 * property points at the detail type, which EnsureMetadata registers as a dependency.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Automation;

#pragma warning disable 1591
namespace Synetors.Controls.Description
{
public class WebComboChangeEventArgsDescriptionMetadata
{
	private static System.Collections.Generic.Dictionary<string, string> _metadata;
	
	private static void EnsureMetadata(TypeDescriptionContext context)
	{
		if (_metadata == null)
		{
			_metadata = new System.Collections.Generic.Dictionary<string, string>();
			FillMetadata(_metadata);
		}
		
		if (context.HasMetadata(_metadata))
		{
			return;
		}
		
		// The map is marked before the detail registers. On a context that already reports the
		// map, neither step runs.
		context.MarkSeen(_metadata);
		WebComboChangeEventArgsDetailDescriptionMetadata.Register(context);
		
	}
	
	internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
	{
		metadata["__qualifiedNameTS"] = @"String:" + "ComboChangeEventArgs";
		metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
		metadata["__importTypesWebComponents"] = @"String:" + "igniteui-webcomponents";
		metadata["__marshalByValue"] = @"Boolean";
		// Stores "ExportedType:WebComboChangeEventArgsDetail", matching the key the detail
		// metadata registers under.
		metadata["Detail"] = @"ExportedType:" + "WebComboChangeEventArgsDetail";
	}

	#region Register
	/// <summary>
	/// Registers the type WebComboChangeEventArgsDescription on the report with the key "WebComboChangeEventArgs"
	/// </summary>
	/// <param name="context">The registration context.</param>
	public static void Register(TypeDescriptionContext context)
	{
		// EnsureMetadata must come first, because _metadata is null until it runs.
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor(
			"WebComboChangeEventArgs", 
			delegate() { return new WebComboChangeEventArgsDescription(); });
		context.Register("WebComboChangeEventArgs", _metadata);
	}
	#endregion	
}

}

#pragma warning restore 1591
