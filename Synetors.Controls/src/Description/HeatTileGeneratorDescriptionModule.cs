/*
 * Registers the heat tile generator description by passing the context straight to
 * HeatTileGeneratorDescriptionMetadata.Register, with nothing registered before or after.
 */
namespace Synetors.Controls.Description
{
	using Synetors;

    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class HeatTileGeneratorDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
			HeatTileGeneratorDescriptionMetadata.Register(context);
        }
    }
}
