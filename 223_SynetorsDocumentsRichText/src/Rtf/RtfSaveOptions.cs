namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Provides options when saving documents.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This class encapsulates all options applicable to saving documents using a <see cref="RtfSerializationProvider"/>. Specifically the underlying encoding (e.g. ASCII, UTF-8, etc.) and the buffer size are encapsulated.
    /// </para>
    /// </remarks>
    /// <subgroup>Load and Save</subgroup>
    /// <seealso cref="RtfLoadOptions"/>
    /// <seealso cref="RichTextDocument.Save(System.IO.Stream)"/>
    /// <seealso cref="RtfSerializationProvider"/>
    public class RtfSaveOptions : Synetors.Documents.RichText.Serialization.SaveOptionsBase
    {
        #region Public Members
        #region Public

        #region Constructor
        /// <summary>
        /// Constructs a <see cref="RtfSaveOptions"/> instance with default settings.
        /// </summary>
        /// <remarks>
        /// This constructor creates a new <see cref="RtfSaveOptions"/> instance with default settings.
        /// </remarks>
        public RtfSaveOptions()
        {
        }
        #endregion //Constructor

        #endregion Public
        #endregion Public Members


        /// <summary>
        /// Represents default instance where calling wrapper doesn't specify save options.
        /// </summary>
        internal static readonly RtfSaveOptions DefaultInstance =
            new RtfSaveOptions();
    }
}
