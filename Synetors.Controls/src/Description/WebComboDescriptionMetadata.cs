/*
 * Registers the combo control's description metadata. FillMetadata copies the base combo box
 * entries, then adds properties, templates and events. Register registers the base first, then
 * builds the shared static map, gives the context a factory for WebComboDescription, and registers
 * the map under "WebCombo". Event and option entries name other types, so EnsureMetadata registers
 * those types once this map is marked for the context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using System.Windows.Automation;

#pragma warning disable 1591
namespace Synetors.Controls.Description
{
public class WebComboDescriptionMetadata
{
	/// <summary>
	/// Static and lazily filled, so one map serves every context after the first.
	/// </summary>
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
		// These three registrations cover the types the map refers to. FilteringOptions names
		// WebFilteringOptions, ChangeRef@args names ComboChangeEventArgs, and the other six @args
		// entries name VoidEventArgs.
		WebFilteringOptionsDescriptionMetadata.Register(context);
		WebComboChangeEventArgsDescriptionMetadata.Register(context);
		VoidEventArgsDescriptionMetadata.Register(context);
		
	}
	
	internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
	{
		// Base entries first, so keys reassigned below, such as __qualifiedNameTS, take this
		// type's values.
		WebBaseComboBoxDescriptionMetadata.FillMetadata(metadata);
		metadata["__qualifiedNameTS"] = @"String:" + "Combo";
		metadata["__tagNameWC"] = @"String:" + "igc-combo";
		metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
		metadata["__importTypesWebComponents"] = @"String:" + "igniteui-webcomponents";
		metadata["DataRef"] = @"(" + "w:Data,p:Data" + @")" + "DataRef::" + "object";
		metadata["Outlined"] = @"Boolean";
		metadata["SingleSelect"] = @"Boolean";
		metadata["Autofocus"] = @"Boolean";
		metadata["AutofocusList"] = @"Boolean";
		metadata["Locale"] = @"String";
		metadata["Label"] = @"String";
		metadata["Placeholder"] = @"String";
		metadata["PlaceholderSearch"] = @"String";
		metadata["ValueKey"] = @"String";
		metadata["DisplayKey"] = @"String";
		metadata["GroupKey"] = @"String";
		metadata["GroupSorting"] = @"ExportedType:" + "string:" + "GroupingDirection";
		metadata["GroupSorting@stringUnion"] = @"WebComponents;React";
		// GroupSorting is a string-backed exported type. Its @stringUnion entry holds
		// "WebComponents;React", and its @names entry gives three values: Asc, Desc and None.
		metadata["GroupSorting@names"] = @"Asc;Desc;None";
		metadata["FilteringOptions"] = @"ExportedType:" + "WebFilteringOptions";
		metadata["CaseSensitiveIcon"] = @"Boolean";
		metadata["DisableFiltering"] = @"Boolean";
		metadata["DisableClear"] = @"Boolean";
		metadata["Value"] = @"Array:" + "object";
		metadata["Disabled"] = @"Boolean";
		metadata["Required"] = @"Boolean";
		metadata["DefaultValue"] = @"Unknown";
		metadata["Name"] = @"String";
		metadata["Invalid"] = @"Boolean";
		// Template references use the same parenthesised prefix; for example, this one yields
		// "(w:ItemTemplate,p:ItemTemplate)TemplateRef::object".
		metadata["ItemTemplateRef"] = @"(" + "w:ItemTemplate,p:ItemTemplate" + @")" + "TemplateRef::" + "object";
		metadata["GroupHeaderTemplateRef"] = @"(" + "w:GroupHeaderTemplate,p:GroupHeaderTemplate" + @")" + "TemplateRef::" + "object";
		// Event entries are colon-separated into kind, handler type and event name. Focus and blur
		// add a fourth field, skipWCPrefix, that the other events lack. Each event has a paired
		// @args key naming its argument type.
		metadata["ChangeRef"] = @"EventRef:ComboChangeEventHandler:change";
		metadata["ChangeRef@args"] = @"ComboChangeEventArgs";
		metadata["FocusRef"] = @"EventRef:VoidHandler:focus:skipWCPrefix";
		metadata["FocusRef@args"] = @"VoidEventArgs";
		metadata["BlurRef"] = @"EventRef:VoidHandler:blur:skipWCPrefix";
		metadata["BlurRef@args"] = @"VoidEventArgs";
		metadata["OpeningRef"] = @"EventRef:VoidHandler:opening";
		metadata["OpeningRef@args"] = @"VoidEventArgs";
		metadata["OpenedRef"] = @"EventRef:VoidHandler:opened";
		metadata["OpenedRef@args"] = @"VoidEventArgs";
		metadata["ClosingRef"] = @"EventRef:VoidHandler:closing";
		metadata["ClosingRef@args"] = @"VoidEventArgs";
		metadata["ClosedRef"] = @"EventRef:VoidHandler:closed";
		metadata["ClosedRef@args"] = @"VoidEventArgs";
	}

	#region Register
	/// <summary>
	/// Registers the type WebComboDescription on the report with the key "WebCombo"
	/// </summary>
	/// <param name="context">The registration context.</param>
	public static void Register(TypeDescriptionContext context)
	{
		// Base combo box metadata registers before this type's own. EnsureMetadata must then run
		// before context.Register, since _metadata is null until it does.
		WebBaseComboBoxDescriptionMetadata.Register(context);
		
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor(
			"WebCombo", 
			delegate() { return new WebComboDescription(); });
		context.Register("WebCombo", _metadata);
	}
	#endregion	
}
/// <summary>
/// Only forwards to the base combo box module and registers nothing of its own, not even
/// WebComboBoxBaseLikeDescriptionMetadata.
/// </summary>
[SwiftExposedToObjC]
[DontObfuscate]
public class WebComboBoxBaseLikeDescriptionModule
{
	#region Register
	/// <summary>
	/// Registers descriptions and controls defined in the WebComboBoxBaseLike module with the specified context.
	/// </summary>
	/// <param name="context">The registration context.</param>
	public static void Register(TypeDescriptionContext context)
	{
		
		WebBaseComboBoxDescriptionModule.Register(context);
	}
	#endregion
}
}

#pragma warning restore 1591
