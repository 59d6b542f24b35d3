using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Synetors.ColorTuner.EventAggregator;
using Synetors.ColorTuner.Messages;
using Synetors.Controls;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ColorTunerPageManager
    /// </summary>
	public sealed class ColorTunerPageManager : ContentControl, INotifyPropertyChanged, ICommandTarget
	{
		/// <summary>
		/// Used as a stack: index 0 is the top, and it always equals CurrentPage after a push or
		/// pop.
		/// </summary>
		private readonly List<ColorTunerPage> _pages = new List<ColorTunerPage>();
		private ColorTunerPage _currentPage;
		private Visibility _backButtonVis;
		public static readonly DependencyProperty VSManagerProperty = DependencyProperty.Register("VSManager", typeof(VSManager), typeof(ColorTunerPageManager),
			new PropertyMetadata(VSManagerChanged));
		public static readonly DependencyProperty FooterContentProperty = DependencyProperty.Register("FooterContent", typeof(object), typeof(ColorTunerPageManager),
			new PropertyMetadata(FooterContentChanged));

        /// <summary>
        /// Initializes the <see cref="ColorTunerPageManager"/> class.
        /// </summary>
		static ColorTunerPageManager()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorTunerPageManager), new FrameworkPropertyMetadata(typeof(ColorTunerPageManager)));
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorTunerPageManager"/> class.
        /// </summary>
		public ColorTunerPageManager()
		{
			// The projects page is the root. Reset pops down to it but never removes it.
			this.PushPage(new ProjectsPage());
		}

        /// <summary>
        /// Gets or sets the VS manager.
        /// </summary>
        /// <value>The VS manager.</value>
		public VSManager VSManager
		{
			get { return (VSManager)GetValue(VSManagerProperty); }
			set { SetValue(VSManagerProperty, value); }
		}

		/// <summary>
		/// vs manager changed (static)
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private static void VSManagerChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			ColorTunerPageManager colorTunerPageManager = (ColorTunerPageManager)obj;
			VSManager oldValue = e.OldValue as VSManager;
			VSManager newValue = e.NewValue as VSManager;
			if (null != oldValue)
			{
				// Handlers are moved from the old manager to the new one, so only one manager
				// drives this page manager at a time.
				EventAggregator.EventAggregator.Default.UnSubscribe<ShowColorTunerForProjectMessage>(colorTunerPageManager, colorTunerPageManager.Show);
				EventAggregator.EventAggregator.Default.UnSubscribe<ResetColorTunerPageManager>(colorTunerPageManager, colorTunerPageManager.Reset);
				oldValue.ProjectsInvalidated -= colorTunerPageManager.VSManager_ProjectsInvalidated;
			}

			if (null != newValue)
			{
				EventAggregator.EventAggregator.Default.Subscribe<ShowColorTunerForProjectMessage>(colorTunerPageManager, colorTunerPageManager.Show);
				EventAggregator.EventAggregator.Default.Subscribe<ResetColorTunerPageManager>(colorTunerPageManager, colorTunerPageManager.Reset);
				newValue.ProjectsInvalidated += colorTunerPageManager.VSManager_ProjectsInvalidated;
			}

			// Pages lower in the stack keep their old manager until they become current again,
			// when the CurrentPage setter assigns it.
			if (colorTunerPageManager.CurrentPage != null)
				colorTunerPageManager.CurrentPage.VSManager = newValue;

			if (null != newValue)
				newValue.Invalidate();
		}

        /// <summary>
        /// Gets or sets the content of the footer.
        /// </summary>
        /// <value>The content of the footer.</value>
		public object FooterContent
		{
			get { return GetValue(FooterContentProperty); }
			set { SetValue(FooterContentProperty, value); }
		}

		/// <summary>
		/// footer content changed (static)
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private static void FooterContentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			ColorTunerPageManager colorTunerPageManager = (ColorTunerPageManager)obj;
			colorTunerPageManager.OnPropertyChanged("FooterContent");
		}	

        /// <summary>
        /// Gets or sets the current page.
        /// </summary>
        /// <value>The current page.</value>
		public ColorTunerPage CurrentPage
		{
			get { return _currentPage; }
			set
			{
				if (_currentPage != value)
				{
					// Content is cleared before the switch so the old page's control is detached
					// before the new one is shown.
					this.Content = null;
					_currentPage = value;
					OnPropertyChanged("CurrentPage");
					if (_currentPage != null)
					{
						// Set before PageContent is read, so the content is created with the
						// manager already present.
						_currentPage.VSManager = this.VSManager;
						this.Content = _currentPage.PageContent;
						this.FooterContent = _currentPage.FooterContent;
						// Refreshed after the content is attached, so subtitle and state updates
						// reach the displayed controls.
						_currentPage.Refresh();
					}
				}
			}
		}

        /// <summary>
        /// Gets or sets the back button visibility.
        /// </summary>
        /// <value>The back button visibility.</value>
		public Visibility BackButtonVisibility
		{
			get { return _backButtonVis; }
			set
			{
				if (_backButtonVis != value)
				{
					_backButtonVis = value;
					OnPropertyChanged("BackButtonVisibility");
				}
			}
		}

        /// <summary>
        /// Ensures the back button visibility.
        /// </summary>
        private void EnsureBackButtonVis()
		{
			// The back button needs both the page's consent and a page beneath it.
			if (CurrentPage != null && CurrentPage.ShouldDisplayPreviousButton())
			{
				if (_pages.Count > 1)
				{
					BackButtonVisibility = Visibility.Visible;
				}
				else
				{
					BackButtonVisibility = Visibility.Collapsed;
				}
			}
			else
			{
				BackButtonVisibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Shows the specified obj.
		/// </summary>
		/// <param name="obj">The obj.</param>
		private void Show(ShowColorTunerForProjectMessage obj)
		{
			if (this.VSManager != null)
			{
				foreach (var projectInfo in this.VSManager.Projects)
				{
					// Projects are matched by name only. If no name matches, nothing happens.
					if (projectInfo.Name == obj.Project.Name)
					{
						// Reset comes first so the themes page is pushed directly on top of the
						// root.
						Reset();
						this.VSManager.CurrentProject = projectInfo;
						PushPage(new ThemesPage());
						break;
					}
				}
			}
		}

		/// <summary>
		/// Resets the specified obj.
		/// </summary>
		/// <param name="obj">The obj.</param>
		private void Reset(ResetColorTunerPageManager obj)
		{
			Reset();
			if (this.VSManager != null)
				this.VSManager.Invalidate();
		}

        /// <summary>
        /// Pushes the page.
        /// </summary>
        /// <param name="page">The page.</param>
		public void PushPage(ColorTunerPage page)
		{
			// Becomes the new top before it is shown. EnsureBackButtonVis then reads the updated
			// count.
			_pages.Insert(0, page);
			this.CurrentPage = page;
			EnsureBackButtonVis();
		}

        /// <summary>
        /// Pops the page.
        /// </summary>
		public void PopPage()
		{
			// Popping an empty stack is allowed and leaves CurrentPage null.
			if (_pages.Count > 0)
				_pages.RemoveAt(0);
			if (_pages.Count > 0)
				this.CurrentPage = _pages[0];
			else
				this.CurrentPage = null;
			EnsureBackButtonVis();
		}

        /// <summary>
        /// Resets this instance.
        /// </summary>
		public void Reset()
		{
			// Keeps the root page. If the stack is already at the root, only a Refresh happens.
			while (_pages.Count > 1)
				PopPage();
			if (this.CurrentPage != null)
				this.CurrentPage.Refresh();
		}

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Determines whether the specified command supports command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns><c>true</c> if the specified command supports command; otherwise, <c>false</c>.</returns>
		public bool SupportsCommand(ICommand command)
		{
			// Handles every PageCommandBase and passes this manager so navigation commands can
			// push or pop.
			return command is PageCommandBase;
		}

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>Object.</returns>
		public object GetParameter(CommandSource source)
		{
			return this;
		}

        /// <summary>
        /// Handles the ProjectsInvalidated event of the VSManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		private void VSManager_ProjectsInvalidated(object sender, System.EventArgs e)
		{
			// Any change to the project list returns to the root page, discarding theme choices in
			// progress.
			Reset();
		}
	}
}
