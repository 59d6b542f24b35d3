namespace BRASATEC.Desktop.Wpf.Application
{
    /// <summary>
    /// Shows a help topic in the host's own help, in place of the help file.
    /// </summary>
    public delegate void ShowHelpTopicHandler(string helptopic);
}
