namespace Synetors.ColorTuner.VisualStudio
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using EnvDTE;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Reaches the shell's projects through their hierarchies: the selected hierarchy and its
    /// project, the projects of the solution, and the items of a project.
    /// </summary>
    internal static class HierarchyHelper
    {
        /// <summary>
        /// The hierarchy of the single item selected in the shell (e.g. the project node a context
        /// menu was opened on), or null when nothing or several items are selected.
        /// </summary>
        public static IVsHierarchy CurrentHierarchy
        {
            get
            {
                var monitorSelection = Package.GetGlobalService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
                if (monitorSelection == null)
                    return null;

                IntPtr hierarchyPtr = IntPtr.Zero;
                IntPtr containerPtr = IntPtr.Zero;
                try
                {
                    uint itemId;
                    IVsMultiItemSelect multiItemSelect;
                    if (ErrorHandler.Failed(monitorSelection.GetCurrentSelection(out hierarchyPtr, out itemId, out multiItemSelect, out containerPtr)) ||
                        multiItemSelect != null || hierarchyPtr == IntPtr.Zero)
                    {
                        return null;
                    }

                    return Marshal.GetObjectForIUnknown(hierarchyPtr) as IVsHierarchy;
                }
                finally
                {
                    if (hierarchyPtr != IntPtr.Zero)
                        Marshal.Release(hierarchyPtr);
                    if (containerPtr != IntPtr.Zero)
                        Marshal.Release(containerPtr);
                }
            }
        }

        /// <summary>
        /// The project of <see cref="CurrentHierarchy"/>, or null.
        /// </summary>
        public static Project Project
        {
            get
            {
                IVsHierarchy hierarchy = CurrentHierarchy;
                return hierarchy != null ? hierarchy.ToDteProject() : null;
            }
        }

        /// <summary>
        /// The automation project of a hierarchy, or null.
        /// </summary>
        public static Project ToDteProject(this IVsHierarchy hierarchy)
        {
            object extObject;
            if (ErrorHandler.Succeeded(hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_ExtObject, out extObject)))
                return extObject as Project;
            return null;
        }

        /// <summary>
        /// The VSLangProj project of a hierarchy (C# and VB projects), or null.
        /// </summary>
        public static VSLangProj.VSProject ToVSProject(this IVsHierarchy hierarchy)
        {
            Project project = hierarchy.ToDteProject();
            return project != null ? project.Object as VSLangProj.VSProject : null;
        }

        /// <summary>
        /// Every project of the open solution, loaded or not (an unloaded one has the unloaded kind).
        /// </summary>
        public static IEnumerable<Project> GetProjects()
        {
            var solution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            if (solution == null)
                yield break;

            Guid allTypes = Guid.Empty;
            IEnumHierarchies hierarchies;
            if (ErrorHandler.Failed(solution.GetProjectEnum((uint)__VSENUMPROJFLAGS.EPF_ALLPROJECTS, ref allTypes, out hierarchies)) || hierarchies == null)
                yield break;

            var buffer = new IVsHierarchy[1];
            uint fetched;
            while (hierarchies.Next(1, buffer, out fetched) == VSConstants.S_OK && fetched == 1)
            {
                Project project = buffer[0].ToDteProject();
                if (project != null)
                    yield return project;
            }
        }

        /// <summary>
        /// The hierarchy of a project of the open solution, or null.
        /// </summary>
        internal static IVsHierarchy GetHierarchy(Project project)
        {
            var solution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            IVsHierarchy hierarchy;
            if (solution != null && ErrorHandler.Succeeded(solution.GetProjectOfUniqueName(project.UniqueName, out hierarchy)))
                return hierarchy;
            return null;
        }

        /// <summary>
        /// The project's root and every item under it, parents before their children.
        /// </summary>
        public static IEnumerable<HierarchyItem> TraverseProject(Project project)
        {
            IVsHierarchy hierarchy = GetHierarchy(project);
            return hierarchy != null ? Traverse(hierarchy, VSConstants.VSITEMID_ROOT) : new HierarchyItem[0];
        }

        private static IEnumerable<HierarchyItem> Traverse(IVsHierarchy hierarchy, uint itemId)
        {
            yield return new HierarchyItem(hierarchy, itemId);

            for (uint child = GetItemId(hierarchy, itemId, __VSHPROPID.VSHPROPID_FirstChild);
                 child != VSConstants.VSITEMID_NIL;
                 child = GetItemId(hierarchy, child, __VSHPROPID.VSHPROPID_NextSibling))
            {
                foreach (HierarchyItem item in Traverse(hierarchy, child))
                    yield return item;
            }
        }

        /// <summary>
        /// An item id property; hierarchies return it as an int or a uint.
        /// </summary>
        private static uint GetItemId(IVsHierarchy hierarchy, uint itemId, __VSHPROPID propId)
        {
            object value;
            if (ErrorHandler.Failed(hierarchy.GetProperty(itemId, (int)propId, out value)))
                return VSConstants.VSITEMID_NIL;
            if (value is int)
                return unchecked((uint)(int)value);
            if (value is uint)
                return (uint)value;
            return VSConstants.VSITEMID_NIL;
        }
    }

    /// <summary>
    /// One item of a project hierarchy.
    /// </summary>
    internal class HierarchyItem
    {
        public HierarchyItem(IVsHierarchy hierarchy, uint itemId)
        {
            Hierarchy = hierarchy;
            ItemId = itemId;
        }

        public IVsHierarchy Hierarchy { get; private set; }

        public uint ItemId { get; private set; }

        /// <summary>
        /// The item's file name as saved, relative to the project.
        /// </summary>
        public string SaveName
        {
            get { return GetProperty(__VSHPROPID.VSHPROPID_SaveName) as string; }
        }

        /// <summary>
        /// A hierarchy property of the item, or null when the hierarchy has none.
        /// </summary>
        public object GetProperty(__VSHPROPID propId)
        {
            object value;
            if (ErrorHandler.Succeeded(Hierarchy.GetProperty(ItemId, (int)propId, out value)))
                return value;
            return null;
        }
    }
}
