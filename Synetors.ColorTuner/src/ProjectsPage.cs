namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ProjectsPage
    /// </summary>
	public sealed class ProjectsPage : ColorTunerPage
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectsPage"/> class.
        /// </summary>
		public ProjectsPage()
		{
			this.Title = SR.GetString("ProjectPageTitle");
			// Harmless before a manager is set, because Refresh is guarded by the null PageContent
			// check.
			this.Refresh();
		}

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public override void Refresh()
        {
            // Skips base.Refresh and only updates the content's visual states.
            if (null != PageContent)
                PageContent.Refresh();
        }

        /// <summary>
        /// Resolves the content of the page.
        /// </summary>
		protected override ColorTunerContentControl ResolvePageContent()
		{
			return new ProjectsPageControl { Page = this };
		}
	}
}
