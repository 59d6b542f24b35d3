/*
 * Rewrites a project's App.xaml so that the themes chosen on an ApplyThemePage are merged into its
 * application resources. Execute asks Visual Studio whether the file may be edited, loads it with
 * LINQ to XML and adds a namespace declaration for the theme elements to the root. It then
 * reorganizes Application.Resources into one ResourceDictionary whose MergedDictionaries holds
 * source-based dictionaries and ResourceWasher elements. Existing washers are matched to theme
 * files by the name that _themeName extracts, then reused or created and given the theme's wash
 * settings. The document is written back through SaveDocument only when AddTheme returned at least
 * one entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Synetors.ColorTuner.Messages;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using Synetors.Controls;
using Synetors.ColorTuner.EventAggregator;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Command class for applying the theme for a project.
    /// </summary>
    public class ApplyThemeCommand : CommandBase
    {
        /// <summary>
        /// Preferred prefix for the namespace declaration added to the root;
        /// EnsureNamespaceAttribute appends a digit when another attribute already uses it.
        /// </summary>
        private const string DefaultIgXmlnsPrefix = "ig";

        /// <summary>
        /// Captures the file name, without extension, of a path segment ending in .xaml,
        /// case-insensitively. The name cannot contain a dot, so for "Themes/Metro/Metro.Core.xaml"
        /// ThemeName is "Core". Existing washer sources and new theme files are both keyed by this
        /// value.
        /// </summary>
        private readonly Regex _themeName = new Regex(@"(?<ThemeName>[^\\/\.]+)\.xaml", RegexOptions.IgnoreCase);

        /// <summary>
        /// Retrieves if the command can be executed.
        /// </summary>
        /// <param name="parameter">Command data object to determine command availability.</param>
        /// <returns>True if the command can be executed, otherwise false.</returns>
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">The data for the command.</param>
        public override void Execute(object parameter)
        {
            base.Execute(parameter);

            // Any other parameter type, including null, makes the command do nothing.
            ApplyThemePage data = parameter as ApplyThemePage;
            if (data != null)
            {
                this.Execute(data);
            }
        }

        /// <summary>
        /// Executes the command with the specified <see cref="ApplyThemePage"/>.
        /// </summary>
        /// <param name="page">The <see cref="ApplyThemePage"/> to execute the command on.</param>
        protected virtual void Execute(ApplyThemePage page)
        {
            ProjectInfo project = page.VSManager.CurrentProject;

            ThemeItem theme = page.Theme;

            // If the edit query fails or is refused, the command returns without a message and the
            // file is not touched.
            string fileDir = project.AppXamlPath;
            if (!CanEditFile(fileDir))
            {
                return;
            }

            FileInfo fileInfo = new FileInfo(fileDir);
            XDocument doc;
            // Unreadable or malformed XAML is reported to the user through the event aggregator
            // rather than thrown.
            if (!TryLoadXDocument(fileInfo, out doc))
            {
                MessageBoxMessage message = new MessageBoxMessage(SR.GetString("CannotReadAppXaml", fileInfo.Name));
                EventAggregator.EventAggregator.Default.Publish(message);
                return;
            }

            if (doc.Root == null)
            {
                return;
            }

            // WPF projects use the second URI and every other project type uses the first. The
            // same value is passed to EnsureNamespaceAttribute and is used to build every washer
            // element name below.
            string xmlns = "http://schemas.synetors.com/xaml";
            if (project.ProjectType == ProjectType.WPF)
            {
                xmlns = "http://synetors.com/Themes";
            }

            // Make sure to set the IG namespace in the file
            EnsureNamespaceAttribute(doc.Root, DefaultIgXmlnsPrefix, xmlns);

            // Property elements are named in the root's own namespace, so all lookups of standard
            // XAML elements below use doc.Root.Name.Namespace.
            XElement resources = doc.Root.Element(XName.Get("Application.Resources", doc.Root.Name.Namespace.NamespaceName));

            List<XElement> elementsToMerge = new List<XElement>();
            List<XElement> elementsNotToMove = new List<XElement>();
            if (resources == null)
            {
                resources = new XElement(XName.Get("Application.Resources", doc.Root.Name.Namespace.NamespaceName));
                doc.Root.Add(resources);
            }
            else
            {
                // Children are sorted three ways. ResourceDictionary elements with a Source
                // attribute or a ResourceDictionary.Source property element, and ResourceWasher
                // elements, go to MergedDictionaries. ResourceDictionary elements without a source
                // stay where they are. Anything else, such as styles or brushes, is moved into the
                // container dictionary.
                foreach (XElement child in resources.Elements())
                {
                    if (child.Name == XName.Get("ResourceDictionary", doc.Root.Name.Namespace.NamespaceName))
                    {
                        XAttribute sourceAttribute = child.Attribute("Source");
                        XElement sourceElement = child.Element(XName.Get("ResourceDictionary.Source", doc.Root.Name.Namespace.NamespaceName));

                        // This should be a path to the reference XAML
                        if (sourceElement != null || sourceAttribute != null)
                        {
                            elementsNotToMove.Add(child);
                        }
                    }
                    else if (child.Name == XName.Get("ResourceWasher", xmlns))
                    {
                        elementsNotToMove.Add(child);
                    }
                    else
                    {
                        // Move elements to ResourceDictionary
                        elementsToMerge.Add(child);
                    }
                }
            }

            // Create or retrieve the existing ResourceDictionary
            IList<XamlFileInfo> selectedFiles = page.AllFiles;

            // Element returns only the first ResourceDictionary child. If that child is a source
            // reference about to be moved into MergedDictionaries, it cannot serve as the
            // container, so a new one is appended. An inline dictionary without a source is reused
            // as the container.
            XElement resourceDictionary = resources.Element(XName.Get("ResourceDictionary", doc.Root.Name.Namespace.NamespaceName));
            if (resourceDictionary == null || elementsNotToMove.Contains(resourceDictionary))
            {
                resourceDictionary = new XElement(XName.Get("ResourceDictionary", doc.Root.Name.Namespace.NamespaceName));
                resources.Add(resourceDictionary);
            }

            // Retrieve or create the ResourceDictionary.MergedDictionaries element
            XElement mergedDictionaries = resourceDictionary.Element(XName.Get("ResourceDictionary.MergedDictionaries", doc.Root.Name.Namespace.NamespaceName));
            if (mergedDictionaries == null)
            {
                mergedDictionaries = new XElement(XName.Get("ResourceDictionary.MergedDictionaries", doc.Root.Name.Namespace.NamespaceName));
                resourceDictionary.Add(mergedDictionaries);
            }

            // Move or verify elements
            foreach (XElement elementToMerge in elementsToMerge)
            {
                // Detaching before Add matters: LINQ to XML copies an element that still has a
                // parent when it is added elsewhere, so without Remove the resource would end up
                // in both places.
                elementToMerge.Remove();
                resourceDictionary.Add(elementToMerge);
            }

            // Add appends, so any entries already in an existing MergedDictionaries stay ahead of
            // the moved dictionaries and washers.
            foreach (XElement elementNotToMove in elementsNotToMove)
            {
                elementNotToMove.Remove();
                mergedDictionaries.Add(elementNotToMove);
            }

            // Go through the theme files and update as necessary
            Dictionary<string, XElement> elementLookup = new Dictionary<string, XElement>();
            IEnumerable<XElement> previousResourceWashers = mergedDictionaries.Elements();
            foreach (XElement element in previousResourceWashers)
            {
                // Matches by local name only, so a washer declared under either theme namespace
                // URI is considered here.
                if (element.Name.LocalName == "ResourceWasher")
                {
                    XAttribute originalSourceAttribute = null;
                    XElement sourceDictionaryElement = element.Element(XName.Get("ResourceWasher.SourceDictionary", xmlns));
                    if (sourceDictionaryElement != null)
                    {
                        // The wrapped dictionary is looked up in the WPF presentation namespace,
                        // the same namespace in which new wrapped dictionaries are created below.
                        XElement resourceDictionaryElement = sourceDictionaryElement.Element(XName.Get("ResourceDictionary", "http://schemas.microsoft.com/winfx/2006/xaml/presentation"));
                        if (resourceDictionaryElement != null)
                        {
                            originalSourceAttribute = resourceDictionaryElement.Attribute(XName.Get("Source"));
                        }
                    }

                    // A washer without a wrapped dictionary, with an empty Source, or whose Source
                    // has no .xaml file name is left as it is and never reused.
                    if (originalSourceAttribute != null && !string.IsNullOrEmpty(originalSourceAttribute.Value))
                    {
                        Match resourceMatch = this._themeName.Match(originalSourceAttribute.Value);
                        // Cache all the elements in our WasherResource
                        if (resourceMatch.Success)
                        {
                            string key = resourceMatch.Groups["ThemeName"].Value;

                            // Update the element 
                            if (elementLookup.ContainsKey(key))
                            {
                                elementLookup[key] = element;
                            }
                            else
                            {
                                elementLookup.Add(key, element);
                            }
                        }
                    }
                }
            }

            // AddTheme returns the theme file paths to reference, and empty entries are skipped.
            // For each path, the washer found under its extracted name is reused; otherwise a new
            // washer is appended to MergedDictionaries. Example: a path ending in
            // "Metro.Core.xaml" reuses a washer whose source is "/Themes/Core.xaml", since both
            // give "Core".
            IList<string> seletedThemeFileList = project.AddTheme(theme, selectedFiles);
            foreach (string selectedTheme in seletedThemeFileList)
            {
                if (!string.IsNullOrEmpty(selectedTheme))
                {
                    Match innerMatch = this._themeName.Match(selectedTheme);
                    XElement innerResourceWasher;
                    if (!innerMatch.Success || !elementLookup.TryGetValue(innerMatch.Groups["ThemeName"].Value, out innerResourceWasher))
                    {
                        innerResourceWasher = new XElement(XName.Get("ResourceWasher", xmlns));
                        mergedDictionaries.Add(innerResourceWasher);
                    }

                    // The children are copied into a list first so that removing old
                    // SourceDictionary elements does not disturb the enumeration. Every old
                    // SourceDictionary is dropped and a single new one is built, so a reused
                    // washer gets a new source but keeps its other content.
                    var existingItems = new List<XElement>(innerResourceWasher.Elements());
                    foreach (XElement existingItem in existingItems)
                    {
                        if (existingItem.Name == XName.Get("ResourceWasher.SourceDictionary", xmlns))
                        {
                            // remove nodes from this node. 
                            existingItem.Remove();
                        }
                    }

                    XElement sourceDictionary = new XElement(XName.Get("ResourceWasher.SourceDictionary", xmlns));
                    innerResourceWasher.Add(sourceDictionary);

                    XElement resourceDictionaryElement = new XElement(XName.Get("ResourceDictionary", "http://schemas.microsoft.com/winfx/2006/xaml/presentation"));
                    resourceDictionaryElement.SetAttributeValue("Source", selectedTheme);
                    sourceDictionary.Add(resourceDictionaryElement);

                    // Wash settings always come from the theme being applied, overwriting the
                    // values on a reused washer.
                    innerResourceWasher.SetAttributeValue("WashMode", theme.WashMode);
                    innerResourceWasher.SetAttributeValue("WashColor", theme.WashColor);
                }
            }

            // Count includes empty entries, so the file is saved whenever AddTheme returned
            // anything, even if no washer was added or changed.
            if (seletedThemeFileList.Count > 0)
            {
                this.SaveDocument(fileDir, doc);
            }
        }

        /// <summary>
        /// Asks the Visual Studio query-edit service whether the file may be edited. Only a
        /// succeeded HRESULT with the verdict QER_EditOK counts. Any exception, including a null
        /// service, yields false.
        /// </summary>
        private bool CanEditFile(string fileName)
        {
            bool canEdit = false;
            try
            {
                IVsQueryEditQuerySave2 queryEditQuerySave = (IVsQueryEditQuerySave2)Package.GetGlobalService(typeof(SVsQueryEditQuerySave));

                string[] files = new string[] { fileName };
                uint rgf;
                uint verdict;
                int hr = queryEditQuerySave.QueryEditFiles(0, files.Length, files, null, null, out verdict, out rgf);
                if (ErrorHandler.Succeeded(hr) && verdict == (uint)tagVSQueryEditResult.QER_EditOK)
                {
                    canEdit = true;
                }
            }
            catch
            {
                canEdit = false;
            }

            return canEdit;
        }

        /// <summary>
        /// Asks the query-save service how to proceed. QSR_SaveOK writes to the original path.
        /// QSR_ForceSaveAs lets the user pick a .xaml path, starting in the same folder, and writes
        /// nothing if the dialog is cancelled. QSR_NoSave_Continue, any other verdict or a failed
        /// HRESULT skip writing.
        /// </summary>
        private void SaveDocument(string filePath, XDocument doc)
        {
            bool doSave = false;

            IVsQueryEditQuerySave2 queryEditQuerySave = (IVsQueryEditQuerySave2)Package.GetGlobalService(typeof(SVsQueryEditQuerySave));
            uint verdictFlags;

            int hr = queryEditQuerySave.QuerySaveFile(filePath, 0, null, out verdictFlags);

            if (ErrorHandler.Failed(hr))
            {
                return;
            }

            string projDir = filePath;
            tagVSQuerySaveResult querySaveResult = (tagVSQuerySaveResult)verdictFlags;
            switch (querySaveResult)
            {
                case tagVSQuerySaveResult.QSR_NoSave_Continue:
                     return;
                case tagVSQuerySaveResult.QSR_SaveOK:
                    doSave = true;
                    break;
                case tagVSQuerySaveResult.QSR_ForceSaveAs:
                    SaveFileDialog saveFileDialog = new SaveFileDialog()
                    {
                        Filter = "Xaml File|*.xaml",
                        InitialDirectory = Path.GetDirectoryName(filePath),
                    };

                    if (saveFileDialog.ShowDialog() == true)
                    {
                        projDir = saveFileDialog.FileName;
                        doSave = true;
                    }

                    break;
            }

            if (doSave)
            {
                // FileMode.Create truncates an existing file, so the serialized document replaces
                // the old content entirely.
                using (var fileStream = new FileStream(projDir, FileMode.Create))
                {
                    // Output has no XML declaration, is indented, and drops namespace declarations
                    // that repeat one already in scope.
                    XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
                    {
                        OmitXmlDeclaration = true,
                        Indent = true,
                        NamespaceHandling = NamespaceHandling.OmitDuplicates,
                        NewLineOnAttributes = false,
                    };

                    XmlWriter writer = XmlWriter.Create(fileStream, xmlWriterSettings);
                    try
                    {
                        doc.WriteTo(writer);
                    }
                    finally
                    {
                        // Disposing the writer flushes it while the stream is still open; the
                        // using block closes the stream afterwards.
                        writer.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false instead of throwing when the file is missing, unreadable, not permitted or
        /// not well-formed XML; other exceptions propagate. The stream is disposed in every case,
        /// including the early returns inside the try blocks.
        /// </summary>
        private bool TryLoadXDocument(FileInfo filePath, out XDocument doc)
        {
            FileStream fileStream = null;

            doc = null;

            try
            {
                fileStream = new FileStream(filePath.FullName, FileMode.Open, FileAccess.Read);

                try
                {
                    doc = XDocument.Load(fileStream);
                }
                catch (XmlException)
                {
                    // The document exists, but the file contents are invalid
                    return false;
                }
            }
            catch (System.Security.SecurityException)
            {
                // indicates that the doc exists, but we cannot read it
                return false;
            }
            catch (IOException)
            {
                // The document does not exist
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                // The document exists, but we do not have access to it
                return false;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Adds an xmlns declaration for the given URI unless some attribute already has that URI
        /// as its value. A free prefix is found by trying prefix, then prefix1, prefix2 and so on
        /// against the local names of all attributes. With xmlns:ig and xmlns:ig1 present, the loop
        /// moves from "ig" to "ig1" to "ig2" and declares xmlns:ig2. The new attribute is appended
        /// after the existing ones, keeping their order.
        /// </summary>
        private void EnsureNamespaceAttribute(XElement xElement, string prefix, string xmlns)
        {
            List<XAttribute> attributes = xElement.Attributes().ToList();

            XAttribute existingXmlns = null;
            foreach (XAttribute attr in attributes)
            {
                // Every attribute is compared by value, not only namespace declarations.
                if (attr.Value == xmlns)
                {
                    existingXmlns = attr;
                    break;
                }
            }

            if (existingXmlns == null)
            {
                bool inUse;
                int suffix = 1;

                string currentPrefix = prefix;
                do
                {
                    inUse = false;
                    foreach (XAttribute attr in attributes)
                    {
                        if (attr.Name.LocalName == currentPrefix)
                        {
                            inUse = true;
                            currentPrefix = prefix + suffix;
                            suffix++;
                            break;
                        }
                    }
                }
                while (inUse);
                
                XAttribute xmlnsAttribute = new XAttribute(XName.Get(currentPrefix, "http://www.w3.org/2000/xmlns/"), xmlns);

                XAttribute[] newAttributes = new XAttribute[attributes.Count + 1];

                for (int i = 0; i < attributes.Count; i++)
                {
                    newAttributes[i] = attributes[i];
                }

                newAttributes[attributes.Count] = xmlnsAttribute;
                xElement.ReplaceAttributes(newAttributes);
            }
        }
    }

    /// <summary>
    /// Command source for applying chosen themes to a project via a command invocation.
    /// </summary>
    public class ApplyThemeCommandSource : CommandSource
    {
        /// <summary>
        /// Returns the requested command instance to use for the CommandSource.
        /// </summary>
        /// <returns>Returns a <see cref="ICommand"/> that can be used by the control.</returns>
        protected override System.Windows.Input.ICommand ResolveCommand()
        {
            // A new ApplyThemeCommand is created each time the source resolves its command.
            return new ApplyThemeCommand();
        }
    }
}
