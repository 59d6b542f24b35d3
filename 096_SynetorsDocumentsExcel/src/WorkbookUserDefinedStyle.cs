using System.Globalization;

using Synetors.Documents.Core;

namespace Synetors.Documents.Excel
{
    /// <summary>
    /// Represents a user-defined style in the workbook.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// WorkbookUserDefinedStyle class represents a user-created style that at least conceptually can be edited and removed. As opposed to <see cref="WorkbookStyle"/>, which represents a style that isn't necessarily user-created - an example of such one would be the "Normal" style, which is built-in and considered the parent of all styles.
    /// </p>
    /// </remarks>
    /// <seealso cref="WorkbookStyle"/>
    /// <seealso cref="Workbook.Styles"/>
    /// <seealso cref="WorkbookStyleCollection"/>
    /// <seealso cref="WorkbookBuiltInStyle"/>
    [System.Diagnostics.DebuggerDisplay("User defined style: {Name,nq}")]
    internal class WorkbookUserDefinedStyle : WorkbookStyle
    {
        #region Constructor
        internal WorkbookUserDefinedStyle(Workbook workbook, IWorksheetCellFormat styleFormat, string name)
            : base(workbook, styleFormat)
        {
            // The name is stored without the validation that the Name setter performs.
            this._name = name;
        }

        #endregion Constructor

        #region Base Class Overrides

        internal override StyleCategory Category
        {
            get { return StyleCategory.Custom; }
        }        

        #region IsBuiltIn

        /// <summary>
        /// Gets a value indicating whether this style is built-in.
        /// </summary>
        public override bool IsBuiltIn
        {
            get { return false; }
        }

        #endregion // IsBuiltIn

        internal override bool IsNormalStyle
        {
            get { return false; }
        }

        #region Name

        string _name;

        /// <summary>
        /// Gets or sets the unique name of the style.
        /// </summary>
        public override string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // Assigning the exact same name does nothing: there is no validation and no rename
                // notification.
                if (this._name == value)
                    return;

                // Only a name that differs ignoring case, under the workbook's culture, is
                // validated. A case-only change such as "Title" to "TITLE" skips the check.
                if (StringUtilities.StringCompare(this._name, value, this.Workbook.CultureResolved, CompareOptions.IgnoreCase) != 0)
                    this.Workbook.Styles.ValidateNewStyleName(value, "value");

                // The field is updated before OnStyleRenamed runs, and the old name is passed
                // along, so the collection sees both names.
                string oldName = this._name;
                this._name = value;
                this.Workbook.Styles.OnStyleRenamed(this, oldName);
            }
        }
        #endregion // Name

        #region Reset

        /// <summary>
        /// Resets all the flags indicating that the corresponding formatting should be ignored. Essentially, calling this method will cause the style to change all the properties when it is applied via <b>Apply</b> method.
        /// </summary>
        public override void Reset()
        {
            // Sets every format option flag. The formatting values themselves are left as they
            // are.
            this.StyleFormatInternal.FormatOptions = WorksheetCellFormatOptions.All;
        }
        #endregion // Reset

        /// <summary>
        /// User-defined styles are always saved, in both formats, whatever their reference count.
        /// </summary>
        internal override bool ShouldSaveIn2003
        {
            get { return true; }
        }

        internal override bool ShouldSaveIn2007
        {
            get { return true; }
        }
        #endregion // Base Class Overrides
    }
}
