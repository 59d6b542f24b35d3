/*
 * Supplies type metadata for the WebValuesChangeEventArgs description. Keys beginning with "__"
 * describe the type itself, while "Detail" is its one property, typed as the exported
 * WebValuesChangeDetail. When a context first sees this map, EnsureMetadata also registers
 * WebValuesChangeDetailDescriptionMetadata so the property's type is known. Because MarkSeen runs
 * before that call, a registration path that leads back here returns early instead of recursing.
 */
using Synetors.HummingbirdWrapper;
using Synetors.Controls.Grids;
using Synetors.WebHummingbird.Controls.Grids;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class WebValuesChangeEventArgsDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata;
        /// <summary>
        /// Empty, so the map is still built lazily by EnsureMetadata on the first Register.
        /// </summary>
        static WebValuesChangeEventArgsDescriptionMetadata()
        {
        }
        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            Synetors.Controls.Description.WebValuesChangeDetailDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ValuesChangeEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Two assignments share this line, and the second adds the only property entry,
            // "Detail".
            metadata["__marshalByValue"] = "Boolean"; metadata["Detail"] = "ExportedType:WebValuesChangeDetail";
        }
        public static void Register(TypeDescriptionContext context)
        {
            WebValuesChangeEventArgsDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebValuesChangeEventArgs", () => { return new WebValuesChangeEventArgsDescription(); });
            context.Register("WebValuesChangeEventArgs", _metadata);
        }
    }
}
