/*
 * Contracts for WPF application settings that add a window state manager and a default new-project
 * directory, and for saving and restoring a window's state by key.
 */
using System.Windows;
using BRASATEC.Desktop.Application.Abstractions;

namespace BRASATEC.Desktop.Wpf.Application
{
    public interface IWPFApplicationSettings : IApplicationSettings
    {
        IWindowStateManager WindowStateManager { get; }

        string DefaultNewProjectDirectory { get; set; }
    }

    public interface IWindowStateManager
    {
        void Attach( string key, Window window );
        void Save( string key, Window window );
        bool Restore( string key, Window window );
    }
}
