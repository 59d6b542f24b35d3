/*
 * Describes a date range as a range kind plus an untyped range value. It registers that
 * description's metadata and constructor under the key "DateRangeDescriptor". The metadata
 * dictionary is built lazily once and shared across contexts, and no dependent types are
 * registered.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization.Json;

    [DontHide]
    [DontObfuscate]
    public class DateRangeDescriptorDescription : Description
    {
        
        /// <summary>
        /// Matches the key used in DateRangeDescriptorDescriptionMetadata.Register.
        /// </summary>
        public virtual string Type{
            get {
                return "DateRangeDescriptor";
            }
        }



        
        public DateRangeDescriptorDescription() : base()
        {
        
        }


        /// <summary>
        /// RangeType takes one of the six names in RangeType@names.
        /// </summary>
        private string _rangeType;
        /**
         * Type of the DateRange.
         */
        [ClientName("rangeType")]
        public string RangeType
        {
            get
            {
                return _rangeType;
            }
            set
            {
                _rangeType = value;
                MarkDirty("RangeType");
            }
        }
        /// <summary>
        /// DateRange is typed object and described as Unknown in the metadata, so nothing here
        /// constrains what it holds.
        /// </summary>
        private object _dateRange;
        [ClientName("dateRange")]
        public object DateRange
        {
            get
            {
                return _dateRange;
            }
            set
            {
                _dateRange = value;
                MarkDirty("DateRange");
            }
        }
    }

    public class DateRangeDescriptorDescriptionMetadata {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// Builds the dictionary on first use, then marks it seen unless the context already
        /// reports it.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (DateRangeDescriptorDescriptionMetadata._metadata == null) {
                DateRangeDescriptorDescriptionMetadata._metadata = new Dictionary<string, string>();
                FillMetadata(DateRangeDescriptorDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(DateRangeDescriptorDescriptionMetadata._metadata)) {
                return;
            }

            context.MarkSeen(DateRangeDescriptorDescriptionMetadata._metadata);



        }

        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // The double-underscore keys are flags about the type rather than properties of
            // DateRangeDescriptorDescription.
            metadata["__skipModuleRegisterWebComponents"]= "Boolean";
            metadata["__importTypesWebComponents"]= "String:igniteui-webcomponents";
            metadata["__isPlainObject"]= "Boolean";
            metadata["RangeType"]= "(wc:Type)ExportedType:string:DateRangeType";
            metadata["RangeType@names"]= "After;Before;Between;Specific;Weekdays;Weekends";
            // The @constantValues entry pairs by position with @names: After is 0, Between is 2
            // and Weekends is 5.
            metadata["RangeType@constantValues"]= "0;1;2;3;4;5";
            metadata["DateRange"]= "Unknown";
        }

        /// <summary>
        /// Registers the type with the given <see cref="TypeDescriptionContext"/>.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // EnsureMetadata runs first so that _metadata is assigned before context.Register
            // receives it.
            EnsureMetadata(context); context.RegisterDescriptionConstructor("DateRangeDescriptor", () => new DateRangeDescriptorDescription()); context.Register("DateRangeDescriptor", _metadata);
        }
    }
}
