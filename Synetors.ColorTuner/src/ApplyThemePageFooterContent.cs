using System.Windows;
using System.Windows.Input;
using Synetors.Controls;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ApplyThemePageFooterContent
    /// </summary>
	public class ApplyThemePageFooterContent:ColorTunerContentControl
	{
        /// <summary>
        /// Initializes the <see cref="ApplyThemePageFooterContent"/> class.
        /// </summary>
		static ApplyThemePageFooterContent()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ApplyThemePageFooterContent), new FrameworkPropertyMetadata(typeof(ApplyThemePageFooterContent)));
		}

        /// <summary>
        /// Determines whether the specified command supports command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns><c>true</c> if the specified command supports command; otherwise, <c>false</c>.</returns>
		protected override bool SupportsCommand(ICommand command)
		{
			// Only ApplyThemeCommand is handled here, with the owning page as the parameter, so
			// the command can read its Files selection.
			return command is ApplyThemeCommand;
		}

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.Object.</returns>
		protected override object GetParameter(CommandSource source)
		{
			// Null until Page is assigned.
			return this.Page;
		}
	}
}
