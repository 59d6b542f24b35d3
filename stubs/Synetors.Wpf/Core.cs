// A compile-only stand-in for the Synetors WPF core (command events, tab control), written from the
// members that 014 and 240 use; the suite's Utilities are the core's, in Synetors (201). WPF does
// not run here.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

[assembly: System.Windows.Markup.XmlnsDefinition("http://synetors.com/Windows", "Synetors.Windows.Controls")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Charts")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Menus")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Grids")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.synetors.com/xaml", "Synetors.Controls.Editors")]

namespace Synetors.Windows.Controls.Events
{
    public class ExecutingCommandEventArgs : RoutedEventArgs
    {
        public ExecutingCommandEventArgs(ICommand command)
        {
            Command = command;
        }

        public ICommand Command { get; }
        public bool Cancel { get; set; }
    }
}

namespace Synetors.Windows.Controls
{
    public enum SelectionType { Default, None, Single, Extended, ExtendedAutoDrag, Range }

    public class XamTabControl : TabControl
    {
    }

    public class TabItemEx : TabItem
    {
    }
}
