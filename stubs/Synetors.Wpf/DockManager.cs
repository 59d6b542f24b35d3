// A stand-in for the Synetors dock manager (panes, tab groups, document host), written from the
// members that 014, 235, 240 and their XAML use: it renders nothing; GetPanes finds the content
// panes a manager holds and SaveLayout writes its panes as XML. WPF does not run here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Collections.ObjectModel;
using System.Xml;
using Synetors.Windows.DockManager.Events;

[assembly: XmlnsDefinition("http://synetors.com/DockManager", "Synetors.Windows.DockManager")]

namespace Synetors.Windows.DockManager
{
    [ContentProperty(nameof(Panes))]
    public class XamDockManager : ContentControl
    {
        public static readonly ResourceKey MenuItemStyleKey = new ComponentResourceKey(typeof(XamDockManager), nameof(MenuItemStyleKey));

        public List<object> Panes { get; } = new List<object>();

        /// <summary>
        /// The content panes found below the dock manager's logical tree.
        /// </summary>
        public IEnumerable<ContentPane> GetPanes(PaneNavigationOrder order)
        {
            var pending = new Stack<object>(Panes);
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                if (current is ContentPane pane)
                    yield return pane;
                if (current is DependencyObject d)
                    foreach (var child in LogicalTreeHelper.GetChildren(d))
                        pending.Push(child);
            }
        }

        /// <summary>
        /// Writes the manager's panes as XML: split panes and tab groups with the panes they hold,
        /// content panes with their serialization id and header. Nested managers are not written.
        /// </summary>
        public void SaveLayout(Stream stream)
        {
            using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false }))
            {
                writer.WriteStartElement("xamDockManager");
                foreach (var pane in Panes)
                    WritePane(writer, pane);
                writer.WriteEndElement();
            }
        }

        private static void WritePane(XmlWriter writer, object pane)
        {
            System.Collections.IEnumerable children = null;
            if (pane is SplitPane split)
            {
                writer.WriteStartElement("splitPane");
                children = split.Panes;
            }
            else if (pane is TabGroupPane group)
            {
                writer.WriteStartElement("tabGroup");
                children = group.Items;
            }
            else if (pane is ContentPane content)
            {
                writer.WriteStartElement("contentPane");
                writer.WriteAttributeString("serializationId", content.SerializationId ?? string.Empty);
                writer.WriteAttributeString("header", Convert.ToString(content.Header) ?? string.Empty);
            }
            else
                return;
            if (children != null)
                foreach (var child in children)
                    WritePane(writer, child);
            writer.WriteEndElement();
        }
    }

    public enum PaneCloseAction { HidePane, RemovePane }

    public enum PaneNavigationOrder { ActivationOrder, VisibleOrder }

    public static class DockManagerCommands
    {
        public static readonly RoutedCommand CloseActiveDocument = new RoutedCommand(nameof(CloseActiveDocument), typeof(DockManagerCommands));
    }

    public static class ContentPaneCommands
    {
        public static readonly RoutedCommand Close = new RoutedCommand(nameof(Close), typeof(ContentPaneCommands));
    }

    public class DocumentContentHost : ContentControl
    {
        public event EventHandler<RoutedPropertyChangedEventArgs<ContentPane>> ActiveDocumentChanged;
    }

    public class SplitPane : ItemsControl
    {
        public ItemCollection Panes => Items;
    }

    public class TabGroupPane : TabControl
    {
    }

    public class ContentPane : HeaderedContentControl
    {
        public string SerializationId { get; set; }
        public PaneCloseAction CloseAction { get; set; }
        public bool AllowFloatingOnly { get; set; }
        public bool AllowDocking { get; set; } = true;

        public event EventHandler<PaneClosingEventArgs> Closing;
        public event EventHandler<PaneOptionsMenuOpeningEventArgs> OptionsMenuOpening;

        /// <summary>
        /// Runs a pane command on this pane; Close raises Closing and, unless cancelled, takes the
        /// pane out of its parent's items.
        /// </summary>
        public bool ExecuteCommand(RoutedCommand command)
        {
            if (command != ContentPaneCommands.Close)
                return false;
            var args = new PaneClosingEventArgs();
            Closing?.Invoke(this, args);
            if (args.Cancel)
                return false;
            (ItemsControl.ItemsControlFromItemContainer(this) ?? Parent as ItemsControl)?.Items.Remove(this);
            return true;
        }

        public bool Activate() => Focus();
    }

    public class PaneToolWindow : Window
    {
    }
}

namespace Synetors.Windows.DockManager.Resources
{
    public static class Customizer
    {
        private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

        public static void SetCustomizedString(string name, string value)
        {
            _strings[name] = value;
        }
    }
}

namespace Synetors.Windows.DockManager.Events
{
    public class PaneClosingEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public class PaneOptionsMenuOpeningEventArgs : RoutedEventArgs
    {
        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
    }
}
