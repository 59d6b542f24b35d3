/*
 * Registers the date picker's description type with a TypeDescriptionContext. A static table maps
 * each property name to a type descriptor string, and a constructor delegate lets the context
 * create WebDatePickerDescription instances by name. WebDatePickerDescriptionModule.Register first
 * registers the modules of related components and then calls
 * WebDatePickerDescriptionMetadata.Register. That method registers the base combo-box-like
 * metadata, builds this type's table once, registers the types it depends on, and finally records
 * the factory and the table under the key "WebDatePicker".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
    public class WebDatePickerDescriptionMetadata
    {
        /// <summary>
        /// Built by the first EnsureMetadata call and then reused for every context; this same
        /// instance is handed to HasMetadata, MarkSeen and Register.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata = null;

        /// <summary>
        /// Fills the shared table if it is still null, then registers the types that the date
        /// picker's properties and events refer to, unless the context already reports this table.
        /// </summary>
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebDatePickerDescriptionMetadata.FillMetadata(_metadata);
            }

            // A context that already reports the table skips both MarkSeen and the dependency
            // registrations below.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            // MarkSeen runs before the dependent Register calls, so the table is already marked
            // when those calls run.
            context.MarkSeen(_metadata);

            // Each dependency matches a table entry: DateRangeDescriptor backs DisabledDates and
            // SpecialDates, the resource strings type backs ResourceStrings, and the two
            // event-args types back the Ref events.
            Synetors.Controls.Description.DateRangeDescriptorDescriptionMetadata.Register(context);

            Synetors.Controls.Description.WebCalendarResourceStringsDescriptionMetadata.Register(context);

            Synetors.Controls.Description.VoidEventArgsDescriptionMetadata.Register(context);

            Synetors.Controls.Description.WebComponentDateValueChangedEventArgsDescriptionMetadata.Register(context);

        }

        /// <summary>
        /// Copies the base entries first, so any key set below overwrites the base value through
        /// the indexer. For example, if the base sets Name, the final table holds "String" for it.
        /// Each value starts with a kind, optionally followed by colon-separated details.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.WebComboBoxBaseLikeDescriptionMetadata.FillMetadata(metadata);
            // Keys that start with two underscores describe the type itself rather than a
            // property: its qualified name, its element tag and its import module.
            metadata["__qualifiedNameTS"] = "String:DatePicker";
            metadata["__tagNameWC"] = "String:igc-date-picker";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Label"] = "String";
            // Each ExportedType:string entry is paired with @stringUnion and @names keys; @names
            // holds the allowed values as a semicolon-separated list, which here has two items.
            metadata["Mode"] = "ExportedType:string:PickerMode";
            metadata["Mode@stringUnion"] = "WebComponents;React";
            metadata["Mode@names"] = "Dropdown;Dialog";
            metadata["NonEditable"] = "Boolean";
            metadata["ReadOnly"] = "Boolean";
            metadata["Value"] = "Date";
            metadata["ActiveDate"] = "Date";
            metadata["Min"] = "Date";
            metadata["Max"] = "Date";
            metadata["HeaderOrientation"] = "ExportedType:string:CalendarHeaderOrientation";
            metadata["HeaderOrientation@stringUnion"] = "WebComponents;React";
            metadata["HeaderOrientation@names"] = "Horizontal;Vertical";
            metadata["Orientation"] = "ExportedType:string:ContentOrientation";
            metadata["Orientation@stringUnion"] = "WebComponents;React";
            metadata["Orientation@names"] = "Horizontal;Vertical";
            metadata["HideHeader"] = "Boolean";
            metadata["HideOutsideDays"] = "Boolean";
            metadata["DisabledDates"] = "Array:DateRangeDescriptorDescription:IDateRangeDescriptor";
            metadata["SpecialDates"] = "Array:DateRangeDescriptorDescription:IDateRangeDescriptor";
            metadata["Outlined"] = "Boolean";
            metadata["Placeholder"] = "String";
            metadata["VisibleMonths"] = "Number:double";
            metadata["ShowWeekNumbers"] = "Boolean";
            metadata["DisplayFormat"] = "String";
            metadata["InputFormat"] = "String";
            metadata["Prompt"] = "String";
            metadata["Locale"] = "String";
            metadata["ResourceStrings"] = "ExportedType:WebCalendarResourceStrings";
            metadata["WeekStart"] = "ExportedType:string:WeekDays";
            metadata["WeekStart@stringUnion"] = "WebComponents;React";
            metadata["WeekStart@names"] = "Sunday;Monday;Tuesday;Wednesday;Thursday;Friday;Saturday";
            metadata["Disabled"] = "Boolean";
            metadata["Required"] = "Boolean";
            metadata["DefaultValue"] = "Unknown";
            metadata["Name"] = "String";
            metadata["Invalid"] = "Boolean";
            // Each event entry has the form EventRef:handler:client event name, and a matching
            // @args key names its event-args type.
            metadata["OpeningRef"] = "EventRef:VoidHandler:opening";
            metadata["OpeningRef@args"] = "VoidEventArgs";
            metadata["OpenedRef"] = "EventRef:VoidHandler:opened";
            metadata["OpenedRef@args"] = "VoidEventArgs";
            metadata["ClosingRef"] = "EventRef:VoidHandler:closing";
            metadata["ClosingRef@args"] = "VoidEventArgs";
            metadata["ClosedRef"] = "EventRef:VoidHandler:closed";
            metadata["ClosedRef@args"] = "VoidEventArgs";
            metadata["ChangeRef"] = "EventRef:ComponentDateValueChangedEventHandler:change";
            metadata["ChangeRef@args"] = "ComponentDateValueChangedEventArgs";
            metadata["InputRef"] = "EventRef:ComponentDateValueChangedEventHandler:input";
            metadata["InputRef@args"] = "ComponentDateValueChangedEventArgs";
        }

        /// <summary>
        /// The order is base registration, then this table and its dependencies, then the factory
        /// and the table under "WebDatePicker". The delegate returns a new description each time it
        /// is invoked.
        /// </summary>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WebComboBoxBaseLikeDescriptionMetadata.Register(context);

            WebDatePickerDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebDatePicker", () => { return new WebDatePickerDescription(); });

            context.Register("WebDatePicker", _metadata);
        }
    }

    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebDatePickerDescriptionModule
    {
        /// <summary>
        /// Registers each module the date picker builds on before its own metadata, so those
        /// registrations come first on the same context.
        /// </summary>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WebComboBoxBaseLikeDescriptionModule.Register(context);

            Synetors.Controls.Description.WebCalendarDescriptionModule.Register(context);

            Synetors.Controls.Description.WebDateTimeInputDescriptionModule.Register(context);

            Synetors.Controls.Description.WebDialogDescriptionModule.Register(context);

            Synetors.Controls.Description.WebIconDescriptionModule.Register(context);

            WebDatePickerDescriptionMetadata.Register(context);
        }
    }
}
