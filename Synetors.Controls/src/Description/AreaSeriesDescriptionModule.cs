namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides methods for initializing the type description for the AreaSeries class.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class AreaSeriesDescriptionModule
    {
        /// <summary>
        /// Initializes type description for the AreaSeries class and its nested members.
        /// </summary>
        /// <param name="context">A type description context to be filled.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Registration is delegated whole to the metadata class, so this module adds no
            // entries of its own and calling it more than once repeats only what that class does.
            AreaSeriesDescriptionMetadata.Register(context);
        }

       /// <summary>
              /// Initializes a new instance of the AreaSeriesDescriptionModule class.
              /// </summary>
        public AreaSeriesDescriptionModule()
        { }
    }
}
