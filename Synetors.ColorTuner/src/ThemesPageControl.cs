using System.Windows;
using Synetors.Controls;
using System.Windows.Input;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ThemesPageControl
    /// </summary>
	public class ThemesPageControl : ColorTunerContentControl
	{

        /// <summary>
        /// Initializes the <see cref="ThemesPageControl"/> class.
        /// </summary>
		static ThemesPageControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ThemesPageControl), new FrameworkPropertyMetadata(typeof(ThemesPageControl)));
		}

        /// <summary>
        /// Determines whether the specified command supports command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns><c>true</c> if the specified command supports command; otherwise, <c>false</c>.</returns>
		protected override bool SupportsCommand(ICommand command)
		{
			// Applying from this page receives the page itself, so the command can read which
			// theme is selected.
			return command is ApplyThemeCommand;
		}

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.Object.</returns>
		protected override object GetParameter(CommandSource source)
		{
			return this.Page;
		}
	}
}
