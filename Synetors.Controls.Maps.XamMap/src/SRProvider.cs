/*
 * Exposes eight static string properties, each calling SR.GetString with a key identical to the
 * property's own name, so adding a caption means adding a property and a matching key. The class
 * derives from DependencyObject and has a public parameterless constructor, so it can be created
 * as an object even though every value it offers is static.
 */
using System.Windows;
using SR = global::SR;
using System.Runtime.Versioning;


namespace Synetors.Controls.Maps
{
	public class SRProvider : DependencyObject
	{
        public SRProvider()
        {
            string dummy = base.ToString();
        }
        /// <summary>
        /// Each getter calls SR.GetString on every read and keeps nothing here, so each read
        /// returns whatever SR gives for that key at that moment.
        /// </summary>
        public static string ZoomIn
        {
            get
            {
                return SR.GetString("ZoomIn");
            }
        }

        public static string ZoomOut
        {
            get
            {
                return SR.GetString("ZoomOut");
            }
        }

        public static string PanNorth
        {
            get
            {
                return SR.GetString("PanNorth");
            }
        }

        public static string PanWest
        {
            get
            {
                return SR.GetString("PanWest");
            }
        }

        public static string PanSouth
        {
            get
            {
                return SR.GetString("PanSouth");
            }
        }

        public static string PanEast
        {
            get
            {
                return SR.GetString("PanEast");
            }
        }

        public static string Back
        {
            get
            {
                return SR.GetString("Back");
            }
        }

        /// <summary>
        /// The key passed must match the SR entry exactly; "FitWindow" follows the same
        /// name-equals-key pattern as the seven properties above.
        /// </summary>
        public static string FitWindow
        {
            get
            {
                return SR.GetString("FitWindow");
            }
        }
    }
}
