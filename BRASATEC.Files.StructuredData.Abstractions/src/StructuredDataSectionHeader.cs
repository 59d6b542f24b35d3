/*
 * Holds a section header as string key-value pairs, plus a label kept outside the pairs.
 */
namespace BRASATEC.Files.StructuredData.Abstractions
{
    public class StructuredDataSectionHeader : System.Collections.Generic.Dictionary<string, string>
    {
        public string Label { get; set; }
    }

}
