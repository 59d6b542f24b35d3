using System.Windows;
using Synetors.Windows.Themes;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ThemeWashMode
    /// </summary>
    public class ThemeWashMode
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="ThemeWashMode"/> class.
        /// </summary>
        /// <param name="themeItem">The theme.</param>
        /// <param name="washMode">The wash mode.</param>
		public ThemeWashMode(ThemeItem themeItem, WashMode washMode)
		{
			WashMode = washMode;
			Theme = themeItem;
			// Overwrites the given theme's mode, so callers pass a clone they own.
			Theme.WashMode = washMode;
		}

        /// <summary>
        /// Gets the wash mode.
        /// </summary>
        /// <value>The wash mode.</value>
        public WashMode WashMode { get; private set; }

        /// <summary>
        /// Gets the theme.
        /// </summary>
        /// <value>The theme.</value>
        public ThemeItem Theme { get; private set; }

        /// <summary>
        /// Gets or sets the tooltip.
        /// </summary>
        /// <value>The tooltip.</value>
		public string Tooltip { get; set; }
	}
}
