/*
 * Runs the choice simulator in one of two modes: hosted by another program through Connect, or as
 * a standalone process through the Startup handler. Connect sets a static flag, so that
 * Application_Startup returns at once if it runs. It then reuses a single SimulatorApp instance
 * that uses explicit shutdown and wires up licensing, settings and help. Finally it shows the main
 * window modally, bound to a view model built from the caller's project. Standalone startup shows
 * a splash screen, loads its own settings, may swap string resources, checks for updates, picks a
 * project, and shuts the application down when the main window closes. Both paths set AppSettings
 * before registering the numeric editor styles, because those styles read the culture from it.
 * Cleanup is done by ShutdownSimulatorApp for a host and by Application_Exit for a standalone run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

using Synetors.Windows;
using Synetors.Windows.Ribbon;
using Synetors.Windows.Controls;
using Synetors.Windows.Editors;
using ResourceSet = Synetors.Windows.Themes.EditorsResourceSet<Synetors.Windows.Themes.EditorsOffice2013.Locator>;

using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using SW=System.Windows;

using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class SimulatorApp : System.Windows.Application
    {
        /// <summary>
        /// Caption used for the load-error message box and for the startup error window.
        /// </summary>
        public static readonly string MessageBoxTitle = "Contoso Analytics Choice Simulator";

        /// <summary>
        /// Filter strings use the "label|pattern" form expected by file dialogs.
        /// </summary>
        public static readonly string OpenFileFilter = "Simulator Files (*.sim)|*.sim";

        public static readonly string NewFileFilter = "Utility Files (*.hbu)|*.hbu";

        public static readonly string SaveFileFilter = "Simulator Files (*.sim)|*.sim";

        public static readonly string CSVFileFilter = "CSV Files (*.csv)|*.csv";

        /// <summary>
        /// Assigned to HelpProvider only on the standalone path; Connect relies on the host's help
        /// handler instead.
        /// </summary>
        public static readonly string HelpFile = "IXTALIA.chm";

        /// <summary>
        /// Shared by both start paths. It is set by Connect from the host or by startup from a
        /// freshly loaded ApplicationSettings. It must be non-null before
        /// SetNumericStylesForApplication or any window-state Attach call runs.
        /// </summary>
        public static ISimulatorSettings AppSettings = null;

        /// <summary>
        /// Created at type initialisation and disposed, then nulled, by whichever of
        /// ShutdownSimulatorApp or Application_Exit runs first; the null checks there keep a second
        /// call from disposing it again.
        /// </summary>
        internal static AsyncActionQueue SimulationQueue = new AsyncActionQueue();

        private SimulatorApp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Becomes true on the first Connect call and is not reset anywhere in this class, so a
        /// later Startup event also returns early.
        /// </summary>
        private static bool externalconnectorapp = false;
        /// <summary>
        /// The single hosted instance, kept across Connect calls because WPF allows only one
        /// Application object per AppDomain; constructing a second one throws.
        /// </summary>
        private static SimulatorApp simapp = null;

        /// <summary>
        /// Blocks until the main window closes, because the window is shown with ShowDialog. A
        /// parent that is neither a WinForms Form nor a WPF Window is ignored.
        /// </summary>
        public static void Connect(BRASATEC.Application.Licensing.ILicensing licensemanager,
            bool appmenuvisible, string windowtitle, BRASATEC.Analysis.Simulation.Conjoint.IConjointProject project,
            ISimulatorSettings applicationsettings,
            ShowHelpTopicHandler helphandler, object parent)
        {
            externalconnectorapp = true;

            if (simapp == null)
            {
                simapp = new SimulatorApp();
                // Closing the main window therefore does not end the application; the host ends it
                // with ShutdownSimulatorApp.
                simapp.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;
            }

            LicensingHelpers.SetLicenseManager(licensemanager);
            AppSettings = applicationsettings;
            // The settings view model and the application read the same settings object, so
            // changes made through one are seen by the other.
            ApplicationSettingsViewModel.Settings = AppSettings;

            // Must come after AppSettings is assigned, since every style built here takes its
            // number format from AppSettings.CurrentCulture.
            SetNumericStylesForApplication();

            // A null handler keeps whatever handler HelpProvider already holds.
            if (helphandler != null)
            {
                HelpProvider.ShowHelpHandler = helphandler;
            }

            Window window = new MainWindow();

            if (parent != null)
            {
                // Window.Owner accepts only a WPF Window, so a WinForms owner is set through its
                // native handle with WindowInteropHelper, which keeps the dialog above that form.
                System.Windows.Forms.Form form = parent as System.Windows.Forms.Form;
                if (form != null)
                {
                    System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(window);
                    helper.Owner = form.Handle;
                }
                else
                {
                    Window owner = parent as Window;
                    if (owner != null)
                    {
                        window.Owner = parent as Window;
                    }
                }
            }


            // Host-supplied settings may carry no state manager, hence the null-conditional call;
            // the standalone path calls Attach without this guard.
            AppSettings.WindowStateManager?.Attach("MainWindow", window);
            // The window gets a taskbar button only when the host asks for the application menu to
            // be visible.
            window.ShowInTaskbar = appmenuvisible;
            ProjectViewModel vm =
                ProjectViewModel.CreateFromInterface(appmenuvisible, windowtitle, project);

            window.DataContext = vm;
            window.ShowDialog();
        }

        /// <summary>
        /// Builds three XamNumericEditor styles on top of the theme's default editor style, each
        /// with the current culture's number format, right alignment, fractional-zero trimming and
        /// the same prompt, pad and spin settings; only their masks differ. They are stored in
        /// Application.Current resources, so any window created afterwards can look them up by key.
        /// </summary>
        private static void SetNumericStylesForApplication()
        {
            // setup default style and trim zeroes for numeric editor, so it always displays the correct number format
            Style style = new Style(typeof(XamNumericEditor), ResourceSet.XamNumericEditor);
            style.Setters.Add(new Setter(
                ValueEditor.FormatProviderProperty,
                AppSettings.CurrentCulture.NumberFormat));
            style.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Right));

            style.Setters.Add(new Setter(XamMaskedEditor.MaskProperty, "{double:-10.5}"));
            style.Setters.Add(new Setter(XamMaskedEditor.TrimFractionalZerosProperty, true));
            style.Setters.Add(new Setter(XamMaskedEditor.PromptCharProperty, '\0'));
            style.Setters.Add(new Setter(XamMaskedEditor.PadCharProperty, '\0'));
            style.Setters.Add(new Setter(XamMaskedEditor.SpinIncrementProperty, "0"));
            // Keying by type makes this the implicit style for every XamNumericEditor; the string
            // key lets code fetch it explicitly, as ConditionalPricingWindow does with
            // FindResource when it is constructed.
            Current.Resources[typeof(XamNumericEditor)] = style;
            Current.Resources["StandardNumericEditorStyle"] = style;

            // gt0 editor style
            Style gt0style = new Style(typeof(XamNumericEditor), ResourceSet.XamNumericEditor);
            gt0style.Setters.Add(new Setter(
                ValueEditor.FormatProviderProperty,
                AppSettings.CurrentCulture.NumberFormat));
            gt0style.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Right));

            // The only change from the standard style is a mask without the leading minus sign.
            gt0style.Setters.Add(new Setter(XamMaskedEditor.MaskProperty, "{double:10.5}"));
            gt0style.Setters.Add(new Setter(XamMaskedEditor.TrimFractionalZerosProperty, true));
            gt0style.Setters.Add(new Setter(XamMaskedEditor.PromptCharProperty, '\0'));
            gt0style.Setters.Add(new Setter(XamMaskedEditor.PadCharProperty, '\0'));
            gt0style.Setters.Add(new Setter(XamMaskedEditor.SpinIncrementProperty, "0"));
            Current.Resources["PositiveNumericEditorStyle"] = gt0style;

            // percentage editor style.
            Style percentageStyle = new Style(typeof(XamNumericEditor), ResourceSet.XamNumericEditor);
            percentageStyle.Setters.Add(new Setter(
                ValueEditor.FormatProviderProperty,
                AppSettings.CurrentCulture.NumberFormat));
            percentageStyle.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Right));

            // Same as the standard style except for a mask with its own width and a trailing
            // percent literal.
            percentageStyle.Setters.Add(new Setter(XamMaskedEditor.MaskProperty, "{double:3.5}%"));
            percentageStyle.Setters.Add(new Setter(XamMaskedEditor.TrimFractionalZerosProperty, true));
            percentageStyle.Setters.Add(new Setter(XamMaskedEditor.PromptCharProperty, '\0'));
            percentageStyle.Setters.Add(new Setter(XamMaskedEditor.PadCharProperty, '\0'));
            percentageStyle.Setters.Add(new Setter(XamMaskedEditor.SpinIncrementProperty, "0"));
            Current.Resources["PercentageNumericEditorStyle"] = percentageStyle;
        }

        /// <summary>
        /// Ends a hosted session. Both steps are guarded and nulled, so calling this twice, or
        /// after Application_Exit, does nothing further. It leaves AppSettings and the connector
        /// flag as they are.
        /// </summary>
        public static void ShutdownSimulatorApp()
        {
            if (simapp != null)
            {
                simapp.Shutdown();
                simapp = null;
            }

            if (SimulationQueue != null)
            {
                SimulationQueue.Dispose();
                SimulationQueue = null;
            }

        }

        /// <summary>
        /// Standalone entry point. Any exception from the steps below is written to a trace, saved
        /// to error.txt and shown, and then the application shuts down.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (externalconnectorapp)
            {
                // Do nothing
                return;
            }

            // Application is running
            // Process command line.
            try
            {
                LicensingHelpers.AddLicensingErrorEventHandler(
                   delegate (string errormessage)
                   {
                       // Invoke runs the message box on the application's dispatcher thread, so
                       // the licensing error handler may be raised from another thread.
                       this.Dispatcher.Invoke(new Action(() =>
                       {
                           MessageBox.Show(
                              string.Format("The following error occurred while communicating with the Contoso Analytics Account server:\n{0}",
                                             errormessage),
                                             "Contoso Analytics Account", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                       }));
                   });

                // The 96.0 default is kept if no screen DPI can be read. The product below is the
                // primary screen width in physical pixels, for example 1920 units at 96 DPI gives
                // 1920.
                double resolution = 96.0;
                using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    resolution = graphics.DpiX;
                }
                double ScreenWidthInches = SystemParameters.PrimaryScreenWidth * (resolution / 96.0);

                string splashimagefn = "Resources\\splash-1060x720.png";
                // The two checks run in turn, so the largest splash is kept only if it is at most
                // 30% of the screen width. For 1920 pixels, 1060/1920 is about 0.55, which selects
                // 795; then 795/1920 is about 0.41, which selects 530. For 3840 pixels, both
                // ratios stay below 0.30, so the 1060 image is kept.
                if ((1060.0 / ScreenWidthInches) > 0.30)
                    splashimagefn = "Resources\\splash-795x540.png";
                if ((795.0 / ScreenWidthInches) > 0.30)
                    splashimagefn = "Resources\\splash-530x360.png";

                SplashScreen splashScreen = new SplashScreen(splashimagefn);
                // With autoClose set to true, the splash closes on its own once the application
                // finishes loading, with no explicit Close call.
                splashScreen.Show(true);

                ApplicationSettings appSettings = new ApplicationSettings();
                // Settings are loaded before they are published, so the styles and the
                // window-state manager below see the stored values.
                appSettings.Load();

                AppSettings = appSettings;
                ApplicationSettingsViewModel.Settings = AppSettings;


                HelpProvider.HelpFile = HelpFile;

                SetNumericStylesForApplication();

                string sCustomStringResources = Path.Combine(
                     AppDomain.CurrentDomain.BaseDirectory,
                     "CustomLanguage.xaml");

                // A CustomLanguage.xaml beside the executable replaces the merged dictionary whose
                // Source is exactly "StringResources.xaml". First() throws if no such entry
                // exists, and the outer catch then reports the error.
                if (File.Exists(sCustomStringResources))
                {
                    ResourceDictionary newRes;
                    using (var fs = new FileStream(sCustomStringResources, FileMode.Open, FileAccess.Read))
                    {
                        newRes = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(fs);
                    }

                    ResourceDictionary oldRes =
                        Current.Resources.MergedDictionaries.Where(
                        x => x.Source.OriginalString == "StringResources.xaml").First();

                    Current.Resources.MergedDictionaries.Remove(oldRes);

                    Current.Resources.MergedDictionaries.Add(newRes);
                }

                // check for updates and prompt to upgrade
                string appversion = Assembly.LoadFile(System.Windows.Forms.Application.ExecutablePath).GetName(false).Version.ToString();
                var info = WebUpdateCheck.CheckForUpdate("IXTALIA", appversion);
                if (info != null && WebUpdateCheck.CompareVersions(info.Latest.Version, appversion) > 0)
                {
                    VersionUpdateWindow updatewindow = new VersionUpdateWindow() { ShowStartupOption = false };
                    updatewindow.Initialize(info, WebUpdateCheckOptions.NotifyUpdates, true);
                    updatewindow.ShowDialog();
                }

                string[] args = e.Args;

                string strProject = string.Empty;

                if (args != null && args.Length > 0)
                {
                    // Only the first command-line argument is used, as the project path.
                    strProject = args[0];
                }

                string[] asRecentFiles =
                    MostRecentProjectManager.RecentProjects.Select(
                        p => p.FullPath).ToArray();

                // Without a command-line project, the first entry of the recent-project list is
                // used, but only when the startup option asks for the last project.
                if (string.IsNullOrEmpty(strProject) && AppSettings.StartupOption == StartupOption.LastProject)
                {
                    if (asRecentFiles.Length > 0)
                    {
                        strProject = asRecentFiles[0];
                    }
                }

                // 8-15 Verify that the file we are trying to open exists
                if (!File.Exists(strProject))
                {
                    strProject = string.Empty;
                }

                // bring up the menu
                MainWindow window = new MainWindow();


                // Unlike Connect, this call assumes ApplicationSettings always supplies a
                // window-state manager.
                AppSettings.WindowStateManager.Attach("MainWindow", window);

                // The window starts with an empty project; the real file is loaded in the Loaded
                // handler, once the window exists.
                ProjectViewModel vm = ProjectViewModel.CreateNew(true, null);

                window.DataContext = vm;
                window.Loaded +=
                   (Object o, RoutedEventArgs re) =>
                   {
                       try
                       {
                           // A missing path or a false return from the load opens the application
                           // menu. An exception is shown in a message box, but the window stays
                           // open.
                           if (string.IsNullOrEmpty(strProject) ||
                               !vm.LoadFromSimulatorPackageFile(strProject, false))
                           {
                               // pop open the menu
                               window.ApplicationMenu2010.IsOpen = true;
                           }
                       }
                       catch (Exception ex)
                       {
                           MessageBox.Show(
                               string.Format("The following error occurred loading '{0}':\n{1}", strProject, ex.Message),
                               MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                       }
                   };

                window.Closed +=
                    (Object o, EventArgs re) =>
                    {

                        // Closing the main window ends the standalone process explicitly.
                        Shutdown();
                    };


                // ShowDialog keeps the Startup handler running until the main window closes, so
                // the catch below also covers exceptions that escape while the window is open.
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                // The product-version segment is removed from the user data path, so error.txt is
                // written to a folder that does not change between versions.
                File.WriteAllText(Path.Combine((System.Windows.Forms.Application.UserAppDataPath).Replace(System.Windows.Forms.Application.ProductVersion, string.Empty), "error.txt"), ex.Message + "\n\n" + ex.StackTrace);
                new MessageWindow() { Title = MessageBoxTitle, Message = ex.Message }.ShowDialog();
                Shutdown();
            }
        }

        /// <summary>
        /// Runs on both start paths. The queue is disposed only if ShutdownSimulatorApp has not
        /// already done so.
        /// </summary>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            if (SimulationQueue != null)
            {
                SimulationQueue.Dispose();
                SimulationQueue = null;
            }
            // Only settings loaded by this application are saved; settings supplied by a host
            // through Connect are left to that host.
            if (AppSettings is ApplicationSettings)
            {
                AppSettings.Save();
            }
            BRASATEC.Application.Licensing.ILicensing manager =
                LicensingHelpers.GetLicenseManager();

            if (manager != null)
            {
                manager.Dispose();
            }
        }
    }
}
