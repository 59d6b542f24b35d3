using System.Windows;
using Synetors.DependencyPropertyUtilities;
using Synetors.Documents.RichText.Rtf;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    ///  Used for binding an <see cref="RichTextDocument"/> to other objects that target the <see cref="Value"/> property.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    ///     Use the <see cref="RichTextDocumentAdapterBase.Document"/> property to bind the adapter
    ///     to your document that needs serialization.
    /// </para>
    /// <para class="body">
    ///     Bind the read/write <see cref="Value"/> target to your own property.  Changes to this
    ///     property will trigger serialization updates in the <see cref="RichTextDocumentAdapterBase.Document"/>,
    ///     and changes to the <see cref="RichTextDocument"/> will go trigger updates in this adapater
    ///     and an update to the <see cref="Value"/>.
    /// </para>
    /// </remarks>
    /// <example>
    /// <para class="body">
    /// <b>How to use the <see cref="RtfDocumentAdapter"/> class.</b>
    /// </para>
    /// <listheader>How to initialize an RTF string and share it across other text editors.</listheader> 
    /// <code language="CS">
    ///// Initialize our document model with the RTF data
    ///RichTextDocument document = SerializationProvider.Load&lt;RichTextDocument&gt;(RtfLoadOptions.DefaultInstance, "{\rtf1 Hello }");
    ///
    ///RichTextEditor editor1 = new RichTextEditor();
    ///RichTextEditor editor2 = new RichTextEditor();
    ///RichTextEditor editor3 = new RichTextEditor();
    ///XmlDataProvider xmlProvider = (XmlDataProvider)this.FindResource("CountriesProvider");
    ///
    ///// Connect the RtfDocumentAdapter to our document
    ///RtfDocumentAdapter adapter = new RtfDocumentAdapter();
    ///adapter.Document = document;
    ///
    ///// Connect all three editors and our xml preview to the RtfDocumentAdapter
    ///editor1.Binding(RichTextEditor.TextProperty, adapter, RtfDocumentAdapter.ValueProperty, BindingMode.TwoWay);
    ///editor2.Binding(RichTextEditor.TextProperty, adapter, RtfDocumentAdapter.ValueProperty, BindingMode.TwoWay);
    ///editor3.Binding(RichTextEditor.TextProperty, adapter, RtfDocumentAdapter.ValueProperty, BindingMode.TwoWay);
    ///xmlProvider.Binding(XmlDataProvider.DataSourceProperty, adapter, RtfDocumentAdapter.ValueProperty, BindingMode.OneWay);
    /// </code>
    /// </example>
    public class RtfDocumentAdapter : RichTextDocumentAdapterBase
    {
        /// <summary>
        /// Defines the read/write Value property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyPropertyUtilities.Register("Value",
                            typeof(string),
                            typeof(RtfDocumentAdapter),
                            DependencyPropertyUtilities.CreateMetadata(
                            null, new PropertyChangedCallback(OnValueChanged),
                            DependencyPropertyUtilities.MetadataOptionFlags.Journal));

        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="RtfDocumentAdapter"/> instance.
        /// </summary>
        public RtfDocumentAdapter()
        {
        }
        #endregion //Constructor

        #region Properties
        #region DependencyProperty

        #region Value

        /// <summary>
        /// Gets or sets the value of the adapter in Rtf format.  
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Changes to this property will trigger serialization updates in the <see cref="RichTextDocumentAdapterBase.Document"/> whose Rtf data it is connected to.
        /// Reciprocally changes to the <see cref="RichTextDocument"/> will trigger an update of the current value in this property.
        /// </para>
        /// </remarks>
        public string Value
        {
            // Setting Value through this setter stores a local value, which replaces a binding set
            // on the property. UpdateValue uses SetCurrentValue instead so that bindings survive.
            get
            {
                return (string)this.GetValue(RtfDocumentAdapter.ValueProperty);
            }
            set
            {
                this.SetValue(RtfDocumentAdapter.ValueProperty, value);
            }
        }

        #endregion //Value
        #endregion //DependencyProperties
        #endregion //Properties

        #region Methods
        #region Protected
        #region RefreshDocumentCore
        /// <summary>
        /// Invoked from <see cref="RichTextDocumentAdapterBase.RefreshDocument"/> to update the <see cref="RichTextDocumentAdapterBase.Document"/> with the latest data from this adapter.
        /// </summary>
        protected override void RefreshDocumentCore()
        {
            //If we don't have a document, there's nothing we can do!
            RichTextDocument document = this.Document;
            // Value is left unchanged when there is no document to load into.
            if (document == null)
            {
                return;
            }

            //Update our underlying document media block
            string rtf = this.Value;
            // Null, empty or whitespace-only text, such as "  ", produces an empty root instead of
            // being parsed.
            if ( string.IsNullOrWhiteSpace(rtf) )
            {
                // There are no RTF contents so just initialize an empty document's root
                document.RootNode = SerializationUtilities.CreateEmptyRootNode();
            }
            else
            {
                // The whole root node is replaced, so the document's previous content is
                // discarded.
                document.RootNode = RtfSerializationProvider.LoadFromString( rtf, document );
            }
        }
        #endregion //RefreshDocumentCore

        #region RefreshValueCore
        /// <summary>
        /// Invoked from <see cref="RichTextDocumentAdapterBase.RefreshValue"/> to update the <see cref="Value"/> with the latest Rtf data from the <see cref="RichTextDocumentAdapterBase.Document"/>.
        /// </summary>
        protected override void RefreshValueCore()
        {
            //If we don't have a document, there's nothing we can do!
            RichTextDocument document = this.Document;
            if (document == null)
            {
                // Without a document, Value becomes null so bound targets do not keep showing
                // stale RTF.
                this.UpdateValue(null);
                return;
            }
            // The whole document is serialized on every refresh, whatever changed.
            string rtfText = RtfSerializationProvider.SaveToString(document.RootNode);
            this.UpdateValue(rtfText);
        }
        #endregion //RefreshValueCore
        #endregion //Protected

        #region Private

        #region UpdateValue
        /// <summary>
        /// Helper method for updating the <see cref="Value"/> property.
        /// </summary>
        private void UpdateValue(string newValue)
        {
            //Use the DependencyObject.SetCurrentValue if it is availables as it allows binding updates to flow 
            //back from the target property when pushing the 'current value' down.  This allows values to be 
            //pushed using SetCurrentValue without losing our 'local value' bindings
            DependencyPropertyUtilities.SetCurrentValue(this, ValueProperty, newValue);
        }
        #endregion //UpdateValue
        #endregion //Private
        #endregion //Methods

        #region Event Handlers

        #region OnValueChanged
        /// <summary>
        /// The static callback is registered in ValueProperty metadata. It forwards each change to
        /// the instance's OnValueChanged.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RtfDocumentAdapter adapter = (RtfDocumentAdapter)d;

            adapter.OnValueChanged();
        }
        #endregion //OnValueChanged

        #endregion // Event Handlers
    }
}
