/*
 * Registers the metadata for the pinning configuration. The static dictionary is filled once and
 * shared by every context. Register records the constructor and the dictionary on each call, after
 * EnsureMetadata.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
    public class WebPinningConfigDescriptionMetadata
    {
		static Dictionary<string, string> _metadata;
		static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			// Unlike the event metadata classes, nothing else is registered after marking the
			// dictionary seen, because both properties are strings.
			if (context.HasMetadata(_metadata))
				return;
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:PinningConfig";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
			// Besides the grid package keys, this type carries __isPlainObject and
			// __isTSPlainInterface flags.
			metadata["__isPlainObject"] = "Boolean";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["__isTSPlainInterface"] = "Boolean";

			// Each @names and @constantValues entry below lists two semicolon-separated values, so
			// each property's two lists have the same length.
			metadata["Columns"] = "ExportedType:string:ColumnPinningPosition";
			metadata["Columns@names"] = "Start;End";
			metadata["Columns@constantValues"] = "0;1";
			metadata["Rows"] = "ExportedType:string:RowPinningPosition";
			metadata["Rows@names"] = "Top;Bottom";
			metadata["Rows@constantValues"] = "0;1";
		}
        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPinningConfig", delegate { return new WebPinningConfigDescription(); });
            context.Register("WebPinningConfig", _metadata);
        }
    }
}
