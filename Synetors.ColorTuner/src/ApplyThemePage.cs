using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ApplyThemePage
    /// </summary>
	public sealed class ApplyThemePage : ColorTunerPage
	{
        /// <summary>
        /// Formatted with a control name part. For "Grid" the pattern matches ".Grid.",
        /// ".xamGrids.", ".GridBrushes." and ".xamGridPartStyles." in a file name, ignoring case.
        /// </summary>
        private const string PrecheckPattern = @"\.(xam)?{0}(s)?(Brushes|PartStyles)?\.";
		private readonly String[] _requiredFilesNames = new String[] 
		{ 
            "Styles.SL.xaml", 
            "Styles.WPF.xaml", 
            "Styles.Shared.xaml", 
            "Theme.Colors.xaml" 
        };
		/// <summary>
		/// Captures the dotted segment after the last dot that has no digit 1-9 before a ".v"
		/// suffix or the end. For "Synetors.Wpf.Grid.v1" this yields "Grid".
		/// </summary>
		private readonly Regex _controlName = new Regex(@"\.(?<ControlName>[^\.1-9]+)(\.v|$)", RegexOptions.IgnoreCase);
		private readonly ThemeItem _theme;
		private readonly ObservableCollection<XamlFileInfo> _files;
        private readonly Collection<XamlFileInfo> _allFiles;
		/// <summary>
		/// Reference names containing any of these strings contribute no file name parts at all,
		/// including the special cases.
		/// </summary>
		private readonly List<String> _assemblyIgnoreList = new List<string>();
		/// <summary>
		/// Maps a reference name pattern to a file name part that the generic control name rule
		/// would not produce.
		/// </summary>
		private readonly Dictionary<Regex, String> _specialAddCases = new Dictionary<Regex, string>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ApplyThemePage"/> class.
		/// </summary>
		/// <param name="theme">The theme.</param>
		public ApplyThemePage(ThemeItem theme)
		{
			this.Title = SR.GetString("ApplyThemePageTitle");
			_files = new ObservableCollection<XamlFileInfo>();
            _allFiles = new Collection<XamlFileInfo>();
			_theme = theme;
			SetupSpecialCases();
		}

		/// <summary>
		/// Gets the theme.
		/// </summary>
		/// <value>The theme.</value>
		public ThemeItem Theme
		{
			get { return _theme; }
		}

		/// <summary>
		/// Gets the files.
		/// </summary>
		/// <value>The files.</value>
		public ObservableCollection<XamlFileInfo> Files
		{
			get { return _files; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has checked items.
		/// </summary>
		/// <value><c>true</c> if this instance has checked items; otherwise, <c>false</c>.</value>
		public bool HasCheckedItems
		{
			// Re-raised by XamlFileInfoPropertyChanged whenever any listed file's ShouldBeImported
			// changes.
			get { return Files.Where(i => i.ShouldBeImported).Any(); }
		}

        /// <summary>
        /// Gets all the files.
        /// </summary>
        /// <value>All the files.</value>
        internal Collection<XamlFileInfo> AllFiles
        {
            get { return _allFiles; }
        }

        #region ColorTunerPage Overrides

        /// <summary>
        /// Gets a value indicating whether this instance has subtitle.
        /// </summary>
        /// <value><c>true</c> if this instance has subtitle; otherwise, <c>false</c>.</value>
	    public override bool HasSubtitle
	    {
            get { return true; }
	    }

        /// <summary>
        /// Resolves the content of the page.
        /// </summary>
	    protected override ColorTunerContentControl ResolvePageContent()
	    {
            return new ApplyThemePageControl() { Page = this };
	    }

        /// <summary>
        /// Resolves the content of the page footer.
        /// </summary>
	    protected override ColorTunerContentControl ResolvePageFooterContent()
	    {
	        return new ApplyThemePageFooterContent() { Page = this };
	    }

        /// <summary>
        /// Determines whether this instance should display previous button.
        /// </summary>
        public override bool ShouldDisplayPreviousButton()
        {
            return false;
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            if(VSManager != null && VSManager.CurrentProject != null) 
                Subtitle = String.Format("({0})", VSManager.CurrentProject.Name);
            else
                Subtitle = String.Empty;
        }

        /// <summary>
        /// Called when [VS manager assigned].
        /// </summary>
        /// <param name="vsManager">The vsManager.</param>
        protected override void OnVSManagerAssigned(VSManager vsManager)
        {
            base.OnVSManagerAssigned(vsManager);

            // With no theme there is nothing to scan, so Files and AllFiles stay empty.
            if (_theme == null)
                return;

            var themeDirectory = new DirectoryInfo(_theme.ResolvedThemePath);
            if (themeDirectory.Exists)
            {
                var addTheseFileNameParts = new List<string>();
                // Assumes CurrentProject is set, because this throws when it is null.
                foreach (var projectReference in VSManager.CurrentProject.References)
                {
                    bool ignore = false;
                    foreach (var ignoreString in _assemblyIgnoreList)
                    {
                        if (projectReference.Name.IndexOf(ignoreString, 0, StringComparison.InvariantCultureIgnoreCase) != -1)
                        {
                            ignore = true;
                            break;
                        }
                    }

                    if (!ignore)
                    {
                        var match = _controlName.Match(projectReference.Name);
                        if (match.Success)
                        {
                            var controlName = match.Groups["ControlName"].Value;
                            // Drops the last "s" so that plural names like "Editors" match as
                            // "Editor". PrecheckPattern allows the "s" back through "(s)?".
                            if (controlName.EndsWith("s"))
                                controlName = controlName.Substring(0, controlName.LastIndexOf("s"));
                            addTheseFileNameParts.Add(controlName);
                        }

                        // Only the first matching special case is added per reference.
                        foreach (var keyPair in _specialAddCases)
                        {
                            var match2 = keyPair.Key.Match(projectReference.Name);
                            if (match2.Success)
                            {
                                addTheseFileNameParts.Add(keyPair.Value);
                                break;
                            }
                        }
                    }
                }

                var fileInfos = themeDirectory.GetFiles("*.xaml");

                var matchthese = new List<XamlFileInfo>();
                foreach (var fileInfo in fileInfos)
                {
                    var filesName = Path.GetFileName(fileInfo.FullName);
                    if (!String.IsNullOrEmpty(filesName))
                    {
                        var xamlFileInfo = new XamlFileInfo(fileInfo);

                        bool foundInList = false;
                        foreach (String requiredFile in _requiredFilesNames)
                        {
                            // Required files are always imported, never washed, and go only into
                            // AllFiles, so the user never sees them in Files.
                            if (String.Compare(requiredFile, filesName, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                xamlFileInfo.ShouldBeImported = true;
                                xamlFileInfo.ShouldBeWashed = false;
                                AllFiles.Add(xamlFileInfo);
                                foundInList = true;
                            }
                        }

                        if (!foundInList)
                        {
                            // Plain "Colors.xaml" is excluded from both lists.
                            if (String.Compare("Colors.xaml", filesName, StringComparison.InvariantCultureIgnoreCase) !=0)
                            {
                                foreach (var fileNamePart in addTheseFileNameParts)
                                {
                                    // A part containing regex metacharacters would change the
                                    // meaning of the pattern. Parts that repeat across references
                                    // cause repeated tests, but the result is the same.
                                    Regex textPatternRegex = new Regex(String.Format(PrecheckPattern, fileNamePart), RegexOptions.IgnoreCase);
                                    if (textPatternRegex.IsMatch(filesName))
                                    {
                                        xamlFileInfo.ShouldBeImported = true;
                                        break;
                                    }
                                }

                                // Added whether or not it matched. Unmatched files stay listed but
                                // unchecked.
                                matchthese.Add(xamlFileInfo);
                            }
                        }
                    }
                }

                // Puts the suggested files first, then sorts by name inside each group.
                var ordered = matchthese.OrderByDescending(i => i.ShouldBeImported).ThenBy(i => i.FileName);
                foreach (var fileInfo in ordered)
                {
                    Files.Add(fileInfo);
                    AllFiles.Add(fileInfo);
                    // Subscribed after Add. Only Files entries notify HasCheckedItems, because
                    // required files are fixed.
                    fileInfo.PropertyChanged += XamlFileInfoPropertyChanged;
                }
            }
        }

        #endregion //ColorTunerPage Overrides

		#region Private Methods

        /// <summary>
        /// Setups the special cases.
        /// </summary>
		private void SetupSpecialCases()
		{
			// Any reference whose name contains ".Chart." is skipped.
			_assemblyIgnoreList.Add(".Chart.");
			_specialAddCases.Add(new Regex(@"\.XamComboEditor(\.v|$)", RegexOptions.IgnoreCase), "MultiColumnCombo");
			_specialAddCases.Add(new Regex(@"\.Charts\.Olap(\.v|$)", RegexOptions.IgnoreCase), "OlapCharts");
		}

        /// <summary>
        /// Handles the PropertyChanged event of the XamlFileInfo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
		private void XamlFileInfoPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ShouldBeImported")
			{
				OnPropertyChanged("HasCheckedItems");
			}
		}
		#endregion //Private Methods
	}
}
