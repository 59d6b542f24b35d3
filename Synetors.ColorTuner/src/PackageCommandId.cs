/*
 * Numeric IDs for the package's commands, kept as uint constants.
 */
namespace Synetors.ColorTuner
{
    public static class PackageCommandId
    {
        public const uint CommandIdProjectCommand = 0x100;
        public const uint cmdidColorTunerView = 0x101;
    }
}
