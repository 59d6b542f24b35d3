/*
 * Reads Visual Studio project data that the theme tool needs: a project's ApplicationDefinition
 * file, its product assembly references and the themes folder registered for a product version.
 * GetValidSynetorsAssemblies combines the other helpers. It filters the references from
 * GetSynetorsAssemblies by version and checks that ResolveThemesDir finds an existing folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EnvDTE;
using Synetors.ColorTuner.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using VSLangProj;

namespace Synetors.ColorTuner
{
    internal static class ColorTunerUtils
    {
        /// <summary>
        /// A reference identity must start with the first marker, compared case-insensitively, and
        /// contain one of the other two, compared case-sensitively, to count as a product assembly.
        /// </summary>
        private const string IgMarker = "Synetors";
        private const string IgSlMarker = "SynetorsSL";
        private const string IgWpfMarker = "SynetorsWPF";

        /// <summary>
        /// Walks every hierarchy item without stopping at the first match, so when several items
        /// have ItemType ApplicationDefinition, the last one in traversal order is returned; null
        /// means none was found. The ItemType property is found by a case-insensitive name search
        /// over the item's properties.
        /// </summary>
        public static VsFileInfo GetAppDefinitionFile(Project project)
        {
            if (project == null)
                throw new ArgumentNullException("project");

            VsFileInfo appDefFile = null;
            foreach (HierarchyItem currentItem in HierarchyHelper.TraverseProject(project))
            {
                object extObject = currentItem.GetProperty(__VSHPROPID.VSHPROPID_ExtObject);
                ProjectItem projectItem = extObject as ProjectItem;
                if (projectItem != null)
                {
                    Property itemTypeProperty = null;
                    foreach (object property in projectItem.Properties)
                    {
                        Property prop = property as Property;
                        if (prop != null && string.Compare("ItemType", prop.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            itemTypeProperty = prop;
                        }
                    }

                    if (itemTypeProperty != null)
                    {
                        string itemType = itemTypeProperty.Value as string;
                        string projectPath = Path.GetDirectoryName(project.FullName);
                        if (!string.IsNullOrEmpty(itemType) && string.Compare(itemType, "ApplicationDefinition", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            // Is the file a link?
                            bool isLink = false;
                            try
                            {
                                // Items without an IsLink property throw here and are treated as
                                // not linked.
                                isLink = (bool)projectItem.Properties.Item("IsLink").Value;
                            }
                            catch
                            {
                                // This can occur if the file is the shared XAML for a Windows 8/Windows Phone project.
                            }

                            // For a linked file, the path is rebuilt from the directory of the
                            // collection owner's file name plus the item name. It is made relative
                            // by deleting the project directory text from it. Example: project
                            // folder C:\Src\App and original C:\Src\App\Shared\App.xaml give
                            // "Shared\App.xaml", while a path outside the project folder stays
                            // absolute. If the owner is neither a ProjectItem nor a Project, this
                            // item sets no result.
                            if (isLink)
                            {
                                // Retrieve the project which contains the original file.
                                object parent = projectItem.Collection.Parent;
                                string parentProjectFullName = null;
                                if (parent is ProjectItem)
                                {
                                    parentProjectFullName = ((ProjectItem)parent).get_FileNames(1);
                                }
                                else if (parent is Project)
                                {
                                    parentProjectFullName = ((Project)parent).FullName;
                                }

                                if (parentProjectFullName != null)
                                {
                                    string parentProjectPath = Path.GetDirectoryName(parentProjectFullName);

                                    // Retrieve the original XAML file source.
                                    string originalFileFullPath = Path.Combine(parentProjectPath, projectItem.Name);
                                    string fileRelativeToProject = originalFileFullPath.Replace(projectPath, string.Empty);
                                    if (fileRelativeToProject.StartsWith("\\", StringComparison.Ordinal))
                                    {
                                        fileRelativeToProject = fileRelativeToProject.Substring(1);
                                    }

                                    appDefFile = new VsFileInfo(fileRelativeToProject, projectItem.get_FileNames(1), originalFileFullPath);
                                }
                            }
                            else
                            {
                                // SaveName is treated as relative to the project directory.
                                string appAbsolutePath = Path.Combine(projectPath, currentItem.SaveName);
                                appDefFile = new VsFileInfo(currentItem.SaveName, appAbsolutePath);
                            }
                        }
                    }
                }
            }

            return appDefFile;
        }

        /// <summary>
        /// Keeps only references whose major.minor version parses and is at least 12.1, marks each
        /// as Silverlight or WPF and returns all of them. projectType and version come from the
        /// last qualifying reference. The result is true only when that reference's themes folder
        /// resolves. With none qualifying, the result is false, the type Unknown and the version
        /// null.
        /// </summary>
        public static bool GetValidSynetorsAssemblies(VSProject vsProject, out IEnumerable<SynetorsAssemblyInfo> synetorsAssemblies, out string version, out ProjectType projectType)
        {
            if (vsProject == null)
                throw new ArgumentNullException("vsProject");

            bool valid = false;
            List<SynetorsAssemblyInfo> igAssemblies = new List<SynetorsAssemblyInfo>();
            projectType = ProjectType.Unknown;
            version = null;

            foreach (SynetorsAssemblyInfo current in GetSynetorsAssemblies(vsProject))
            {
                // The versions are compared as numbers, so 9.2 is below 12.1 and 100.1 above it.
                Version referenceVersion;
                if (Version.TryParse(current.Version, out referenceVersion) && referenceVersion >= new Version(12, 1))
                {
                    // The Silverlight marker is tested first, so an identity containing both
                    // markers counts as Silverlight.
                    if (current.Identity.Contains(IgSlMarker))
                    {
                        projectType = ProjectType.Silverlight;
                        igAssemblies.Add(current);
                        valid = true;
                    }
                    else if (current.Identity.Contains(IgWpfMarker))
                    {
                        projectType = ProjectType.WPF;
                        igAssemblies.Add(current);
                        valid = true;
                    }

                    if (valid)
                    {
                        version = current.Version;
                        string relativePath = ResolveThemesDir(projectType, version);
                        if (relativePath == null)
                        {
                            valid = false;
                        }
                    }
                }
            }

            synetorsAssemblies = igAssemblies;
            return valid;
        }

        /// <summary>
        /// Lazily yields one entry for each reference whose identity and version are non-empty and
        /// carry the markers, with the version cut to its first two parts, so "12.1.20121.1003"
        /// becomes "12.1". A version with only one dot, such as "12.1", has no second dot and is
        /// skipped.
        /// </summary>
        public static IEnumerable<SynetorsAssemblyInfo> GetSynetorsAssemblies(VSProject vsProject)
        {
            if (vsProject == null)
                throw new ArgumentNullException("vsProject");

            foreach (Reference reference in vsProject.References)
            {
                string identity = reference.Identity;
                string referenceVersion = reference.Version;

                if (!string.IsNullOrEmpty(identity) && !string.IsNullOrEmpty(referenceVersion) &&
                    identity.StartsWith(IgMarker, true, CultureInfo.InvariantCulture))
                {
                    if (identity.Contains(IgSlMarker) || identity.Contains(IgWpfMarker))
                    {
                        int index = referenceVersion.IndexOf('.');
                        if (index != -1 && index + 1 < referenceVersion.Length)
                        {
                            index = referenceVersion.IndexOf('.', index + 1);
                        }

                        if (index != -1)
                        {
                            string version = referenceVersion.Substring(0, index);

                            yield return new SynetorsAssemblyInfo(identity, version);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the default value of the version's ThemesDir key under HKEY_CLASSES_ROOT, with
        /// separate key paths for Silverlight and WPF. Returns null for any other project type, for
        /// a missing or empty value, or when the folder does not exist.
        /// </summary>
        public static string ResolveThemesDir(ProjectType projectType, string version)
        {
            if (version == null)
                throw new ArgumentNullException("version");

            string slRegKey = string.Format(CultureInfo.InvariantCulture, @"HKEY_CLASSES_ROOT\Synetors\NetAdvantage\Net\SL\Version{0}\ThemesDir", version);
            string wpfRegKey = string.Format(CultureInfo.InvariantCulture, @"HKEY_CLASSES_ROOT\Synetors\NetAdvantage\Net\WPF\CLR3x\Version{0}\ThemesDir", version);
            string themesDirPath = null;

            if (projectType == ProjectType.Silverlight)
            {
                themesDirPath = Registry.GetValue(slRegKey, string.Empty, null) as string;
            }
            else if (projectType == ProjectType.WPF)
            {
                themesDirPath = Registry.GetValue(wpfRegKey, string.Empty, null) as string;
            }

            if (!string.IsNullOrEmpty(themesDirPath) && Directory.Exists(themesDirPath))
            {
                return themesDirPath;
            }

            return null;
        }
    }
}
