/*
 * Reads and writes the extended-properties XML part of a rich-text Word package through a single
 * shared instance. Loading runs through callbacks registered per qualified element name: the
 * Properties callback makes sure the root node has a DocumentProperties object and pushes it onto
 * the part manager's context stack, and the Manager and Company callbacks then store their text
 * into it. All other elements are read and their values dropped, so saving writes fixed defaults
 * for them, plus Manager and Company when present.
 */
using System;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    internal sealed class RichTextExtendedPropertiesPartManager : ExtendedPropertiesPartManager
    {
        #region Constants

        /// <summary>
        /// Only these defaults are ever written on save; loaded values for the same elements are
        /// read but never kept.
        /// </summary>
        private const string DefaultApplicationValue = "Microsoft Office Word";
        private const string DefaultAppVersionValue = "14.0000";
        private const int DefaultDocSecurityValue = 0;
        private const bool DefaultHyperlinksChangedValue = false;
        private const bool DefaultLinksUpToDateValue = false;
        private const bool DefaultScaleCropValue = false;
        private const bool DefaultSharedDocValue = false;

        #endregion //Constants

        #region Constructors

        /// <summary>
        /// Private so that Instance is the only object; the callbacks are static and get all
        /// document state through their partManager argument, which lets one instance serve every
        /// document.
        /// </summary>
        private RichTextExtendedPropertiesPartManager()
        {
            // Each key is the extended-properties namespace joined with an element's local name,
            // so only elements in that namespace reach these callbacks.
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/AppVersion", LoadAppVersionElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Application", LoadApplicationElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Company", LoadCompanyElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/DocSecurity", LoadDocSecurityElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/HyperlinksChanged", LoadHyperlinksChangedElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/LinksUpToDate", LoadLinksUpToDateElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Manager", LoadManagerElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Properties", LoadPropertiesElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/ScaleCrop", LoadScaleCropElement);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/officeDocument/extendedProperties/SharedDoc", LoadSharedDocElement);
        }

        #endregion //Constructors

        #region Base class overrides

        /// <summary>
        /// Emits the elements in a fixed order. Each Write helper leaves its element open, so a
        /// WriteEndElement must follow it; dropping one would nest the next element inside the
        /// previous one.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            DocumentRootNode docRootNode = this.WordDocumentManager.DocumentRootNode;
            DocumentProperties docProps = docRootNode.DocumentProperties;

            // <Properties>
            OfficeDocumentExtendedProperties.WritePropertiesElement(this);

            // <Application>...</Application>
            OfficeDocumentExtendedProperties.WriteApplicationElement(this, DefaultApplicationValue);
            // Closes Application; every value write below is paired with an end element the same
            // way.
            this.XmlWriteManager.WriteEndElement();

            // <DocSecurity>...</DocSecurity>
            OfficeDocumentExtendedProperties.WriteDocSecurityElement(this, DefaultDocSecurityValue);
            this.XmlWriteManager.WriteEndElement();

            // <ScaleCrop>...</ScaleCrop>
            OfficeDocumentExtendedProperties.WriteScaleCropElement(this, DefaultScaleCropValue);
            this.XmlWriteManager.WriteEndElement();

            // With no DocumentProperties on the root, both Manager and Company are left out and
            // only the defaults are written.
            if (docProps != null)
            {
                // <Manager>...</Manager>
                if (!string.IsNullOrWhiteSpace(docProps.Manager))
                {
                    OfficeDocumentExtendedProperties.WriteManagerElement(this, docProps.Manager.Trim());
                    this.XmlWriteManager.WriteEndElement();
                }

                // <Company>...</Company>
                if (!string.IsNullOrEmpty(docProps.Company))
                {
                    OfficeDocumentExtendedProperties.WriteCompanyElement(this, docProps.Company);
                    this.XmlWriteManager.WriteEndElement();
                }
            }
            
            // <LinksUpToDate>...</LinksUpToDate>
            OfficeDocumentExtendedProperties.WriteLinksUpToDateElement(this, DefaultLinksUpToDateValue);
            this.XmlWriteManager.WriteEndElement();

            // <SharedDoc>...</SharedDoc>
            OfficeDocumentExtendedProperties.WriteSharedDocElement(this, DefaultSharedDocValue);
            this.XmlWriteManager.WriteEndElement();

            // <HyperlinksChanged>...</HyperlinksChanged>
            OfficeDocumentExtendedProperties.WriteHyperlinksChangedElement(this, DefaultHyperlinksChangedValue);
            this.XmlWriteManager.WriteEndElement();

            // <AppVersion>...</AppVersion>
            OfficeDocumentExtendedProperties.WriteAppVersionElement(this, DefaultAppVersionValue);
            this.XmlWriteManager.WriteEndElement();

            // </Properties>
            this.XmlWriteManager.WriteEndElement();

            return null;
        }

        #endregion //Base class overrides

        #region Methods

            #region Deserialization

        private static void LoadAppVersionElement(XmlPartManagerBase partManager)
        {
            // The value is read and discarded, so a loaded AppVersion is replaced by
            // DefaultAppVersionValue on the next save.
            string value; OfficeDocumentExtendedProperties.ReadAppVersionElement(partManager, out value);
        }

        private static void LoadApplicationElement(XmlPartManagerBase partManager)
        {
            string value; OfficeDocumentExtendedProperties.ReadApplicationElement(partManager, out value);
        }

        private static void LoadCompanyElement(XmlPartManagerBase partManager)
        {
            // The object is the one LoadPropertiesElement pushed onto the context stack, so the
            // Properties element must be loaded before this one to have an effect.
            DocumentProperties docProperties = partManager.ContextStack.Get<DocumentProperties>();
            // Without a DocumentProperties on the stack, the Company value is not read and is
            // lost.
            if (docProperties == null /* SAFETY CHECK */)
                return;

            string value; OfficeDocumentExtendedProperties.ReadCompanyElement(partManager, out value);
            docProperties.Company = value;
        }

        private static void LoadDocSecurityElement(XmlPartManagerBase partManager)
        {
            // DocSecurity, HyperlinksChanged, LinksUpToDate, ScaleCrop and SharedDoc values are
            // likewise read and dropped; save writes the constants instead.
            int value; OfficeDocumentExtendedProperties.ReadDocSecurityElement(partManager, out value);
        }

        private static void LoadHyperlinksChangedElement(XmlPartManagerBase partManager)
        {
            bool value; OfficeDocumentExtendedProperties.ReadHyperlinksChangedElement(partManager, out value);
        }

        private static void LoadLinksUpToDateElement(XmlPartManagerBase partManager)
        {
            bool value; OfficeDocumentExtendedProperties.ReadLinksUpToDateElement(partManager, out value);
        }

        private static void LoadManagerElement(XmlPartManagerBase partManager)
        {
            DocumentProperties docProperties = partManager.ContextStack.Get<DocumentProperties>();
            // Same guard as for Company: with no DocumentProperties on the stack, the Manager
            // value is not read or kept.
            if (docProperties == null)
                return;

            string value; OfficeDocumentExtendedProperties.ReadManagerElement(partManager, out value);
            // Stored as read, untrimmed; trimming happens only on save.
            docProperties.Manager = value;
        }

        /// <summary>
        /// Runs for the root Properties element and sets up the context that the Company and
        /// Manager loaders read from.
        /// </summary>
        private static void LoadPropertiesElement(XmlPartManagerBase partManager)
        {
            RichTextWordDocumentManager wordDocManager = GetWordDocumentManager(partManager);
            DocumentRootNode docRootNode = wordDocManager.DocumentRootNode;

            // Reuses a DocumentProperties object already on the root, so values set on it earlier
            // are kept; a new one is created only when none exists.
            if (docRootNode.DocumentProperties == null)
                docRootNode.DocumentProperties = new DocumentProperties();

            // Company and Manager get this object from the context stack with ContextStack.Get.
            partManager.ContextStack.Push(docRootNode.DocumentProperties);
        }

        private static void LoadScaleCropElement(XmlPartManagerBase partManager)
        {
            bool value; OfficeDocumentExtendedProperties.ReadScaleCropElement(partManager, out value);
        }

        private static void LoadSharedDocElement(XmlPartManagerBase partManager)
        {
            bool value; OfficeDocumentExtendedProperties.ReadSharedDocElement(partManager, out value);
        }

            #endregion //Deserialization

        #endregion //Methods

        #region Properties

        public RichTextWordDocumentManager WordDocumentManager
        {
            get { return GetWordDocumentManager(this); }
        }

            #region Misc

        /// <summary>
        /// A direct cast, so it throws InvalidCastException when the part manager belongs to a
        /// document manager of another type.
        /// </summary>
        private static RichTextWordDocumentManager GetWordDocumentManager(XmlPartManagerBase partManager)
        {
            return (RichTextWordDocumentManager)partManager.DocumentManager;
        }

            #endregion //Misc

        #endregion //Properties

        #region Static Instances

        /// <summary>
        /// Built once, which registers the load callbacks once for all documents.
        /// </summary>
        public static readonly RichTextExtendedPropertiesPartManager Instance = new RichTextExtendedPropertiesPartManager();

        #endregion //Static Instances
    }
}
