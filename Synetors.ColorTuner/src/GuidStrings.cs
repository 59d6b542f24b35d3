/*
 * Holds the GUID strings for the package, its command sets and tool window persistence; being
 * constants, each use site compiles in the literal, so dependents need rebuilding after a change.
 */
namespace Synetors.ColorTuner
{
    public static class GuidStrings
    {
        public const string GuidColorTunerPkgString = "c31dabc6-4659-4445-becc-42081972c687";
        public const string GuidColorTunerCmdSetString = "727850b6-7a86-430e-9de1-f596097e10fb";
        public const string GuidProjectCmdSetCmdSetString = "924BC95A-8B42-4A9F-84A9-A5A2A111A94D";
        public const string GuidToolWindowPersistanceString = "14622a1f-9b45-4045-a9d8-f4c4e374d138";
    }
}
