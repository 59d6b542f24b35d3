internal class AssemblyRef
{
    /// <summary>
    /// A string of DLL resource filenames (without the .DLL extensions) separated by semicolons.
    /// </summary>
    public const string BaseResourceName = "Synetors.Documents.Excel.strings;" +
                                           "Synetors.Documents.Excel.strings.CalcEngine;" +
                                           "Synetors.Documents.Excel.strings.CalcManager";

    /// <summary>
    /// This name differs from the namespace prefix used by the resource names, so neither can be
    /// derived from the other.
    /// </summary>
    internal const string AssemblyName = "TeldeNix.Documents.Excel";
    internal const string AssemblyProduct = "Synetors Ultimate";
    internal const string AssemblyDescriptionBase = "Excel Library for WPF";

    /// <summary>
    /// The suffix to append to the assembly name, holding the assembly's public key.
    /// </summary>
    internal const string AssemblySuffixFull = ", PublicKey=002400000480000094000000060200000024000052534131000400000100010001afa6285b0af5cdd03aa2b6fdaf33fc4759cf9cd9bcf8b778ae60b9fcf71fc8126b78dbf930519614013b7999297907dd9c00bcc487a14f4c6733fe9adb96c053f005d7148f1666fcb882a0f9ba4307c85694b3322889dab357ad5cefd72ccc45e1b6973bdd2f15b2a300077b8d9de30739200887c5407c8a68c90345cbc4f1";

    /// <summary>
    /// A single resource name, unlike BaseResourceName, which holds several names separated by
    /// semicolons.
    /// </summary>
    public const string GrammaticaResourceName = "Synetors.Documents.Excel.UltraCalcEngine.Compiler.Grammatica";
}
