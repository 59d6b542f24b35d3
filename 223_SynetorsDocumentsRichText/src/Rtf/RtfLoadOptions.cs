namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Provides options when loading documents.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This class encapsulates all options applicable to loading documents using a <see cref="RtfSerializationProvider"/>. Specifically the underlying encoding (e.g. ASCII, UTF-8, etc.) and the buffer size are encapsulated.
    /// </para>
    /// </remarks>
    /// <subgroup>Load and Save</subgroup>
    /// <seealso cref="RtfSaveOptions"/>
    /// <seealso cref="RichTextDocument.Load(System.IO.Stream)"/>
    /// <seealso cref="RtfSerializationProvider"/>
    public class RtfLoadOptions : Synetors.Documents.RichText.Serialization.LoadOptionsBase
    {
        #region Public Members
        #region Public

        #region Constructor
        /// <summary>
        /// Constructs a <see cref="RtfLoadOptions"/> instance with default settings.
        /// </summary>
        /// <remarks>
        /// This constructor creates a new <see cref="RtfLoadOptions"/> instance with default settings.
        /// </remarks>
        public RtfLoadOptions()
        {
        }
        #endregion //Constructor

        #endregion Public
        #endregion Public Members

        /// <summary>
        /// Represents default instance where calling wrapper doesn't specify load options.
        /// </summary>
        internal static readonly RtfLoadOptions DefaultInstance =
            new RtfLoadOptions();
    }
}
