using Synetors.Documents.Core.Packaging;

namespace Synetors.Documents.Excel
{
    /// <summary>
    /// Represents options to influence a save operation
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// The <b>WorkbookSaveOptions</b> can be used in conjunction with the <see cref="Workbook.Save(System.IO.Stream, WorkbookFormat, WorkbookSaveOptions)">Workbook.Save(System.IO.Stream image, WorkbookSaveOptions options)</see> method to specify custom options which affect the save operation. You can specify an <see cref="IPackageFactory"/>, which will be used when creating the package, which represents the .xlsx, .xlsm or .xltm.
    /// </p>
    /// </remarks>
    /// <seealso cref="Workbook.Save(System.IO.Stream, WorkbookFormat, WorkbookSaveOptions)"/>
    /// <seealso cref="WorkbookOptionsBase.PackageFactory" />
    /// <seealso cref="IPackageFactory"/>
    public class WorkbookSaveOptions : WorkbookOptionsBase
    {
        private WorkbookSaveFilter _filter;

        /// <summary>
        /// Initializes a new instance of WorkbookSaveOptions.
        /// </summary>
        public WorkbookSaveOptions(IPackageFactory packageFactory = null)
            : base(packageFactory)
        {
        }

        #region Internal Members

        /// <summary>
        /// Null means no custom filter, and GetFilter then substitutes the default filter.
        /// </summary>
        internal WorkbookSaveFilter Filter
        {
            get
            {
                return this._filter;
            }
            set
            {
                this._filter = value;
            }
        }

        internal bool IgnoreOpenPassword { get; set; }

        #endregion // Internal Members  

        #region Private Members

        /// <summary>
        /// Never returns null. Null options and options with no filter both give
        /// DefaultWorkbookSaveFilter.Instance, so callers can save without building options.
        /// </summary>
        internal static WorkbookSaveFilter GetFilter(WorkbookSaveOptions options)
        {
            if (options != null)
            {
                return options._filter ?? DefaultWorkbookSaveFilter.Instance;
            }

            return DefaultWorkbookSaveFilter.Instance;
        }

        #endregion // Private Members  
    }
}
