using System;
using System.Windows;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Adapter that synchronizes the content between a <see cref="RichTextDocument"/> and a String.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The value of<see cref="Value"/> property will update when the document is edited. 
    /// The value will be reflected on the document initially and when the document is changed programmatically.
    /// </para>
    /// </remarks>
    public class RtfDocumentAdapter : RichTextDocumentAdapterBase
    {
        static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RtfDocumentAdapter)d).OnValueChanged();
        }

        /// <summary>
        /// Identifies the <see cref="Value"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyPropertyUtilities.Register("Value",
            typeof(string), typeof(RtfDocumentAdapter),
            DependencyPropertyUtilities.CreateMetadata(
            null, OnValueChanged, DependencyPropertyUtilities.MetadataOptionFlags.BindsTwoWayByDefault));


        #region Public Methods
        #region Public

        /// <summary>
        /// Initializes a new instance of <see cref="RtfDocumentAdapter"/>.
        /// </summary>
        public RtfDocumentAdapter()
        {
        }

        #endregion
        #endregion // Public Methods

        #region Protected Methods
        #region Protected

        /// <summary>
        /// When overridden by a derived class, called when <see cref="RichTextDocumentAdapterBase.Document"/> has been updated and content updates are necessary.
        /// </summary>
        protected override void RefreshDocumentCore()
        {
            // With no document there is nothing to refresh, and Value is left untouched.
            RichTextDocument document = this.Document;
            if (document == null)
                return;

            String value = this.Value;

            // Null, empty or whitespace-only text gives an empty document instead of being parsed
            // as RTF.
            if (String.IsNullOrWhiteSpace(value))
            {
                document.RootNode = SerializationUtilities.CreateEmptyRootNode();
                return;
            }

            // A parse or interpretation error comes out as a FileFormatException from this call.
            document.RootNode = RtfSerializationProvider.LoadFromString(value, document);
        }

        /// <summary>
        /// When overridden by a derived class, called when the associated <see cref="RichTextDocumentAdapterBase.Document"/> has been updated and value updates are necessary.
        /// </summary>
        protected override void RefreshValueCore()
        {
            RichTextDocument document = this.Document;

            if (document == null)
            {
                // With no document the value becomes null, so the bound string never shows an old
                // document.
                UpdateValue(null);
                return;
            }

            String value = RtfSerializationProvider.SaveToString(document.RootNode);

            UpdateValue(value);
        }

        #endregion
        #endregion // Protected Methods

        #region Properties
        #region Public

        /// <summary>
        /// Gets/sets the string that represents a Rich Text Document.
        /// </summary>
        /// <seealso cref="ValueProperty"/>
        /// <seealso cref="RichTextDocumentAdapterBase.Document"/>
        public String Value
        {
            get
            {
                return (String)this.GetValue(ValueProperty);
            }
            set
            {
                this.SetValue(ValueProperty, value);
            }
        }

        #endregion
        #endregion // Properties

        #region Methods
        #region Instance
        #region Private
        private void UpdateValue(string newValue)
        {
            // Sets the current value rather than a local value, so a two-way binding on Value
            // stays in place.
            DependencyPropertyUtilities.SetCurrentValue(this, ValueProperty, newValue);
        } 

        #endregion // Private
        #endregion // Instance
        #endregion // Methods
    }
}
