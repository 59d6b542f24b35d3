using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Synetors.Windows.Themes;
using Resources = global::SR;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ThemeWasherPage
    /// </summary>
	public sealed class ThemeWasherPage : ColorTunerPage
	{
		private readonly ThemeItem _washedTheme;
		private Color _washColor;
		private ThemeWashMode _washMode;
		private readonly ObservableCollection<ThemeWashMode> _themeWashModes = new ObservableCollection<ThemeWashMode>();

        /// <summary>
        /// Gets the theme.
        /// </summary>
        /// <value>The theme.</value>
		public ThemeItem Theme { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThemeWasherPage"/> class.
        /// </summary>
        /// <param name="themeItem">The theme.</param>
		public ThemeWasherPage(ThemeItem themeItem)
		{
			this.Title = Resources.GetString("ThemeWasherPageTitle");
			Theme = themeItem;
			// The clone receives the user's edits, leaving the source theme untouched until the
			// edits are applied.
			_washedTheme = (ThemeItem)themeItem.Clone();
			var washModes = Enum.GetValues(typeof(WashMode));
			foreach (WashMode mode in washModes)
			{
				// Each mode gets its own clone, so previews of the different modes do not share
				// state.
				ThemeWashMode newMode = new ThemeWashMode((ThemeItem)themeItem.Clone(), mode);
				ThemeWashModes.Add(newMode);
				// If no enum value equals the theme's mode, ThemeWashMode stays null and the
				// washed theme keeps its cloned mode.
				if (themeItem.WashMode == mode)
					this.ThemeWashMode = newMode;

				switch(mode)
				{
					case WashMode.SoftLightBlend:
						newMode.Tooltip = Resources.GetString("SoftLightBlendDescriptionTooltip");
						break;
					case WashMode.HueSaturationReplacement:
						newMode.Tooltip = Resources.GetString("HueSaturationReplacementDescriptionTooltip");
						break;
					default:
						break;
				}
			}
			
			// Set after the modes are built, so the colour reaches every preview clone.
			this.WashColor = themeItem.WashColor;
		}

        /// <summary>
        /// Gets or sets the color of the wash.
        /// </summary>
        /// <value>The color of the wash.</value>
		public Color WashColor
		{
			get { return _washColor; }
			set
			{
				_washColor = value; OnPropertyChanged("WashColor");
				// Setting the colour always pushes it to the washed theme and every mode preview,
				// even when the value is unchanged.
				InvalidateWashColor();
			}
		}

        /// <summary>
        /// Gets or sets the theme wash mode.
        /// </summary>
        /// <value>The theme wash mode.</value>
        public ThemeWashMode ThemeWashMode
        {
            get { return _washMode; }
            set
            {
                _washMode = value; OnPropertyChanged("ThemeWashMode");
                // A null selection leaves the washed theme's mode as it was.
                InvalidateWashMode();
            }
        }

        /// <summary>
        /// Gets the theme wash modes.
        /// </summary>
        /// <value>The theme wash modes.</value>
		public ObservableCollection<ThemeWashMode> ThemeWashModes
		{
			get { return _themeWashModes; }
		}

        /// <summary>
        /// Gets the washed theme.
        /// </summary>
        /// <value>The washed theme.</value>
        public ThemeItem WashedTheme
        {
            get { return _washedTheme; }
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
        #endregion //HasSubtitle

        #region Overrides

        /// <summary>
        /// Resolves the content of the page.
        /// </summary>
        protected override ColorTunerContentControl ResolvePageContent()
        {
            ThemeWasherPageControl control = new ThemeWasherPageControl();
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
                this.Subtitle = String.Format("({0})", this.VSManager.CurrentProject.Name);
            else
                this.Subtitle = String.Empty;
        }
        #endregion // Overrides

        #region Private Methods

        /// <summary>
        /// Invalidates the color of the wash.
        /// </summary>
        private void InvalidateWashColor()
        {
            Color washColor = this.WashColor;
            this.WashedTheme.WashColor = washColor;
            foreach (ThemeWashMode mode in this.ThemeWashModes)
            {
                mode.Theme.WashColor = washColor;
            }
        }

        /// <summary>
        /// Invalidates the mode of the wash.
        /// </summary>
        private void InvalidateWashMode()
        {
            ThemeWashMode mode = this.ThemeWashMode;
            if (mode != null)
            {
                this._washedTheme.WashMode = mode.WashMode;
            }
        }

        #endregion //Private Methods
	}
}
