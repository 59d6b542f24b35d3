using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText.Docx.PartManagers;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Docx
{
    /// <summary>
    /// Encapsulates state information and functionality for managing parsing or serializing a Microsoft DOCX (Word 2007/2010) document.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This class is responsible for parsing and serializing Microsoft Word 2007/2010 documents containing 
    /// extra data not accessible through the object model. However, it does have a link to the composite document
    /// object model, which is used to help make educated choices as to how to serialize/deserialize data.
    /// For example, it knows when runs are part of a list.
    /// </para>
    /// </remarks>
    /// <seealso cref="Synetors.Documents.OfficeOpenXml.Word.WordDocumentManager" />
    /// <seealso cref="IRichTextWordDocumentManager" />
    internal class RichTextWordDocumentManager : WordDocumentManager, IRichTextWordDocumentManager
    {
        #region Private Member Variables

        private readonly RichTextDocument _associatedDocument;
        private readonly DocumentRootNode _documentRootNode;
        private readonly Dictionary<int, ListTemplateWrapper> _listTemplatesByAbstractNumId;
        private IEnumerable<ListTemplateWrapper> _listTemplateWrappers;
        private IEnumerable<ListWrapper> _listWrappers;
        private readonly Dictionary<string, ListWrapper> _listWrappersById;
        private readonly Dictionary<int, ListWrapper> _listWrappersByNumId;
        /// <summary>
        /// Both counters start at 1, so the first generated names end in 1 and not 0.
        /// </summary>
        private int _nextCustomBulletNumber = 1;
        private int _nextCustomListNumber = 1;

        #endregion //Private Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="RichTextWordDocumentManager" /> instance.
        /// </summary>
        /// <param name="documentRootNode">The document object model instance to parse or serialize.</param>
        /// <param name="stream">The stream from/to which the document is to be parsed or serialized.</param>
        /// <param name="isLoading">Determines whether the operation is a load operation.</param>
        /// <param name="conformance">Optional. Specifies the conformance level of the document. Defaults to Transitional.</param>
        /// <param name="associatedDocument">Optional. Specifies the document with which the serialized object model is to be associated. Defaults to the document associated with the specified root document node.</param>
        /// <exception cref="InvalidOperationException">The specified stream was opened with FileMode.Append.</exception>
        public RichTextWordDocumentManager(DocumentRootNode documentRootNode, Stream stream, bool isLoading, 
            ST_ConformanceClass? conformance = null, RichTextDocument associatedDocument = null)
            : base(DocXUtilities.DefaultPackageFactory, stream, isLoading, conformance)
        {
            // When no document is passed, the document of the root node is used, so
            // AssociatedDocument follows the model being processed.
            _associatedDocument = associatedDocument ?? documentRootNode.Document;
            _documentRootNode = documentRootNode;

            // These maps are filled by CacheList and CacheListTemplate. When saving, that happens
            // in SaveCore; when loading, the callers of those methods fill them.
            _listTemplatesByAbstractNumId = new Dictionary<int, ListTemplateWrapper>();
            _listWrappersById = new Dictionary<string, ListWrapper>();
            _listWrappersByNumId = new Dictionary<int, ListWrapper>();
        }

        #endregion //Constructor

        #region Base Class Overrides

        #region Initialize

		/// <summary>
		/// Registers the part managers with the <see cref="WordDocumentManager.OpcPackageManager"/>.
		/// </summary>
        public override void Initialize()
        {
            base.Initialize();

			// Every part handler the package may contain is registered here, after
			// base.Initialize(), so that parts of those types go through these managers.
			this.RegisterPartManagerPrototype(RichTextCorePropertiesPartManager.Instance, true);
			this.RegisterPartManagerPrototype(RichTextDocumentPartManager.Instance, true);
			this.RegisterPartManagerPrototype(RichTextExtendedPropertiesPartManager.Instance, true);
			this.RegisterPartManagerPrototype(RichTextNumberingPartManager.Instance, true);
			this.RegisterPartManagerPrototype(RichTextSettingsPartManager.Instance, true);
			this.RegisterPartManagerPrototype(RichTextStylesPartManager.Instance, true);
			this.RegisterPartManagerPrototype(RichTextThemePartManager.DocumentInstance, true);
        }

        #endregion // Initialize

        #region OnUnsupportedContentDetected

        /// <summary>
        /// Called when the current manager detects unsupported content in the OPC package being processed.
        /// </summary>
        public override void OnUnsupportedContentDetected()
        {
            // The flag is set before the base handler runs, so it is already recorded whatever the
            // base call does next.
            DocumentRootNode.HasUnsupportedContent = true;

            base.OnUnsupportedContentDetected();
        }

        #endregion // OnUnsupportedContentDetected

        #region SaveCore

        /// <summary>
        /// Begins writing the OPC package represented by the associated <see cref="M:Synetors.Documents.OfficeOpenXml.Core.OpcPackageManagerBase.Save" /> method.
        /// </summary>
        /// <returns>A work item object that should be used by the caller to then add additional work to. The caller 
        /// will return the new work item object.</returns>
        protected override WorkItem SaveCore()
        {
            // Layout metrics are checked before list information is collected and any part is
            // created, so the parts are written from a verified model.
            _documentRootNode.VerifyLayoutMetrics();

            // This fills the backing fields of ListWrappers and ListTemplateWrappers. Until
            // SaveCore runs, both properties return null.
            SerializationUtilities.GetListInformation(_documentRootNode, out _listWrappers, out _listTemplateWrappers);

            // Both sequences come from the same call, so when the document has no lists and no
            // templates, no ids are assigned and the lookup tables stay empty. GetListWrapper and
            // GetListTemplateWrapper then return null for every id.
            if (_listWrappers.Any() || _listTemplateWrappers.Any())
            {
                // abstractNumId starts at 0 and follows the order of _listTemplateWrappers. With
                // three templates, the ids are 0, 1 and 2 in enumeration order.
                int abstractNumId = 0;

                // Templates get their ids before lists. This keeps every abstractNumId in place
                // before the list wrappers are numbered.
                foreach (ListTemplateWrapper listTemplateWrapper in _listTemplateWrappers)
                {
                    CacheListTemplate(listTemplateWrapper, abstractNumId++);
                }

                // numId starts at 1, not 0, because GetListId and GetListNumId treat 0 as "no
                // list". With two lists, the first gets numId 1 and the second gets 2.
                int numId = 1;
                foreach (ListWrapper listWrapper in _listWrappers)
                {
                    CacheList(listWrapper, numId++);
                }
            }

            // Do NOT change the order in which these parts will be saved since it will affect compatibility
            // with Word 2007. If you have to change the save order, then please work to try to make everything
            // resave-able in Word 2007 afterwards.

            return
                CreatePart(RichTextExtendedPropertiesPartManager.Instance, null).Then(() =>
                CreatePart(RichTextCorePropertiesPartManager.Instance, null).Then(() =>
                CreatePart(RichTextDocumentPartManager.Instance, _documentRootNode, null)));
        }

        #endregion // SaveCore

        #endregion // Base Class Overrides

        #region Public Methods

        #region CacheList

        /// <summary>
        /// Adds the specified list wrapper, including an associated <paramref name="numId"/>,
        /// to the document context to enable cross-references as part of the serialization/deserialization process.
        /// </summary>
        /// <param name="listWrapper">A container that will associate a <see cref="List"/> with a <see cref="ListFormat"/>.</param>
        /// <param name="numId">
        /// An ordinal value associated with the specified <paramref name="listWrapper"/>
        /// that directly corresponds to the 'numId' attribute of a 'num' Open XML element.
        /// </param>
        public void CacheList(ListWrapper listWrapper, int numId)
        {
            // The numId is stored on the wrapper as well as used as the key, so a lookup by Id can
            // return it without a reverse search.
            listWrapper.NumId = numId;

            // The indexer overwrites any earlier entry. Caching a second wrapper under the same
            // numId replaces the first one for numId lookups, though the first may still be
            // reachable by its Id.
            _listWrappersByNumId[numId] = listWrapper;

            // Lists without an Id are indexed only by numId.
            if (listWrapper.List.Id != null)
            {
                // A duplicate Id replaces the earlier wrapper. GetListNumId then returns the numId
                // of the list cached last.
                _listWrappersById[listWrapper.List.Id] = listWrapper;
            }
        }

        #endregion // CacheList

        #region CacheListTemplate

        /// <summary>
        /// Adds the specified list template wrapper, including an associated <paramref name="abstractNumId"/>,
        /// to the document context to enable cross-references as part of the serialization/deserialization process.
        /// </summary>
        /// <param name="listTemplateWrapper">A container that will associate a <see cref="ListTemplate"/> with a collection of <see cref="ListTemplateLevel"/> instances.</param>
        /// <param name="abstractNumId">
        /// An ordinal value associated with the specified <paramref name="listTemplateWrapper"/>
        /// that directly corresponds to the 'abstractNumId' attribute of an 'abstractNum' Open XML element.
        /// </param>
        public void CacheListTemplate(ListTemplateWrapper listTemplateWrapper, int abstractNumId)
        {
            listTemplateWrapper.AbstractNumId = abstractNumId;

            // Overwrites any template cached earlier under the same abstractNumId.
            _listTemplatesByAbstractNumId[abstractNumId] = listTemplateWrapper;
        }

        #endregion // CacheListTemplate

        #region GetCustomListStyleName

        /// <summary>
        /// Gets a custom style name for a custom list using the current list number or bullet list number.
        /// </summary>
        /// <param name="isBulletList"><c>True</c> if the custom list style name is being generated for a bulleted list; otherwise <c>false</c>.</param>
        /// <returns>A generated name for a custom list style.</returns>
        public string GetCustomListStyleName(bool isBulletList)
        {
            if (isBulletList)
            {
                // The counter increases only when a name is produced. Separate counters for
                // bullets and numbered lists give "Custom Bullet 1" and "Custom List 1" side by
                // side, and neither resets while the manager lives.
                return String.Format("Custom Bullet {0}", _nextCustomBulletNumber++);
            }

            return String.Format("Custom List {0}", _nextCustomListNumber++);
        }

        #endregion // GetCustomListStyleName        

        #region GetListId

        /// <summary>
        /// Gets the ID of the list corresponding to the specified <paramref name="numId"/>.
        /// </summary>
        /// <param name="numId">The ID of the list for which the ListID is to be retrieved.</param>
        /// <returns>The ID of the list with the specified ID.</returns>
        public string GetListId(int numId)
        {
            // numId 0 means "no list". It maps to an empty string, which is different from the
            // null returned for an unknown numId. CacheList is never called with 0 in SaveCore, so
            // the two results stay distinct.
            if (numId == 0)
            {
                return String.Empty;
            }

            ListWrapper listWrapper = GetListWrapper(numId);

            // A cached list whose Id is null also returns null, so a null result does not by
            // itself mean the numId is uncached.
            return listWrapper != null
                ? listWrapper.List.Id
                : null;
        }

        #endregion // GetListId

        #region GetListNumId

        /// <summary>
        /// Gets the NUM ID of the list corresponding to the specified <paramref name="listId"/>.
        /// </summary>
        /// <param name="listId">The ID of the list for which the NumId is to be retrieved.</param>
        /// <returns>
        /// <para class="body">
        /// The ordinal value of the 'numId' attribute of the Open XML element 'num' corresponding to the specified <paramref name="listId"/>.
        /// </para>
        /// <para class="body">
        /// This method may return <c>null</c> if the <paramref name="listId"/> argument is a null string or no such list exists.
        /// </para>
        /// </returns>
        public int? GetListNumId(string listId)
        {
            // A null id means there is no list reference at all. It returns null, the same result
            // as an id that is not cached, and it never returns 0.
            if (listId == null)
            {
                return null;
            }

            // The empty string is the counterpart of numId 0 in GetListId, so an empty id maps
            // back to 0 rather than to a lookup.
            if (listId.Length == 0)
            {
                return 0;
            }

            ListWrapper listWrapper;

            // Only lists cached with a non-null Id can be found here. A list without an Id has a
            // numId but cannot be reached by id.
            if (_listWrappersById.TryGetValue(listId, out listWrapper))
            {
                return listWrapper.NumId;
            }

            return null;
        }

        #endregion // GetListNumId

        #region GetListTemplateWrapper

        /// <summary>
        /// Gets the ListTemplateWrapper corresponding to the specified abstractNumId.
        /// </summary>
        /// <param name="abstractNumId">The ID of the list template for which the ListTemplateWrapper is to be retrieved.</param>
        /// <returns>
        /// The <see cref="ListTemplateWrapper" /> element with the specified abstractNumId
        /// or <c>null</c> if no wrapper exists for the specified ID.
        /// </returns>
        public ListTemplateWrapper GetListTemplateWrapper(int abstractNumId)
        {
            ListTemplateWrapper listTemplateWrapper;
            
            return _listTemplatesByAbstractNumId.TryGetValue(abstractNumId, out listTemplateWrapper)
                ? listTemplateWrapper
                : null;
        }

        #endregion // GetListTemplateWrapper

        #region GetListWrapper

        /// <summary>
        /// Gets the ListWrapper instance corresponding to the specified numId.
        /// </summary>
        /// <param name="numId">The ID of the list for which the ListWrapper is to be retrieved.</param>
        /// <returns>
        /// The <see cref="ListWrapper" /> element with the specified numId
        /// or <c>null</c> if no wrapper exists for the specified ID.
        /// </returns>
        public ListWrapper GetListWrapper(int numId)
        {
            ListWrapper listWrapper;

            return _listWrappersByNumId.TryGetValue(numId, out listWrapper) 
                ? listWrapper 
                : null;
        }

        #endregion // GetListWrapper
        
        #endregion // Public Methods

        #region Public Properties

        #region AssociatedDocument

        /// <summary>
        /// Gets the document with which the document object model is to be associated.
        /// </summary>
        public RichTextDocument AssociatedDocument
        {
            get { return _associatedDocument; }
        }

        #endregion // AssociatedDocument

        #region DocumentRootNode

        /// <summary>
        /// Gets the <see cref="DocumentRootNode" /> instance being manipulated by the current manager.
        /// </summary>
        public DocumentRootNode DocumentRootNode
        {
            get { return _documentRootNode; }
        }

        #endregion // DocumentRootNode

        #region IsLastParagraphMissingParagraphMark

        /// <summary>
        /// Gets or sets a value indicating whether the last paragraph is missing a paragraph mark.
        /// </summary>
        public bool IsLastParagraphMissingParagraphMark { get; set; }

        #endregion // IsLastParagraphMissingParagraphMark

        #region ListTemplateWrappers

        /// <summary>
        /// Gets a read-only collection of <see cref="ListTemplateWrapper"/> instances represented by the current document.
        /// </summary>
        public IEnumerable<ListTemplateWrapper> ListTemplateWrappers
        {
            get { return _listTemplateWrappers; }
        }

        #endregion // ListTemplateWrappers

        #region ListWrappers

        /// <summary>
        /// Gets a read-only collection of <see cref="ListWrapper" /> instances represented by the current document.
        /// </summary>
        public IEnumerable<ListWrapper> ListWrappers
        {
            get { return _listWrappers; }
        }

        #endregion // ListWrappers

        #endregion // Public Properties
    }
}
