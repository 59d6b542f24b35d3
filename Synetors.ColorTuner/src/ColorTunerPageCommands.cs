/*
 * Declares the command sets for theme actions and page navigation, plus the project kinds:
 * Unknown, Silverlight or WPF.
 */
namespace Synetors.ColorTuner
{
    public enum ThemeCommands
    {
        SaveTheme,
        RemoveTheme,
    }

    public enum ColorTunerPageCommands
    {
        PreviousPage,
        RefreshCurrentPage,
        ReloadProjects,
        NavigateToApplyPage,
        NavigateToThemesPage,
        NavigateToThemesWasherPage,
    }

    public enum ProjectType
    {
        Unknown,
        Silverlight,
        WPF,
    }
}
