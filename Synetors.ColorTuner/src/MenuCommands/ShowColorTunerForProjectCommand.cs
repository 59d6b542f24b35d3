namespace Synetors.ColorTuner.MenuCommands
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using ColorTuner;
    using Synetors.ColorTuner.VisualStudio;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using System.Windows;

    public class ShowColorTunerForProjectCommand : OleMenuCommand
    {
        /// <summary>
        /// The command ID 0x100 in this command set has to match the project context-menu entry, or
        /// BeforeQueryStatus never runs for it.
        /// </summary>
        public ShowColorTunerForProjectCommand(EventHandler invokeHandler) : base(invokeHandler, new CommandID(GuidList.GuidProjectCmdSetCmdSet, 0x100))
        {
            this.BeforeQueryStatus += new EventHandler(ShowColorTunerForProjectCommand_BeforeQueryStatus);
        }

        private void ShowColorTunerForProjectCommand_BeforeQueryStatus(object sender, EventArgs e)
        {
            var thisCmd = sender as OleMenuCommand;
            if (thisCmd != null)
            {
                // The item starts hidden and is shown only when every check below passes.
                bool isVisible = false;
                // A reference to IVsHierarchy to hold a refrence to the selected project
                // If it exists when the context menu is opened the project is selected
                IVsHierarchy project = null;

                // Get and store the current project's IVsHierarchy and VSProject
                project = ColorTuner.VisualStudio.HierarchyHelper.CurrentHierarchy;

                // This is a requirement to access and modify the VSProject object model and has to be checked.
                VSLangProj.VSProject vsProject = null;

                // This is a requirement to access and modify the DTE object model and has to be checked.
                EnvDTE.Project dteProject = null;

                if (project != null)
                {
                    // The project must convert to both a DTE project and a VSProject. If either
                    // conversion fails, the item stays hidden.
                    dteProject = project.ToDteProject();
                    vsProject = project.ToVSProject();
                }

                if (vsProject != null && dteProject != null)
                {
                    // The project also needs an app definition file. Only then are its references
                    // checked.
                    var appDefinition = ColorTuner.ColorTunerUtils.GetAppDefinitionFile(dteProject);
                    if (appDefinition != null)
                    {
                        IEnumerable<SynetorsAssemblyInfo> validSynetorsAssemblyInfo;
                        string version;
                        ProjectType projectType;
                        // Only the returned flag matters here. The out values are filled to
                        // satisfy the signature and are thrown away.
                        isVisible = ColorTunerUtils.GetValidSynetorsAssemblies(vsProject, out validSynetorsAssemblyInfo, out version, out projectType);
                    }
                }

                // Show or hide the menu item
                thisCmd.Visible = isVisible;
            }
        }
    }
}
