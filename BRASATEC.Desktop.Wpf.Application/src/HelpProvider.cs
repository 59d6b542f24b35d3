/*
 * Routes the WPF Help command (F1) to HTML help topics. The static constructor binds
 * ApplicationCommands.Help for every FrameworkElement, and an element opts in by setting the
 * HelpTopic attached property. ShowHelpTopic turns that topic into a file-safe .htm name. The name
 * goes to ShowHelpHandler when one is set; otherwise a Telemetry event is recorded and Windows
 * Forms Help opens the topic in HelpFile. HelpFile, ShowHelpHandler and Telemetry are process-wide
 * static settings.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRASATEC.Desktop.Application.Telemetry;
using Forms = System.Windows.Forms;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    public static class HelpProvider
    {
        #region help provider

        public static readonly DependencyProperty HelpTopicProperty =
            DependencyProperty.RegisterAttached("HelpTopic", typeof(string),
            typeof(HelpProvider));

        public static string HelpFile { get; set; }

        /// <summary>
        /// A host's own help; when set, topics go to it instead of the help file.
        /// </summary>
        public static ShowHelpTopicHandler ShowHelpHandler { get; set; }

        public static ITelemetry Telemetry { get; set; }

        public static string GetHelpTopic(DependencyObject obj)
        {
            return (string)obj.GetValue(HelpTopicProperty);
        }

        public static void SetHelpTopic(DependencyObject obj, string value)
        {
            obj.SetValue(HelpTopicProperty, value);
        }

        /// <summary>
        /// Runs on first use of the class, so the binding exists only after something touches
        /// HelpProvider, such as setting the attached property in XAML or assigning HelpFile.
        /// </summary>
        static HelpProvider()
        {
            CommandManager.RegisterClassCommandBinding(
                typeof(FrameworkElement),
                new CommandBinding(ApplicationCommands.Help,
                    ShowHelpExecuted, ShowHelpCanExecute));
        }

        private static void ShowHelpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // check if the specified target element has a help topic
            
            FrameworkElement fe = sender as FrameworkElement;

            // Only an element with a topic enables the command. Otherwise CanExecute stays false
            // and the query keeps routing, so an ancestor's topic can answer for its children.
            if (GetHelpTopic(fe) != null)
                // we have a help topic, so the menu item should continue its
                // normal behavior
                e.CanExecute = true;
        }

        private static void ShowHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // show help
            FrameworkElement fe = sender as FrameworkElement;

            ShowHelpTopic( GetHelpTopic(fe) );
        }

        public static void ShowHelpTableOfContents()
        {
            // Unlike ShowHelpTopic, this method has no ShowHelpHandler path, so the table of
            // contents always needs HelpFile.
            if (string.IsNullOrEmpty(HelpFile))
            {
                System.Windows.MessageBox.Show("No help file has been specified.", "Help", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            Telemetry?.TrackEvent("HelpTopic", new Dictionary<string, string>() {{ "Topic", "Table of Contents" }}, null);

            Forms.Help.ShowHelp(null, HelpFile, Forms.HelpNavigator.TableOfContents);
        }

        public static void ShowHelpTopic(string helptopic)
        {
            // Drops a trailing period only when it is the first period in the topic: "Settings."
            // becomes "Settings", while "v1.2." is left as it is.
            if (helptopic.IndexOf(".") == helptopic.Length - 1)
                helptopic = helptopic.Substring(0, helptopic.Length - 1);

            // Characters that are not allowed in file names become underscores, and ".htm" is
            // added unless the topic already contains it, so "File: Open." ends as
            // "File__Open.htm".
            helptopic = helptopic.Replace(" ", "_")
                .Replace("\\", "_")
                .Replace("/", "_")
                .Replace(":", "_")
                .Replace("*", "_")
                .Replace("?", "_")
                .Replace("\"", "_")
                .Replace(">", "_")
                .Replace("<", "_")
                .Replace("|", "_") + ((helptopic.IndexOf(".htm") == -1) ? ".htm" : "");
                        

            // A host handler receives the normalized name and bypasses both the HelpFile check and
            // the telemetry event.
            if (ShowHelpHandler != null)
            {
                ShowHelpHandler(helptopic);
                return;
            }

            if (string.IsNullOrEmpty(HelpFile))
            {
                System.Windows.MessageBox.Show("No help file has been specified.", "Help", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            Telemetry?.TrackEvent("HelpTopic", new Dictionary<string, string>(){ {"Topic", helptopic }}, null);

            Forms.Help.ShowHelp(null, HelpFile, Forms.HelpNavigator.Topic, helptopic);
        }
        #endregion

    }
}
