using System.Runtime.CompilerServices;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used for initialization, this class is suitable for describing how to create object with state using JSON notation.
    /// </summary>
    [DontObfuscateAttribute()]
    [DontHide()]
    public class GridFilterDialogFilterChangeEventArgsDescription 
        : Description
    {
        #region Members
        /// <summary>
        /// A nested description; changes made inside it are not recorded by this object's dirty
        /// marking.
        /// </summary>
        private ColumnFilterConditionDescription _filter;
        #endregion //Members
            
        /// <summary>
        /// A reference that identifies this type in type descriptions.
        /// </summary>
        public virtual string Type
		{ get { return "GridFilterDialogFilterChangeEventArgs"; } }

        #region Properties
        #region Filter
        /// <summary>
        /// Gets/sets the Filter
        /// </summary>
        [ClientName("filter")]
        public ColumnFilterConditionDescription Filter
        {
            get
            {
                return this._filter;
            }
            set
            {
                this._filter = value;
                // Marks Filter changed on every assignment, including null.
                this.MarkDirty("Filter");
            }
        }
        #endregion // Filter
		#endregion //Properties
    }
}
