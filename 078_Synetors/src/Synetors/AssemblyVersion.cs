namespace Synetors {
    
    using System;
    
    
    internal static class AssemblyVersion {
        
        public const string MajorMinor = "12.2";
        
        public const string Build = "20122";
        
        public const string Revision = "2292";
        
        /// <summary>
        /// This is MajorMinor, Build and Revision joined by dots (12.2 + 20122 + 2292), but nothing
        /// here computes it, so any edit to those parts must be repeated here by hand.
        /// </summary>
        public const string Version = "12.2.20122.2292";
        
        public const string CompanyName = "Synetors Inc.";
        
        public const string EndCopyrightYear = "2012";
        
        public const string SatelliteContractVersion = "12.2.0.0";
        
        public const string Configuration = "Release";

        internal const string PublicKeyToken_WPF = "7dd5c3163f2cd0cb";

        internal const string PublicKey_WPF = "002400000480000094000000060200000024000052534131000400000100010001afa6285b0af5cdd03aa2b6fdaf33fc4759cf9cd9bcf8b778ae60b9fcf71fc8126b78dbf930519614013b7999297907dd9c00bcc487a14f4c6733fe9adb96c053f005d7148f1666fcb882a0f9ba4307c85694b3322889dab357ad5cefd72ccc45e1b6973bdd2f15b2a300077b8d9de30739200887c5407c8a68c90345cbc4f1";

        internal const string PublicKeyToken = "7dd5c3163f2cd0cb";

        internal const string PublicKey = "002400000480000094000000060200000024000052534131000400000100010001afa6285b0af5cdd03aa2b6fdaf33fc4759cf9cd9bcf8b778ae60b9fcf71fc8126b78dbf930519614013b7999297907dd9c00bcc487a14f4c6733fe9adb96c053f005d7148f1666fcb882a0f9ba4307c85694b3322889dab357ad5cefd72ccc45e1b6973bdd2f15b2a300077b8d9de30739200887c5407c8a68c90345cbc4f1";

        /// <summary>
        /// Together with AssemblyNameSuffix, this brackets AssemblyRef.AssemblyName, as in LordeDex
        /// + .Documents.Core + .v12.2.
        /// </summary>
        public const string AssemblyNamePrefix = "LordeDex";
        
        public const string AssemblyNameSuffix = ".v12.2";
    }
}
