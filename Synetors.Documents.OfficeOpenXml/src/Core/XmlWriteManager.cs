/*
 * Wraps an XmlWriter for one XML part. It translates names given as a namespace URI and a local
 * name, joined by a final slash, into the prefix, local name and namespace the writer needs for
 * the document's conformance class. Namespace declarations flagged as ignorable are queued. The
 * next start, end, text or raw write flushes them as a markup-compatibility Ignorable attribute
 * while the start tag is still open. On top of this, it writes AlternateContent blocks, replays
 * round-tripped unknown markup through the part manager's overwrite hook, and writes the XML
 * declaration.
 */
namespace Synetors.Documents.OfficeOpenXml.Core {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using System.IO.Packaging;
    using System.IO;
    using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
    using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Synetors.Documents.Core;

    internal class XmlWriteManager {
        // Prefixes to be listed in the Ignorable attribute, space delimited
        private readonly List<string> _ignorablePrefixes;

        /// <summary>
        /// Supplies the conformance class and the strict-to-transitional namespace mapping, which
        /// are read on each call.
        /// </summary>
        private readonly OfficeDocumentManager _documentManager;

        private readonly XmlPartManagerBase _partManager;
        private readonly XmlWriter _writer;

        // Constructor
        public XmlWriteManager(XmlPartManagerBase partManager, XmlWriter writer) {
            _ignorablePrefixes = new List<string>();

            _documentManager = partManager.DocumentManager;
            _partManager = partManager;
            _writer = writer;
        }

        /// <summary>
        /// Returns the prefix the writer has in scope for the namespace URI used by the current
        /// conformance, or null if none is declared.
        /// </summary>
        public string LookupPrefix(XmlNamespaceDefinitionBase namespaceDefinition) {
            return _writer.LookupPrefix(namespaceDefinition.GetNamespaceUri(_documentManager.Conformance));
        }



        /// <summary>
        /// Example: ".../spreadsheetml/2006/main/sheetData" splits at the last slash into the
        /// namespace ".../spreadsheetml/2006/main" and the local name "sheetData". A name with no
        /// slash yields an empty prefix rather than null, so a default prefix passed to
        /// WriteStartElement is not applied to it.
        /// </summary>
        private void ParseQualifiedName(string strictQualifiedName, out string prefix, out string localName, out string namespaceName) {
            int slashPosition = strictQualifiedName.LastIndexOf('/');

            if (slashPosition < 0) {
                localName = strictQualifiedName;
                namespaceName = "";
                prefix = string.Empty;
            } else {
                localName = strictQualifiedName.Substring(slashPosition + 1);
                namespaceName = strictQualifiedName.Substring(0, slashPosition);

                // Replace the namespace name if not strict 
                // This is NOT necessary when reading in markup, but IS necessary when we create custom part that has a different conformance from document if not strict
                if (_documentManager.Conformance != ST_ConformanceClass.strict) {
                    // For non-strict documents, the strict namespace is swapped for its
                    // counterpart when the document manager has a definition for it; unknown
                    // namespaces are kept as given.
                    var legacyCompliantNs = _documentManager.GetNamespaceDefinition(namespaceName);

                    if (legacyCompliantNs != null)
                        namespaceName = legacyCompliantNs.GetNamespaceUri(_documentManager.Conformance);
                }

                // We must obtain the prefix from XmlWriter, it maintains prefix used in XmlRead - last one for specified namespace wins
                prefix = _writer.LookupPrefix(namespaceName);

                // If we don't find the prefix by namespace we try the namespace URI with a trailing '/'
                if (string.IsNullOrEmpty(prefix)) {
                    // Retries with a trailing slash. When that form has a prefix in scope, the
                    // slashed URI is kept so the name matches that declaration. If neither form is
                    // found, the prefix is null.
                    var xmlNs = namespaceName + "/";

                    prefix = _writer.LookupPrefix(xmlNs);

                    if (!string.IsNullOrEmpty(prefix))
                        namespaceName = xmlNs;
                }
            }
        }

        #region Ignorable Attributes: Global State

        /// <summary>
        /// Called before every start tag, end tag, text or raw write, so the queued prefixes land
        /// on the element whose start tag is still open; once the writer moves past a start tag, no
        /// more attributes can be added to it. Example: declaring w14 and wp14 as ignorable yields
        /// Ignorable="w14 wp14".
        /// </summary>
        private void VerifyIgnorableAttribute() {
            if (_ignorablePrefixes.Count > 0) {
                // The markup-compatibility namespace itself is declared as not ignorable.
                WriteNamespaceDeclaration(MarkupCompatibility2006.Instance, false);
                WriteAttribute("http://schemas.openxmlformats.org/markup-compatibility/2006/Ignorable", string.Join(" ", _ignorablePrefixes));
                // Clearing the list keeps the attribute from being written again on later
                // elements.
                _ignorablePrefixes.Clear();
            }
        }
        #endregion

