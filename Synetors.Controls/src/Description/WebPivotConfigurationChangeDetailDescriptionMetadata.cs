/*
 * Registers the "WebPivotConfigurationChangeDetail" description as a factory plus a static
 * dictionary built on first use. The dictionary's "Configuration" entry refers to
 * WebPivotConfiguration, whose metadata is registered in turn the first time a context sees this
 * dictionary.
 */
using System.Collections.Generic;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	
	public class WebPivotConfigurationChangeDetailDescriptionMetadata
	{
		
		static WebPivotConfigurationChangeDetailDescriptionMetadata()
		{
		}
		static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if ( context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
			// The dependency is registered only when HasMetadata returned false, and only after
			// MarkSeen. A context that already holds this dictionary skips it.
			WebPivotConfigurationDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string,string> metadata)
		{
			
			metadata["__qualifiedNameTS"] = "String:PivotConfigurationChangeDetail";
			metadata["__packageNameWC"] = "String:grids";
			
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Configuration"] = "ExportedType:WebPivotConfiguration";
		}
		public static void Register(TypeDescriptionContext context)
		{
			// Runs before Register so that _metadata is never null there.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebPivotConfigurationChangeDetail", delegate { return new WebPivotConfigurationChangeDetailDescription(); });
			context.Register("WebPivotConfigurationChangeDetail", _metadata);
		}
	}
}
