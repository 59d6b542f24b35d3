/*
 * Describes date dimension options as five bool flags: total, years, quarters, months and full
 * date. Each flag's setter stores the value and then calls MarkDirty with the property name. Type
 * returns WebPivotDateDimensionOptions, and WebPivotDateDimensionDescription refers to this class
 * through its Options property.
 */
namespace Synetors.Controls.Description
{
    using Synetors.Controls;
    using System;
    using System.ComponentModel;
    using System.Dynamic;
    using System.Runtime.Versioning;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebPivotDateDimensionOptionsDescription : Description
    {
        /// <summary>
        /// All five flags are false in a new instance. The class neither requires any flag to be
        /// true nor checks combinations, so every mix of values is stored as given.
        /// </summary>
        private bool _total;
        private bool _years;
        private bool _quarters;
        private bool _months;
        private bool _fullDate;

        /// <summary>
        /// This class declares no marshal-by-value fields, unlike WebPivotDateDimensionDescription,
        /// which holds it.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "WebPivotDateDimensionOptions";
            }
        }

        public WebPivotDateDimensionOptionsDescription()
        {
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("total")]
        public bool Total
        {
            get
            {
                return this._total;
            }
            // Each setter calls MarkDirty even when the new value equals the old one, so writing
            // Total = false on a new instance still calls MarkDirty("Total").
            set
            {
                this._total = value;
                MarkDirty("Total");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("years")]
        public bool Years
        {
            get
            {
                return this._years;
            }
            set
            {
                this._years = value;
                MarkDirty("Years");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("quarters")]
        public bool Quarters
        {
            get
            {
                return this._quarters;
            }
            set
            {
                this._quarters = value;
                MarkDirty("Quarters");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("months")]
        public bool Months
        {
            get
            {
                return this._months;
            }
            set
            {
                this._months = value;
                MarkDirty("Months");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("fullDate")]
        public bool FullDate
        {
            get
            {
                return this._fullDate;
            }
            set
            {
                this._fullDate = value;
                MarkDirty("FullDate");
            }
        }
    }
}
