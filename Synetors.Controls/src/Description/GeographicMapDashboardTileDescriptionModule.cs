namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides metadata to register all of the dependencies of <see cref="GeographicMapDescription" />.
    /// </summary>
    [System.Runtime.CompilerServices.SwiftExposedToObjC]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class GeographicMapDashboardTileDescriptionModule
    {
        /// <summary>
        /// Registers the metadata for <see cref="GeographicMapDescription" />
        /// and required dependencies with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
            // The map is registered before the dashboard tile module.
            GeographicMapDescriptionModule.Register(context);
            DashboardTileDescriptionModule.Register(context);
        }
    }
}
