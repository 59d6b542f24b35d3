/*
 * Reads and writes the core document properties part (title, author, dates, keywords and similar)
 * for the rich text Word document model. Loading is callback driven. The constructor maps each
 * element name to a loader. The loader for the root coreProperties element makes sure a
 * DocumentProperties exists and pushes it on the context stack, and each child loader fetches it
 * from there to set one property. Saving writes the root element, then each property that has a
 * value, then closes the root. It fills in dates and the last-modified-by name when none are
 * stored.
 */
using System;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
namespace Synetors.Documents.RichText.Docx.PartManagers
{
    internal sealed class RichTextCorePropertiesPartManager : Synetors.Documents.OfficeOpenXml.Core.PartManagers.CorePropertiesPartManager
    {


        /// <summary>
        /// The only instance; the constructor is private, so the callbacks are registered once per
        /// process.
        /// </summary>
        public static readonly RichTextCorePropertiesPartManager Instance = new RichTextCorePropertiesPartManager();

        /// <summary>
        /// Keys are namespace URI plus local name. Child loaders depend on the coreProperties
        /// callback having run first, because that callback pushes the DocumentProperties they look
        /// up.
        /// </summary>
        private RichTextCorePropertiesPartManager()
        {
            base.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/category", LoadCategoryElement);

            base.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/contentStatus", LoadContentStatusElement);

            base.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/coreProperties", LoadCorePropertiesElement);

            base.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/keywords", LoadKeywordsElement);

            base.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/lastModifiedBy", LoadLastModifiedByElement);

            base.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/creator", LoadCreatorElement);

            base.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/description", LoadDescriptionElement);

            base.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/subject", LoadSubjectElement);

            base.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/title", LoadTitleElement);

            base.RegisterOnElementLoadedCallback("http://purl.org/dc/terms/created", LoadCreatedElement);

            base.RegisterOnElementLoadedCallback("http://purl.org/dc/terms/modified", LoadModifiedElement);

        }

        protected override Synetors.Documents.Core.WorkItem SaveCore(object context)
        {
            // The cast inside WordDocumentManager requires this manager's DocumentManager to be a
            // RichTextWordDocumentManager.
            DocumentRootNode document = this.WordDocumentManager.DocumentRootNode;
            DocumentProperties documentProps = document.DocumentProperties;

            this.WriteCorePropertiesElement();
            // Both dates default to the current local time. They are replaced only by stored
            // values, so the created and modified elements are written on every save, even when
            // DocumentProperties is null. createdDate is nullable only so it can take
            // documentProps.Created directly.
            DateTime? createdDate = DateTime.Now;
            var lastModifiedDate = DateTime.Now;

            if (documentProps != null)
            {
                // The last-modified-by name falls back from the stored value, to the author, to
                // Environment.UserName. For example, a stored value of "  " with author " X "
                // writes "X", because the fallback author is trimmed when written.
                string lastModifiedByValue = documentProps.LastModifiedBy;

                // write the title
                //
                if (string.IsNullOrEmpty(documentProps.Title) == false)
                {
                    // Title and subject use IsNullOrEmpty, so whitespace-only values are still
                    // written. Author and lastModifiedBy use IsNullOrWhiteSpace and are trimmed.
                    this.WriteTitleElement(documentProps.Title);
                    this.XmlWriteManager.WriteEndElement();
                }

                // write the subject
                //
                if (string.IsNullOrEmpty(documentProps.Subject) == false)
                {
                    this.WriteSubjectElement(documentProps.Subject);
                    this.XmlWriteManager.WriteEndElement();
                }

                // write the creator element
                //
                if (string.IsNullOrWhiteSpace(documentProps.Author) == false)
                {
                    if (string.IsNullOrWhiteSpace(lastModifiedByValue))
                    {
                        lastModifiedByValue = documentProps.Author;
                    }

                    this.WriteCreatorElement(documentProps.Author.Trim());
                    this.XmlWriteManager.WriteEndElement();
                }

                if (string.IsNullOrEmpty(documentProps.Keywords) == false)
                {
                    // Keywords go in the second argument with null as the first.
                    // LoadKeywordsElement reads back the matching second out value.
                    this.WriteKeywordsElement(null, documentProps.Keywords);
                    this.XmlWriteManager.WriteEndElement();
                }

                // write the description
                //
                if (string.IsNullOrEmpty(documentProps.Comments) == false)
                {
                    this.WriteDescriptionElement(documentProps.Comments);
                    this.XmlWriteManager.WriteEndElement();
                }


                // This fallback runs only when DocumentProperties exists. With no properties, no
                // lastModifiedBy element is written at all.
                if (string.IsNullOrWhiteSpace(lastModifiedByValue))
                {
                    lastModifiedByValue = Environment.UserName;
                }

                // Tested again because Environment.UserName itself can be empty.
                if (string.IsNullOrWhiteSpace(lastModifiedByValue) == false)
                {
                    // write lastModifiedBy
                    //
                    this.WriteLastModifiedByElement(lastModifiedByValue.Trim());
                    this.XmlWriteManager.WriteEndElement();
                }

                // Stored dates, when present, replace the DateTime.Now defaults.
                if (documentProps.Created.HasValue)
                    createdDate = documentProps.Created;

                if (documentProps.LastModified.HasValue)
                    lastModifiedDate = documentProps.LastModified.Value;
            }


            // write the 'created' date
            //
            this.WriteCreatedElement((DateTime)createdDate);
            // The cast on createdDate cannot fail: it starts non-null and is replaced only by a
            // value whose HasValue is true.
            this.XmlWriteManager.WriteEndElement();


            // write the 'modified' date
            //
            this.WriteModifiedElement((DateTime)lastModifiedDate);
            this.XmlWriteManager.WriteEndElement();

            // Category and status are written after the two dates, so their place in the output
            // follows that order.
            if (documentProps != null)
            {
                // write the category
                //
                if (string.IsNullOrEmpty(documentProps.Category) == false)
                {
                    this.WriteCategoryElement(documentProps.Category);
                    this.XmlWriteManager.WriteEndElement();
                }

                // write the status
                //
                if (string.IsNullOrEmpty(documentProps.Status) == false)
                {
                    this.WriteContentStatusElement(documentProps.Status);
                    this.XmlWriteManager.WriteEndElement();
                }
            }


            // Closes the coreProperties element opened by WriteCorePropertiesElement at the start
            // of SaveCore.
            this.XmlWriteManager.WriteEndElement();

            // No follow-up work item is returned.
            return null;
        }

