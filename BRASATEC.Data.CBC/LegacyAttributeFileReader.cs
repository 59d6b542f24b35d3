namespace BRASATEC.Data.Conjoint
{
    /// <summary>
    /// The legacy attribute file's task list entries, as the CBC data part converts them into its
    /// own task list (ExtensionMethods).
    /// </summary>
    public static class LegacyAttributeFileReader
    {
        public enum TaskListItemType
        {
            Random,
            Fixed
        }

        public class TaskListItem
        {
            public string TaskLabel { get; set; }

            public TaskListItemType TaskType { get; set; }
        }
    }
}
