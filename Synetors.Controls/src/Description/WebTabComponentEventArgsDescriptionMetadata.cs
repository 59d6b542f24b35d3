/*
 * Builds the string metadata table for the WebTabComponentEventArgs description and registers it,
 * with a factory for WebTabComponentEventArgsDescription, on a TypeDescriptionContext. Register is
 * the entry point. It runs EnsureMetadata, which fills the static table on first use. Once per
 * context, EnsureMetadata also marks the table seen and registers WebTab's metadata, because the
 * Detail entry names WebTab.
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

	public class WebTabComponentEventArgsDescriptionMetadata
	{
		#region Metadata Methods
		/// <summary>
		/// The table is filled once and kept in a static field shared by every context; the
		/// per-context part is behind the HasMetadata check, so the WebTab registration is skipped
		/// for a context that already has the table.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if( _metadata == null )
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if(context.HasMetadata(_metadata) == true)
				return;
			// MarkSeen runs before WebTabDescriptionMetadata.Register, so the table is marked
			// before any further registration starts.
			context.MarkSeen( _metadata );
			WebTabDescriptionMetadata.Register(context);
		}
		#endregion
		#region Metadata
		private static Dictionary<string, string> _metadata;
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Each value is a type tag, optionally followed by colon-separated details; entries
			// whose key matches a property name, such as Detail, describe that property.
			metadata["__qualifiedNameTS"] = "String:TabComponentEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebTab";
		}
		#endregion
		#region Register
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The constructor and the table are registered on every call, even when EnsureMetadata
			// returned early for a context that already had the table.
			context.RegisterDescriptionConstructor("WebTabComponentEventArgs", new global::System.Func<object>(() => { return new WebTabComponentEventArgsDescription(); } ));
			context.Register( "WebTabComponentEventArgs", _metadata );
		}
		#endregion
	}
}
