/*
 * Holds six date and time part amounts, all doubles, for the "DatePartDeltas" description type.
 * Each setter stores the value and then calls MarkDirty with the property's PascalCase name, while
 * the ClientName attributes supply lowercase names. Type returns a fixed string that matches the
 * name DatePartDeltasDescriptionMetadata registers.
 */
using System.Diagnostics.CodeAnalysis;
using Synetors.Shared;
using Synetors.Web.Shared;
using Synetors.Web.Shared.Validation;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	using System.Windows;

    [DontHide]
    [DontObfuscate]
    public class DatePartDeltasDescription : Description
    {
        public DatePartDeltasDescription()
        {
        }

        /// <summary>
        /// Virtual and constant. The returned "DatePartDeltas" must match the name under which
        /// DatePartDeltasDescriptionMetadata registers the factory and table.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "DatePartDeltas";
            } 
        }

		/// <summary>
		/// The backing fields hold 0.0 until a setter runs.
		/// </summary>
		private double _date;

        /// <summary>
        /// The client name is lowercase, while MarkDirty receives the PascalCase property name,
        /// which is also the key used in the metadata table.
        /// </summary>
        [ClientName("date")]
        public double Date
        {
            get
            {
                return _date;
            }
            set
            {
                // Stores the value first, then marks it dirty. There is no equality check, so
                // assigning an unchanged value still marks the property.
                _date = value;
                this.MarkDirty("Date");
            }
        }

		private double _month;

        [ClientName("month")]
        public double Month
        {
            get
            {
                return _month;
            }
            set
            {
                _month = value;
                this.MarkDirty("Month");
            }
        }

		private double _year;

        [ClientName("year")]
        public double Year
        {
            get
            {
                return _year;
            }
            set
            {
                _year = value;
                this.MarkDirty("Year");
            }
        }

		private double _hours;

        [ClientName("hours")]
        public double Hours
        {
            get
            {
                return _hours;
            }
            set
            {
                _hours = value;
                this.MarkDirty("Hours");
            }
        }

		private double _minutes;

        [ClientName("minutes")]
        public double Minutes
        {
            get
            {
                return _minutes;
            }
            set
            {
                _minutes = value;
                this.MarkDirty("Minutes");
            }
        }

		private double _seconds;

        [ClientName("seconds")]
        public double Seconds
        {
            get
            {
                return _seconds;
            }
            set
            {
                _seconds = value;
                this.MarkDirty("Seconds");
            }
        }
    }
}
