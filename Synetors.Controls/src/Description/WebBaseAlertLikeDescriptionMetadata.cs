/*
 * Builds a static table, on first use, that maps property names and double-underscore settings to
 * type-tag strings for the base alert-like type, and registers that table with a context. Register
 * has to call EnsureMetadata first, because the table is null until that call fills it and marks
 * it seen on the context. No description constructor is registered.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    #region Descriptions(Types)



    #endregion

    public class WebBaseAlertLikeDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

			context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:BaseAlertLike";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Open"] = "Boolean";
			metadata["DisplayTime"] = "Number:double";
			metadata["KeepOpen"] = "Boolean";
			// An enumerated-string property takes three entries: the type tag, an @stringUnion
			// list and an @names list, each split on semicolons. Here Position allows Bottom,
			// Middle or Top.
			metadata["Position"] = "ExportedType:string:AbsolutePosition";
			metadata["Position@stringUnion"] = "WebComponents;React";
			metadata["Position@names"] = "Bottom;Middle;Top";
			metadata["Positioning"] = "ExportedType:string:NotificationPositioning";
			metadata["Positioning@stringUnion"] = "WebComponents;React";
			metadata["Positioning@names"] = "Viewport;Container";
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
            context.Register("WebBaseAlertLike", _metadata);
        }
    }
}
