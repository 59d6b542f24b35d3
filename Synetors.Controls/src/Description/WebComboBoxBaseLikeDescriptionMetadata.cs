/*
 * Registers metadata only, with no description constructor, under the key "WebComboBoxBaseLike".
 * It layers two Boolean properties over the base combo box entries and keeps the map in a static
 * field built on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Automation;

#pragma warning disable 1591
namespace Synetors.Controls.Description
{
public class WebComboBoxBaseLikeDescriptionMetadata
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
		// Base entries are copied in first. The next three assignments overwrite any matching base
		// keys, so this type's name and import path win.
		WebBaseComboBoxDescriptionMetadata.FillMetadata(metadata);
		metadata["__qualifiedNameTS"] = @"String:" + "ComboBoxBaseLike";
		metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
		metadata["__importTypesWebComponents"] = @"String:" + "igniteui-webcomponents";
		metadata["KeepOpenOnSelect"] = @"Boolean";
		metadata["KeepOpenOnOutsideClick"] = @"Boolean";
	}

	#region Register
	/// <summary>
	/// Registers the metadata of the type with the key "WebComboBoxBaseLike"
	/// </summary>
	/// <param name="context">The registration context.</param>
	public static void Register(TypeDescriptionContext context)
	{
		// Base metadata registers first. EnsureMetadata must then precede context.Register, since
		// _metadata is null until its first run.
		WebBaseComboBoxDescriptionMetadata.Register(context);
		
		EnsureMetadata(context);
		context.Register("WebComboBoxBaseLike", _metadata);
	}
	#endregion
}

}

#pragma warning restore 1591
