using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// Task indexes are zero-based. Tasks that are excluded stay in the list but are left out of
    /// IncludedTasks and IncludedTaskLabels.
    /// </summary>
    public interface IChoiceTaskListInfo
    {
        /// <summary>
        /// Returns the number of tasks.
        /// </summary>
        int TaskCount { get; }
        /// <summary>
        /// Returns the number of included tasks.
        /// </summary>
        int IncludedTaskCount { get; }
        /// <summary>
        /// Returns the index of each included tasks (zero-based).
        /// </summary>
        IEnumerable<int> IncludedTasks { get; }
        /// <summary>
        /// Returns the label for each included task.
        /// </summary>
        IEnumerable<string> IncludedTaskLabels { get; }
        /// <summary>
        /// Returns the label for a task.
        /// </summary>
        string GetTaskLabel( int iTask );
        /// <summary>
        /// Sets the label of a task.
        /// </summary>
        bool SetTaskLabel( int iTask, string strLabel );
        /// <summary>
        /// Gets the type of a task (random or fixed).
        /// </summary>
        ChoiceTaskType GetTaskType( int iTask );
        /// <summary>
        /// Sets the type of a task (random or fixed).
        /// </summary>
        bool SetTaskType( int iTask, ChoiceTaskType type );
        /// <summary>
        /// Gets whether a task is included in the analysis.
        /// </summary>
        bool GetIncludeTask( int iTask );
        /// <summary>
        /// Sets whether a task is included in the analysis.
        /// </summary>
        bool SetIncludeTask( int iTask, bool bInclude );
        /// <summary>
        /// Attempts to build the task list.  This is not always necessary since the list
        /// can usually be built automatically when the data file is set.
        /// </summary>
        bool BuildTaskList();
        /// <summary>
        /// Manually adds a task to the task list.  This should not usually be done because
        /// tasks are added automatically with <see cref="BuildTaskList"/>.
        /// </summary>
        bool AddTask( string strLabel, ChoiceTaskType type, bool bInclude );
        /// <summary>
        /// Removes a task from the task list.  This shouldn't usually need to be done unless
        /// the task list was built incorrectly for some reason.
        /// </summary>
        bool RemoveTask( int iTask );
    }
}
