/*
 * Chooses one of three visual states for the projects page from the Visual Studio solution and the
 * project list, whenever the base control re-evaluates states on page assignment, template
 * application or refresh. Nothing changes until a page with a VSManager is attached.
 */
using System.Windows;
using EnvDTE;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ProjectsPageControl
    /// </summary>
	public class ProjectsPageControl: ColorTunerContentControl
	{
        /// <summary>
        /// Initializes the <see cref="ProjectsPageControl"/> class.
        /// </summary>
		static ProjectsPageControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ProjectsPageControl), new FrameworkPropertyMetadata(typeof(ProjectsPageControl)));
            
		}

        /// <summary>
        /// Ensures the state of the visual.
        /// </summary>
        protected override void EnsureVisualStates()
        {
            if (this.Page != null && this.Page.VSManager != null)
            {
                VSManager vsManager = this.Page.VSManager;
                // NoSolution wins when a DTE exists and either has no solution or a solution with
                // zero projects; a null DTE skips this test and leaves the project list to decide
                // between Projects and NoProjects.
                if (vsManager.DTE != null && (vsManager.DTE.Solution == null || (vsManager.DTE.Solution.Projects != null && vsManager.DTE.Solution.Projects.Count == 0)))
                {
                    VisualStateManager.GoToState(this, "NoSolution", false);
                    return;
                }

                if (vsManager.Projects.Count > 0)
                {
                    VisualStateManager.GoToState(this, "Projects", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "NoProjects", false);
                }
            }
        }
	}
}
