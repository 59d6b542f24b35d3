using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System;

namespace Synetors.ColorTuner
{
	/// <summary>
    /// Class ThemesPage
    /// </summary>
	public sealed class ThemesPage : ColorTunerPage
	{
		private ObservableCollection<ThemeItem> _savedThemes;
		private ObservableCollection<ThemeItem> _installedThemes;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThemesPage"/> class.
        /// </summary>
		public ThemesPage()
		{
			this.Title = SR.GetString("ThemesPageTitle");
		}

        /// <summary>
        /// Gets the installed themes.
        /// </summary>
        /// <value>The installed themes.</value>
		public ObservableCollection<ThemeItem> InstalledThemes
		{
			get
			{
				// The collection is created before ResolveInstalledThemes runs, because that
				// method reads InstalledThemes again and would otherwise recurse.
				if (_installedThemes == null)
				{
					_installedThemes = new ObservableCollection<ThemeItem>();
					ResolveInstalledThemes();
				}
				return _installedThemes;
			}
		}

		/// <summary>
		/// Gets the saved themes.
		/// </summary>
		/// <value>The saved themes.</value>
		public ObservableCollection<ThemeItem> SavedThemes
		{
			get
			{
				if (_savedThemes == null)
					ResolveSavedThemes();
				return _savedThemes;
			}
		}
		
		/// <summary>
		/// Resovles the path of the installed themes
		/// </summary>
		/// <returns>System.String.</returns>
		private string ResovleInstalledThemePath()
		{
			// Assumes CurrentProject is set. A null themes directory means no installed themes.
			ProjectInfo ip = VSManager.CurrentProject;
			return ColorTunerUtils.ResolveThemesDir(ip.ProjectType, ip.Version);
		}

		/// <summary>
		/// Resolves the installed themes.
		/// </summary>
		private void ResolveInstalledThemes()
		{
			InstalledThemes.Clear();
			string dir = ResovleInstalledThemePath();
			if (dir != null)
			{
				DirectoryInfo di = new DirectoryInfo(dir);

				if (di.Exists)
				{
					ProjectInfo project = VSManager.CurrentProject;
					foreach (DirectoryInfo tinfo in di.GetDirectories())
					{
						ThemeItem item = new ThemeItem();
						item.BeginInit();
						item.ProjectType = project.ProjectType;
						item.Version = project.Version;
						item.Name = tinfo.Name;
						// Only the folder name is stored. Each subfolder of the themes directory
						// becomes one read-only theme.
						item.ThemePath = tinfo.Name;

						item.IsReadOnly = true;
						item.EndInit();
						InstalledThemes.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Resolves the saved themes.
		/// </summary>
		private void ResolveSavedThemes()
		{
			if (_savedThemes == null)
				_savedThemes = new ObservableCollection<ThemeItem>();
			else
				_savedThemes.Clear();			
			ThemePersistence persistence = ThemeItem.ResolveSavedThemes(VSManager.CurrentProject.Version);
			if (persistence != null)
			{
				if (persistence.ThemeItems != null)
				{
					// Only themes of the current project's type are kept, sorted by name. Each one
					// is stamped with the current project version.
					foreach (ThemeItem item in persistence.ThemeItems.OrderBy(i => i.Name))
					{
						item.Version = VSManager.CurrentProject.Version;
						if (item.ProjectType == VSManager.CurrentProject.ProjectType)
						{
							item.IsReadOnly = false;
							_savedThemes.Add(item);
						}
					}
				}
			}
		}

        #region HasSubtitle

        /// <summary>
        /// Gets a value indicating whether this instance has subtitle.
        /// </summary>
        /// <value><c>true</c> if this instance has subtitle; otherwise, <c>false</c>.</value>
		public override bool HasSubtitle
		{
			get { return true; }
		}
        #endregion // HasSubtitle

        #region Overrides

        /// <summary>
        /// Resolves the content of the page.
        /// </summary>
        protected override ColorTunerContentControl ResolvePageContent()
        {
            ThemesPageControl control = new ThemesPageControl();
            control.Page = this;
            return control;
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            if (this.VSManager != null && this.VSManager.CurrentProject != null)
                this.Subtitle = String.Format("({0})", VSManager.CurrentProject.Name);
            else
                this.Subtitle = String.Empty;
            if (this.VSManager == null || this.VSManager.CurrentProject == null)
                return;
            // Both lists are rebuilt on every refresh while a project is current, so edits made on disk show up.
            ResolveInstalledThemes();
            ResolveSavedThemes();
        }

        #endregion //Overrides
	}
}
