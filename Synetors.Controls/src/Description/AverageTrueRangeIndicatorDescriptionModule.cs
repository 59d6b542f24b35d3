namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides methods for initializing the type description for the AverageTrueRangeIndicator class.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class AverageTrueRangeIndicatorDescriptionModule
    {
        /// <summary>
        /// Initializes type description for the AverageTrueRangeIndicator class and its nested members.
        /// </summary>
        /// <param name="context">A type description context to be filled.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Forwards to the metadata class, which also registers the base indicator types this
            // one depends on.
            AverageTrueRangeIndicatorDescriptionMetadata.Register(context);
        }

       /// <summary>
              /// Initializes a new instance of the AverageTrueRangeIndicatorDescriptionModule class.
              /// </summary>
        public AverageTrueRangeIndicatorDescriptionModule()
        { }
    }
}
