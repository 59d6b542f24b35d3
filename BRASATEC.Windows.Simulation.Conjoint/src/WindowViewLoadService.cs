using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    // helper service class to support situation where I would like a central registry of objects capable of being a main window,
    // which can then be instantiated when needed.  Idea is borrowed from Prism's region, module, and viewmodellocator services.
    static class WindowViewLoadService
    {
        // pass in the type of the new view window, then pass in the viewmodel (to serve as both the datacontext and the lookup key)
        public static void Register(Type view, Type viewmodel, string key)
        {
            // Keyed by viewmodel type; registering the same type again replaces the earlier view
            // and key.
            dicVMViewMappings[viewmodel] = view;
            // A null or empty key means the window's placement is not saved.
            dicViewKeys[viewmodel] = key; // a key used to retrieve the placement
        }

        /// <summary>
        /// load the specified window/viewmodel set
        /// </summary>
        /// <param name="viewmodel">a viewmodel to use.  Use this object to look up the specified view, by using the property mappings
        /// created in the Register method.  Returns the newly instantiated window as a ContentControl</param>
        /// <param name="modal">indicates whether to open the window modally or modelessly</param>
        /// <param name="owner">if not null, assigns this window's owner to the passed window (so that the child window closing
        /// forces the owner window to activate, necessary when using modeless child windows)</param>
        public static ContentControl ShowWindow(object viewmodel, bool modal, Window owner, System.Collections.Generic.IDictionary<string, string> stateinfostore = null, params string[] breadcrumbs)
        {
            // The viewmodel's exact runtime type must be registered, so a derived viewmodel needs
            // its own entry; the view type needs a public parameterless constructor.
            var createdview = Activator.CreateInstance(dicVMViewMappings[viewmodel.GetType()]);

            // Views that are not windows are created but never shown, only returned.
            if (createdview is Window)
            {
                var window = (Window)createdview;
                string key = dicViewKeys[viewmodel.GetType()];

                // The owner is set before the window is shown.
                if (owner != null)
                    window.Owner = owner;

                if (!string.IsNullOrEmpty(key))
                    SimulatorApp.AppSettings.WindowStateManager.Attach(key, window);

                // if the viewmodel is an IPersistUIStateInfo, then pass in the stateinfostore collection to
                // load the state information, and save it out when the window closes
                if (viewmodel is IPersistUIStateInfo)
                {
                    ((IPersistUIStateInfo)viewmodel).LoadStateInfo(stateinfostore, breadcrumbs);
                    // Saves into the same store and breadcrumbs used for loading; Closing runs
                    // even if the close is later cancelled.
                    window.Closing += (sender, e) =>
                    {
                        ((IPersistUIStateInfo)viewmodel).SaveStateInfo(stateinfostore, breadcrumbs);
                    };
                }

                // DataContext is assigned after state is loaded, so the first binding pass reads
                // restored values.
                window.DataContext = viewmodel;

                if (modal)
                {
                    // Blocks until the dialog closes.
                    window.ShowDialog();

                    // in cases where the owner is not null, we activate it, because our
                    // normal behavior is to force that window to always activate when the modal dialog is closed.
                    // for consistency, we also do this for modal dialogs that do not have an assigned owner,
                    // in which case the "owner" objects are those window objects that were made active silently,
                    // through the MakeSilentlyActive mechanism (such as progresswindow).
                    // It is technically not necessary to do this, but we do it anyway for completeness.)
                    if (owner != null)
                        owner.Activate();
                }
                else
                    window.Show();
            }
            // Null when the created view is not a ContentControl.
            return (createdview as ContentControl); // return in case user wants to do complicated things as a general content control.
        }

        public static void RegisterMainWindow(Window main) { mainwindow = main; }

        /// <summary>
        /// Does nothing unless the registered main window is a MainWindow, including before
        /// RegisterMainWindow is called.
        /// </summary>
        public static void SetBackstageOpen(bool open)
        {
            MainWindow mainwindow2010 = mainwindow as MainWindow;
            if (mainwindow2010 != null)
                mainwindow2010.ApplicationMenu2010.IsOpen = open;

        }
        /// <summary>
        /// Shared across the whole process; registrations last until exit.
        /// </summary>
        private static Dictionary<Type, Type> dicVMViewMappings = new Dictionary<Type, Type>();
        private static Dictionary<Type, string> dicViewKeys = new Dictionary<Type, string>();
        private static Window mainwindow = null;
    }
}
