using EnvDTE;

namespace Synetors.ColorTuner.Messages
{
    /// <summary>
    /// Published by the project context-menu command: the tool window shows the themes of this project.
    /// </summary>
    public class ShowColorTunerForProjectMessage
    {
        public ShowColorTunerForProjectMessage(Project project)
        {
            Project = project;
        }

        public Project Project { get; private set; }
    }
}
