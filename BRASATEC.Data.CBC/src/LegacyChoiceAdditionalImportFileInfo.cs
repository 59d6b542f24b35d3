namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// Records the filename and some additional information for working with additional files importable while reading a .cho or .chs file.
    /// </summary>
    public class LegacyChoiceAdditionalImportFileInfo
    {
        /// <summary>
        /// Gets the filename to open.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets whether or not the filename is required.
        /// </summary>
        public bool Required { get; private set; }

        /// <summary>
        /// Gets whether or not the file will be loaded.
        /// </summary>
        public bool Selected { get; private set; }

        /// <summary>
        /// Constructs a LegacyChoiceAdditionalImportFileInfo with required file name and selection information.
        /// </summary>
        /// <param name="strFile">The filename, typically something like '###Name.fil'.</param>
        /// <param name="bRequired">True to indicate the file is required, false otherwise.</param>
        /// <param name="bSelected">True to indicate the file is to be read, false otherwise.</param>
        public LegacyChoiceAdditionalImportFileInfo(string strFile, bool bRequired, bool bSelected)
        {
            this.FileName = strFile;
            // The file name may be empty; nothing here checks it.
            this.Required = bRequired;
            this.Selected = bSelected;
        }
    }
}