        #region Alternate Content

        public void WriteAlternateContentElement(IEnumerable<AlternateContentChoice> choices, Action fallbackContent = null, bool closeElement = true) {
            // Wraps the synchronous fallback action in a work item and runs the asynchronous
            // version to completion.
            WriteAlternateContentElementAsync(choices, fallbackContent == null ? null : (Func<WorkItem>)(() => WorkItem.Create(fallbackContent)), closeElement).ExecuteSynchronously();
        }

        public WorkItem WriteAlternateContentElementAsync(IEnumerable<AlternateContentChoice> choices, Func<WorkItem> fallbackContent = null, bool closeElement = true) {
            return Async.If(choices != null, () => {
                // Uses a set so that a namespace required by several choices is declared once;
                // only namespaces with no prefix in scope are collected.
                var namespacesToDeclare = new HashSet<XmlNamespaceDefinitionBase>();

                foreach (var choice in choices) {
                    foreach (var ns in choice.RequiredNamespaces.Where(n => LookupPrefix(n) == null))
                        namespacesToDeclare.Add(ns);
                }

                MarkupCompatibility2006.WriteAlternateContentElement(_partManager);

                // These are declared on the AlternateContent start tag before any Choice is
                // opened, so every Choice and its content has them in scope.
                foreach (var ns in namespacesToDeclare)
                    WriteNamespaceDeclaration(ns);

                return Async.ForEach(choices, choice => {
                    // Each choice opens a Choice element, runs its content and closes it before
                    // the next choice starts.
                    MarkupCompatibility2006.WriteChoiceElement(_partManager, choice.RequiredNamespaces);

                    return choice.ChoiceContent().Then(() => WriteEndElement());

                });
            }).Then(() => Async.If(fallbackContent != null, () => {
                // The fallback, when given, follows all choices inside the same AlternateContent
                // element.
                MarkupCompatibility2006.WriteFallbackElement(_partManager);

                return fallbackContent().Then(() => WriteEndElement());
            }).Then(() => {
                // With closeElement false, the AlternateContent element is left open for the
                // caller to add to and close.
                if (closeElement)
                    WriteEndElement();
            }));
        }
        #endregion

        #region Attributes

        public void WriteAttribute(string strictAttributeName, string value) {
            // A null value writes no attribute at all, so callers can pass optional values
            // directly.
            if(value == null)
                return;

            string prefix, localName, namespaceName;

            ParseQualifiedName(strictAttributeName, out prefix, out localName, out namespaceName);

            WriteAttribute(prefix, localName, namespaceName, value);
        }

        public void WriteAttribute(string prefix, string localName, string namespaceUri, string value) {
            _writer.WriteAttributeString(prefix, localName, namespaceUri, value);
        }

        public void WriteAttributeLocal(string localName, string value) {
            _writer.WriteAttributeString(localName, value);
        }

        #endregion
        #region Elements
        /// <summary>
        /// Flushes queued ignorable prefixes onto the still-open element before closing it.
        /// </summary>
        public void WriteEndElement() {
            VerifyIgnorableAttribute();
            _writer.WriteEndElement();
        }

        public void WriteStartElement(string strictAttributeName) {
            WriteStartElement(strictAttributeName, null);
        }

        public void WriteStartElement(string strictElementName, string defaultPrefix) {
            string prefix, localName, namespaceName;

            ParseQualifiedName(strictElementName, out prefix, out localName, out namespaceName);

            // The default prefix applies only when the lookup found no prefix, that is, when it
            // returned null.
            WriteStartElement(prefix ?? defaultPrefix, localName, namespaceName);
        }

        public void WriteStartElement(string prefix, string localName, string namespaceUri) {
            // Flushing first puts any pending Ignorable attribute on the parent element, not on
            // the new child.
            VerifyIgnorableAttribute();

            _writer.WriteStartElement(prefix, localName, namespaceUri);
        }

        public void WriteStartElementLocal(string localName) {
            // We don't "verify" ignorable attribute as can't use in markup
            _writer.WriteStartElement(localName);
        }

