using System;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// The command set GUIDs of <see cref="GuidStrings"/>.
    /// </summary>
    public static class GuidList
    {
        public static readonly Guid GuidColorTunerCmdSet = new Guid(GuidStrings.GuidColorTunerCmdSetString);
        public static readonly Guid GuidProjectCmdSetCmdSet = new Guid(GuidStrings.GuidProjectCmdSetCmdSetString);
    }
}
