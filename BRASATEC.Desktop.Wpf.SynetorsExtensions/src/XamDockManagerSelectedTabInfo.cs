/*
 * Holds a dock manager and an ID string, both set once through the constructor with no checks and
 * exposed as read-only properties.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System.Diagnostics.CodeAnalysis;
    using Synetors.Windows.DockManager;

    #region Code Coverage

    [ExcludeFromCodeCoverage]
    #endregion
    public class XamDockManagerSelectedTabInfo
    {
        public XamDockManagerSelectedTabInfo(XamDockManager dockManager, string id)
        {
            this.DockManager = dockManager;
            this.ID = id;
        }

        public XamDockManager DockManager { get; }

        public string ID { get; }
    }
}
