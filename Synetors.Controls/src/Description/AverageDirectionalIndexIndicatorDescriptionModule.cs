namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides methods for initializing the type description for the AverageDirectionalIndexIndicator class.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class AverageDirectionalIndexIndicatorDescriptionModule
    {
        /// <summary>
        /// Initializes type description for the AverageDirectionalIndexIndicator class and its nested members.
        /// </summary>
        /// <param name="context">A type description context to be filled.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // All registration work, including the base indicator chain, happens in the metadata
            // class; this module only forwards the context.
            AverageDirectionalIndexIndicatorDescriptionMetadata.Register(context);
        }

       /// <summary>
              /// Initializes a new instance of the AverageDirectionalIndexIndicatorDescriptionModule class.
              /// </summary>
        public AverageDirectionalIndexIndicatorDescriptionModule()
        { }
    }
}
