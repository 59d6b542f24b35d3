/*
 * Builds the linear-progress table on top of the progress-base entries and registers it with a
 * factory under "WebLinearProgress". Register runs the progress-base registration first, then
 * marks this table, then adds the factory and the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    public class WebLinearProgressDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A repeat call for the same context skips only the mark; Register still adds the
            // factory and the table again.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first so the linear-progress values below replace shared keys
            // such as __qualifiedNameTS.
            WebProgressBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:LinearProgress";
            metadata["__tagNameWC"] = "String:igc-linear-progress";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Striped"] = "Boolean";
            metadata["LabelAlign"] = "ExportedType:string:LinearProgressLabelAlign";
            metadata["LabelAlign@stringUnion"] = "WebComponents;React";
            // The @-suffixed keys attach facets to LabelAlign; @names holds six
            // semicolon-separated names.
            metadata["LabelAlign@names"] = "TopStart;Top;TopEnd;BottomStart;Bottom;BottomEnd";
        }

        public static void Register(TypeDescriptionContext context)
        {
            WebProgressBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebLinearProgress", () => { return new WebLinearProgressDescription(); });
            context.Register("WebLinearProgress", _metadata);
        }
    }
}
