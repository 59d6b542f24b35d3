/*
 * Builds the text-input metadata as the input-base entries plus input-specific ones, and registers
 * it with a WebInputDescription factory under "WebInput". Register runs the input-base
 * registration first, then marks this table, then adds the factory and the table. The two tables
 * are separate dictionaries: this one holds its own copy of every base entry, so later writes to
 * the base table do not reach it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    public class WebInputDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // The base registration also requests this type; it is needed here for ChangeRef's
            // arguments.
            WebComponentValueChangedEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Runs first so the Input values below replace shared keys: __qualifiedNameTS goes
            // from "String:InputBase" to "String:Input", while base-only keys such as Outlined
            // stay.
            WebInputBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:Input";
            metadata["__tagNameWC"] = "String:igc-input";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Value"] = "String";
            metadata["DisplayType"] = "(wc:Type)ExportedType:string:InputType";
            metadata["DisplayType@stringUnion"] = "WebComponents;React";
            // Seven allowed names, separated by semicolons.
            metadata["DisplayType@names"] = "Text;Email;Number;Password;Search;Tel;Url";
            metadata["ReadOnly"] = "Boolean";
            metadata["InputMode"] = "String";
            metadata["Pattern"] = "String";
            metadata["MinLength"] = "Number:double";
            metadata["MaxLength"] = "Number:double";
            metadata["Min"] = "Number:double";
            metadata["Max"] = "Number:double";
            metadata["Step"] = "Number:double";
            metadata["Autofocus"] = "Boolean";
            metadata["Autocomplete"] = "String";
            metadata["ValidateOnly"] = "Boolean";
            metadata["ChangeRef"] = "EventRef:ComponentValueChangedEventHandler:change";
            metadata["ChangeRef@args"] = "ComponentValueChangedEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            WebInputBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebInput", () => { return new WebInputDescription(); });
            context.Register("WebInput", _metadata);
        }
    }
}
