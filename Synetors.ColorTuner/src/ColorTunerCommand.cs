/*
 * Navigation commands that push a new page on the page manager, plus the command source that picks
 * which command to build. A ColorTunerPageCommandSource carries an enum CommandType and an untyped
 * AdditionalParam. ResolveCommand maps the enum to a new command object. Each navigation command
 * reads AdditionalParam back from its source, casts it to the type its target page needs, and
 * pushes that page. If the parameter is missing or of the wrong type, or there is no current page,
 * the command does nothing.
 */
namespace Synetors.ColorTuner
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Synetors.Controls;


    /// <summary>
    /// Represents a command for navigating to the ThemePage and passing a specific ProjectInfo instance.
    /// </summary>
    public class NavigateToThemesPageCommand : PageCommandBase
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="manager"></param>
        protected override void Execute(ColorTunerPageManager manager)
        {
            // CommandSource is cast to the ColorTuner source because only that type carries
            // AdditionalParam; any other source makes Execute a no-op.
            var cmdSrc = CommandSource as ColorTunerPageCommandSource;
            // Navigation needs an existing current page; with none, nothing is pushed.
            if (cmdSrc != null && manager.CurrentPage != null)
            {
                var proj = cmdSrc.AdditionalParam as ProjectInfo;
                if (proj != null)
                {
                    // The project is set before ThemesPage is built and pushed. The page
                    // constructor takes no argument, so the project is handed over only through
                    // VSManager.CurrentProject.
                    manager.VSManager.CurrentProject = proj;

                    manager.PushPage(new ThemesPage());                    
                }
            }
        }
    }

    /// <summary>
    /// Represents a command for navigating to the ThemeWasherPage and passing a specific ThemeItem instance.
    /// </summary>
    public class NavigateToThemesWasherPageCommand : PageCommandBase
    {
        protected override void Execute(ColorTunerPageManager manager)
        {
            var cmdSrc = CommandSource as ColorTunerPageCommandSource;
            if (cmdSrc != null && manager.CurrentPage != null)
            {
                // AdditionalParam must be a ThemeItem here; a ProjectInfo or null skips navigation
                // without any error.
                var theme = cmdSrc.AdditionalParam as ThemeItem;
                if (theme != null)
                {
                    manager.PushPage(new ThemeWasherPage(theme));
                }
            }
        }
    }

    /// <summary>
    /// Represents a command for navigating to the ApplyThemePage and passing a specific ThemeItem instance.
    /// </summary>
    public class NavigateToApplyPageCommand : PageCommandBase
    {
        protected override void Execute(ColorTunerPageManager manager)
        {
            var cmdSrc = CommandSource as ColorTunerPageCommandSource;
            if (cmdSrc != null && manager.CurrentPage != null)
            {
                // This is the same guard as the washer command; the theme goes straight into the
                // ApplyThemePage constructor.
                var theme = cmdSrc.AdditionalParam as ThemeItem;
                if (theme != null)
                {
                    manager.PushPage(new ApplyThemePage(theme));
                }
            }
        }
    }

    /// <summary>
    /// Represents a command source for a ColorTuner page command.
    /// </summary>
    public class ColorTunerPageCommandSource : CommandSource
    {
        /// <summary>
        /// This is a dependency property so it can be bound in WPF; it is typed object, so each
        /// command casts it to what it expects.
        /// </summary>
        public static readonly DependencyProperty AdditionalParamProperty = DependencyProperty.Register("AdditionalParam", typeof(object), typeof(ColorTunerPageCommandSource), new PropertyMetadata(AdditionalParamChanged));

        public object AdditionalParam
        {
            get { return GetValue(AdditionalParamProperty); }
            set { SetValue(AdditionalParamProperty, value); }
        }

        private static void AdditionalParamChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        public static readonly DependencyProperty PopCurrentProperty = DependencyProperty.Register("PopCurrent", typeof(bool), typeof(ColorTunerPageCommandSource), new PropertyMetadata(PopCurrentChanged));

        public bool PopCurrent
        {
            get { return (bool)GetValue(PopCurrentProperty); }
            set { SetValue(PopCurrentProperty, value); }
        }

        private static void PopCurrentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// This is a plain CLR property, not a dependency property, so it can be set directly but
        /// not bound.
        /// </summary>
        public ColorTunerPageCommands CommandType
        {
            get;
            set;
        }

        /// <summary>
        /// Each call builds a new command instance, and an unmatched value returns null. Example:
        /// NavigateToApplyPage yields a NavigateToApplyPageCommand, which pushes an ApplyThemePage
        /// when AdditionalParam holds a ThemeItem.
        /// </summary>
        protected override ICommand ResolveCommand()
        {
            switch (CommandType)
            {
                case ColorTunerPageCommands.PreviousPage:
                    return new PreviousPageCommand();
                case ColorTunerPageCommands.RefreshCurrentPage:
                    return new RefreshCurrentPageCommand();
                case ColorTunerPageCommands.ReloadProjects:
                    return new ReloadProjectsCommand();
                case ColorTunerPageCommands.NavigateToThemesPage:
                    return new NavigateToThemesPageCommand();
                case ColorTunerPageCommands.NavigateToThemesWasherPage:
                    return new NavigateToThemesWasherPageCommand();
                case ColorTunerPageCommands.NavigateToApplyPage:
                    return new NavigateToApplyPageCommand();
                    
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// An immutable identity and version string pair, set only through the constructor.
    /// </summary>
    public class SynetorsAssemblyInfo
    {
        public SynetorsAssemblyInfo(string identity, string version)
        {
            Identity = identity;
            Version = version;
        }

        public string Identity { get; private set; }
        public string Version { get; private set; }
       
    }
}
