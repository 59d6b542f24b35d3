/*
 * Registers the combo change event detail. FillMetadata tags NewValueRef, ItemsRef and ChangeType,
 * and Register gives the context a factory for WebComboChangeEventArgsDetailDescription and the
 * shared static map under "WebComboChangeEventArgsDetail". The combo change event args metadata
 * calls this Register from its EnsureMetadata.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Automation;

#pragma warning disable 1591
namespace Synetors.Controls.Description
{
public class WebComboChangeEventArgsDetailDescriptionMetadata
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
		
		context.MarkSeen(_metadata);
	}
	
	internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
	{
		metadata["__qualifiedNameTS"] = @"String:" + "ComboChangeEventArgsDetail";
		metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
		metadata["__importTypesWebComponents"] = @"String:" + "igniteui-webcomponents";
		metadata["__marshalByValue"] = @"Boolean";
		metadata["__skipSuffix"] = @"Boolean";
		// Builds "(w:NewValue,p:NewValue)DataRef:object". A parenthesised list of comma-separated
		// pairs precedes the type tag, and ItemsRef follows the same shape.
		metadata["NewValueRef"] = @"(" + "w:NewValue,p:NewValue" + @")" + "DataRef:" + "object";
		metadata["ItemsRef"] = @"(" + "w:Items,p:Items" + @")" + "DataRef:" + "object";
		// Builds "(wc:Type)ExportedType:string:ComboChangeType". The two @-suffixed keys below
		// attach extra data to this property by using its name as a prefix.
		metadata["ChangeType"] = @"(" + "wc:Type" + @")" + "ExportedType:" + "string:" + "ComboChangeType";
		metadata["ChangeType@stringUnion"] = @"WebComponents;React";
		// Semicolon-separated list giving three names: Selection, Deselection and Addition.
		metadata["ChangeType@names"] = @"Selection;Deselection;Addition";
	}

	#region Register
	/// <summary>
	/// Registers the type WebComboChangeEventArgsDetailDescription on the report with the key "WebComboChangeEventArgsDetail"
	/// </summary>
	/// <param name="context">The registration context.</param>
	public static void Register(TypeDescriptionContext context)
	{
		
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor(
			"WebComboChangeEventArgsDetail", 
			delegate() { return new WebComboChangeEventArgsDetailDescription(); });
		context.Register("WebComboChangeEventArgsDetail", _metadata);
	}
	#endregion	
}

}

#pragma warning restore 1591
