using System.Runtime.CompilerServices;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used for initialization, this class is suitable for describing how to create object with state using JSON notation.
    /// </summary>
    [DontObfuscateAttribute()]
    [DontHide()]
    public class GridFilterDialogOpeningEventArgsDescription 
        : Description
    {
        #region Members
        /// <summary>
        /// A nested description; changes made inside it are not recorded by this object's dirty
        /// marking.
        /// </summary>
        private DataGridColumnDescription _column;
        #endregion //Members
            
        /// <summary>
        /// A reference that identifies this type in type descriptions.
        /// </summary>
        public virtual string Type
		{ get { return "GridFilterDialogOpeningEventArgs"; } }

        #region Properties
        #region Column
        /// <summary>
        /// Gets/sets the Column
        /// </summary>
        [ClientName("column")]
        public DataGridColumnDescription Column
        {
            get
            {
                return this._column;
            }
            set
            {
                this._column = value;
                // Marks Column changed on every assignment, including null.
                this.MarkDirty("Column");
            }
        }
        #endregion // Column
		#endregion //Properties
    }
}
