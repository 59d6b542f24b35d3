/*
 * Builds and registers the metadata for the WebTabHeaderElement description. FillMetadata writes
 * the type entries and the DragService entry, then RegisterOtherMetadata adds __preferUnsuffixed.
 * EnsureMetadata builds the static table once. On a context's first visit, it marks the table and
 * registers the WebDragService metadata, the type named by DragService. Register then adds the
 * factory and the table under WebTabHeaderElement.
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

	public class WebTabHeaderElementDescriptionMetadata
	{
		#region Metadata Methods
		/// <summary>
		/// Kept apart from the other entries and called at the end of FillMetadata, so its value is
		/// the last one written for its key.
		/// </summary>
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			metadata["__preferUnsuffixed"] = "Boolean";
		}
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
			WebDragServiceDescriptionMetadata.Register(context);
		}
		#endregion
		#region Metadata
		private static Dictionary<string, string> _metadata;
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:TabHeaderElement";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["DragService"] = "ExportedType:WebDragService";
			RegisterOtherMetadata(metadata);
		}
		#endregion
		#region Register
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The factory returns a new description object on each call.
			context.RegisterDescriptionConstructor("WebTabHeaderElement", new global::System.Func<object>(() => { return new WebTabHeaderElementDescription(); } ));
			context.Register( "WebTabHeaderElement", _metadata );
		}
		#endregion
	}
}
