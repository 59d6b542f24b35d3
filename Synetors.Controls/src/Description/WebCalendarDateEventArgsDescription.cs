using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Object used to configure WebCalendarDateEventArgs through Description infrastructure.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebCalendarDateEventArgsDescription : Description
    {
        /// <summary>
        /// Null until set; no default CalendarDate description is created.
        /// </summary>
        private CalendarDateDescription _detail;

        /// <summary>
        /// Gets the type of this description.
        /// </summary>
        public virtual string Type { get { return "WebCalendarDateEventArgs"; } }

        /// <summary>
        /// Creates and initializes an instance of WebCalendarDateEventArgsDescription.
        /// </summary>
        public WebCalendarDateEventArgsDescription() : base()
        {
        }

        /// <summary>
        /// Gets or sets Detail.
        /// </summary>
        [ClientName("detail")]
        public CalendarDateDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                // The nested description is held by reference, so changes made inside it later do
                // not mark Detail dirty.
                _detail = value;
                MarkDirty("Detail");
            }
        }
    }
}
