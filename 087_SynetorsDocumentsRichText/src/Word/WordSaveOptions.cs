using Synetors.Shared;

namespace Synetors.Documents.RichText.Word
{
    /// <summary>
    /// Options that affect the saving of Word documents.
    /// </summary>
    public class WordSaveOptions : Synetors.Documents.RichText.Serialization.SaveOptionsBase
    {
        private WordFormat _format;
        /// <summary>
        /// Constructs a new <see cref="WordSaveOptions"/> instance.
        /// </summary>
        public WordSaveOptions()
        {
            // Defaults to Transitional conformance.
            _format = WordFormat.Word2007Document;
        }

        /// <summary>
        /// Enables the Transitional or Strict Open XML format when writing a Word document.
        /// </summary>
        public WordFormat Format
        {
            get
            {
                return _format;
            }
            set
            {
                // Raises a change notification only for a real change, so setting the same value
                // is silent.
                if (_format != value)
                {
                    _format = value;
                    this.NotifyPropertyChanged("Format");
                }
            }
        }

        /// <summary>
        /// Used when the caller passes no save options; it must not be modified.
        /// </summary>
        internal static readonly WordSaveOptions DefaultInstance = new WordSaveOptions();
    }
}
