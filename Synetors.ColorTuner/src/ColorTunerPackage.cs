using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.Globalization;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using EnvDTE;
using Synetors.ColorTuner.EventAggregator;
using Synetors.ColorTuner.Messages;
using Synetors.ColorTuner.VisualStudio;
using Synetors.ColorTuner.MenuCommands;
namespace Synetors.ColorTuner
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)/VsPackage Micro Framework (VsPkgEx) 
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell. These attributes tell the pkgdef creation
    /// utility what data to put into .pkgdef file.
    /// </para>
    /// <para>
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    /// </para>
    /// </remarks>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [Microsoft.VisualStudio.Shell.InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400, LanguageIndependentName = "Synetors Color Tuner")]
    [ProvideBindingPathAttribute]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideAutoLoad("{D0E4DEEC-1B53-4cda-8559-D454583AD23B}")]
    [ProvideToolWindow(typeof(ColorTunerToolWindow), Width = 370, Height = 495, PositionX = 100, PositionY = 100, Style = VsDockStyle.Float, Transient = true)]
    [Guid("c31dabc6-4659-4445-becc-42081972c687")] //Guid of this package
    public sealed class ColorTunerPackage : Package
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColorTunerPackage"/> class.
        /// </summary>
        public ColorTunerPackage()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
            // Subscribed in the constructor so message boxes requested before Initialize are still
            // shown.
            EventAggregator.EventAggregator.Default.Subscribe<MessageBoxMessage>(this, MessageBoxMessageRecieved);
        }

        #region Package overrides
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            // Services such as IMenuCommandService are only available after base initialization.
            base.Initialize();

            this.RegisterCommands();
        }
        #endregion

        private void RegisterCommands()
        {
            var mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (mcs != null)
            {
                // 257 must match the command ID declared in the menu resource for this command
                // set.
                CommandID toolwndCommandID = new CommandID(GuidList.GuidColorTunerCmdSet, 257);
                var menuToolWin = new MenuCommand(ShowToolWindow, toolwndCommandID);
                mcs.AddCommand(menuToolWin);

                mcs.AddCommand(new ShowColorTunerForProjectCommand(ShowColorTunerForProject));
            }
        }

        private void ShowColorTunerToolWindow()
        {
            // Instance 0 with create set to true means the single window is created on first use
            // and reused after that.
            ToolWindowPane pane = this.FindToolWindow(typeof(ColorTunerToolWindow), 0, true);
            if ((pane == null) || (pane.Frame == null))
                throw new NotSupportedException(SR.GetString("CanNotCreateWindow"));
            IVsWindowFrame frame = (IVsWindowFrame)pane.Frame;
            Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(frame.Show());
        }

        /// <summary>
        /// Does nothing when no project is selected. The window is shown before the message is
        /// published so it can receive the project.
        /// </summary>
        private void ShowColorTunerForProject(object sender, EventArgs e)
        {
            Project currentProject = HierarchyHelper.Project;
            if (currentProject != null)
            {
                ShowColorTunerToolWindow();
                var showmessage = new ShowColorTunerForProjectMessage(currentProject);
                EventAggregator.EventAggregator.Default.Publish(showmessage);
            }
        }

        private void MessageBoxMessageRecieved(MessageBoxMessage message)
        {
            // Without the shell service the message is dropped silently.
            var uiShell = GetService(typeof(SVsUIShell)) as IVsUIShell;
            if (uiShell != null)
            {
                Guid guid = Guid.Empty;
                int nResult;

#pragma warning disable 0618
                Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(0, ref guid, string.Empty, message.Message, string.Empty,
                                               0, OLEMSGBUTTON.OLEMSGBUTTON_OK,
                                               OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, OLEMSGICON.OLEMSGICON_WARNING, 0,
                                               out nResult));
#pragma warning restore 0618
            }
        }

        /// <summary>
        /// Opening the window without a project resets the page to its initial state.
        /// </summary>
        private void ShowToolWindow(object sender, EventArgs e)
        {
            ShowColorTunerToolWindow();
            ResetColorTunerPageManager message = new ResetColorTunerPageManager();
            EventAggregator.EventAggregator.Default.Publish(message);
        }
    }
}
