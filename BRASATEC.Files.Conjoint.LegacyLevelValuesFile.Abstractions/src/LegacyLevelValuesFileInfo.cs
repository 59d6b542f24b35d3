/*
 * Holds the .val file extension and a matching file-dialog filter string as constants.
 */
namespace BRASATEC.Files.Conjoint.LegacyLevelValuesFile.Abstractions
{
    public class LegacyLevelValuesFileInfo
    {
        public LegacyLevelValuesFileInfo()
        {
        }


        /// <summary>
        /// Display text and wildcard pattern, separated by a pipe, as in file-dialog filter
        /// strings.
        /// </summary>
        public const string FileFilter = "Level Values File (*.val)|*.val";
        public const string FileExtension = ".val";
    }
}
