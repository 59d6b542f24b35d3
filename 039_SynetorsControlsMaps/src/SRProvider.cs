namespace Synetors.Controls.Maps
{
    using System.Windows;

    /// <summary>
    /// A type which helps to access localized stuff.
    /// </summary>
    public class SRProvider : DependencyObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SRProvider()
        {
            // A hack to forcefully load the localization assembly
            // otherwise localized string below would not work for some runtimes
            this.ToString();
        }

        /// <summary>
        /// Returns a value of 'Zoom in' 
        /// </summary>
        public static string ZoomIn
        {
            get
            {
                return SR.GetString("ZoomIn");
            }
        }

        /// <summary>
        /// Returns a value of 'Zoom out' 
        /// </summary>
        public static string ZoomOut
        {
            get
            {
                return SR.GetString("ZoomOut");
            }
        }

        /// <summary>
        /// Returns a value of 'Pan North' 
        /// </summary>
        public static string PanNorth
        {
            get
            {
                return SR.GetString("PanNorth");
            }
        }

        /// <summary>
        /// Returns a value of 'Pan West' 
        /// </summary>
        public static string PanWest
        {
            get
            {
                return SR.GetString("PanWest");
            }
        }

        /// <summary>
        /// Returns a value of 'Pan South' 
        /// </summary>
        public static string PanSouth
        {
            get
            {
                return SR.GetString("PanSouth");
            }
        }

        /// <summary>
        /// Returns a value of 'Pan East' 
        /// </summary>
        public static string PanEast
        {
            get
            {
                return SR.GetString("PanEast");
            }
        }

        /// <summary>
        /// Returns a value of 'Back' command name.
        /// </summary>
        public static string Back
        {
            get
            {
                return SR.GetString("Back");
            }
        }

        /// <summary>
        /// Returns a value of 'Fit Window' command name.
        /// </summary>
        public static string FitWindow
        {
            get { return SR.GetString("FitWindow"); }
        }
    }
}
