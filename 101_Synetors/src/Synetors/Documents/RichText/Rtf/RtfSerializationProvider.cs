using System;
using System.IO;
using Synetors.Documents.Core;
using Synetors.Documents.Core.Text;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using Itenso.Rtf.Support;


namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// The <see cref="RtfSerializationProvider"/> class represents a concrete <see cref="SerializationProviderBase"/> class for the  Microsoft Rich Text Format (RTF) file format.
    /// </summary>
    public class RtfSerializationProvider : SerializationProviderBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="RtfSerializationProvider"/> instance.
        /// </summary>
        public RtfSerializationProvider()
        {
            // get and store a static reference for the supported clipboard format string
            this.SupportedClipboardFormats = RichTextFormat;
        }
        #endregion // Constructors

        /// <summary>
        /// The clipboard name for RTF data. Both clipboard switches compare against this exact
        /// string, so any other format name is left to other providers.
        /// </summary>
        private const string RichTextFormat = "Rich Text Format";

        #region Overrides

        #region LoadDocument

        /// <summary>
        /// The <see cref="LoadDocument"/> method is used to attempt to load a document from a specified stream.
        /// </summary>
        /// <param name="context">A <see cref="LoadDocumentContext"/> containing the load context</param>
        protected override void LoadDocument(LoadDocumentContext context)
        {
            // The missing-mark flag matters only for clipboard pastes, so a whole-document load
            // discards it.
            bool dummy;
            // Parse errors are raised before LoadDocumentRootNode runs, so they are not wrapped in
            // FileFormatException. Only interpretation errors are wrapped.
            context.Document.RootNode = LoadDocumentRootNode(RtfParserTool.Parse(context.Stream), context.Document, out dummy);
        }

        #endregion LoadDocument

        #region SaveDocument

        /// <summary>
        /// Saves the <see cref="RichTextDocument"/> content to a specified stream.
        /// </summary>
        /// <param name="context">A <see cref="SaveDocumentContext"/> containing the save context.</param>
        protected override void SaveDocument(SaveDocumentContext context)
        {
            // The writer uses the StreamWriter default encoding, UTF-8 without a byte order mark.
            using (RtfSerializer serializer = new RtfSerializer(
                        context.DocumentRootNode,
                        new System.IO.StreamWriter(context.Stream)))
            {
                serializer.Save();
            }
        }

        #endregion SaveDocument        

        #region LoadFromClipboard

        /// <summary>
        /// Gives an opportunity to the implementer of this method to load or convert the data from the given format to a RichTextDocument fragment RichTextDocumentRootNode.
        /// The root node is is expected to have 
        /// 1) no parent
        /// 2) proper DocumentRootNode or SubDocumentRootNode instance
        /// </summary>
        /// <param name="context">A <see cref="LoadFromClipboardContext"/> containing the load context.</param>
        /// <returns>A RichTextDocumentRootNode must be returned with no parent and with proper DocumentRootNode or SubDocumentRootNode instance.</returns>
        protected override LoadFromClipboardResult LoadFromClipboard(LoadFromClipboardContext context)
        {
            switch (context.Format)
            {
                // Any other format returns null, so this provider loads nothing for it.
                case RichTextFormat:
                    return LoadFromRichTextFormat(context);
                default:
                    return null;
            }
        }

        #endregion // LoadFromClipboard

        #region SaveToClipboard

        /// <summary>
        /// Gives the implementer an opportunity to save the specified formatted content under the specified format.
        /// </summary>
        /// <param name="context">A <see cref="SaveToClipboardContext"/> containing the save context.</param>
        /// <remarks>
        /// If returning false is returned from this method the format the default serialization mechanism will be executed in place.
        /// </remarks>
        protected override bool SaveToClipboard(SaveToClipboardContext context)
        {
            switch (context.Format)
            {
                // Returning false lets the default mechanism run, both for other formats and when
                // SaveToRichTextFormat fails.
                case RichTextFormat:
                    return SaveToRichTextFormat(context);
                default:
                    return false;
            }
        }

        #endregion // SaveToClipboard
        
        #endregion // Overrides

        #region Methods - Internal

        /// <summary>
        /// Interprets a parsed RTF tree into a root node for the given document. Any interpretation
        /// failure becomes a FileFormatException that keeps the original as its inner exception.
        /// </summary>
        private static DocumentRootNode LoadDocumentRootNode(IRtfGroup rtfDocument, RichTextDocument associatedDocument, out bool isLastParagraphMissingParagraphMark)
        {
            try
            {
                RichTextDocumentInterpreter interpreter = new RichTextDocumentInterpreter(associatedDocument);
                DocumentRootNode rootNode = interpreter.Interpret(rtfDocument);
                // This is read only after Interpret has succeeded, so the out value is never set
                // on the failure path.
                isLastParagraphMissingParagraphMark = interpreter.IsLastParagraphMissingParagraphMark;
                return rootNode;
            }
            catch (Exception ex)
            {
                throw new FileFormatException("There was an error loading the RTF document.", ex);
            }
        }

        #endregion // Methods - Internal

        #region Methods - Private

        private static LoadFromClipboardResult LoadFromRichTextFormat(LoadFromClipboardContext context)
        {
            try
            {
                // prepare
                string rtfString = context.Data as string;
                // Non-string data, including null, yields null rather than an error.
                if (rtfString == null)
                    return null;

                // parse clipboard input
                bool dummy;
                DocumentRootNode rootNode = LoadDocumentRootNode(RtfParserTool.Parse(rtfString), RichTextObjectHelpers.GetAssociatedDocument(context), out dummy);

                // The flag is inverted here, so the result gets true when the last paragraph kept
                // its paragraph mark.
                return new LoadFromClipboardResult(rootNode, !dummy);
            }
            catch (Exception ex)
            {
                Utilities.LogDebuggerError("Failed to Paste from Clipboard with following exception: " + ex.ToString());
                // A paste failure is logged and then rethrown with its stack intact, unlike copy,
                // which swallows the error.
                throw;
            }
        }

        /// <summary>
        /// The missing-mark flag is discarded. A null value throws ArgumentNullException from
        /// RtfSource.
        /// </summary>
        internal static DocumentRootNode LoadFromString(string value, RichTextDocument associatedDocument)
        {
            bool dummy;
            return LoadDocumentRootNode(RtfParserTool.Parse(value), associatedDocument, out dummy);
        }

        private static bool SaveToRichTextFormat(SaveToClipboardContext context)
        {
            try
            {
                // The whole selection is serialized to one in-memory string before it is handed to
                // the clipboard.
                context.Data = SaveToString(context.SelectedContentRootNode);
                return true;
            }
            catch (Exception ex)
            {
                Utilities.LogDebuggerError("Failed to Copy to Clipboard with following exception: " + ex.ToString());
                // A copy failure is logged and reported as false so that the default serialization
                // takes over.
                return false;
            }
        }

        internal static string SaveToString(DocumentRootNode rootNode)
        {
            using (StringWriter sw = new StringWriter())
            {    
                using (RtfSerializer serializer = new RtfSerializer(rootNode, sw))
                {
                    serializer.Save();
                    sw.Flush();
                    // The text is taken while the serializer and writer are still open.
                    return sw.GetStringBuilder().ToString();
                }
            }
        }

        #endregion // Methods - Private

		#region Instance

		/// <summary>
		/// Returns a static instance of the RTF serialization provider.
		/// </summary>
		public static RtfSerializationProvider Instance { get { return _instance; } }
		/// <summary>
		/// This is created once at type initialization and shared by every extension method, with
		/// its clipboard format already set by the constructor.
		/// </summary>
		private static readonly RtfSerializationProvider _instance = new RtfSerializationProvider();

		#endregion // Instance
	}
}
