using Synetors.Documents.RichText.Word;
using Synetors.Documents.RichText.Serialization;
using System.IO;
using Synetors.Documents.Core;

namespace Synetors.Documents.RichText
{
    /// <summary>
    /// An extension class that provides methods to <see cref="RichTextDocument"/>
    /// for saving / loading <b>RichTextDocument</b> to files.
    /// </summary>
    public static class WordSerializationProviderExtensions
    {
        /// <summary>
        /// Loads a Word file into the document; null options mean the defaults.
        /// </summary>
        public static void LoadFromWord(this RichTextDocument document, string filePath, WordLoadOptions options = null)
        {
            // Throws when document is null, before any provider work.
            Utilities.VerifyNotNull(document, "document");

            // Guaranteed that "document" is not null.
            document.Load(WordSerializationProvider.Instance, filePath, options);
        }

        public static void LoadFromWord(this RichTextDocument document, Stream stream, WordLoadOptions options = null)
        {
            Utilities.VerifyNotNull(document, "document");

            // Guaranteed that "document" is not null.
            document.Load(WordSerializationProvider.Instance, stream, options);
        }

        public static void SaveToWord(this RichTextDocument document, string filePath, WordSaveOptions options = null)
        {
            Utilities.VerifyNotNull(document, "document");

            // Guaranteed that "document" is not null.
            document.Save(WordSerializationProvider.Instance, filePath, options);
        }

        /// <summary>
        /// Writes the document to the stream, Transitional unless the options ask for Strict.
        /// </summary>
        public static void SaveToWord(this RichTextDocument document, Stream stream, WordSaveOptions options = null)
        {
            Utilities.VerifyNotNull(document, "document");

            // Guaranteed that "document" is not null.
            document.Save(WordSerializationProvider.Instance, stream, options);
        }
    }
}
