using System.IO;
using Synetors.Documents.RichText.Rtf;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText
{
    /// <summary>
    /// Contains extension methods for the RichTextDocument instances related to RTF format.
    /// </summary>
    public static class RtfSerializationProviderExtensions
    {

        #region Methods

        #region Load

        /// <summary>
        /// Loads a <see cref="RichTextDocument.Save(string,Serialization.SerializationProviderBase)"/> file.
        /// </summary>
        /// <param name="document">The <see cref="RichTextDocument"/> to whom the loaded document is to be set to.</param>
        /// <param name="filePath">Full path to the document to load.</param>
        /// <param name="options">Optional. <see cref="RtfLoadOptions"/> instance that specify options for the load operation.</param>
        /// <remarks>
        /// <note type="note">
        /// This method internally uses the <see cref="RtfSerializationProvider"/> serialization provider.
        /// </note>
        /// </remarks>
        /// <seealso cref="RichTextDocument.Load(Stream,Serialization.SerializationProviderBase)"/>
        /// <seealso cref="RichTextDocument.Save(string,Serialization.SerializationProviderBase)"/>
        /// <seealso cref="RichTextDocument.Save(Stream,Serialization.SerializationProviderBase)"/>
        public static void LoadFromRtf(this RichTextDocument document, string filePath, RtfLoadOptions options = null)
        {
            // Only the document is checked here. The file path is passed on as given, and null
            // options, the default, is allowed.
            SerializationUtilities.VerifyNotNull(document, "document");

            // Loading always goes through the shared provider instance.
            document.Load(Rtf.RtfSerializationProvider.Instance, filePath, options);
        }

        /// <summary>
        /// Loads a <see cref="RichTextDocument.Save(string,Serialization.SerializationProviderBase)"/> document from a stream.
        /// </summary>
        /// <param name="document">The <see cref="RichTextDocument"/> to whom the loaded document is to be set to.</param>
        /// <param name="stream">The input stream from whih the document is to be loaded.</param>
        /// <param name="options">Optional. <see cref="RtfLoadOptions"/> instance that specify options for the load operation.</param>
        /// <remarks>
        /// <note type="note">
        /// This method internally uses the <see cref="RtfSerializationProvider"/> serialization provider.
        /// </note>
        /// </remarks>
        /// <seealso cref="RichTextDocument.Load(Stream,Serialization.SerializationProviderBase)"/>
        /// <seealso cref="RichTextDocument.Save(string,Serialization.SerializationProviderBase)"/>
        /// <seealso cref="RichTextDocument.Save(Stream,Serialization.SerializationProviderBase)"/>
        public static void LoadFromRtf(this RichTextDocument document, Stream stream, RtfLoadOptions options = null)
        {
            // Only the document is checked. The stream and options are passed through unchanged to
            // Load.
            SerializationUtilities.VerifyNotNull(document, "document");

            // The stream is read by the provider, which decodes it with RtfSpec.AnsiEncoding.
            document.Load(Rtf.RtfSerializationProvider.Instance, stream, options);
        }
        #endregion // Load

        #region Save

        /// <summary>
        /// Saves the <see cref="RichTextDocument"/> content to a document file in RTF format.
        /// </summary>
        /// <param name="document">The <see cref="RichTextDocument"/> containing the data to be saved.</param>
        /// <param name="filePath">Target full path to save the document to.</param>
        /// <param name="options">Optional. <see cref="RtfSaveOptions"/> instance that specify options for the save operation.</param>
        /// <remarks>
        /// <note type="note">
        /// This method internally uses the <see cref="RtfSerializationProvider"/> serialization provider.
        /// </note>
        /// </remarks>
        /// <seealso cref="RichTextDocument.Save(string,Serialization.SerializationProviderBase)"/>
        /// <seealso cref="RichTextDocument.Save(Stream,Serialization.SerializationProviderBase)"/>
        public static void SaveToRtf(this RichTextDocument document, string filePath, RtfSaveOptions options = null)
        {
            // Only the document is checked. The file path and options, which may be null, are
            // forwarded unchanged.
            SerializationUtilities.VerifyNotNull(document, "document");
            
            // The provider writes RTF through a StreamWriter with its default encoding.
            document.Save(Rtf.RtfSerializationProvider.Instance, filePath, options);
        }

        /// <summary>
        /// Saves the <see cref="RichTextDocument"/> to the specified stream in RTF format.
        /// </summary>
        /// <param name="document">The <see cref="RichTextDocument"/> containing the data to be saved.</param>
        /// <param name="stream">A stream into which the document content will be saved into.</param>
        /// <param name="options">Optional. <see cref="RtfSaveOptions"/> instance that specify options for the save operation.</param>
        /// <remarks>
        /// <note type="note">
        /// This method internally uses the <see cref="RtfSerializationProvider"/> serialization provider.
        /// </note>
        /// </remarks>
        /// <seealso cref="RichTextDocument.Save(string,Serialization.SerializationProviderBase)"/>
        /// <seealso cref="RichTextDocument.Save(Stream,Serialization.SerializationProviderBase)"/>
        public static void SaveToRtf(this RichTextDocument document, Stream stream, RtfSaveOptions options = null)
        {
            // Only the document is checked. The stream and options are forwarded unchanged to
            // Save.
            SerializationUtilities.VerifyNotNull(document, "document");

            // Saving uses the same shared provider as loading and clipboard work.
            document.Save(Rtf.RtfSerializationProvider.Instance, stream, options);
        }
        #endregion // Save

        #endregion // Methods
    }
}
