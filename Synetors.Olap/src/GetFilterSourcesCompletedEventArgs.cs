using Synetors.Olap.Data.Base;
using System;
using System.Collections.Generic;
using Synetors.Olap.Data;
using System.ComponentModel;

namespace Synetors.Olap
{
    /// <summary>
    /// Provides the event arguments containing the results of an asynchronous
    /// request for filter sources.
    /// </summary>
    public class GetFilterSourcesCompletedEventArgs : AsyncCompletedEventArgs
    {
        #region Members
        private IEnumerable<IFilterSource> _result;
        #endregion // Members

        #region Constructor
        /// <summary>
        /// Creates a new instance of the event args.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="error"></param>
        /// <param name="cancelled"></param>
        /// <param name="userState"></param>
        public GetFilterSourcesCompletedEventArgs(IEnumerable<IFilterSource> result,
            Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            _result = result;
        }
        #endregion // Constructor

        #region Public Properties
        /// <summary>
        /// Gets the results of the asynchronous request for filter sources.
        /// </summary>
        public IEnumerable<IFilterSource> Result
        {
            // Reading Result rethrows the stored error or signals cancellation through the base
            // class before the value is returned.
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
        #endregion // Public Properties
    }
}
