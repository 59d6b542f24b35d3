namespace Synetors.Controls.Grids.Grouping
{
    /// <summary>
    /// A <see cref="Synetors.Olap.Data.IMember"/> implementation for use with the <see cref="XamGroupByControl"/>.
    /// </summary>
    public class Member : Olap.Data.Base.Member
    { 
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