        #endregion
        #region Namespaces
        public void WriteNamespaceDeclaration(XmlNamespaceDefinitionBase namespaceDefinition, bool isIgnorable = false) {
            WriteNamespaceDeclaration(namespaceDefinition.NamespacePrefix, namespaceDefinition.GetNamespaceUri(_documentManager.Conformance), isIgnorable);
        }

        /// <summary>
        /// Writes an xmlns:prefix attribute on the open start tag, so it must come after
        /// WriteStartElement and before any content. A prefix flagged as ignorable is queued for
        /// the next flush.
        /// </summary>
        private void WriteNamespaceDeclaration(string namespacePrefix, string strictNamespaceUri, bool isIgnorable = false) {
            // Replace the namespace name if not strict
            var namespaceUri = strictNamespaceUri;

            if (_documentManager.Conformance != ST_ConformanceClass.strict) {
                var legacyCompliantNs = _documentManager.GetNamespaceDefinition(strictNamespaceUri);

                if (legacyCompliantNs != null)
                    namespaceUri = legacyCompliantNs.GetNamespaceUri(_documentManager.Conformance);
            }

            _writer.WriteAttributeString("xmlns", namespacePrefix, "http://www.w3.org/2000/xmlns/", namespaceUri);

            if (isIgnorable)
                _ignorablePrefixes.Add(namespacePrefix);
        }
        #endregion

        #region Unknown Data

        public void WriteRawXml(string xml) {
            VerifyIgnorableAttribute();
            _writer.WriteRaw(xml);
        }

        /// <summary>
        /// Flushes once up front, then walks the cached tree depth-first from its root.
        /// </summary>
        public void WriteUnknownStructure(UnknownStructure unknownStructure) {
            VerifyIgnorableAttribute();
            
            var ancestorStack = new Stack<UnknownElementCache>();

            WriteUnknownElement(unknownStructure.RootElement, ancestorStack);
        }

        private void WriteUnknownElement(UnknownElementCache elementData, Stack<UnknownElementCache> ancestorStack) {
            // The part manager may write replacement markup for this element; the ancestor stack
            // gives it the chain of cached parents.
            var overwriteResult = _partManager.TryOverwriteRoundTripData(elementData, ancestorStack);

            if (overwriteResult == OverwriteRoundTripDataResult.NothingWritten) {
                // Element and attribute names are converted to the document's current conformance
                // before they are written.
                var qualifiedName = elementData.ElementName.ToCurrentConformance(_documentManager);

                WriteStartElement(qualifiedName.Prefix, qualifiedName.LocalName, qualifiedName.NamespaceURI);

                if (elementData.HasAttributes) {
                    foreach (var attribute in elementData.Attributes) {
                        var attributeName = attribute.AttributeName.ToCurrentConformance(_documentManager);

                        WriteAttribute(attributeName.Prefix, attributeName.LocalName, attributeName.NamespaceURI, attribute.Value);
                    }
                }

                if (elementData.Value != null)
                    WriteValue(elementData.Value);
            }

            // For any result other than ElementAndDescendantsWritten, the children and the end tag
            // are still written here. Only NothingWritten also makes this method write the start
            // tag, attributes and text.
            if (overwriteResult != OverwriteRoundTripDataResult.ElementAndDescendantsWritten) {
                if (elementData.HasChildren) {
                    // The element is pushed before recursing and popped afterwards, so each child
                    // sees exactly its own ancestors.
                    ancestorStack.Push(elementData);

                    foreach (var childElement in elementData.Children) {
                        WriteUnknownElement(childElement, ancestorStack);
                    }

                    ancestorStack.Pop();
                }

                WriteEndElement();
            }
        }
        #endregion
        #region Value

        public void WriteValue(string value) {
            VerifyIgnorableAttribute();
            _writer.WriteString(value);
        }

        public void WriteXmlDeclaration(string version, string encoding, string standalone) {
            VerifyIgnorableAttribute();

            // Example: version "1.0", encoding "UTF-8" and an empty standalone give version="1.0"
            // encoding="UTF-8". An empty string drops its pseudo-attribute.
            var sb = new StringBuilder("version=\"" + version + "\"");

            if (encoding.Length > 0) {
                sb.Append(" encoding=\"");
                sb.Append(encoding);
                sb.Append("\"");
            }

            if (standalone.Length > 0) {
                sb.Append(" standalone=\"");
                sb.Append(standalone);
                sb.Append("\"");
            }

            string attributes = sb.ToString();

            // Written as a processing instruction named xml that carries the pseudo-attributes
            // built above.
            _writer.WriteProcessingInstruction("xml", attributes);
        }
        #endregion
    }
}
