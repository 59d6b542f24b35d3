using System.Windows;
using Synetors.Controls;
using System.Windows.Input;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ThemeWasherPageControl
    /// </summary>
    public class ThemeWasherPageControl : ColorTunerContentControl
	{
        /// <summary>
        /// Initializes the <see cref="ThemeWasherPageControl"/> class.
        /// </summary>
		static ThemeWasherPageControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ThemeWasherPageControl), new FrameworkPropertyMetadata(typeof(ThemeWasherPageControl)));
		}

        /// <summary>
        /// Determines whether the specified command supports command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns><c>true</c> if the specified command supports command; otherwise, <c>false</c>.</returns>
		protected override bool SupportsCommand(ICommand command)
		{
			// Handles any ThemeCommandBase. The parameter is the washed copy, never the source
			// theme.
			return command is ThemeCommandBase;
		}

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.Object.</returns>
		protected override object GetParameter(CommandSource source)
		{
			// Throws if Page is not a ThemeWasherPage.
			return ((ThemeWasherPage)this.Page).WashedTheme;
		}
	}
}
