namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides metadata to register all of the dependencies of <see cref="GenericVirtualDataSourceDescriptionMetadata" />.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class GenericVirtualDataSourceDescriptionModule
    {
        /// <summary>
        /// Registers the metadata for GenericVirtualDataSourceDescription and required dependencies with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
            // Only this description and what its Register call pulls in are registered; nothing
            // else is added here.
            GenericVirtualDataSourceDescriptionMetadata.Register(context);
        }
    }
}
