namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;
    using Synetors.Documents.Core;

    /// <summary>
    /// Base of the part managers whose part is XML. Save opens an XmlWriter on the part's stream,
    /// wraps it in the XmlWriteManager the subclass writes through, and lets SaveCore write the
    /// content.
    /// </summary>
    internal abstract class XmlPartManagerBase : PartManagerBase
    {
        private XmlWriteManager _xmlWriteManager;

        public XmlWriteManager XmlWriteManager
        {
            get { return _xmlWriteManager; }
        }

        public override WorkItem Save(object context)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = false };

            using (XmlWriter writer = XmlWriter.Create(this.PartStream, settings))
            {
                _xmlWriteManager = new XmlWriteManager(this, writer);
                this.SaveCore(context).ExecuteSynchronously();
            }

            _xmlWriteManager = null;
            return null;
        }

        /// <summary>
        /// Writes the part's XML through XmlWriteManager.
        /// </summary>
        protected abstract WorkItem SaveCore(object context);

        /// <summary>
        /// The reader the part is read with; overrides read markup that is not well-formed XML.
        /// </summary>
        protected virtual XmlReader CreateXmlReader()
        {
            return XmlReader.Create(this.PartStream);
        }

        /// <summary>
        /// Gives the part manager the chance to write a round-tripped element itself. The default
        /// writes nothing, so the element is written as it was read.
        /// </summary>
        internal virtual OverwriteRoundTripDataResult TryOverwriteRoundTripData(UnknownElementCache elementData, Stack<UnknownElementCache> ancestors)
        {
            return OverwriteRoundTripDataResult.NothingWritten;
        }
    }
}

namespace Synetors.Documents.OfficeOpenXml.Core
{
    using System;
    using System.Collections.Generic;
    using Synetors.Documents.Core;

    /// <summary>
    /// An XML namespace of the format, with its URI in each conformance class and its usual prefix.
    /// </summary>
    internal abstract class XmlNamespaceDefinitionBase
    {
        public abstract string GetNamespaceUri(ST_ConformanceClass conformance);

        public abstract string NamespacePrefix { get; }
    }

    /// <summary>
    /// One mc:Choice of an mc:AlternateContent element: the namespaces a consumer must understand
    /// to take it, and the writer of its content.
    /// </summary>
    internal class AlternateContentChoice
    {
        public AlternateContentChoice(IEnumerable<XmlNamespaceDefinitionBase> requiredNamespaces, Func<WorkItem> choiceContent)
        {
            this.RequiredNamespaces = requiredNamespaces;
            this.ChoiceContent = choiceContent;
        }

        public IEnumerable<XmlNamespaceDefinitionBase> RequiredNamespaces { get; private set; }

        public Func<WorkItem> ChoiceContent { get; private set; }
    }

    /// <summary>
    /// What TryOverwriteRoundTripData wrote of a round-tripped element.
    /// </summary>
    internal enum OverwriteRoundTripDataResult
    {
        NothingWritten,
        ElementWritten,
        ElementAndDescendantsWritten
    }

    /// <summary>
    /// XML the reader did not understand, kept so it can be written back.
    /// </summary>
    internal class UnknownStructure
    {
        public UnknownElementCache RootElement { get; set; }
    }

    /// <summary>
    /// One element of kept XML, with its attributes, text and children.
    /// </summary>
    internal class UnknownElementCache
    {
        private readonly List<AttributeValue> _attributes = new List<AttributeValue>();
        private readonly List<UnknownElementCache> _children = new List<UnknownElementCache>();

        public QualifiedNameInfo ElementName { get; set; }

        public string Value { get; set; }

        public List<AttributeValue> Attributes { get { return _attributes; } }

        public bool HasAttributes { get { return _attributes.Count > 0; } }

        public List<UnknownElementCache> Children { get { return _children; } }

        public bool HasChildren { get { return _children.Count > 0; } }
    }

    internal class AttributeValue
    {
        public QualifiedNameInfo AttributeName { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// A name as read: prefix, local name and namespace URI.
    /// </summary>
    internal class QualifiedNameInfo
    {
        public QualifiedNameInfo(string prefix, string localName, string namespaceUri)
        {
            this.Prefix = prefix;
            this.LocalName = localName;
            this.NamespaceURI = namespaceUri;
        }

        public string Prefix { get; private set; }

        public string LocalName { get; private set; }

        public string NamespaceURI { get; private set; }

        /// <summary>
        /// The same name with its namespace in the document's conformance class.
        /// </summary>
        public QualifiedNameInfo ToCurrentConformance(OfficeDocumentManager documentManager)
        {
            XmlNamespaceDefinitionBase definition = documentManager.GetNamespaceDefinition(this.NamespaceURI);
            if (definition == null)
                return this;

            return new QualifiedNameInfo(this.Prefix, this.LocalName, definition.GetNamespaceUri(documentManager.Conformance));
        }
    }
}

namespace Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    using System.Collections.Generic;
    using System.Linq;
    using Synetors.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// The markup compatibility namespace (mc:), the same in both conformance classes.
    /// </summary>
    internal sealed class MarkupCompatibility2006 : XmlNamespaceDefinitionBase
    {
        internal const string Namespace = "http://schemas.openxmlformats.org/markup-compatibility/2006";

        private MarkupCompatibility2006()
        {
        }

        public override string GetNamespaceUri(ST_ConformanceClass conformance)
        {
            return Namespace;
        }

        public override string NamespacePrefix
        {
            get { return "mc"; }
        }

        public static readonly MarkupCompatibility2006 Instance = new MarkupCompatibility2006();

        public static void WriteAlternateContentElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(Namespace + "/AlternateContent");
        }

        /// <summary>
        /// Opens an mc:Choice whose Requires attribute lists the prefixes of the required namespaces.
        /// </summary>
        public static void WriteChoiceElement(XmlPartManagerBase partManager, IEnumerable<XmlNamespaceDefinitionBase> requiredNamespaces)
        {
            XmlWriteManager writer = partManager.XmlWriteManager;
            writer.WriteStartElement(Namespace + "/Choice");
            writer.WriteAttributeLocal("Requires", string.Join(" ", requiredNamespaces.Select(ns => writer.LookupPrefix(ns))));
        }

        public static void WriteFallbackElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(Namespace + "/Fallback");
        }
    }
}
