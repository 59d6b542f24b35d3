/*
 * Builds and registers the metadata for the WebTabHeaderConnectionEventArgs description. Register
 * runs EnsureMetadata, which fills the static table once. The first time a context sees the table,
 * EnsureMetadata registers the detail type's metadata, since the Detail entry names
 * WebTabHeaderConnectionEventArgsDetail. Register then adds a factory and the table under
 * WebTabHeaderConnectionEventArgs. Registering the detail type in turn pulls in the WebContentPane
 * and WebTabHeaderElement metadata.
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

	public class WebTabHeaderConnectionEventArgsDescriptionMetadata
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
			// Runs only on a context's first visit; a second Register call on the same context
			// skips it and goes straight to the constructor and table registration.
			WebTabHeaderConnectionEventArgsDetailDescriptionMetadata.Register(context);
		}
		#endregion
		#region Metadata
		private static Dictionary<string, string> _metadata;
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:TabHeaderConnectionEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			// Unlike the tab component event args table, this one also carries __skipSuffix.
			metadata["__skipSuffix"] = "Boolean";
			metadata["Detail"] = "ExportedType:WebTabHeaderConnectionEventArgsDetail";
		}
		#endregion
		#region Register
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebTabHeaderConnectionEventArgs", new global::System.Func<object>(() => { return new WebTabHeaderConnectionEventArgsDescription(); } ));
			context.Register( "WebTabHeaderConnectionEventArgs", _metadata );
		}
		#endregion
	}
}
