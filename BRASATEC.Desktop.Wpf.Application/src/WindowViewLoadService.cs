/*
 * Static registry that maps view-model types to view types and state keys, then creates and shows
 * the registered view for a view model. Register must run for a view model's type before
 * ShowWindow, because the lookups use the dictionary indexer and throw for unknown types. For a
 * Window view, the owner is set, the optional WindowStateMgr is attached under the key,
 * IPersistUIStateInfo view models load state now and save it on Closing, and the view model
 * becomes the DataContext before the window is shown. The two ShowWindow overloads differ only in
 * how the owner is given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    [Obsolete( "Convert to use Prism dialog service")]
    public static class WindowViewLoadService
    {
        /// <summary>
        /// When null, windows open without saved placement and nothing is recorded for them.
        /// </summary>
        public static WindowStateManager? WindowStateMgr { get; set; }
        private static readonly Dictionary<Type, Type> _vmViewMappings = new (); 
        private static readonly Dictionary<Type, string> _viewKeys = new ();

        /// <summary>
        /// Registering the same view-model type again replaces both its view type and its key.
        /// </summary>
        public static void Register( Type view, Type viewmodel, string key )
        {
            _vmViewMappings[viewmodel] = view;
            _viewKeys[viewmodel] = key;
        }

        public static ContentControl? ShowWindow( object viewmodel, bool modal, Window? owner, IDictionary<string, string>? stateinfostore = null, params string[]? breadcrumbs )
        {
            Type vmtype = viewmodel.GetType();
            // The view type needs a public parameterless constructor for Activator to create it.
            object view = Activator.CreateInstance( _vmViewMappings[vmtype] )! ;

            if( view is Window window )
            {
                string? key = _viewKeys[vmtype];
                // The owner is set before Attach, so Restore can see it and center the window on
                // it when no placement is saved.
                if( owner != null )
                {
                    window.Owner = owner;
                }
           
                if(!string.IsNullOrEmpty(key) && WindowStateMgr != null)
                {
                    WindowStateMgr.Attach( key, window );
                }

                if( viewmodel is IPersistUIStateInfo viewinfo )
                {
                    viewinfo.LoadStateInfo( stateinfostore, breadcrumbs! );
                    // The same store and breadcrumbs are captured, so state is saved under the
                    // same address it was loaded from.
                    window.Closing += (sender, e) => viewinfo.SaveStateInfo( stateinfostore, breadcrumbs!);
                }

                // DataContext is assigned after state has loaded, so bindings first see the view
                // model's restored values.
                window.DataContext = viewmodel;

                if( modal )
                {
                    // ShowDialog blocks until the window closes; the owner is then activated
                    // again.
                    window.ShowDialog();
                    owner?.Activate();
                }
                else 
                {
                    window.Show();
                }
            }

            // A view that is not a Window is created but not shown; it is returned when it is a
            // ContentControl, otherwise null.
            return view as ContentControl;
        }

        public static ContentControl? ShowWindow( object viewmodel, bool modal, IntPtr handle, IDictionary<string, string>? stateinfostore = null, params string[]? breadcrumbs )
        {
            Type vmtype = viewmodel.GetType();
            object view = Activator.CreateInstance( _vmViewMappings[vmtype] )! ;

            if( view is Window window )
            {
                string? key = _viewKeys[vmtype];

                // The owner is given as a native window handle, set through WindowInteropHelper
                // rather than as a WPF Window.
                WindowInteropHelper winhelper = new WindowInteropHelper( window );
                winhelper.Owner = handle;
         
                if(!string.IsNullOrEmpty(key) && WindowStateMgr != null)
                {
                    WindowStateMgr.Attach( key, window );
                }

                if( viewmodel is IPersistUIStateInfo viewinfo )
                {
                    viewinfo.LoadStateInfo( stateinfostore, breadcrumbs! );
                    window.Closing += (sender, e) => viewinfo.SaveStateInfo( stateinfostore, breadcrumbs!);
                }

                window.DataContext = viewmodel;

                if( modal )
                {
                    window.ShowDialog();
                }
                else 
                {
                    window.Show();
                }
            }

            return view as ContentControl;
        }
    }
}
