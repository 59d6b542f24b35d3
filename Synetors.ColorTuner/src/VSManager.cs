/*
 * Keeps an observable list of the solution's projects that reference recognised Synetors
 * assemblies and have an application definition file on disk, rebuilding it from scratch through
 * Invalidate. Its handlers for solution, solution-item, project-item, hierarchy and reference
 * events all end in Invalidate; item-level handlers first check, through a per-project file-name
 * map, whether the changed item is that project's application definition file. Invalidate clears
 * Projects, rescans every project and then raises ProjectsInvalidated. Solution open, close,
 * project added and project removed also call InvalidateProjectEvents after the rescan. A removed
 * project's name stays hidden from rescans until a project with that name is added again.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Linq;
using ProjectItem = EnvDTE.ProjectItem;

namespace Synetors.ColorTuner
{
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.IO;
    using EnvDTE;
    using Synetors.ColorTuner.VisualStudio;

    /// <summary>
    /// This class register to some Visual Studio's events.
    /// when solution open this class will update its invariants
    /// </summary>
    public partial class VSManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Projects whose Kind equals this GUID, compared ignoring case, are skipped by Invalidate.
        /// </summary>
        private const string UnloadedProjectKind = "{67294A52-A4F0-11D2-AA88-00C04F688DDE}";
        /// <summary>
        /// Project name to the application definition file name without directory, written by
        /// Invalidate and read by IsApplicationDefinitionFile; Invalidate overwrites an existing
        /// entry instead of adding a second.
        /// </summary>
        private readonly Dictionary<string, string> _appDefinitionFiles = new Dictionary<string, string>();
        /// <summary>
        /// Names from SolutionEventsProjectRemoved, skipped by Invalidate until
        /// SolutionEventsProjectAdded takes the name out; matching is by name, so any project with
        /// that name is hidden.
        /// </summary>
        private readonly List<string> _removedProjects = new List<string>();
        /// <summary>
        /// Reference-event sources for projects; readonly and created in the constructor, so the
        /// list object itself is fixed for the manager's lifetime.
        /// </summary>
        private readonly List<VSLangProj.ReferencesEvents> _projectRefEvents;
        private readonly List<HierarchyEventsListener> _projectHierarchyEvents;
        private EnvDTE80.DTE2 _dte;
        private ProjectItemsEvents _slnItemEvents;
        private ProjectItemsEvents _projectItemsEvents;
        private SolutionEvents _slnEvents;
        /// <summary>
        /// Created lazily by the Projects getter; reading it through Projects means callers never
        /// see null.
        /// </summary>
        private ObservableCollection<ProjectInfo> _projects;
        private ProjectInfo _currentProject;

        public VSManager()
        {
            this._projectRefEvents = new List<VSLangProj.ReferencesEvents>();
            this._projectHierarchyEvents = new List<HierarchyEventsListener>();
        }

        /// <summary>
        /// Setting DTE runs AttachDTE instead of assigning the field; the getter returns whatever
        /// AttachDTE stored.
        /// </summary>
        public EnvDTE80.DTE2 DTE { get { return this._dte; } set { this.AttachDTE(value); } }

        /// <summary>
        /// One instance is reused: Invalidate clears and refills it, so bound views see a reset
        /// followed by one Add per qualifying project.
        /// </summary>
        public ObservableCollection<ProjectInfo> Projects
        {
            get
            {
                if (this._projects == null)
                {
                    this._projects = new ObservableCollection<ProjectInfo>();
                }
                return this._projects;
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when a different instance is assigned. Invalidate builds new
        /// ProjectInfo objects and does not touch this, so after a rescan it can refer to an object
        /// no longer in Projects.
        /// </summary>
        public ProjectInfo CurrentProject
        {
            get { return _currentProject; }
            set
            {
                if (_currentProject != value)
                {
                    _currentProject = value;
                    this.OnPropertyChanged("CurrentProject");
                }
            }
        }

        /// <summary>
        /// Rebuilds Projects from every project HierarchyHelper returns. A project is added only if
        /// it is not skipped, its Object is a VSProject, its FullName is an existing file in an
        /// existing directory, its ProjectInfo has at least one reference, and GetAppDefinitionFile
        /// returns a file with a non-empty name that exists on disk.
        /// </summary>
        internal void Invalidate()
        {
            this.Projects.Clear();
            VSLangProj.VSProject project;
            foreach (Project proj in HierarchyHelper.GetProjects())
            {
                // The name check also skips any other project that reuses a removed project's
                // name.
                if (UnloadedProjectKind.Equals(proj.Kind, StringComparison.OrdinalIgnoreCase) ||
                    this._removedProjects.Contains(proj.Name))
                {
                    continue;
                }
                // Only a VSProject exposes the References collection that the assembly check
                // reads; other project objects fall through without being added.
                project = proj.Object as VSLangProj.VSProject;
                if (project != null && !string.IsNullOrWhiteSpace(proj.FullName) && File.Exists(proj.FullName))
                {
                    ProjectInfo info = new ProjectInfo(proj);
                    string projectPath = Path.GetDirectoryName(proj.FullName);
                    if (!string.IsNullOrEmpty(projectPath) && Directory.Exists(projectPath))
                    {
                        IEnumerable<SynetorsAssemblyInfo> references;
                        string version;
                        ProjectType projectType;
                        // On success this supplies the project type, a version string and the
                        // recognised references; when it returns false, info keeps whatever its
                        // constructor set.
                        if (ColorTunerUtils.GetValidSynetorsAssemblies(project, out references, out version, out projectType))
                        {
                            info.ProjectType = projectType;
                            info.Version = version;
                            foreach (var infrag in references)
                            {
                                info.References.Add(new ReferenceInfo { Name = infrag.Identity });
                            }
                        }
                        // Projects without a recognised reference are left out, and their app
                        // definition map entry is not refreshed.
                        if (info.References.Count > 0)
                        {
                            // The map entry is written before the file's existence is checked, so
                            // item events on that name still trigger a rescan even when the file
                            // is absent. Example: project Shell with C:\src\Shell\App.xaml stores
                            // Shell to App.xaml.
                            VsFileInfo appDefinitionfile = ColorTunerUtils.GetAppDefinitionFile(proj);
                            if (appDefinitionfile != null)
                            {
                                string fileName = Path.GetFileName(appDefinitionfile.FullPath);
                                if (!string.IsNullOrEmpty(fileName))
                                {
                                    if (this._appDefinitionFiles.ContainsKey(proj.Name))
                                    {
                                        this._appDefinitionFiles[proj.Name] = fileName;
                                    }
                                    else
                                    {
                                        this._appDefinitionFiles.Add(proj.Name, fileName);
                                    }

                                    string xamltemplateFilename = appDefinitionfile.FullPath;
                                    if (File.Exists(xamltemplateFilename))
                                    {
                                        info.AppXamlPath = xamltemplateFilename;
                                        // The only place a project joins the list, after its XAML
                                        // path is confirmed to exist.
                                        this.Projects.Add(info);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Raised after every rescan, including one that found no projects.
            this.OnProjectsInvalidated();
        }

        /// <summary>
        /// Any reference change, add or removal triggers a full rescan; the reference argument is
        /// not inspected.
        /// </summary>
        private void ProjectReferenceRemoved(VSLangProj.Reference reference)
        {
            this.Invalidate();
        }

        private void ProjectReferenceChanged(VSLangProj.Reference reference)
        {
            this.Invalidate();
        }

        private void ProjectReferenceAdded(VSLangProj.Reference reference)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Resolves the owning project's name and defers to the name-based overload; an item with
        /// no containing project never matches.
        /// </summary>
        private bool IsApplicationDefinitionFile(ProjectItem projectItem, string fileName)
        {
            if (projectItem != null && projectItem.ContainingProject != null)
            {
                return this.IsApplicationDefinitionFile(projectItem.ContainingProject.Name, fileName);
            }
            return false;
        }

        /// <summary>
        /// Compares fileName with the stored name for projectName, ignoring case under the
        /// invariant culture; an unknown project returns false. The stored value is cut after its
        /// last backslash first, so Themes\App.xaml becomes App.xaml, while a value ending in a
        /// backslash is compared whole.
        /// </summary>
        private bool IsApplicationDefinitionFile(string projectName, string fileName)
        {
            string appXaml;
            if (this._appDefinitionFiles.TryGetValue(projectName, out appXaml))
            {
                if (!string.IsNullOrEmpty(appXaml))
                {
                    int index = appXaml.LastIndexOf('\\');
                    if (index != -1 && (index + 1) < appXaml.Length)
                    {
                        appXaml = appXaml.Substring(index + 1);
                    }
                }
                if (string.Compare(fileName, appXaml, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checked against oldName, so a rescan happens when the file that was the application
        /// definition file changes its name.
        /// </summary>
        private void ProjectItemsEventsItemRenamed(ProjectItem projectItem, string oldName)
        {
            if (IsApplicationDefinitionFile(projectItem, oldName))
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Asks the hierarchy for the item's automation object via VSHPROPID_ExtObject; a result of
        /// 0 is S_OK, and only ProjectItem results are checked against the app definition name.
        /// </summary>
        private void HierarchyEventsListenerItemDeleted(object sender, ItemDeletedEventArgs e)
        {
            object obj;
            if (e.Hierarchy.GetProperty(e.Itemid, (int)__VSHPROPID.VSHPROPID_ExtObject, out obj) == 0)
            {
                ProjectItem projectItem = obj as ProjectItem;
                if (projectItem != null && IsApplicationDefinitionFile(projectItem, projectItem.Name))
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Same lookup as the delete handler, using the added item's id.
        /// </summary>
        private void HierarchyEventsListenerItemAdded(object sender, ItemAddedEventArgs e)
        {
            object obj;
            if (e.Hierarchy.GetProperty(e.ItemidAdded, (int)__VSHPROPID.VSHPROPID_ExtObject, out obj) == 0)
            {
                ProjectItem projectItem = obj as ProjectItem;
                if (projectItem != null && IsApplicationDefinitionFile(projectItem, projectItem.Name))
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Rescans only when the removed item carries its project's application definition file
        /// name.
        /// </summary>
        private void ProjectItemsEventsItemRemoved(ProjectItem projectItem)
        {
            if (IsApplicationDefinitionFile(projectItem, projectItem.Name))
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Rescans only when the added item carries its project's application definition file name.
        /// </summary>
        private void ProjectItemsEventsItemAdded(ProjectItem projectItem)
        {
            if (IsApplicationDefinitionFile(projectItem, projectItem.Name))
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Solution-level item renames, removals and additions always trigger a rescan, without
        /// checking the item.
        /// </summary>
        private void SlnItemEventsItemRenamed(ProjectItem projectItem, string oldName)
        {
            this.Invalidate();
        }

        private void SlnItemEventsItemRemoved(ProjectItem projectItem)
        {
            this.Invalidate();
        }

        private void SolutionItemsEventsItemAdded(ProjectItem projectItem)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Rescans, then calls InvalidateProjectEvents; the same pair runs for project added,
        /// project removed and after closing, while a project rename only rescans.
        /// </summary>
        private void SolutionEventsOpened()
        {
            this.Invalidate();
            this.InvalidateProjectEvents();
        }

        private void SolutionEventsProjectRenamed(Project project, string oldName)
        {
            this.Invalidate();
        }

        private void SolutionEventsProjectRemoved(Project project)
        {
            // Recorded before the rescan so Invalidate leaves this project out.
            this._removedProjects.Add(project.Name);
            this.Invalidate();
            this.InvalidateProjectEvents();
        }

        private void SolutionEventsProjectAdded(Project project)
        {
            // Lifts a hide set by an earlier removal of a same-named project so the rescan can
            // include it again; List.Remove takes out one occurrence.
            if (this._removedProjects.Contains(project.Name))
            {
                this._removedProjects.Remove(project.Name);
            }
            this.Invalidate();
            this.InvalidateProjectEvents();
        }

        private void SolutionEventsAfterClosing()
        {
            this.Invalidate();
            this.InvalidateProjectEvents();
        }

        public event EventHandler<EventArgs> ProjectsInvalidated;
        protected virtual void OnProjectsInvalidated()
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null to invoke.
            EventHandler<EventArgs> handler = this.ProjectsInvalidated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called by the CurrentProject setter with the property name; the local copy guards
        /// against an unsubscribe between check and call.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
