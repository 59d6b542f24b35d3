using System;

namespace Synetors.Controls.DataSource.Transactions
{
    /// <summary>
    /// One change to one item. ID identifies the item and TransactionID identifies this change.
    /// </summary>
    public class Transaction
    {
        #region Properties

        #region Public

        #region ID

        /// <summary>
        /// Gets/Sets the ID of the item to which the transaction applies.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public object ID
        {
            get;
            set;
        }

        #endregion //ID

        #region TransactionID

        /// <summary>
        /// Gets the ID of the transaction.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public int TransactionID
        {
            get;
            // Set only inside the library; ClearPending and GetPendingTransaction look
            // transactions up by it.
            internal set;
        }
     

        #endregion //TransactionID

        #region Type

        /// <summary>
        /// Gets/Sets the type of transaction.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public TransactionType Type
        {
            get;
            set;
        }

        #endregion //Type

        #region Value

        /// <summary>
        /// Gets/Sets the value for the transaction.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public object Value
        {
            get;
            set;
        }

        #endregion //Value

        #region Error

        /// <summary>
        /// Gets/Sets the transaction associated error, if any.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public string Error
        {
            get;
            set;
        }

        #endregion //Error

        #endregion //Public

        #endregion //Properties
    }
}
