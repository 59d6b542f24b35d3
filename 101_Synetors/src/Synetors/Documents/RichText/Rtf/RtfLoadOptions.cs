using Synetors.Documents.RichText.Rtf;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Options for loading RTF data.
    /// </summary>
    public class RtfLoadOptions : LoadOptionsBase
    {
        /// <summary>
        /// Singleton instance of <see cref="RtfLoadOptions"/>.
        /// </summary>
        internal static readonly RtfLoadOptions DefaultInstance = new RtfLoadOptions();

        #region Constructor

		/// <summary>
		/// Initializes a new <see cref="RtfLoadOptions"/> instance.
		/// </summary>
        public RtfLoadOptions()
        {  
        }
        #endregion //Constructor
    }
}
