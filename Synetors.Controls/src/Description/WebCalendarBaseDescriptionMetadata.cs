/*
 * Describes WebCalendarBase and registers it with a factory for WebCalendarBaseDescription.
 * EnsureMetadata fills one shared static table. For a context that does not yet report the table,
 * it marks it and registers the metadata of the two nested types its properties hold.
 * WebCalendarDescriptionMetadata reuses FillMetadata to inherit these entries.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Class used to gather description info for WebCalendarBase.
    /// </summary>
    public class WebCalendarBaseDescriptionMetadata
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
            // ResourceStrings holds a WebCalendarResourceStringsDescription, and SpecialDates and
            // DisabledDates hold DateRangeDescriptorDescription arrays, so both types are
            // registered here.
            WebCalendarResourceStringsDescriptionMetadata.Register(context);
            DateRangeDescriptorDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:CalendarBase";
            metadata["__tagNameWC"] = "String:igc-calendar-base";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Selection"] = "ExportedType:string:CalendarSelection";
            metadata["Selection@stringUnion"] = "WebComponents;React";
            metadata["Selection@names"] = "Single;Multiple;Range";
            metadata["ShowWeekNumbers"] = "Boolean";
            metadata["WeekStart"] = "ExportedType:string:WeekDays";
            metadata["WeekStart@stringUnion"] = "WebComponents;React";
            // Seven allowed values for WeekStart, one per day, Sunday first.
            metadata["WeekStart@names"] = "Sunday;Monday;Tuesday;Wednesday;Thursday;Friday;Saturday";
            metadata["Locale"] = "String";
            metadata["ResourceStrings"] = "ExportedType:WebCalendarResourceStrings";
            // The value names both the element description type and IDateRangeDescriptor;
            // DisabledDates below uses the same value.
            metadata["SpecialDates"] = "Array:DateRangeDescriptorDescription:IDateRangeDescriptor";
            metadata["DisabledDates"] = "Array:DateRangeDescriptorDescription:IDateRangeDescriptor";
        }

        /// <summary>
        /// Registers the description metadata with the given context.
        /// </summary>
        /// <param name="context">The context to register with.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebCalendarBase", () => new WebCalendarBaseDescription());
            // The base type is registered under its own key even though WebCalendar copies all of
            // its entries.
            context.Register("WebCalendarBase", _metadata);
        }
    }
}
