using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers the description metadata of the calendar base.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebCalendarBaseDescriptionModule
    {
        /// <summary>
        /// Used to register all known description metadata.
        /// </summary>
        /// <param name="context">The context to use.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // This registers only the base calendar; the full calendar module calls it first,
            // before adding its own types.
            WebCalendarBaseDescriptionMetadata.Register(context);
        }
    }
}