        #region Loading

        private static void LoadCategoryElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // When no DocumentProperties is on the context stack, the loader returns without
            // reading the element, so the value is dropped.
            DocumentProperties docprops = partManager.ContextStack.Get<DocumentProperties>();
            if (docprops == null) return;
            
            string data;
            partManager.ReadCategoryElement(out data);
            docprops.Category = data;
        }
        
        private static void LoadContentStatusElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            DocumentProperties docprops = partManager.ContextStack.Get<DocumentProperties>();
            if (docprops == null) return;
            
            string data;
            partManager.ReadContentStatusElement(out data);
            docprops.Status = data;
        }
        
        private static void LoadCorePropertiesElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // An existing DocumentProperties is reused, not replaced, so child elements overwrite
            // only the properties they carry. Pushing it makes it the object that every child
            // loader's Get call finds.
            var documentRootNode = GetWordDocumentManager(partManager).DocumentRootNode;

            // we have to have DocumentProperties to start
            if (documentRootNode.DocumentProperties == null)
                documentRootNode.DocumentProperties = new DocumentProperties();

            partManager.ContextStack.Push(documentRootNode.DocumentProperties);
        }

        private static void LoadCreatedElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            DocumentProperties docprops = partManager.ContextStack.Get<DocumentProperties>();
            if (docprops == null) return;
            
            System.DateTime data;
            // The created element is read straight into a DateTime and stored without conversion.
            partManager.ReadCreatedElement(out data);
            docprops.Created = data;
        }

        private static void LoadCreatorElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            DocumentProperties docprops = partManager.ContextStack.Get<DocumentProperties>();
            if (docprops == null) return;
            
            string data;
            partManager.ReadCreatorElement(out data);
            docprops.Author = data;
        }

        private static void LoadDescriptionElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            DocumentProperties docprops = partManager.ContextStack.Get<DocumentProperties>();
            if (docprops == null) return;
            
            string data;
            partManager.ReadDescriptionElement(out data);
            docprops.Comments = data;
        }
        
        private static void LoadKeywordsElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            DocumentProperties docprops = partManager.ContextStack.Get<DocumentProperties>();
            if (docprops == null) return;
            
            string data, ignored;
            partManager.ReadKeywordsElement(out data, out ignored);
            // The second out value is stored, not data. That is the argument position in which
            // SaveCore writes the keywords, so saved keywords load back into the same property.
            docprops.Keywords = ignored;
        }
        
        private static void LoadLastModifiedByElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            DocumentProperties docprops = partManager.ContextStack.Get<DocumentProperties>();
            if (docprops == null) return;
            
            string data;
            partManager.ReadLastModifiedByElement(out data);
            docprops.LastModifiedBy = data;
        }

        private static void LoadModifiedElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            DocumentProperties docprops = partManager.ContextStack.Get<DocumentProperties>();
            if (docprops == null) return;
            
            System.DateTime data;
            partManager.ReadModifiedElement(out data);
            // Loading the modified date sets LastModified, which SaveCore later prefers over
            // DateTime.Now.
            docprops.LastModified = data;
        }
        
        private static void LoadSubjectElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            DocumentProperties docprops = partManager.ContextStack.Get<DocumentProperties>();
            if (docprops == null) return;
            
            string data;
            partManager.ReadSubjectElement(out data);
            docprops.Subject = data;
        }
        
        private static void LoadTitleElement(Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            DocumentProperties docprops = partManager.ContextStack.Get<DocumentProperties>();
            if (docprops == null) return;
            
            string data;
            partManager.ReadTitleElement(out data);
            docprops.Title = data;
        }
        #endregion


        public RichTextWordDocumentManager WordDocumentManager
        {
            // Resolves the manager through the same static helper the loaders use, so instance and
            // callback code see the same document.
            get { return GetWordDocumentManager(this); }
        }

        private static RichTextWordDocumentManager GetWordDocumentManager(XmlPartManagerBase partManager)
        {
            // This is a direct cast, so an InvalidCastException is thrown if the part is attached
            // to any other kind of document manager.
            return (RichTextWordDocumentManager)partManager.DocumentManager;
        }
    }
}
