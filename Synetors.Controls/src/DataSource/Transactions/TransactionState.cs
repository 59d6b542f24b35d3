using System;

namespace Synetors.Controls.DataSource.Transactions
{
    /// <summary>
    /// Defines a generic transaction and the associated state.
    /// </summary>
     [System.Runtime.CompilerServices.WidgetAttribute]
     [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.WpfIgnoreWidgetAttribute]
    public class TransactionState
    {
        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="TransactionState"/>
        /// </summary>
        /// <param name="id">The ID for the item tied to the state.</param>
        /// <param name="type">The type of transaction and state</param>
        /// <param name="value">The value to be used to define the transaction state.</param>
        public TransactionState(object id, TransactionType type, object value)
        {
            // No checks are done here; null values are stored as given.
            this.ID = id;
            this.TransactionType = type;
            this.Value = value;
        }

        #endregion

        #region Properties

        #region Public

        #region ID
        /// <summary>
        /// The ID to which the transaction applies.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public object ID
        {
            get;
            set;
        }

        #endregion //ID

        #region Type

        /// <summary>
        /// The type of transaction state.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public TransactionType TransactionType
        {
            get;
            set;
        }

        #endregion //Type

        #region Value

        /// <summary>
        /// The value to be associated with the transaction state.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public object Value
        {
            get;
            set;
        }

        #endregion //Value

        #region Version

        /// <summary>
        /// Gets/Sets the version of the transaction.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public object Version
        {
            // Not set or read by the transaction service shown here.
            get;
            set;
        }

        #endregion //Version

        #endregion //Public

        #endregion //Properties
    }
}
