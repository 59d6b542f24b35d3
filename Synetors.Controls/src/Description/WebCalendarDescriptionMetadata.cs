/*
 * Describes WebCalendar by copying every WebCalendarBase entry and adding its own, then registers
 * the table with a factory for WebCalendarDescription. Register files the base type first, which
 * also brings in the resource-strings and date-range metadata. EnsureMetadata then adds the
 * format-options and change-event-args metadata that only this table refers to. The static table
 * is filled once, and the same instance is handed to each context.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Class used to gather description info for WebCalendar.
    /// </summary>
    public class WebCalendarDescriptionMetadata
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
            // FormatOptions and the ChangeRef@args entry need these two types; the base
            // dependencies are not repeated because Register has already run the base
            // registration.
            CalendarFormatOptionsDescriptionMetadata.Register(context);
            WebComponentDataValueChangedEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first, so these lines overwrite shared keys: __tagNameWC goes
            // from "String:igc-calendar-base" to "String:igc-calendar", while Selection, WeekStart
            // and the date arrays stay as inherited.
            WebCalendarBaseDescriptionMetadata.FillMetadata(metadata);

            metadata["__qualifiedNameTS"] = "String:Calendar";
            metadata["__tagNameWC"] = "String:igc-calendar";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Value"] = "Date";
            metadata["Values"] = "Array:Date";
            metadata["ActiveDate"] = "Date";
            metadata["HideOutsideDays"] = "Boolean";
            metadata["HideHeader"] = "Boolean";
            metadata["HeaderOrientation"] = "ExportedType:string:CalendarHeaderOrientation";
            metadata["HeaderOrientation@stringUnion"] = "WebComponents;React";
            metadata["HeaderOrientation@names"] = "Horizontal;Vertical";
            metadata["Orientation"] = "ExportedType:string:ContentOrientation";
            metadata["Orientation@stringUnion"] = "WebComponents;React";
            metadata["Orientation@names"] = "Horizontal;Vertical";
            // A double-precision number, unlike the string-valued enumerations around it.
            metadata["VisibleMonths"] = "Number:double";
            metadata["ActiveView"] = "ExportedType:string:CalendarActiveView";
            metadata["ActiveView@stringUnion"] = "WebComponents;React";
            metadata["ActiveView@names"] = "Days;Months;Years";
            metadata["FormatOptions"] = "ExportedType:CalendarFormatOptions";
            metadata["ChangeRef"] = "EventRef:ComponentDataValueChangedEventHandler:change";
            metadata["ChangeRef@args"] = "ComponentDataValueChangedEventArgs";
        }

        /// <summary>
        /// Registers the description metadata with the given context.
        /// </summary>
        /// <param name="context">The context to register with.</param>
        public static void Register(TypeDescriptionContext context)
        {
            WebCalendarBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebCalendar", () => new WebCalendarDescription());
            context.Register("WebCalendar", _metadata);
        }
    }
}
