namespace Synetors.Olap.Xmla
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Provides data for asyncroneus request completed event.
    /// </summary>
    /// <typeparam name="T">Type of returning value.</typeparam>
    public class RequestCompletedEventArgs<T> : AsyncCompletedEventArgs
        where T : IXmlaMethodResult
    {
        #region Private Members

        private T _result;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestCompletedEventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="exception">The error.</param>
        /// <param name="cancelled">if set to <c>true</c> [cancelled].</param>
        /// <param name="userState">State of the user.</param>
        public RequestCompletedEventArgs(T result, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            // The result is stored even when an exception is passed, because the value is kept
            // apart from the error and only guarded on read.
            this._result = result;
        }

        #endregion Constructors
        #endregion Private Members

        #region Public Members

        #region Properties
        #region Result

        /// <summary>
        /// Gets the result of executing the method.
        /// </summary>
        public T Result
        {
            get
            {
                // Reading Result rethrows the stored error or a cancellation, so a handler must
                // check Error and Cancelled before touching Result.
                this.RaiseExceptionIfNecessary();
                return this._result;
            }
        }
        #endregion //Result
        #endregion //Properties

        #endregion Public Members
    }
}
