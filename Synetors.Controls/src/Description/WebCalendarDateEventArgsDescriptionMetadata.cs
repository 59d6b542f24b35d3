/*
 * Describes the calendar date event-args type and registers it with a factory for
 * WebCalendarDateEventArgsDescription, under the key its Type property returns. EnsureMetadata
 * fills one shared static table. For a context that does not yet report the table, it marks it and
 * registers CalendarDate metadata.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Class used to gather description info for WebCalendarDateEventArgs.
    /// </summary>
    public class WebCalendarDateEventArgsDescriptionMetadata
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
                return;

            context.MarkSeen(_metadata);
            // Detail holds a CalendarDateDescription, listed as ExportedType:CalendarDate below,
            // so that type's metadata is registered too.
            CalendarDateDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:CalendarDateEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            // The only property entry; the other three keys describe the type itself.
            metadata["Detail"] = "ExportedType:CalendarDate";
        }

        /// <summary>
        /// Registers the description metadata with the given context.
        /// </summary>
        /// <param name="context">The context to register with.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebCalendarDateEventArgs", () => new WebCalendarDateEventArgsDescription());
            context.Register("WebCalendarDateEventArgs", _metadata);
        }
    }
}
