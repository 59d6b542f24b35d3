/*
 * Defines three routed commands for the smart tag framework, created once in the static
 * constructor with SmartTagFrameworkCommands as their owner type. Smart tag elements can bind to
 * these shared instances to run a method item, run an object property item or go back to the
 * previous action list page.
 */
using System.Windows.Input;

namespace Synetors.Windows.Design.SmartTagFramework
{
    public static class SmartTagFrameworkCommands
    {
        public static RoutedCommand ExecuteDesignerActionMethodItemCommand;
        public static RoutedCommand ExecuteDesignerActionObjectPropertyItemCommand;
        public static RoutedCommand NavigateToPreviousActionListPageCommand;

        /// <summary>
        /// The static constructor runs before the first access to any field, so code that reads a
        /// command always gets the created instance.
        /// </summary>
        static SmartTagFrameworkCommands()
        {
            ExecuteDesignerActionMethodItemCommand = new RoutedCommand("ExecuteDesignerActionMethodItem", typeof(SmartTagFrameworkCommands));
            ExecuteDesignerActionObjectPropertyItemCommand = new RoutedCommand("ExecuteDesignerActionObjectPropertyItem", typeof(SmartTagFrameworkCommands));
            NavigateToPreviousActionListPageCommand = new RoutedCommand("NavigateToPreviousActionListPage", typeof(SmartTagFrameworkCommands));
        }
    }
}
