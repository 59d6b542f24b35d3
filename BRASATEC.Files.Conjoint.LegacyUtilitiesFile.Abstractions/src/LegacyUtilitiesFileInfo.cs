/*
 * Constants for part worths files: file-dialog filter strings, one accepting both .hbu and .utl
 * files and one accepting only .hbu, plus each extension with its leading dot.
 */
using System.Diagnostics.CodeAnalysis;

namespace BRASATEC.Files.Conjoint.LegacyUtilitiesFile.Abstractions
{
    public class LegacyUtilitiesFileInfo
    {
        public const string FileFilter = "Part Worths File (*.hbu;*.utl)|*.hbu;*.utl";
#pragma warning disable CA1724 // Type names should not match namespaces
        public const string HbuFileFilter = "Part Worths File (*.hbu)|*.hbu";
#pragma warning restore CA1724 // Type names should not match namespaces
        public const string HbuFileExtension = ".hbu";

        public const string UtlFileExtension = ".utl";
    }
}
