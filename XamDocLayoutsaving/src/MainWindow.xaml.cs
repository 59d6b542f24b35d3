/*
 * Sets up a dock manager holding one SplitPane with one TabGroupPane, kept in fields. Each add
 * click puts a ContentPane into that tab group; its content is a nested XamDockManager with one
 * child ContentPane showing a ContentUserControl. The save click writes the outer layout to a
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using Synetors.Windows.DockManager;

namespace XamDocLayoutsaving
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created once in the constructor; the add handler adds its panes to _parentTabGroupPane.
        /// </summary>
        private SplitPane _parentSplitPane;
        private TabGroupPane _parentTabGroupPane;

        public MainWindow()
        {
            this.InitializeComponent();

            this._parentSplitPane = new SplitPane
                {
                    Name = "ParentSplitPane",
                };

            this._parentTabGroupPane = new TabGroupPane
                {
                    Name = "ParentTabGroupPane"
                };

            // Nesting order: AppDockManager, then SplitPane, then TabGroupPane.
            this._parentSplitPane.Panes.Add(_parentTabGroupPane);
            this.AppDockManager.Panes.Add(_parentSplitPane);
        }

        private void ButtonAddOnClick(object sender, RoutedEventArgs e)
        {
            // With two panes returned by GetPanes, count is 3, giving Parent_Content_Pane_3 and
            // the header "Parent Content Pane 3".
            int count = AppDockManager.GetPanes(PaneNavigationOrder.ActivationOrder).Count() + 1;
            string id = Guid.NewGuid().ToString();
            string tag = $"Pane :{count}{Environment.NewLine}{id}";

            var contentPane = new ContentPane
                {
                    Name = String.Format($"Parent_Content_Pane_{count}"),
                    Header = "Parent Content Pane " + count,
                    SerializationId = id,
                    IsEnabled = true,
                    Tag = tag,
                    Visibility = Visibility.Visible
                };

            //Create nested XamDockManager containing only one SplitPane, which in turn contains one TabGroupPane with ContentPane
            var nestedDockManager = new XamDockManager();
            var splitPane = new SplitPane();
            nestedDockManager.Panes.Add(splitPane);
            var nestedTabGroupPane = new TabGroupPane
                {
                    Name = "ChildTabGroupPane"
                };
            // The child's number comes from the nested manager's GetPanes count plus one, taken
            // before the tab group is added to its SplitPane.
            nestedTabGroupPane.Items.Add(this.GetChildContentPane(nestedDockManager.GetPanes(PaneNavigationOrder.ActivationOrder).Count() + 1));

            contentPane.Content = nestedDockManager;
            splitPane.Panes.Add(nestedTabGroupPane);

            //Add ContentPane to parent XamDockManager
            this._parentTabGroupPane.Items.Add(contentPane);
            contentPane.Activate();
        }

        /// <summary>
        /// The Tag text is also handed to ContentUserControl, so the pane shows its number and
        /// GUID.
        /// </summary>
        private ContentPane GetChildContentPane(int paneNumber)
        {
            string id = Guid.NewGuid().ToString();
            string tag = $"Pane :{paneNumber}{Environment.NewLine}{id}";

            var contentPane = new ContentPane
            {
                Name = "ChildPane" + id.Replace("-", ""),
                Header = "Child " + paneNumber,
                SerializationId = id,
                IsEnabled = true,
                Tag = tag,
                Visibility = Visibility.Visible,
                Content = new ContentUserControl(tag)
            };

            return contentPane;
        }

        private void ButtonSaveOnClick(object sender, RoutedEventArgs e)
        {
            // FileMode.Create replaces any existing file; the using block closes it after
            // SaveLayout returns.
            using (var fileStream = new FileStream(@"C:\dev\layout.xml", FileMode.Create, FileAccess.Write))
            {
                this.AppDockManager.SaveLayout(fileStream);
            }
        }
    }
}
