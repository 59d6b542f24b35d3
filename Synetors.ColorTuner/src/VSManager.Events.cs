/*
 * Keeps the manager subscribed to the Visual Studio automation model. AttachDTE swaps the shell's
 * DTE: it unhooks the solution, solution-item and project-item handlers from the event objects
 * held in fields, hooks the same handlers to the new DTE's event objects, then refreshes.
 * InvalidateProjectEvents rebuilds the per-project reference subscriptions and hierarchy listeners
 * in two lists. It runs after each DTE change, because it returns early when _dte is null.
 */
using System;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Synetors.ColorTuner.VisualStudio;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// The Visual Studio events the manager listens to: the solution's (opened, closing, projects
    /// added, removed and renamed), the solution and project items', and for each project its
    /// references' and its hierarchy's.
    /// </summary>
    public partial class VSManager
    {
        /// <summary>
        /// Takes the automation object of the shell: listens to its solution and item events and
        /// reloads the projects.
        /// </summary>
        private void AttachDTE(EnvDTE80.DTE2 dte)
        {
            // Assigning the same DTE again returns before Invalidate, so projects are not reloaded
            // and no handler is subscribed twice.
            if (this._dte == dte)
                return;

            // Handlers come off the stored event objects before the field is replaced; otherwise
            // the old objects would keep calling this manager.
            if (this._dte != null)
            {
                this._slnEvents.Opened -= this.SolutionEventsOpened;
                this._slnEvents.AfterClosing -= this.SolutionEventsAfterClosing;
                this._slnEvents.ProjectAdded -= this.SolutionEventsProjectAdded;
                this._slnEvents.ProjectRemoved -= this.SolutionEventsProjectRemoved;
                this._slnEvents.ProjectRenamed -= this.SolutionEventsProjectRenamed;
                this._slnItemEvents.ItemAdded -= this.SolutionItemsEventsItemAdded;
                this._slnItemEvents.ItemRemoved -= this.SlnItemEventsItemRemoved;
                this._slnItemEvents.ItemRenamed -= this.SlnItemEventsItemRenamed;
                this._projectItemsEvents.ItemAdded -= this.ProjectItemsEventsItemAdded;
                this._projectItemsEvents.ItemRemoved -= this.ProjectItemsEventsItemRemoved;
                this._projectItemsEvents.ItemRenamed -= this.ProjectItemsEventsItemRenamed;
            }

            // A null dte only detaches: nothing is subscribed, and InvalidateProjectEvents below
            // drops every project listener and returns early.
            this._dte = dte;

            if (this._dte != null)
            {
                // The event objects are kept in fields: the COM event sinks live only as long as they do.
                this._slnEvents = this._dte.Events.SolutionEvents;
                this._slnEvents.Opened += this.SolutionEventsOpened;
                this._slnEvents.AfterClosing += this.SolutionEventsAfterClosing;
                this._slnEvents.ProjectAdded += this.SolutionEventsProjectAdded;
                this._slnEvents.ProjectRemoved += this.SolutionEventsProjectRemoved;
                this._slnEvents.ProjectRenamed += this.SolutionEventsProjectRenamed;

                this._slnItemEvents = this._dte.Events.SolutionItemsEvents;
                this._slnItemEvents.ItemAdded += this.SolutionItemsEventsItemAdded;
                this._slnItemEvents.ItemRemoved += this.SlnItemEventsItemRemoved;
                this._slnItemEvents.ItemRenamed += this.SlnItemEventsItemRenamed;

                // The project items events are read through the EnvDTE80 Events2 interface, so the
                // Events object is cast to it.
                this._projectItemsEvents = ((EnvDTE80.Events2)this._dte.Events).ProjectItemsEvents;
                this._projectItemsEvents.ItemAdded += this.ProjectItemsEventsItemAdded;
                this._projectItemsEvents.ItemRemoved += this.ProjectItemsEventsItemRemoved;
                this._projectItemsEvents.ItemRenamed += this.ProjectItemsEventsItemRenamed;
            }

            // Both calls run after the new DTE is stored, so they see it; InvalidateProjectEvents
            // reads _dte to decide whether to resubscribe.
            this.Invalidate();
            this.InvalidateProjectEvents();
        }

        /// <summary>
        /// Listens anew to the reference and hierarchy events of every loaded project of the solution.
        /// </summary>
        private void InvalidateProjectEvents()
        {
            foreach (VSLangProj.ReferencesEvents referencesEvents in this._projectRefEvents)
            {
                referencesEvents.ReferenceAdded -= this.ProjectReferenceAdded;
                referencesEvents.ReferenceChanged -= this.ProjectReferenceChanged;
                referencesEvents.ReferenceRemoved -= this.ProjectReferenceRemoved;
            }
            // Emptying the list makes each rebuild start from nothing, so a project's reference
            // handlers are never added twice.
            this._projectRefEvents.Clear();

            foreach (HierarchyEventsListener listener in this._projectHierarchyEvents)
            {
                listener.ItemAdded -= this.HierarchyEventsListenerItemAdded;
                listener.ItemDeleted -= this.HierarchyEventsListenerItemDeleted;
                // Each listener has its handlers removed before it is disposed.
                listener.Dispose();
            }
            this._projectHierarchyEvents.Clear();

            // Unsubscribing has already run, so with no DTE the manager ends with no project
            // listeners at all.
            if (this._dte == null)
                return;

            foreach (Project project in HierarchyHelper.GetProjects())
            {
                // Unloaded projects are skipped, comparing Kind with UnloadedProjectKind
                // case-insensitively.
                if (UnloadedProjectKind.Equals(project.Kind, StringComparison.OrdinalIgnoreCase))
                    continue;

                // Only VSLangProj projects get reference events; any project with a hierarchy
                // still gets a hierarchy listener below.
                VSLangProj.VSProject vsProject = project.Object as VSLangProj.VSProject;
                if (vsProject != null)
                {
                    VSLangProj.ReferencesEvents referencesEvents = vsProject.Events.ReferencesEvents;
                    referencesEvents.ReferenceAdded += this.ProjectReferenceAdded;
                    referencesEvents.ReferenceChanged += this.ProjectReferenceChanged;
                    referencesEvents.ReferenceRemoved += this.ProjectReferenceRemoved;
                    // The events object is stored so that the next call can unsubscribe it in the
                    // first loop.
                    this._projectRefEvents.Add(referencesEvents);
                }

                IVsHierarchy hierarchy = HierarchyHelper.GetHierarchy(project);
                if (hierarchy != null)
                {
                    var listener = new HierarchyEventsListener(hierarchy);
                    listener.ItemAdded += this.HierarchyEventsListenerItemAdded;
                    listener.ItemDeleted += this.HierarchyEventsListenerItemDeleted;
                    this._projectHierarchyEvents.Add(listener);
                }
            }
        }
    }
}
