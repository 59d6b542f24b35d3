using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers the description metadata of the calendar.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebCalendarDescriptionModule
    {
        /// <summary>
        /// Used to register all known description metadata.
        /// </summary>
        /// <param name="context">The context to use.</param>
        public static void Register(TypeDescriptionContext context)
        {
            WebCalendarBaseDescriptionModule.Register(context);

            // WebCalendarDescriptionMetadata also registers these event args the first time a
            // context sees the calendar, so that call repeats this one.
            WebComponentDataValueChangedEventArgsDescriptionMetadata.Register(context);

            WebCalendarDescriptionMetadata.Register(context);
        }
    }
}
