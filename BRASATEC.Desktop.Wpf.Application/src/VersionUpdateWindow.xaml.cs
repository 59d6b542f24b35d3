/*
 * Code-behind for a dialog that reports available versions from a VersionCheckResponse and lets
 * the user change the update-check option. Initialize is meant to run after construction: it
 * selects the combo box entry for the option, keeps the history and download links only when they
 * are absolute http or https URIs, and composes the message text. The hyperlink and the Yes button
 * open those stored links through the shell, and Yes and No both close the window. UpdateOption
 * maps between combo box index and VersionCheckOptions in both directions, so the box's item order
 * must match.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using BRASATEC.Desktop.Application.Abstractions;
using BRASATEC.Web.VersionChecker.Client.Abstractions.Models;
using System.Diagnostics;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    public partial class VersionUpdateWindow : Window
    {
        /// <summary>
        /// False collapses the startup panel, so it takes no layout space; the getter reads the
        /// panel's visibility back rather than a stored field.
        /// </summary>
        [DefaultValue( true )]
        public bool ShowStartupOption
        {
            get { return panelStartup.Visibility == Visibility.Visible; }
            set { panelStartup.Visibility = value? Visibility.Visible : Visibility.Collapsed; }
        }

        public VersionCheckOptions UpdateOption
        {
            get 
            {
                // Index 0 is NotifyUpdates, 1 is Disabled, 2 is NotifyAllVersions; any other
                // index, including -1 when nothing is selected, throws.
                switch( cbUpdateOption.SelectedIndex )
                {
                    case 0: return VersionCheckOptions.NotifyUpdates;
                    case 1: return VersionCheckOptions.Disabled;
                    case 2: return VersionCheckOptions.NotifyAllVersions;
                    default: throw new Exception( "The selected index is invalid." );
                }
            }

            set
            {
                // Inverse of the getter's mapping; a value outside the three known options throws
                // instead of leaving the selection unchanged.
                cbUpdateOption.SelectedIndex = value switch
                {
                    VersionCheckOptions.NotifyUpdates => 0,
                    VersionCheckOptions.Disabled => 1,
                    VersionCheckOptions.NotifyAllVersions => 2,
                    _ => throw new Exception( "The selected option is invalid.")
                };
            }
        }

        /// <summary>
        /// Stays empty unless Initialize accepts the response's history link, so the hyperlink
        /// handler then opens nothing.
        /// </summary>
        private string _historyLink = string.Empty;
        /// <summary>
        /// Fallback download target; Initialize replaces it only with an absolute http or https
        /// link from the response.
        /// </summary>
        private string _downloadLink = "http://www.softwarevendor.example/downloads";

        public VersionUpdateWindow()
        {
            InitializeComponent();
        }

        public void Initialize( VersionCheckResponse info, VersionCheckOptions option, bool onlyshowhighestversion )
        {
            // Setting the option first means an unsupported option throws before any other part of
            // the window is filled in.
            UpdateOption = option;
            if( !string.IsNullOrEmpty( info.HistoryLink ) && IsWebLink( info.HistoryLink ))
            {
                _historyLink = info.HistoryLink;
                lnkHistory.Text = info.HistoryLink;
            }
            else 
            { 
                // A missing or non-web history link hides both the label and the link block rather
                // than showing an empty link.
                lblHistory.Visibility = blockHistory.Visibility = Visibility.Collapsed;
            }

            if( !string.IsNullOrEmpty( info.DownloadLink ) && IsWebLink( info.DownloadLink ) )
            {
                _downloadLink = info.DownloadLink;
            }

            StringBuilder builder = new ();
            // Example: with Latest 3.0 and Update 2.5 and onlyshowhighestversion false, this
            // branch is skipped and the text describes 2.5; when both versions are 3.0, only 3.0
            // is described.
            if( onlyshowhighestversion || info.Latest.Version == info.Update.Version )
            { 
                builder.AppendFormat( "The latest version is {0}.", info.Latest.Version );
                if( !string.IsNullOrEmpty( info.Latest.Description ))
                {
                    // AppendFormat adds no line break, so this text continues the sentence line,
                    // and the description starts after a blank line.
                    builder.AppendLine( "  More information:");
                    builder.AppendLine();
                    builder.AppendLine( info.Latest.Description );
                } 
                else 
                {
                    builder.AppendLine( "  Please see the version history for more information about the changes in this version.");
                }
            }
            else 
            {
                builder.AppendFormat( "The most recent update is version {0}.",  info.Update.Version );
                if( !string.IsNullOrEmpty( info.Update.Description ))
                {
                    builder.AppendLine( "  More information:");
                    builder.AppendLine();
                    builder.AppendLine( info.Update.Description );
                } 
                else 
                {
                    builder.AppendLine( "  Please see the version history for more information about the changes in this version.");
                }

                // Only NotifyUpdates adds a second paragraph about the latest version after the
                // update paragraph, separated by blank lines.
                if( option == VersionCheckOptions.NotifyUpdates )
                { 
                    builder.AppendLine();
                    builder.AppendLine();
                    builder.AppendFormat( "The latest version is {0}.", info.Latest.Version );
                    if(!string.IsNullOrEmpty( info.Latest.Description ))
                    {
                        builder.AppendLine( "  More information:");
                        builder.AppendLine();
                        builder.AppendLine( info.Latest.Description );
                    }
                    else 
                    {
                        builder.AppendLine( "  Please see the version history for more information about the changes in this version.");
                    }
                }
            }
   
            txtUpdateInfo.Text = builder.ToString();
        }

        private void Window_Loaded( object sender, RoutedEventArgs e)
        {
            // Focusing Yes once loaded lets Enter accept the download right away.
            btYes.Focus();
        }

        private static bool IsWebLink( string link )
        {
            // Relative strings and other schemes, such as file or mailto, fail this check, so only
            // web pages are ever opened through the shell.
            return Uri.TryCreate( link, UriKind.Absolute, out Uri? uri )
                && ( uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps );
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The stored link is opened instead of the event's URI, and it is checked again before
            // the shell starts it.
            if( !string.IsNullOrEmpty( _historyLink ) && IsWebLink( _historyLink ) )
            {
                // UseShellExecute hands the URL to the shell, which opens it in the default
                // browser.
                Process.Start( new ProcessStartInfo( _historyLink ) { UseShellExecute = true } );
            }
            // Marking the event handled stops WPF from acting on the navigation request itself.
            e.Handled = true;
        }

        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            // The default or accepted download link opens before the window closes, so Yes both
            // starts the download page and dismisses the dialog.
            if( !string.IsNullOrEmpty( _downloadLink ) && IsWebLink( _downloadLink ) )
            {
                Process.Start( new ProcessStartInfo( _downloadLink ) { UseShellExecute = true } );
            }
            Close();
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
