namespace Synetors.ColorTuner
{
    /// <summary>
    /// A page of the ColorTuner tool window, shown by the <see cref="ColorTunerPageManager"/>: its
    /// title and subtitle, the content (and optional footer) control it resolves once, and the
    /// <see cref="VSManager"/> the manager hands it when it becomes current.
    /// </summary>
    public abstract class ColorTunerPage : DependencyObjectNotifier
    {
        private string _title;
        private string _subtitle;
        private VSManager _vsManager;
        private ColorTunerContentControl _pageContent;
        private ColorTunerContentControl _footerContent;
        private bool _footerContentResolved;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// Gets or sets the subtitle, shown when <see cref="HasSubtitle"/> is true.
        /// </summary>
        public string Subtitle
        {
            get { return _subtitle; }
            set
            {
                if (_subtitle != value)
                {
                    _subtitle = value;
                    OnPropertyChanged("Subtitle");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the page shows a subtitle.
        /// </summary>
        public virtual bool HasSubtitle
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the VS manager. Assigning another manager calls <see cref="OnVSManagerAssigned"/>.
        /// </summary>
        public VSManager VSManager
        {
            get { return _vsManager; }
            set
            {
                if (_vsManager != value)
                {
                    _vsManager = value;
                    OnPropertyChanged("VSManager");
                    if (value != null)
                        OnVSManagerAssigned(value);
                }
            }
        }

        /// <summary>
        /// Gets the page's content control, resolved on first use.
        /// </summary>
        public ColorTunerContentControl PageContent
        {
            get
            {
                if (_pageContent == null)
                    _pageContent = ResolvePageContent();
                return _pageContent;
            }
        }

        /// <summary>
        /// Gets the page's footer control, resolved on first use; null when the page has none.
        /// </summary>
        public ColorTunerContentControl FooterContent
        {
            get
            {
                if (!_footerContentResolved)
                {
                    _footerContentResolved = true;
                    _footerContent = ResolvePageFooterContent();
                }
                return _footerContent;
            }
        }

        /// <summary>
        /// Resolves the content of the page.
        /// </summary>
        protected abstract ColorTunerContentControl ResolvePageContent();

        /// <summary>
        /// Resolves the content of the page footer; none by default.
        /// </summary>
        protected virtual ColorTunerContentControl ResolvePageFooterContent()
        {
            return null;
        }

        /// <summary>
        /// Determines whether the manager shows its previous-page button for this page.
        /// </summary>
        public virtual bool ShouldDisplayPreviousButton()
        {
            return true;
        }

        /// <summary>
        /// Refreshes the visual states of the page's content and footer.
        /// </summary>
        public virtual void Refresh()
        {
            if (PageContent != null)
                PageContent.Refresh();
            if (FooterContent != null)
                FooterContent.Refresh();
        }

        /// <summary>
        /// Called when a VS manager is assigned to the page.
        /// </summary>
        protected virtual void OnVSManagerAssigned(VSManager vsManager)
        {
        }
    }
}
