/*
 * Holds a list of Transaction objects behind a get-only property. The property returns the list
 * itself, so callers add and remove entries on it directly. The list is created with the instance
 * and is not replaced anywhere in the class.
 */
using System.Collections.Generic;

namespace Synetors.Controls.DataSource.Transactions
{
    public class TransactionHistory
    {
        #region Members

        private List<Transaction> _transactions = new List<Transaction>();

        #endregion Members

        #region Properties

        #region Public

        #region Transactions

        /// <summary>
        /// A list of pending transactions.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public List<Transaction> Transactions
        {
            get
            {
                return this._transactions;
            }
        }

        #endregion //Transactions

        #endregion //Public

        #endregion //Properties
    }
}
