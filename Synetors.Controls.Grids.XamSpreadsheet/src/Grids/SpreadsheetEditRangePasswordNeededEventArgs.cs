using System.Collections.Generic;
using System.Collections.ObjectModel;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Provides arguments for resolving the password needed to gain edit access to a locked range.
    /// </summary>
    public class SpreadsheetEditRangePasswordNeededEventArgs : CancellableEventArgs
    {
        private IList<WorksheetProtectedRange> _editRanges;
        private IList<Worksheet> _relatedWorksheets;
        private ReadOnlyCollection<WorksheetProtectedRange> _ranges;
        /// <summary>
        /// The read-only wrapper is a view over the same list passed in, so Ranges follows any
        /// change made to that list.
        /// </summary>
        internal SpreadsheetEditRangePasswordNeededEventArgs(IList<WorksheetProtectedRange> editRanges, IList<Worksheet> relatedWorksheets)
        {
            _relatedWorksheets = relatedWorksheets;
            _editRanges = editRanges;
            _ranges = new ReadOnlyCollection<WorksheetProtectedRange>(_editRanges);
        }

        /// <summary>
        /// Gets the collection of ranges that have locked edit ranges.
        /// </summary>
        public IList<WorksheetProtectedRange> Ranges
        {
            get { return _ranges; }
        }

        #region Helpers

        /// <summary>
        /// First tries the password on the requested ranges. Only when at least one of them unlocks
        /// is the same password tried on every allowed edit range of the related worksheets, so
        /// ranges sharing that password open too.
        /// </summary>
        void UnprotectHelper(object password)
        {
            List<WorksheetProtectedRange> unlockedRanges = new List<WorksheetProtectedRange>();
            this.UnprotectImpl(password, _editRanges, unlockedRanges);

            if (unlockedRanges.Count > 0)
            {
                List<WorksheetProtectedRange> allRanges = new List<WorksheetProtectedRange>();
                Synetors.Documents.Excel.Utilities.ForEach(_relatedWorksheets, (Worksheet ws) => { allRanges.AddRange(ws.Protection.AllowedEditRanges); });
                // A null list is passed because this second pass only needs to unlock ranges, not
                // collect them.
                UnprotectImpl(password, allRanges, null);
            }
        }
        /// <summary>
        /// Ranges that are already unprotected are skipped. A password that is neither a
        /// SecureString nor a string reaches the string overload as null.
        /// </summary>
        void UnprotectImpl(object password, IEnumerable<WorksheetProtectedRange> rangesToUnlock, List<WorksheetProtectedRange> unlockedRanges)
        {
            // A SecureString is passed to its own overload so it is never turned into a string.
            var secPassword = password as System.Security.SecureString;

            foreach(var r in rangesToUnlock)
            {
                if (r.IsProtected)
                {
                    if (secPassword != null)
                        r.Unprotect(secPassword);
                    else
                        r.Unprotect(password as string);

                    // if the password worked add the range to the unlocked list so it can be try on all other ranges
                    if (unlockedRanges != null && !r.IsProtected)
                        unlockedRanges.Add(r);
                }
            }
        }
        #endregion
        /// <summary>
        /// Unprotects each range in <see cref="Ranges"/> with the specified string password.
        /// </summary>
        /// <param name="password">The password to try.</param>
        public void Unprotect(string password)
        {
            this.UnprotectHelper(password);
        }
        /// <summary>
        /// Unprotects each range in <see cref="Ranges"/> with the specified secure string password.
        /// </summary>
        public void Unprotect(System.Security.SecureString password)
        {
            this.UnprotectHelper(password);
        }
    }
}
