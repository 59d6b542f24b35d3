using System;
using System.Collections.Generic;


namespace Synetors.Controls.DataSource.Transactions
{
    /// <summary>
    /// A group of changes identified by a commit ID.
    /// </summary>
    public class TransactionCommit
    {
        #region Properties

        #region Public

        #region ID

        /// <summary>
        /// ID of the commit.
        /// </summary>
		[System.Runtime.CompilerServices.TSClientNameAttribute("id")]
			public int ID
        {
            get;
            internal set;
        }

        #endregion //ID

        #region Changes

        /// <summary>
        /// An array of <see cref="TransactionState"/> objects, representing changes in the commit.
        /// </summary>
        public TransactionState[] Changes
        {
            get;
            internal set;
        }
        #endregion //Changes

        #endregion //Public

        #region Internal

        /// <summary>
        /// Item states keyed by item ID; set only from within the library.
        /// </summary>
        internal Dictionary<object, TransactionState> States
        {
            get;
            set;
        }
        #region Index

        /// <summary>
        /// Returns the index of the items in the collection where the transaction exists.
        /// </summary>
        internal int Index
        {
            // Set and read only from within the library.
            get;
            set;
        }

        #endregion //Index

        #endregion //Internal
        #endregion //Properties
    }
}
