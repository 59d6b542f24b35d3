using System.Windows;
using Synetors;
using System.IO;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Word
{
    /// <summary>
    /// An adapter class that represents a Word document.
    /// </summary>
    public class WordDocumentAdapter : RichTextDocumentAdapterBase
    {
        /// <summary>
        /// Identifies the Format dependency property.
        /// </summary>
        public static readonly DependencyProperty FormatProperty =
            DependencyPropertyUtilities.Register("Format",
                typeof(WordFormat), typeof(WordDocumentAdapter),
                DependencyPropertyUtilities.CreateMetadata(WordFormat.Word2007Document, OnFormatChanged));

        /// <summary>
        /// Gets/Sets the format of the Value property which is a byte[].
        /// </summary>
        public WordFormat Format
        {
            get { return (WordFormat)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        private static void OnFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WordDocumentAdapter docAdapter = (WordDocumentAdapter)d;
            docAdapter.OnSaveOptionsChanged();
        }

        /// <summary>
        /// Identifies the Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyPropertyUtilities.Register("Value",
                typeof(byte[]), typeof(WordDocumentAdapter),
                DependencyPropertyUtilities.CreateMetadata(null, OnValueChanged, DependencyPropertyUtilities.MetadataOptionFlags.AffectsRender));


        /// <summary>
        /// Gets/Sets the binary value of the Word document.
        /// </summary>
        public byte[] Value
        {
            get { return (byte[])GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WordDocumentAdapter docAdapter = (WordDocumentAdapter)d;
            docAdapter.OnValueChanged();
        }

        public WordDocumentAdapter()
        {
        }

        /// <summary>
        /// Overridden. Updates the underlying <see cref="RichTextDocumentAdapterBase.Document"/> with the bytes in <see cref="Value"/>.
        /// </summary>
        protected override void RefreshDocumentCore()
        {
            // Without a document there is nothing to load into.
            RichTextDocument doc = Document;
            if (doc == null)
                return;

            byte[] value = this.Value;

            if (value == null)
            {
                // A null Value clears the document to an empty root rather than keeping the old
                // content.
                doc.RootNode = SerializationUtilities.CreateEmptyRootNode();
            }
            else
            {
                // This guarantees resource disposal.
                using (MemoryStream stream = new MemoryStream(value))
                {
                    // Invalid bytes cause the loader to raise FileFormatException.
                    doc.LoadFromWord(stream);
                }
            }
        }

        /// <summary>
        /// Overridden. Sets the value of <see cref="Value"/> dependency property from the underlying 
        /// <see cref="RichTextDocumentAdapterBase.Document"/>
        /// </summary>
        protected override void RefreshValueCore()
        {
            RichTextDocument doc = Document;
            if (doc == null)
            {
                // A missing document publishes a null Value.
                this.UpdateValue(null);
                return;
            }

            // This guarantees resource disposal.
            using (MemoryStream stream = new MemoryStream())
            {
                // The current Format decides Transitional or Strict conformance for the bytes
                // produced.
                doc.Save(WordSerializationProvider.Instance, stream, new WordSaveOptions { Format = Format });
                stream.Flush();
                this.UpdateValue(stream.ToArray());
            }
        }

        private void UpdateValue(byte[] newValue)
        {
            // SetCurrentValue keeps any binding on Value, which a plain SetValue would replace.
            DependencyPropertyUtilities.SetCurrentValue(this, ValueProperty, newValue);
        }
    }
}
