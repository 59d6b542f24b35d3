using System.Resources;
using System.Text;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// Reads the data the encoders need from the assembly's resources (QRCodeEcc.resx).
    /// </summary>
    internal static class ResourceHelper
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("Synetors.Controls.Barcodes.QRCodeEcc", typeof(ResourceHelper).Assembly);

        /// <summary>
        /// Gets the bytes of the text resource with the name given.
        /// </summary>
        internal static byte[] GetResourceBytes(string name)
        {
            return Encoding.ASCII.GetBytes(ResourceManager.GetString(name));
        }
    }
}
