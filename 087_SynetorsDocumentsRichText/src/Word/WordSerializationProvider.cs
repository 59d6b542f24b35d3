/*
 * Loads and saves Word documents for RichTextDocument by running a RichTextWordDocumentManager
 * load or save work item synchronously. File loads and clipboard pastes share LoadRootNode, and
 * file saves and clipboard copies share SaveDocumentHelper. The "Embed Source" clipboard format
 * wraps the Word package in a structured storage, under a file named "Package".
 */
using System;
using System.IO;
using Synetors.Documents.Core.StructuredStorage;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.RichText.Docx;
using Synetors.Documents.RichText.Serialization;
using Synetors.Documents.Report;
using Synetors.Documents.Report.Text;
using Synetors.Documents.Reports;
using Synetors.Documents.Report.Drawing;
using System.Linq;
using Synetors.Documents.Core;
using Synetors.Documents.Report.Layout;

namespace Synetors.Documents.RichText.Word
{
    /// <summary>
    /// A serialization provider for the Word document format,
    /// used by the higher-level serialization APIs in <see cref="RichTextDocument"/>.
    /// </summary>
    public class WordSerializationProvider : SerializationProviderBase
    {
        /// <summary>
        /// This is the only clipboard format handled; it is matched exactly against the context's
        /// format.
        /// </summary>
        const string EmbedSourceFormat = "Embed Source";

        public WordSerializationProvider()
        {
            // Joining a single value yields just the name; adding a format means extending this
            // list, the switch in LoadFromClipboard and the check in SaveToClipboard.
            base.SupportedClipboardFormats = String.Join(",", EmbedSourceFormat);
        }
        
        protected override void LoadDocument(LoadDocumentContext context)
        {
            LoadOptionsBase opts = context.GetOptions(WordLoadOptions.DefaultInstance);
            // The missing-paragraph-mark flag matters only for clipboard pastes, so it is
            // discarded here.
            bool dummyOutParam;
            DocumentRootNode rootNode = LoadRootNode(context.Stream, context.Document, out dummyOutParam);
            context.Document.RootNode = rootNode;
        }

        protected override void SaveDocument(SaveDocumentContext context)
        {
            WordSerializationProvider.SaveDocumentHelper(context);
        }

        protected override LoadFromClipboardResult LoadFromClipboard(LoadFromClipboardContext context)
        {
            switch (context.Format)
            {
                case EmbedSourceFormat:
                    return WordSerializationProvider.LoadFromEmbedSource(context);
            }
            // Any other format yields null, meaning nothing was loaded.
            return null;
        }

        protected override bool SaveToClipboard(SaveToClipboardContext context)
        {
            // The && short-circuits, so the save runs only for the matching format; every other
            // format returns false.
            return context.Format == EmbedSourceFormat && WordSerializationProvider.SaveToEmbedSource(context);
        }

        private static LoadFromClipboardResult LoadFromEmbedSource(LoadFromClipboardContext context)
        {
            try
            {
                var stream = context.Data as Stream;
                if (stream == null)
                    return null;

                // The stream is rewound when possible so reading starts at the storage header; a
                // non-seekable stream is read from its current position.
                if (stream.CanSeek)
                    stream.Position = 0;

                using (var storage = new StructuredStorageManager(stream, true))
                {
                    Stream packageFileStream = storage.GetFileStream("Package");
                    // A storage without a "Package" file is treated like absent data and yields
                    // null.
                    if (packageFileStream == null)
                        return null;


                    bool isLastParagraphMissingParagraphMark;
                    var root = LoadRootNode(packageFileStream, context.GetAssociatedDocument(), out isLastParagraphMissingParagraphMark);
                    // The second argument is the inverse of the flag: true when the last paragraph
                    // carries its own mark.
                    return new LoadFromClipboardResult(root, !isLastParagraphMissingParagraphMark);
                }
            }
            catch (Exception x)
            {
                string message = "Failed to Paste from Clipboard with following exception: " + x.ToString();
                Utilities.LogDebuggerError(message, 0x28, "Global");
                // Paste failures are logged and then rethrown with their original stack, unlike
                // copy failures, which are reported as false.
                throw;
            }
        }

        private static DocumentRootNode LoadRootNode(Stream stream, RichTextDocument document, out bool isLastParagraphMissingParagraphMark)
        {
            try
            {
                DocumentRootNode rootNode = new DocumentRootNode();
                using (var wdManager = new RichTextWordDocumentManager(rootNode, stream, true, null, document))
                {
                    // The load work item runs synchronously, so the root node is populated when
                    // Execute returns. The flag is read before disposal.
                    WorkItemScheduler.Synchronous().Execute(wdManager.Load());
                    isLastParagraphMissingParagraphMark = wdManager.IsLastParagraphMissingParagraphMark;
                }

                return rootNode;
            }
            catch (Exception e)
            {
                // Every failure is wrapped in a FileFormatException with the original as its inner
                // exception, so the clipboard path logs this wrapper.
                throw new FileFormatException("There was an error loading the Word document.", e);
            }
        }

        private static void SaveDocumentHelper(SaveDocumentContext context)
        {
            // Without caller options, the default instance applies; its Format is
            // Word2007Document, which maps to Transitional.
            WordSaveOptions opts = context.GetOptions(WordSaveOptions.DefaultInstance);

            // Only StrictOpenXml selects Strict; any other value writes Transitional.
            ST_ConformanceClass conformanceLevel = opts.Format == WordFormat.StrictOpenXml ? ST_ConformanceClass.Strict : ST_ConformanceClass.Transitional;

            // Saving passes the conformance level and no document, whereas loading passes a
            // document and no conformance level.
            using (var wdManager = new RichTextWordDocumentManager(context.DocumentRootNode, context.Stream, false, conformanceLevel, null))
            {
                WorkItemScheduler.Synchronous().Execute(wdManager.Save());
            }
        }

        private static bool SaveToEmbedSource(SaveToClipboardContext context)
        {
            try
            {
                // The memory stream is not disposed because it is handed to the clipboard as the
                // copied data.
                var stream = new MemoryStream();
                using (var storage = new StructuredStorageManager(stream, false))
                {
                    Stream packageFileStream = storage.AddFile("Package");
                    // Only the selected content's root node is saved, written into the storage's
                    // "Package" file.
                    var ctx = new SaveDocumentContext(context.SelectedContentRootNode, packageFileStream, null);
                    WordSerializationProvider.SaveDocumentHelper(ctx);
                }

                // The rewind happens after the using block has disposed the storage, so the
                // consumer reads the finished storage from its first byte.
                stream.Position = 0;
                context.Data = stream;
                return true;
            }
            catch (Exception x)
            {
                string message = "Failed to Copy to Clipboard with following exception: " + x.ToString();
                Utilities.LogDebuggerError(message, 0x28, "Global");
                return false;
            }
        }

        /// <summary>
        /// Gets an instance of this serialization provider.
        /// </summary>
        public static WordSerializationProvider Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Created during type initialization, so Instance returns this same object on every call.
        /// </summary>
        private static readonly WordSerializationProvider _instance =
            new WordSerializationProvider();
    }
}
