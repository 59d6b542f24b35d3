namespace Synetors.Controls.Grids.Grouping
{
    /// <summary>
    /// A <see cref="Synetors.Olap.Data.IMember"/> implementation for use with the <see cref="XamGroupByControl"/>.
    /// </summary>
    public class Member : Olap.Data.Base.Member
    { 
        public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth,
            Olap.Data.ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
            : base(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, parentLevel, childCount, drilledDown, parentSameAsPrevious, isTotal)
        {
        }

        #region IsLoaded

        /// <summary>
        /// Gets or sets whether each of the member's children have been loaded.
        /// </summary>
        public bool IsLoaded
        {
            // Re-exposes the base IsLoaded publicly. The provider clears it when it drops a
            // member's children, so they get loaded again.
            get { return base.IsLoaded; }
            set { base.IsLoaded = value; }
        }
        #endregion //IsLoaded
    }
}
