/*
 * Builds and registers the metadata for the WebTextarea description; WebTextareaDescription itself
 * is referenced only through the factory. The table holds type entries for the igc-textarea
 * element, typed entries for the textarea's settings, two string-union settings (Resize and Wrap)
 * and four event references. EnsureMetadata fills the static table once. On a context's first
 * visit, it registers the two event argument types those references name:
 * ComponentValueChangedEventArgs for input and change, and VoidEventArgs for focus and blur.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using Synetors;
	using Synetors.Windows.Controls;
	using System.Windows;
	using System.ComponentModel;
	using System.Windows.Media.Animation;
	using System.Dynamic;
	using System.Linq.Expressions;
	using Synetors.Windows.Helpers;
	using Synetors.Controls.Description;
	using Synetors.Controls.Schedules;
	using Synetors.Controls.Grids.Primitives;

	public class WebTextareaDescriptionMetadata
	{
		#region Metadata Methods
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if( _metadata == null )
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if(context.HasMetadata(_metadata) == true)
				return;
			context.MarkSeen( _metadata );
			// Each argument type is registered once here, even though two events share it.
			WebComponentValueChangedEventArgsDescriptionMetadata.Register(context);
			VoidEventArgsDescriptionMetadata.Register(context);
		}
		#endregion
		#region Metadata
		private static Dictionary<string, string> _metadata;
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:Textarea";
			metadata["__tagNameWC"] = "String:igc-textarea";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Autocomplete"] = "String";
			metadata["Autocapitalize"] = "String";
			metadata["InputMode"] = "String";
			metadata["Label"] = "String";
			metadata["MaxLength"] = "Number:double";
			metadata["MinLength"] = "Number:double";
			metadata["Outlined"] = "Boolean";
			metadata["Placeholder"] = "String";
			metadata["ReadOnly"] = "Boolean";
			metadata["Resize"] = "ExportedType:string:TextareaResize";
			metadata["Resize@stringUnion"] = "WebComponents;React";
			// Resize accepts the three names Vertical, Auto and None; Wrap below follows the same
			// pattern with Soft, Hard and Off.
			metadata["Resize@names"] = "Vertical;Auto;None";
			metadata["Rows"] = "Number:double";
			metadata["Value"] = "String";
			metadata["Spellcheck"] = "Boolean";
			metadata["Wrap"] = "ExportedType:string:TextareaWrap";
			metadata["Wrap@stringUnion"] = "WebComponents;React";
			metadata["Wrap@names"] = "Soft;Hard;Off";
			metadata["ValidateOnly"] = "Boolean";
			metadata["Disabled"] = "Boolean";
			metadata["Required"] = "Boolean";
			// DefaultValue is the one entry tagged Unknown rather than with a concrete type.
			metadata["DefaultValue"] = "Unknown";
			metadata["Name"] = "String";
			metadata["Invalid"] = "Boolean";
			metadata["InputRef"] = "EventRef:ComponentValueChangedEventHandler:input";
			metadata["InputRef@args"] = "ComponentValueChangedEventArgs";
			metadata["ChangeRef"] = "EventRef:ComponentValueChangedEventHandler:change";
			metadata["ChangeRef@args"] = "ComponentValueChangedEventArgs";
			// Focus and blur carry a fourth part, skipWCPrefix, which the input and change entries
			// do not have.
			metadata["FocusRef"] = "EventRef:VoidHandler:focus:skipWCPrefix";
			metadata["FocusRef@args"] = "VoidEventArgs";
			metadata["BlurRef"] = "EventRef:VoidHandler:blur:skipWCPrefix";
			metadata["BlurRef@args"] = "VoidEventArgs";
		}
		#endregion
		#region Register
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// As in the other tables, the factory and the table are registered on every call,
			// whether or not EnsureMetadata returned early.
			context.RegisterDescriptionConstructor("WebTextarea", new global::System.Func<object>(() => { return new WebTextareaDescription(); } ));
			context.Register( "WebTextarea", _metadata );
		}
		#endregion
	}
}
