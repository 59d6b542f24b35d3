/*
 * Supplies the date range picker's metadata to a TypeDescriptionContext. It builds one static
 * property-to-type table on first use, and registers the types that table refers to unless the
 * context's HasMetadata already reports the table. It also registers a factory for
 * WebDateRangePickerDescription and the table, both under "WebDateRangePicker". Register runs the
 * base combo-box-like registration first, then EnsureMetadata, then the factory and the table.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class WebDateRangePickerDescriptionMetadata
    {
        /// <summary>
        /// Lazily filled by EnsureMetadata and shared by all contexts; the same dictionary instance
        /// is used as the key for HasMetadata and MarkSeen and is the one passed to Register.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebDateRangePickerDescriptionMetadata.FillMetadata(_metadata);
            }

            // Returns early when the context already reports this table, so MarkSeen and the six
            // dependency registrations below are skipped.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            // Marked before the dependency calls, so the table is already marked while those
            // registrations run.
            context.MarkSeen(_metadata);

            // The six dependencies cover the exported types, arrays and event args named in the
            // table: Value, CustomRanges, ResourceStrings, the date-range arrays, and both
            // event-args kinds.
            Synetors.Controls.Description.WebDateRangeValueDescriptionMetadata.Register(context);

            Synetors.Controls.Description.WebCustomDateRangeDescriptionMetadata.Register(context);

            Synetors.Controls.Description.WebDateRangePickerResourceStringsDescriptionMetadata.Register(context);

            Synetors.Controls.Description.DateRangeDescriptorDescriptionMetadata.Register(context);

            Synetors.Controls.Description.VoidEventArgsDescriptionMetadata.Register(context);

            Synetors.Controls.Description.WebDateRangeValueEventArgsDescriptionMetadata.Register(context);

        }

        /// <summary>
        /// Base entries come first, and the assignments below overwrite any key the base also sets.
        /// For example, a base Name entry ends up as "String".
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.WebComboBoxBaseLikeDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:DateRangePicker";
            metadata["__tagNameWC"] = "String:igc-date-range-picker";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Value"] = "ExportedType:WebDateRangeValue";
            // An Array entry reads Array:element description type:exposed type; here
            // WebCustomDateRangeDescription elements are exposed as CustomDateRange.
            metadata["CustomRanges"] = "Array:WebCustomDateRangeDescription:CustomDateRange";
            metadata["Mode"] = "ExportedType:string:PickerMode";
            metadata["Mode@stringUnion"] = "WebComponents;React";
            metadata["Mode@names"] = "Dropdown;Dialog";
            metadata["UseTwoInputs"] = "Boolean";
            metadata["UsePredefinedRanges"] = "Boolean";
            metadata["Locale"] = "String";
            metadata["ResourceStrings"] = "ExportedType:WebDateRangePickerResourceStrings";
            metadata["ReadOnly"] = "Boolean";
            metadata["NonEditable"] = "Boolean";
            metadata["Outlined"] = "Boolean";
            metadata["Label"] = "String";
            metadata["LabelStart"] = "String";
            metadata["LabelEnd"] = "String";
            metadata["Placeholder"] = "String";
            metadata["PlaceholderStart"] = "String";
            metadata["PlaceholderEnd"] = "String";
            metadata["Prompt"] = "String";
            metadata["DisplayFormat"] = "String";
            metadata["InputFormat"] = "String";
            metadata["Min"] = "Date";
            metadata["Max"] = "Date";
            metadata["DisabledDates"] = "Array:DateRangeDescriptorDescription:IDateRangeDescriptor";
            metadata["VisibleMonths"] = "Number:double";
            // Both HeaderOrientation and Orientation are typed as ContentOrientation here, with
            // the same two names and the same @stringUnion value.
            metadata["HeaderOrientation"] = "ExportedType:string:ContentOrientation";
            metadata["HeaderOrientation@stringUnion"] = "WebComponents;React";
            metadata["HeaderOrientation@names"] = "Horizontal;Vertical";
            metadata["Orientation"] = "ExportedType:string:ContentOrientation";
            metadata["Orientation@stringUnion"] = "WebComponents;React";
            metadata["Orientation@names"] = "Horizontal;Vertical";
            metadata["HideHeader"] = "Boolean";
            metadata["ActiveDate"] = "Date";
            metadata["ShowWeekNumbers"] = "Boolean";
            metadata["HideOutsideDays"] = "Boolean";
            metadata["SpecialDates"] = "Array:DateRangeDescriptorDescription:IDateRangeDescriptor";
            metadata["WeekStart"] = "ExportedType:string:WeekDays";
            metadata["WeekStart@stringUnion"] = "WebComponents;React";
            metadata["WeekStart@names"] = "Sunday;Monday;Tuesday;Wednesday;Thursday;Friday;Saturday";
            metadata["Disabled"] = "Boolean";
            metadata["Required"] = "Boolean";
            metadata["DefaultValue"] = "Unknown";
            metadata["Name"] = "String";
            metadata["Invalid"] = "Boolean";
            metadata["OpeningRef"] = "EventRef:VoidHandler:opening";
            metadata["OpeningRef@args"] = "VoidEventArgs";
            metadata["OpenedRef"] = "EventRef:VoidHandler:opened";
            metadata["OpenedRef@args"] = "VoidEventArgs";
            metadata["ClosingRef"] = "EventRef:VoidHandler:closing";
            metadata["ClosingRef@args"] = "VoidEventArgs";
            metadata["ClosedRef"] = "EventRef:VoidHandler:closed";
            metadata["ClosedRef@args"] = "VoidEventArgs";
            // The change and input events use DateRangeValueEventHandler with
            // DateRangeValueEventArgs, whose metadata EnsureMetadata registers as a dependency.
            metadata["ChangeRef"] = "EventRef:DateRangeValueEventHandler:change";
            metadata["ChangeRef@args"] = "DateRangeValueEventArgs";
            metadata["InputRef"] = "EventRef:DateRangeValueEventHandler:input";
            metadata["InputRef@args"] = "DateRangeValueEventArgs";
        }

        /// <summary>
        /// Registers the base first and this table second, so the base registration comes earlier
        /// on the same context; the factory delegate returns a new description on each call.
        /// </summary>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WebComboBoxBaseLikeDescriptionMetadata.Register(context);

            WebDateRangePickerDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebDateRangePicker", () => { return new WebDateRangePickerDescription(); });

            context.Register("WebDateRangePicker", _metadata);
        }
    }
}
