/*
 * Supplies the metadata table and factory for the WebTab description and registers both on a
 * TypeDescriptionContext. Register calls EnsureMetadata, which fills the shared static table on
 * first use and marks it seen in the context. Register then adds a factory returning a new
 * WebTabDescription, and the table, under the name WebTab. This table triggers no further
 * registrations, since Label, Selected and Disabled are plain strings and Booleans.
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

	public class WebTabDescriptionMetadata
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
		}
		#endregion
		#region Metadata
		private static Dictionary<string, string> _metadata;
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// __tagNameWC gives the element tag igc-tab; the Label, Selected and Disabled entries
			// match the properties of WebTabDescription.
			metadata["__qualifiedNameTS"] = "String:Tab";
			metadata["__tagNameWC"] = "String:igc-tab";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Label"] = "String";
			metadata["Selected"] = "Boolean";
			metadata["Disabled"] = "Boolean";
		}
		#endregion
		#region Register
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebTab", new global::System.Func<object>(() => { return new WebTabDescription(); } ));
			context.Register( "WebTab", _metadata );
		}
		#endregion
	}
}
