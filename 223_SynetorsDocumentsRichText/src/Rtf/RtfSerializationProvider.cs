using System;
using System.IO;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Support;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Provides functionality for loading and saving a <see cref="RichTextDocument"/> in the Rich Text Format (*.rtf).
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Use this class to load and save a document to an RTF file.
    /// </para>
    /// <para class="body">
    /// To load the document, provide a file or stream to the static <see cref="RichTextDocument.Load(System.IO.Stream)"/> method. For example,
    /// </para>
    /// <para class="code"><code>
    /// RichTextDocument document = RichTextDocument.Load(File.OpenRead(fileName));
    /// </code>
    /// <code lang="vb">
    /// Dim document As RichTextDocument = RichTextDocument.Load(File.OpenRead(fileName))
    /// </code></para>
    /// <para class="body">
    /// This will load the stream using an <see cref="RtfSerializationProvider"/> instance with default save options.
    /// </para>
    /// <para class="body">
    /// To save the document, first use one of the classes that derives from <see cref="FileOpenDialogBase"/> to prompt the user for a file to save. Then with the selected file, use the <see cref="RichTextDocument.Save(System.IO.Stream)"/> method to save. For example,
    /// </para>
    /// <para class="code"><code>
    /// OpenFileDialog saveFileDialog = new OpenFileDialog();
    /// if (saveFileDialog.ShowDialog() == OpenFileMode.Open)
    ///     document.Save(saveFileDialog.File);
    /// </code>
    /// <code lang="vb">
    /// Dim saveFileDialog As OpenFileDialog = New OpenFileDialog()
    /// If (saveFileDialog.ShowDialog() = OpenFileMode.Open) Then
    ///     document.Save(saveFileDialog.File)
    /// End If
    /// </code></para>
    /// <para class="body">
    /// This will save the document the stream using an <see cref="RtfSerializationProvider"/> instance with default load options.
    /// </para>
    /// <para class="body">
    /// To specify custom load or save options, use the methods that accept a <see cref="RtfLoadOptions"/> or <see cref="RtfSaveOptions"/> instance, respectively.
    /// </para>
    /// <para class="note">
    /// <b>Note:</b> All content providers implement a SerializationProvider and RtfSerializationProvider is one of those implementations. This class inherits from <see cref="SerializationProviderBase"/>.
    /// </para>
    /// <para class="seealso">Official RTF specification can be found on MSDN Library. Main page for this specification is http://msdn.microsoft.com/en-us/library/aa140276.aspx</para>
    /// </remarks>
    /// <subgroup>Load and Save</subgroup>
    /// <seealso cref="RtfLoadOptions"/>
    /// <seealso cref="RtfSaveOptions"/>
    /// <seealso cref="RichTextDocument.Load(System.IO.Stream)"/>
    /// <seealso cref="RichTextDocument.Save(System.IO.Stream)"/>
    /// <seealso cref="SerializationProviderBase"/>
    public class RtfSerializationProvider : SerializationProviderBase
    {
        #region Constants
        /// <summary>
        /// The clipboard format name for RTF data; it is the only format this provider reads or
        /// writes.
        /// </summary>
        private const String RichTextFormat = "Rich Text Format";
        #endregion //Constants

        #region Member Variables
        #region Shared/Static

        /// <summary>
        /// Shared by the Instance property; the public constructor still allows separate instances.
        /// </summary>
        private static readonly RtfSerializationProvider _instance = new RtfSerializationProvider();

        #endregion //Shared/Static
        #endregion //Member Variables

        #region Constructor
        /// <summary>
        /// Constructs a <see cref="RtfSerializationProvider"/> instance.
        /// </summary>
        /// <Remarks>it initializes the SupportedClipboardFormats.</Remarks>
        public RtfSerializationProvider()
        {
            this.SupportedClipboardFormats = RichTextFormat;
        }
        #endregion //Constructor

        #region Overrides

        protected override void LoadDocument(LoadDocumentContext context)
        {
            Boolean isLastParagraphMissingParagraphMark;
            // Whether the last paragraph lacks a paragraph mark matters only for paste, so a full
            // load discards it.
            context.Document.RootNode = LoadDocumentRootNode(
                    RtfParserTool.Parse(context.Stream),
                    context.Document,
                    out isLastParagraphMissingParagraphMark
                );
        }

        protected override void SaveDocument(SaveDocumentContext context)
        {
            // Disposing the serializer is relied on to flush and close the writer over the
            // caller's stream.
            using (var rtfSerializer = new RtfSerializer(context.DocumentRootNode, new StreamWriter(context.Stream)))
            {
                rtfSerializer.Save();
            }
        }

        protected override LoadFromClipboardResult LoadFromClipboard(LoadFromClipboardContext context)
        {
            // We only currently support reading RichTextFormat from the clipboard, since there's no other hosts in this assembly to gather
            // it from.
            String format = context.Format;
            if (format == RichTextFormat)
                return LoadFromRichTextFormat(context);
            // Null tells the caller this provider offers nothing for the format, as opposed to an
            // empty result.
            return null;
        }

        protected override Boolean SaveToClipboard(SaveToClipboardContext context)
        {
            // We only currently support setting the data as RichTextFormat as well, since there's no other hosts
            // in this assembly to which we could set it.
            String format = context.Format;
            // Short-circuits, so nothing is serialized for any other format.
            return format == RichTextFormat && SaveToRichTextFormat(context);
        }

        #endregion // Overrides

        #region Helpers


        private static DocumentRootNode LoadDocumentRootNode(IRtfGroup rtfDocument, RichTextDocument associatedDocument, out Boolean isLastParagraphMissingParagraphMark)
        {
            try
            {
                var rtfInterpreter = new RichTextDocumentInterpreter(associatedDocument);
                DocumentRootNode rootNode = rtfInterpreter.Interpret(rtfDocument);

                isLastParagraphMissingParagraphMark = rtfInterpreter.IsLastParagraphMissingParagraphMark;

                return rootNode;
            }
            catch (Exception ex)
            {
                // Wraps every interpreter failure, so callers need to catch only
                // FileFormatException, with the cause kept as the inner exception.
                throw new FileFormatException("There was an error loading the RTF document.", ex);
            }
        }

        private static LoadFromClipboardResult LoadFromRichTextFormat(LoadFromClipboardContext context)
        {
            try
            {
                Object dataObj = context.Data;
                var value = dataObj as String;
                // Data that is not a string counts as having nothing to paste, and no exception is
                // thrown.
                if (value == null)
                    return null;

                Boolean isLastParagraphMissingParagraphMark;

                var result = new LoadFromClipboardResult(
                    LoadDocumentRootNode(
                        RtfParserTool.Parse(value),
                        RichTextObjectHelpers.GetAssociatedDocument(context),
                        out isLastParagraphMissingParagraphMark
                    ),
                    allowInlineLocalContent: !isLastParagraphMissingParagraphMark
                );

                return result;
            }
            catch (Exception exc)
            {
                Synetors.Documents.Core.Utilities.LogDebuggerError("Failed to Paste from Clipboard with following exception: " + exc.ToString(), 40, "Global");
                // The error is logged and then rethrown, so paste failures still reach the caller,
                // unlike copy failures.
                throw;
            }
        }

        internal static DocumentRootNode LoadFromString(String value, RichTextDocument associatedDocument)
        {
            Boolean isLastParagraphMissingParagraphMark;
            return LoadDocumentRootNode(RtfParserTool.Parse(value), associatedDocument, out isLastParagraphMissingParagraphMark);
        }


        private static Boolean SaveToRichTextFormat(SaveToClipboardContext context)
        {
            try
            {
                context.Data = SaveToString(context.SelectedContentRootNode);
                return true;
            }
            catch (Exception exc)
            {
                Synetors.Documents.Core.Utilities.LogDebuggerError("Failed to Copy to Clipboard with following exception: " + exc.ToString(), 40, "Global");
                // Copy failures are only logged; false tells the caller no clipboard data was set.
                return false;
            }
        }

        internal static String SaveToString(DocumentRootNode rootNode)
        {
            using (StringWriter textWriter = new StringWriter())
            {
                using (RtfSerializer rtfSerializer = new RtfSerializer(rootNode, textWriter))
                {
                    rtfSerializer.Save();
                    // Flushed before reading the buffer so any text still held by the serializer
                    // is in the returned string.
                    textWriter.Flush();
                    return textWriter.GetStringBuilder().ToString();
                }
            }
        }
        #endregion //Helpers

        #region Properties

        #region Public/Shared
        /// <summary>
        /// Gets the shared singleton instance of the <see cref="RtfSerializationProvider"/>.
        /// </summary>
        public static RtfSerializationProvider Instance
        {
            get { return _instance; }
        }
        #endregion //Public/Shared

        #endregion //Properties
    }
}
