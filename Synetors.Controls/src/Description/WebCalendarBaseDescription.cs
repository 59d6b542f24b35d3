using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Object used to configure WebCalendarBase through Description infrastructure.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebCalendarBaseDescription : Description
    {
        /// <summary>
        /// This class is not abstract, so the context can build one directly under the name
        /// WebCalendarBase.
        /// </summary>
        private string _selection;
        private bool _showWeekNumbers;
        private string _weekStart;
        private string _locale;
        private WebCalendarResourceStringsDescription _resourceStrings;
        private DateRangeDescriptorDescription[] _specialDates;
        private DateRangeDescriptorDescription[] _disabledDates;

        /// <summary>
        /// Gets the type of this description.
        /// </summary>
        public virtual string Type { get { return "WebCalendarBase"; } }

        /// <summary>
        /// Creates and initializes an instance of WebCalendarBaseDescription.
        /// </summary>
        public WebCalendarBaseDescription()
        {
        }

        /// <summary>
        /// Gets or sets Selection.
        /// </summary>
        [ClientName("selection")]
        public string Selection
        {
            get
            {
                return _selection;
            }
            set
            {
                // Selection and WeekStart get their allowed values only from the metadata (Single,
                // Multiple, Range; Sunday to Saturday). The setters store any string, including
                // null.
                _selection = value;
                MarkDirty("Selection");
            }
        }

        /// <summary>
        /// Gets or sets ShowWeekNumbers.
        /// </summary>
        [ClientName("showWeekNumbers")]
        public bool ShowWeekNumbers
        {
            get
            {
                return _showWeekNumbers;
            }
            set
            {
                _showWeekNumbers = value;
                MarkDirty("ShowWeekNumbers");
            }
        }

        /// <summary>
        /// Gets or sets WeekStart.
        /// </summary>
        [ClientName("weekStart")]
        public string WeekStart
        {
            get
            {
                return _weekStart;
            }
            set
            {
                _weekStart = value;
                MarkDirty("WeekStart");
            }
        }

        /// <summary>
        /// Gets or sets Locale.
        /// </summary>
        [ClientName("locale")]
        public string Locale
        {
            get
            {
                return _locale;
            }
            set
            {
                // Locale is a free string; the metadata gives it no list of values.
                _locale = value;
                MarkDirty("Locale");
            }
        }

        /// <summary>
        /// Gets or sets ResourceStrings.
        /// </summary>
        [ClientName("resourceStrings")]
        public WebCalendarResourceStringsDescription ResourceStrings
        {
            get
            {
                return _resourceStrings;
            }
            set
            {
                // Assigning a new object marks ResourceStrings dirty, but changes made later
                // inside that nested object are not seen by this setter.
                _resourceStrings = value;
                MarkDirty("ResourceStrings");
            }
        }

        /// <summary>
        /// Gets or sets SpecialDates.
        /// </summary>
        [ClientName("specialDates")]
        public DateRangeDescriptorDescription[] SpecialDates
        {
            get
            {
                return _specialDates;
            }
            set
            {
                // The array is stored by reference. Editing its elements afterwards calls no
                // MarkDirty; only assigning an array marks SpecialDates dirty.
                _specialDates = value;
                MarkDirty("SpecialDates");
            }
        }

        /// <summary>
        /// Gets or sets DisabledDates.
        /// </summary>
        [ClientName("disabledDates")]
        public DateRangeDescriptorDescription[] DisabledDates
        {
            get
            {
                return _disabledDates;
            }
            set
            {
                _disabledDates = value;
                MarkDirty("DisabledDates");
            }
        }
    }
}
