using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Synetors.Documents
{
    /// <summary>
    /// Contains information about a search operation's results.
    /// </summary>
    public class TextSearchResultInfo
    {
        #region Member Variables

        private TextSearchCriteria                  _criteria;
        private ReadOnlyCollection<TextSearchResult> _results;

        #endregion //Member Variables

        #region Constructor

        internal TextSearchResultInfo(TextSearchCriteria criteria, IList<TextSearchResult> results)
        {
            _criteria = criteria;
            // Wraps the caller's list without copying it, so later changes to that list appear
            // here.
            _results = new ReadOnlyCollection<TextSearchResult>( results );
        }

        #endregion Constructor

        #region Public properties

        /// <summary>
        /// The criteria used for the search.
        /// </summary>
        public TextSearchCriteria Criteria
        {
            get { return _criteria; }
        }

        /// <summary>
        /// Returns the results of the search.
        /// </summary>
        public IList<TextSearchResult> Results
        {
            get { return _results; }
        }

        #endregion Public properties
    }
}
