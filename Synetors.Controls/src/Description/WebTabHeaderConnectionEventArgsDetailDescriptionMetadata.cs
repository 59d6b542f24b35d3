/*
 * Builds and registers the metadata for the detail object of a tab-header connection event, which
 * holds a Pane and an Element. EnsureMetadata fills the static table on first use. On a context's
 * first visit, it marks the table and registers the metadata of both referenced types,
 * WebContentPane and WebTabHeaderElement. Register then adds the factory and the table under
 * WebTabHeaderConnectionEventArgsDetail.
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

	public class WebTabHeaderConnectionEventArgsDetailDescriptionMetadata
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
			// The two dependency registrations follow the order of the Pane and Element entries;
			// the WebTabHeaderElement registration in turn registers WebDragService.
			WebContentPaneDescriptionMetadata.Register(context);
			WebTabHeaderElementDescriptionMetadata.Register(context);
		}
		#endregion
		#region Metadata
		private static Dictionary<string, string> _metadata;
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:TabHeaderConnectionEventArgsDetail";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			// Both properties are ExportedType entries naming the description types that
			// EnsureMetadata registers.
			metadata["Pane"] = "ExportedType:WebContentPane";
			metadata["Element"] = "ExportedType:WebTabHeaderElement";
		}
		#endregion
		#region Register
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebTabHeaderConnectionEventArgsDetail", new global::System.Func<object>(() => { return new WebTabHeaderConnectionEventArgsDetailDescription(); } ));
			context.Register( "WebTabHeaderConnectionEventArgsDetail", _metadata );
		}
		#endregion
	}
}
