using Synetors.Documents.RichText.Serialization;


namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// The <see cref="RtfSaveOptions"/> class represents a set of options that control how the <see cref="RichTextDocument"/> content is saved to a RTF file.
    /// </summary>
    /// <seealso cref="RtfLoadOptions"/>
    /// <seealso cref="RtfSerializationProviderExtensions.SaveToRtf(RichTextDocument,string,RtfSaveOptions)"/>
    /// <seealso cref="RtfSerializationProviderExtensions.SaveToRtf(RichTextDocument,System.IO.Stream,RtfSaveOptions)"/>
    public class RtfSaveOptions : SaveOptionsBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="RtfSaveOptions"/> instance.
        /// </summary>
        public RtfSaveOptions()
        {
        }

        #endregion // Constructors

        #region DefaultInstance
        /// <summary>
        /// This is one shared instance with default settings, so any change to it is seen by every
        /// user of DefaultInstance.
        /// </summary>
        internal static readonly RtfSaveOptions DefaultInstance = new RtfSaveOptions();
        #endregion
    }
}
