/*
 * Describes a date-time format specifier as a set of string settings, plus one integer setting, on
 * top of FormatSpecifierDescription. Its metadata dictionary is built in three steps: first the
 * base class entries, then one entry per property of its own, then the import and suffix flags
 * added by RegisterOtherMetadata. Registration puts the base ahead of the derived type at both the
 * module and the metadata level. Every setter stores its value and then calls MarkDirty with the
 * C# property name.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization.Json;

    [DontHide]
    [DontObfuscate]
    public class DateTimeFormatSpecifierDescription : FormatSpecifierDescription
    {

        [DontObfuscate()]
        private static bool __marshalByValue = true;

        [DontObfuscate()]
        private static string __marshalByValueAlias = "DateTimeFormatSpecifier";

        /// <summary>
        /// Overrides the base Type. The returned string matches the key used with
        /// RegisterDescriptionConstructor and Register.
        /// </summary>
        public override string Type{
            get {
                return "DateTimeFormatSpecifier";
            }
        }



        
        /// <summary>
        /// This constructor only calls the base constructor and assigns no property of its own.
        /// </summary>
        public DateTimeFormatSpecifierDescription() : base()
        {
        
        }


        /// <summary>
        /// Locale and the other string settings in this class are stored without validation. Each
        /// one is described as String in the metadata.
        /// </summary>
        private string _locale;
        /**
         * Gets the locale for which you want to format a string. 
         */
        [ClientName("locale")]
        public string Locale
        {
            get
            {
                return _locale;
            }
            set
            {
                _locale = value;
                MarkDirty("Locale");
            }
        }
        private string _dateStyle;
        /**
         * Gets the date style. 
         */
        [ClientName("dateStyle")]
        public string DateStyle
        {
            get
            {
                return _dateStyle;
            }
            set
            {
                _dateStyle = value;
                MarkDirty("DateStyle");
            }
        }
        private string _timeStyle;
        /**
         * Gets the time style. 
         */
        [ClientName("timeStyle")]
        public string TimeStyle
        {
            get
            {
                return _timeStyle;
            }
            set
            {
                _timeStyle = value;
                MarkDirty("TimeStyle");
            }
        }
        /// <summary>
        /// FractionalSecondDigits is the only non-string property here. It is an int defaulting to
        /// 0 with no range check, and its metadata type is Number:int.
        /// </summary>
        private int _fractionalSecondDigits;
        /**
         * Gets The number of fractional second digits displayed by the formatter. 
         */
        [ClientName("fractionalSecondDigits")]
        public int FractionalSecondDigits
        {
            get
            {
                return _fractionalSecondDigits;
            }
            set
            {
                _fractionalSecondDigits = value;
                MarkDirty("FractionalSecondDigits");
            }
        }
        private string _calendar;
        /**
         * Gets the calendar type to use in formatting. 
         */
        [ClientName("calendar")]
        public string Calendar
        {
            get
            {
                return _calendar;
            }
            set
            {
                _calendar = value;
                MarkDirty("Calendar");
            }
        }
        private string _dayPeriod;
        /**
         * Gets the DayPeriod. 
         */
        [ClientName("dayPeriod")]
        public string DayPeriod
        {
            get
            {
                return _dayPeriod;
            }
            set
            {
                _dayPeriod = value;
                MarkDirty("DayPeriod");
            }
        }
        private string _numberingSystem;
        /**
         * Gets the The numbering system to use in formatting. 
         */
        [ClientName("numberingSystem")]
        public string NumberingSystem
        {
            get
            {
                return _numberingSystem;
            }
            set
            {
                _numberingSystem = value;
                MarkDirty("NumberingSystem");
            }
        }
        private string _localeMatcher;
        /**
         * Gets the algorithm to use in locale selection. 
         */
        [ClientName("localeMatcher")]
        public string LocaleMatcher
        {
            get
            {
                return _localeMatcher;
            }
            set
            {
                _localeMatcher = value;
                MarkDirty("LocaleMatcher");
            }
        }
        private string _timeZone;
        /**
         * Gets the TimeZone To Show. 
         */
        [ClientName("timeZone")]
        public string TimeZone
        {
            get
            {
                return _timeZone;
            }
            set
            {
                _timeZone = value;
                MarkDirty("TimeZone");
            }
        }
        /// <summary>
        /// Hour12 is stored as a string, not a bool, and its metadata entry is String. Nothing here
        /// parses it.
        /// </summary>
        private string _hour12;
        /**
         * True to use 12-hour time; false to force 24-hour time. 
         */
        [ClientName("hour12")]
        public string Hour12
        {
            get
            {
                return _hour12;
            }
            set
            {
                _hour12 = value;
                MarkDirty("Hour12");
            }
        }
        private string _hourCycle;
        /**
         * Which time cycle to use. 
         */
        [ClientName("hourCycle")]
        public string HourCycle
        {
            get
            {
                return _hourCycle;
            }
            set
            {
                _hourCycle = value;
                MarkDirty("HourCycle");
            }
        }
        /// <summary>
        /// FormatMatcher has no doc comment but follows the same string pattern.
        /// </summary>
        private string _formatMatcher;
        [ClientName("formatMatcher")]
        public string FormatMatcher
        {
            get
            {
                return _formatMatcher;
            }
            set
            {
                _formatMatcher = value;
                MarkDirty("FormatMatcher");
            }
        }
        /// <summary>
        /// WeekDay through TimeZoneName are free strings. Each is marked dirty on every assignment.
        /// </summary>
        private string _weekDay;
        /**
         * Gets the representation of the weekday. 
         */
        [ClientName("weekDay")]
        public string WeekDay
        {
            get
            {
                return _weekDay;
            }
            set
            {
                _weekDay = value;
                MarkDirty("WeekDay");
            }
        }
        private string _era;
        /**
         * Gets the representation of the era. 
         */
        [ClientName("era")]
        public string Era
        {
            get
            {
                return _era;
            }
            set
            {
                _era = value;
                MarkDirty("Era");
            }
        }
        private string _year;
        /**
         * Gets the representation of the year. 
         */
        [ClientName("year")]
        public string Year
        {
            get
            {
                return _year;
            }
            set
            {
                _year = value;
                MarkDirty("Year");
            }
        }
        private string _month;
        /**
         * Gets the representation of the month. 
         */
        [ClientName("month")]
        public string Month
        {
            get
            {
                return _month;
            }
            set
            {
                _month = value;
                MarkDirty("Month");
            }
        }
        private string _day;
        /**
         * Gets the representation of the day. 
         */
        [ClientName("day")]
        public string Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
                MarkDirty("Day");
            }
        }
        private string _hour;
        /**
         * Gets the representation of the hour. 
         */
        [ClientName("hour")]
        public string Hour
        {
            get
            {
                return _hour;
            }
            set
            {
                _hour = value;
                MarkDirty("Hour");
            }
        }
        private string _minute;
        /**
         * Gets the representation of the minute. 
         */
        [ClientName("minute")]
        public string Minute
        {
            get
            {
                return _minute;
            }
            set
            {
                _minute = value;
                MarkDirty("Minute");
            }
        }
        private string _second;
        /**
         * Gets the second format property. 
         */
        [ClientName("second")]
        public string Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
                MarkDirty("Second");
            }
        }
        private string _timeZoneName;
        /**
         * Gets the TimeZone Name. 
         */
        [ClientName("timeZoneName")]
        public string TimeZoneName
        {
            get
            {
                return _timeZoneName;
            }
            set
            {
                _timeZoneName = value;
                MarkDirty("TimeZoneName");
            }
        }
    }

    /// <summary>
    /// Shares one lazily built dictionary across all contexts.
    /// </summary>
    public class DateTimeFormatSpecifierDescriptionMetadata {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// Adds type-level keys. Because FillMetadata calls this last, these values replace any
        /// same keys set earlier, including keys copied from the base.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<string,string> metadata)
        {
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-core";
            metadata["__importTypesReact"] = "String:igniteui-react-core";
            metadata["__importTypesAngular"] = "String:igniteui-angular-core";
            metadata["__skipSuffix"] = "Boolean";
        }

        /// <summary>
        /// Lazy fill, then the context check and MarkSeen, following the same pattern as the other
        /// metadata classes.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (DateTimeFormatSpecifierDescriptionMetadata._metadata == null) {
                DateTimeFormatSpecifierDescriptionMetadata._metadata = new Dictionary<string, string>();
                FillMetadata(DateTimeFormatSpecifierDescriptionMetadata._metadata);
            }

            // A context that already reports this dictionary is left unchanged.
            if (context.HasMetadata(DateTimeFormatSpecifierDescriptionMetadata._metadata)) {
                return;
            }

            context.MarkSeen(DateTimeFormatSpecifierDescriptionMetadata._metadata);



        }

        /// <summary>
        /// Base entries come first. FormatSpecifierDescriptionMetadata.FillMetadata writes into the
        /// same dictionary, so any key it shares with the lines below ends up with the derived
        /// value.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            Synetors.Controls.Description.FormatSpecifierDescriptionMetadata.FillMetadata(metadata);
            metadata["Locale"]= "String";
            metadata["DateStyle"]= "String";
            metadata["TimeStyle"]= "String";
            // FractionalSecondDigits is the only entry in this method that is not String.
            metadata["FractionalSecondDigits"]= "Number:int";
            metadata["Calendar"]= "String";
            metadata["DayPeriod"]= "String";
            metadata["NumberingSystem"]= "String";
            metadata["LocaleMatcher"]= "String";
            metadata["TimeZone"]= "String";
            metadata["Hour12"]= "String";
            metadata["HourCycle"]= "String";
            metadata["FormatMatcher"]= "String";
            metadata["WeekDay"]= "String";
            metadata["Era"]= "String";
            metadata["Year"]= "String";
            metadata["Month"]= "String";
            metadata["Day"]= "String";
            metadata["Hour"]= "String";
            metadata["Minute"]= "String";
            metadata["Second"]= "String";
            metadata["TimeZoneName"]= "String";
            // Runs after the property entries so that its type-level keys are written last.
            RegisterOtherMetadata(metadata);
        }

        /// <summary>
        /// Registers the type with the given <see cref="TypeDescriptionContext"/>.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // The base metadata is registered with the context before this type's own
            // EnsureMetadata and Register run.
            Synetors.Controls.Description.FormatSpecifierDescriptionMetadata.Register(context); EnsureMetadata(context); context.RegisterDescriptionConstructor("DateTimeFormatSpecifier", () => new DateTimeFormatSpecifierDescription()); context.Register("DateTimeFormatSpecifier", _metadata);
        }
    }

    [SwiftExposedToObjC]
    [DontObfuscate]
    public class DateTimeFormatSpecifierDescriptionModule {
        /// <summary>
        /// Registers the type in given context.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // The base module is registered before the derived metadata, mirroring the order
            // inside Register.
            Synetors.Controls.Description.FormatSpecifierDescriptionModule.Register(context);
            
            DateTimeFormatSpecifierDescriptionMetadata.Register(context);
        }
    }
}
