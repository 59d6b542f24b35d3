namespace Synetors.Documents.RichText.Word
{
    /// <summary>
    /// Options that affect the loading of Word documents.
    /// </summary>
    public class WordLoadOptions : Synetors.Documents.RichText.Serialization.LoadOptionsBase
    {
        /// <summary>
        /// Constructs a new <see cref="WordLoadOptions"/> instance.
        /// </summary>
        public WordLoadOptions()
        {
        }

        /// <summary>
        /// Used when the caller passes no load options.
        /// </summary>
        internal static readonly WordLoadOptions DefaultInstance = new WordLoadOptions();
    }
}
