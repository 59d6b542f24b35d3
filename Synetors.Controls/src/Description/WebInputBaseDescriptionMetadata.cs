/*
 * Builds the metadata shared by input controls and registers it under "WebInputBase" without a
 * factory, since the described class is abstract. WebInputDescriptionMetadata reuses these entries
 * through FillMetadata and calls this Register first. The first time a context lacks the table,
 * EnsureMetadata also registers the argument types that its event references name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    public class WebInputBaseDescriptionMetadata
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
            // Needed because InputOcurredRef uses ComponentValueChangedEventArgs, and FocusRef and
            // BlurRef use VoidEventArgs. This runs only when the context had not yet marked this
            // table.
            WebComponentValueChangedEventArgsDescriptionMetadata.Register(context);
            VoidEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:InputBase";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Outlined"] = "Boolean";
            metadata["Placeholder"] = "String";
            metadata["Label"] = "String";
            metadata["Disabled"] = "Boolean";
            metadata["Required"] = "Boolean";
            metadata["DefaultValue"] = "Unknown";
            metadata["Name"] = "String";
            metadata["Invalid"] = "Boolean";
            // The @args entries name each event reference's argument type and must stay in step
            // with the event-args registrations in EnsureMetadata.
            metadata["InputOcurredRef"] = "EventRef:ComponentValueChangedEventHandler:inputOcurred";
            metadata["InputOcurredRef@args"] = "ComponentValueChangedEventArgs";
            metadata["FocusRef"] = "EventRef:VoidHandler:focus:skipWCPrefix";
            metadata["FocusRef@args"] = "VoidEventArgs";
            metadata["BlurRef"] = "EventRef:VoidHandler:blur:skipWCPrefix";
            metadata["BlurRef@args"] = "VoidEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.Register("WebInputBase", _metadata);
        }
    }
}
