/*
 * Manages a Word package for a rich text document: it registers the rich-text part managers, and
 * on save it numbers the document's lists and list templates before creating the
 * extended-properties, core-properties and document parts in that order. Lists are indexed by Word
 * numId and by list Id, and templates by abstractNumId, so serializers can translate between the
 * model's string list ids and Word's numeric ids. The caches are filled by SaveCore or by the
 * Cache methods, and the lookup methods return null for anything not cached yet.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText.Docx.PartManagers;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Docx
{
    internal class RichTextWordDocumentManager : WordDocumentManager, IRichTextWordDocumentManager
    {
        #region Private Members

        private readonly RichTextDocument _associatedDocument;
        private readonly DocumentRootNode _documentRootNode;

        /// <summary>
        /// Maps each abstractNumId passed to CacheListTemplate to its wrapper; caching a second
        /// template under the same id replaces the first.
        /// </summary>
        private readonly Dictionary<int, ListTemplateWrapper> _listTemplatesByAbstractNumId;
        /// <summary>
        /// Assigned only by SaveCore from SerializationUtilities.GetListInformation, so the
        /// ListWrappers and ListTemplateWrappers properties return null before a save.
        /// </summary>
        private IEnumerable<ListTemplateWrapper> _listTemplateWrappers;
        private IEnumerable<ListWrapper> _listWrappers;

        /// <summary>
        /// Lists whose List.Id is null are left out of this map, so GetListNumId cannot find them,
        /// though they stay reachable by numId.
        /// </summary>
        private readonly Dictionary<string, ListWrapper> _listWrappersById;
        private readonly Dictionary<int, ListWrapper> _listWrappersByNumId;

        /// <summary>
        /// Separate counters for bullet and numbered custom style names, both starting at 1 and
        /// never reset for this manager.
        /// </summary>
        private int _nextCustomBulletNumber = 1;
        private int _nextCustomListNumber = 1;

        #endregion Private Members

        #region Constructor

        public RichTextWordDocumentManager(DocumentRootNode documentRootNode, Stream stream, bool isLoading,
                                            ST_ConformanceClass? conformance = null,
                                            RichTextDocument associatedDocument = null) :
            base(DocXUtilities.DefaultPackageFactory, stream, isLoading, conformance)
        {
            _associatedDocument = associatedDocument ?? documentRootNode.Document; // If 'null' is passed in go back to former behavior where we only associated the document when the load or save completes
            _documentRootNode = documentRootNode;

            _listTemplatesByAbstractNumId = new Dictionary<int, ListTemplateWrapper>();
            _listWrappersById = new Dictionary<string, ListWrapper>();
            _listWrappersByNumId = new Dictionary<int, ListWrapper>();
        }

        #endregion Constructor

        #region Lifecycle

        public override void Initialize()
        {
            base.Initialize();

            // Indicate to the base that which PartManager classes to use

            RegisterPartManagerPrototype(RichTextCorePropertiesPartManager.Instance);
            RegisterPartManagerPrototype(RichTextDocumentPartManager.Instance);
            RegisterPartManagerPrototype(RichTextExtendedPropertiesPartManager.Instance);
            RegisterPartManagerPrototype(RichTextNumberingPartManager.Instance);
            RegisterPartManagerPrototype(RichTextSettingsPartManager.Instance);
            RegisterPartManagerPrototype(RichTextStylesPartManager.Instance);
            // The theme uses the document instance of its part manager rather than a plain
            // Instance.
            RegisterPartManagerPrototype(RichTextThemePartManager.DocumentInstance);
        }

        public override void OnUnsupportedContentDetected()
        {
            // The flag is set on the root node first, so it is already recorded when the base
            // handler runs.
            DocumentRootNode.HasUnsupportedContent = true;
            base.OnUnsupportedContentDetected();
        }

        #endregion Lifecycle

        #region SaveCore

        protected override WorkItem SaveCore()
        {
            // Ensure that the root node's LayoutMetrics are aligned with the document's
            _documentRootNode.VerifyLayoutMetrics();

            // Cache the list information so that it can be used when serializing the Body
            SerializationUtilities.GetListInformation(_documentRootNode,
                                                        out this._listWrappers,
                                                        out this._listTemplateWrappers);

            // If the document contains any Lists then cache those so we can serialize them later
            if (_listWrappers.Any() || _listTemplateWrappers.Any())
            {
                // Template ids start at 0 while list ids start at 1: with two templates and three
                // lists, templates get abstractNumIds 0 and 1 and lists get numIds 1, 2 and 3.
                var listTemplateIndex = 0;
                foreach (var listTemplateWrapper in _listTemplateWrappers)
                    this.CacheListTemplate(listTemplateWrapper, listTemplateIndex++);

                var listIndex = 1; // Word numbering ids are 1 based
                foreach (var list in _listWrappers)
                    this.CacheList(list, listIndex++);
            }

            // The document part is created last and given the root node; the list caching above
            // must finish first because body serialization resolves numIds and templates through
            // this manager.
            return 
                this.CreatePart(RichTextExtendedPropertiesPartManager.Instance).Then(
                    () => this.CreatePart(RichTextCorePropertiesPartManager.Instance)).Then(
                    () => this.CreatePart(RichTextDocumentPartManager.Instance, _documentRootNode));
        }

        #endregion SaveCore

        #region IRichTextWordDocumentManager

        public void CacheList(ListWrapper listWrapper, int numId)
        {
            // The numId is written onto the wrapper so GetListNumId can return it from the Id map;
            // an existing entry with the same numId or Id is overwritten.
            listWrapper.NumId = numId;

            this._listWrappersByNumId[numId] = listWrapper;

            if (listWrapper.List.Id != null)
                this._listWrappersById[listWrapper.List.Id] = listWrapper;
        }

        public void CacheListTemplate(ListTemplateWrapper listTemplateWrapper, int abstractNumId)
        {
            listTemplateWrapper.AbstractNumId = abstractNumId;

            this._listTemplatesByAbstractNumId[abstractNumId] = listTemplateWrapper;
        }

        public string GetCustomListStyleName(bool isBulletList)
        {
            // Post-increment means the first bullet call returns "Custom Bullet 1" and the next
            // "Custom Bullet 2", while numbered names count independently from "Custom List 1".
            return isBulletList
                ? string.Format("Custom Bullet {0}", _nextCustomBulletNumber++)
                : string.Format("Custom List {0}", _nextCustomListNumber++);
        }

        public string GetListId(int numId)
        {
            // A numId of zero is equivalent to no list being specified
            if (numId == 0)
                return string.Empty;

            var listWrapper = GetListWrapper(numId);

            // Null here, unlike the empty string for numId 0, means the numId was never cached,
            // for example 7 when only numIds 1 to 3 exist.
            return listWrapper != null
                ? listWrapper.List.Id
                : null; // Did parsing fail or the document model not fully assembled?
        }

        public int? GetListNumId(string listId)
        {
            // A null or empty listId is equivalent to not support list numbering
            if (listId == null)
                return null;

            // An empty id maps to numId 0, the inverse of GetListId, while null input and an
            // unknown non-empty id both yield null.
            if (listId.Length == 0)
                return 0;

            ListWrapper listWrapper;

            return this._listWrappersById.TryGetValue(listId, out listWrapper)
                ? listWrapper.NumId
                : (int?)null;  // Did parsing fail or the document model not fully assembled?
        }

        #endregion IRichTextWordDocumentManager

        #region IRichTextWordSerializationManager

        public ListTemplateWrapper GetListTemplateWrapper(int abstractNumId)
        {
            ListTemplateWrapper listTemplateWrapper;

            return this._listTemplatesByAbstractNumId.TryGetValue(abstractNumId, out listTemplateWrapper)
                ? listTemplateWrapper
                : null; // Did parsing fail or the document model not fully assembled?
        }

        /// <summary>
        /// Missing keys give null rather than an exception, so callers must check the result.
        /// </summary>
        public ListWrapper GetListWrapper(int numId)
        {
            ListWrapper listWrapper;

            return this._listWrappersByNumId.TryGetValue(numId, out listWrapper)
                ? listWrapper
                : null; // Did parsing fail or the document model not fully assembled?
        }

        #endregion IRichTextWordSerializationManager

        #region Properties

        public RichTextDocument AssociatedDocument
        {
            get { return _associatedDocument; }
        }

        public DocumentRootNode DocumentRootNode
        {
            get { return _documentRootNode; }
        }

        /// <summary>
        /// Only stored here; nothing in this class reads or sets it.
        /// </summary>
        public bool IsLastParagraphMissingParagraphMark { get; set; }

        public IEnumerable<ListTemplateWrapper> ListTemplateWrappers
        {
            get { return this._listTemplateWrappers; }
        }

        public IEnumerable<ListWrapper> ListWrappers
        {
            get { return this._listWrappers; }
        }

        #endregion Properties
    }
}
