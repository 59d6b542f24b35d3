/*
 * Registers the "WebToast" description type with a context, after its alert-like base type. The
 * static map takes the base's keys first and then the toast's own. Register then binds the name to
 * a constructor that returns a new WebToastDescription.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;


	public class WebToastDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Once the context has seen this map, nothing more happens here, but Register still
			// binds the constructor and the map on every call.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			else context.MarkSeen(_metadata);
		}

					
		
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			WebBaseAlertLikeDescriptionMetadata.FillMetadata(metadata);

		metadata["__qualifiedNameTS"] = "String:Toast";
		metadata["__tagNameWC"] = "String:igc-toast";
		metadata["__skipModuleRegisterWebComponents"] = "Boolean";
		metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}

		public static void Register(TypeDescriptionContext context)
		{
			WebBaseAlertLikeDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebToast", () => { return new WebToastDescription(); });
			context.Register("WebToast", _metadata);
		}
	}
}
