using System.Linq;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Data;
using System.Data.SqlClient;
using System.IO;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// data container class used to obtain the individual information of a simulator project on file
    /// </summary>
    class RecentProjectInfo
    {
        public string FullPath { get; private set; }
        /// <summary>
        /// Only the file name is shown, so projects with the same name in different folders look
        /// alike.
        /// </summary>
        public string Label { get { return Path.GetFileName(FullPath); } }
        public RecentProjectInfo(string fullpath) { FullPath = fullpath; }
    }

    static class MostRecentProjectManager
    {
        /// <summary>
        /// Caps the stored list; older entries beyond ten are dropped on every write.
        /// </summary>
        const int MaxItems = 10;
        public static RecentProjectInfo[] RecentProjects
        {
            get
            {
                var recentprojectpaths = GetRecentProjects();
                return recentprojectpaths.Select(s => new RecentProjectInfo(s)).ToArray();
            }
        }
        private static string[] GetRecentProjects()
        {
            return SimulatorApp.AppSettings.MostRecentlyUsed;
        }

        public static void AddRecentProject(string project)
        {
            // Null or empty paths are never recorded.
            if (string.IsNullOrEmpty(project))
                return;

            // Matching ignores case, so adding B to [A, b, C] gives [B, A, C].
            var projects = GetRecentProjects().ToList();

            // remove any duplicates so that the most recently added ones are moved to the front, in a pseudo MRU (most recently used) cache.

            projects.RemoveAll(s => string.Compare(project, s, true) == 0);

            // finally, add the new entry to the top
            projects.Insert(0, project);

            // Trimming after the insert keeps the ten newest, so the oldest entry is the one
            // dropped.
            SimulatorApp.AppSettings.MostRecentlyUsed = projects.Where((s, i) => i < MaxItems).ToArray();
        }
        /// <summary>
        /// Matching ignores case; an absent path leaves the list unchanged, but it is still written
        /// back.
        /// </summary>
        public static void RemoveRecentProject(string project)
        {
            // get a list of the recentproject names
            var projects = GetRecentProjects().ToList();

            // remove the indicated project
            projects.RemoveAll(s => string.Compare(project, s, true) == 0);

            // re-write the list of remaining projects to disk and make it current in the app
            SimulatorApp.AppSettings.MostRecentlyUsed = projects.Where((s, i) => i < MaxItems).ToArray();
        }
    }
}
