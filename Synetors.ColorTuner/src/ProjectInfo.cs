/*
 * Wraps a Visual Studio project and imports a theme's XAML files into it. AddTheme finds or adds a
 * Themes folder and a subfolder named after the theme directory. It compares each file marked for
 * import with the item already in that subfolder and copies only files that are missing or differ
 * byte for byte. It collects the on-disk paths of files marked to be washed and makes them
 * relative to the project's application definition file. On any error it publishes a reset message
 * for the color tuner page manager and returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Synetors.ColorTuner.VisualStudio;
using Synetors.ColorTuner.Messages;
using Synetors.ColorTuner.EventAggregator;
using EnvDTE;

namespace Synetors.ColorTuner
{
    public class ProjectInfo
    {
        private const string ThemesFolderName = "Themes";
        /// <summary>
        /// Created on the first read of References, so callers never get null.
        /// </summary>
        private ObservableCollection<ReferenceInfo> _references;
        private readonly Project _project;

        /// <summary>
        /// The project may be null; Name then gives an empty string, but AddTheme needs a non-null
        /// project because it reads the project path directly.
        /// </summary>
        public ProjectInfo(Project project)
        {
            this._project = project;
        }

        public string Name
        {
            get
            {
                if (this._project == null)
                {
                    return string.Empty;
                }
                return this._project.Name;
            }
        }

        public string AppXamlPath
        {
            get;
            set;
        }

        public ObservableCollection<ReferenceInfo> References
        {
            get
            {
                if (this._references == null)
                {
                    this._references = new ObservableCollection<ReferenceInfo>();
                }
                return this._references;
            }
        }

        public ProjectType ProjectType
        {
            get;
            set;
        }

        public string Version
        {
            get;
            set;
        }

        /// <summary>
        /// Returns paths relative to the application definition file. For example, C:\Proj\App.xaml
        /// and a washed file at C:\Proj\Themes\Dark\Brushes.xaml give Themes/Dark/Brushes.xaml. The
        /// list is empty whenever an error occurred, even if some files were already copied.
        /// </summary>
        public IList<string> AddTheme(ThemeItem theme, ICollection<XamlFileInfo> files)
        {
            bool hasError = false;

            ProjectItem themesFolder = null;
            ProjectItem existingTheme = null;
            // The Themes folder is expected beside the project file, in the parent directory of
            // its full path.
            string projectFolder = Directory.GetParent(_project.FullName).FullName;
            string pathToTthemesFolder = Path.Combine(projectFolder, ThemesFolderName);


            string pluginsThemePath = theme.ResolvedThemePath;
            string themeName = null;

            IList<string> importedPaths = new List<string>();

            // The theme folder name comes from the last segment of the resolved theme path; a
            // missing directory skips all project changes and leads to an empty result.
            if (Directory.Exists(pluginsThemePath))
            {
                DirectoryInfo themeDir = new DirectoryInfo(pluginsThemePath);
                themeName = themeDir.Name;
            }
            else hasError = true;
            if (!hasError)
            {
                // Item names are matched ignoring case, so an existing folder named themes is
                // reused rather than duplicated.
                foreach (ProjectItem item in _project.ProjectItems)
                {
                    if (string.Compare(item.Name, ThemesFolderName, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        themesFolder = item;
                        break;
                    }
                }
                // When the folder is not in the project, a folder already on disk is added with
                // its contents; otherwise an empty folder is created.
                if (themesFolder == null)
                {
                    if (!Directory.Exists(pathToTthemesFolder))
                    {
                        // add new folder
                        themesFolder = _project.ProjectItems.AddFolder(ThemesFolderName);
                    }
                    else
                    {
                        // add existing folder
                        themesFolder = _project.ProjectItems.AddFromDirectory(pathToTthemesFolder);
                    }
                }

                foreach (ProjectItem item in themesFolder.ProjectItems)
                {
                    if (string.Compare(item.Name, themeName, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        existingTheme = item;
                        break;
                    }
                }
                // The theme path is built from the Themes item's own on-disk file name rather than
                // from pathToTthemesFolder, so it follows the folder actually found in the
                // project.
                string pathToCurrentTheme = Path.Combine(themesFolder.FileNames[1], themeName);
                if (existingTheme == null)
                {
                    if (!Directory.Exists(pathToCurrentTheme))
                    {
                        // add new folder of the physical folder kind
                        existingTheme = themesFolder.ProjectItems.AddFolder(themeName, "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}");
                    }
                    else
                    {
                        // add existing folder
                        existingTheme = themesFolder.ProjectItems.AddFromDirectory(pathToCurrentTheme);
                    }
                }
                // Names and items are filled in the same order, so an index found in currentFiles
                // selects the matching item in itemsInThemeFolder.
                IList<string> currentFiles = new List<string>();
                IList<ProjectItem> itemsInThemeFolder = new List<ProjectItem>();
                foreach (ProjectItem item in existingTheme.ProjectItems)
                {
                    currentFiles.Add(item.Name);
                    itemsInThemeFolder.Add(item);
                }

                IDictionary<XamlFileInfo, string> filesToCopy = new Dictionary<XamlFileInfo, string>();
                foreach (XamlFileInfo file in files)
                {
                    // Files not marked ShouldBeImported are skipped entirely, including for
                    // washing.
                    if (file.ShouldBeImported)
                    {
                        // A missing source file stops the scan and marks an error; files queued
                        // before it are still copied below, but no paths are returned.
                        if (!File.Exists(file.Path))
                        {
                            hasError = true;
                            break;
                        }
                        if (currentFiles.Contains(file.FileName))
                        {
                            int currentIndex = currentFiles.IndexOf(file.FileName);
                            if (currentIndex != -1)
                            {
                                ProjectItem currentFile = itemsInThemeFolder[currentIndex];

                                bool isLink = false;
                                // If the IsLink property cannot be read or cast, the item is
                                // treated as a regular file.
                                try
                                {
                                    isLink = (bool)currentFile.Properties.Item("IsLink").Value;
                                }
                                catch { }
                                // Linked items are never overwritten; their recorded path is
                                // formed from the theme folder and the item name.
                                if (isLink)
                                {
                                    if (file.ShouldBeWashed)
                                        importedPaths.Add(Path.Combine(pathToCurrentTheme, currentFile.Name));
                                }
                                else
                                {
                                    // A local copy with identical bytes is kept and only recorded;
                                    // a different or missing on-disk file is queued for copying
                                    // from the source.
                                    string fileName = currentFile.FileNames[1];
                                    if (File.Exists(fileName))
                                    {
                                        if (FileEquals(fileName, file.Path))
                                        {
                                            if (file.ShouldBeWashed) importedPaths.Add(fileName);
                                        }
                                        else
                                        {
                                            filesToCopy.Add(file, file.Path);
                                        }
                                    }
                                    else
                                        filesToCopy.Add(file, file.Path);
                                }

                            }
                        }
                        else
                        {
                            filesToCopy.Add(file, file.Path);
                        }
                    }
                }
                // Progress runs from 0 to count - 1 over the queued files. The same cookie is
                // passed on every call so the updates form one sequence, and a final call with
                // zeros and empty text follows the loop.
                int count = filesToCopy.Count;
                uint cookie = 0;
                var statusbarHelper = new StatusbarHelper();
                int i = 0;
                foreach (KeyValuePair<XamlFileInfo, string> kvp in filesToCopy)
                {
                    string statusbarText = SR.GetString("AddingFileStatusbarText", Path.GetFileName(kvp.Value));
                    statusbarHelper.Progress(ref cookie, 1, statusbarText, (uint)i, (uint)count);

                    string imagePath = Path.GetFileName(kvp.Value);
                    if (!string.IsNullOrEmpty(imagePath))
                    {
                        // A file already at the target location is made writable and deleted
                        // first, so the file placed in the theme folder comes from the source.
                        string localPath = Path.Combine(pathToCurrentTheme, imagePath);
                        FileInfo info = new FileInfo(localPath);
                        if (info.Exists)
                        {
                            if (info.IsReadOnly)
                            {
                                info.IsReadOnly = false;
                            }
                            File.Delete(localPath);
                        }
                        ProjectItem imageItem = existingTheme.ProjectItems.AddFromFileCopy(kvp.Value);
                        // The recorded path is the copied item's own on-disk path.
                        if (kvp.Key.ShouldBeWashed)
                            importedPaths.Add(imageItem.FileNames[1]);
                    }
                    i++;
                }
                statusbarHelper.Progress(ref cookie, 0, string.Empty, 0, 0);

            }
            
            // The application definition file is looked up even after earlier errors; its virtual
            // path is preferred when set, and without this file no relative path can be built.
            VsFileInfo appXaml = ColorTunerUtils.GetAppDefinitionFile(_project);
            string uriString = null;
            if (appXaml != null)
                uriString = appXaml.VirtualFullPath ?? appXaml.FullPath;
            else hasError = true;

            IList<string> resolvedPaths = new List<string>();
            // On error the page manager is told to reset, and the returned list stays empty.
            if (hasError)
            {
                ResetColorTunerPageManager message = new ResetColorTunerPageManager();
                EventAggregator.EventAggregator.Default.Publish(message);
            }
            else
            {
                Uri startUri;
                startUri = new Uri(uriString);
                foreach (string absoluteUri in importedPaths)
                {
                    Uri endUri = new Uri(absoluteUri);
                    // MakeRelativeUri yields an escaped relative URI; unescaping turns sequences
                    // such as %20 back into spaces.
                    string resolvedUri = Uri.UnescapeDataString(startUri.MakeRelativeUri(endUri).ToString());
                    resolvedPaths.Add(resolvedUri);
                }
            }
            return resolvedPaths;
        }
        /// <summary>
        /// Returns true only when both files open and their contents compare equal. Any exception
        /// while opening or reading yields false, and the finally blocks close each stream that was
        /// opened.
        /// </summary>
        private static bool FileEquals(string fileName1, string fileName2)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName1, FileMode.Open, FileAccess.Read);
                FileStream stream2 = null;
                try
                {
                    stream2 = new FileStream(fileName2, FileMode.Open, FileAccess.Read);
                    return StreamsContentsAreEqual(stream, stream2);
                }
                catch
                {
                }
                finally
                {
                    if (stream2 != null)
                        stream2.Close();
                }
            }
            catch
            {
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return false;
        }
        [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "Body", Justification = "The code is copied from the Microsoft's site.")]
        private static bool StreamsContentsAreEqual(Stream stream1, Stream stream2)
        {
            // Buffers are compared in 8-byte words. A full 4096-byte read takes 512 comparisons,
            // and a 10-byte read takes Ceiling(10 / 8) = 2.
            const int BYTES_TO_READ = sizeof(Int64);
            byte[] bytesFirstFile = new byte[4096];
            byte[] bytesSecondFile = new byte[4096];

            while (true)
            {
                int bytesReadOneFile = stream1.Read(bytesFirstFile, 0, 4096);
                int bytesReadSecondFile = stream2.Read(bytesSecondFile, 0, 4096);

                // Different read counts are treated as different contents.
                if (bytesReadOneFile != bytesReadSecondFile)
                {
                    return false;
                }

                // Both streams reaching their end together means every earlier block matched.
                if (bytesReadOneFile == 0)
                {
                    return true;
                }

                int iterations = (int)Math.Ceiling(bytesReadOneFile / (double)BYTES_TO_READ);
                for (int i = 0; i < iterations; i++)
                {
                    if (BitConverter.ToInt64(bytesFirstFile, i * BYTES_TO_READ) != BitConverter.ToInt64(bytesSecondFile, i * BYTES_TO_READ))
                    {
                        return false;
                    }
                }
            }
        }
    }
}
