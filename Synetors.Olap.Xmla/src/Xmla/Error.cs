/*
 * Carries one error from a SOAP fault's detail as plain strings, filled by ErrorXmlTypeSerializer.
 */
namespace Synetors.Olap.Xmla
{
    public class Error
    {
        public string ErrorCode { get; set; }

        public string Description { get; set; }

        public string Source { get; set; }

        public string HelpFile { get; set; }

        public string Severity { get; set; }


    }
}
