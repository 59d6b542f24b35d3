using System;
using System.Runtime.CompilerServices;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used for initialization, this class is suitable for describing how to create object with state using JSON notation.
    /// </summary>
    [DontObfuscateAttribute()]
    [DontHide()]
    public class GridFilterDialogViewModelDescription 
        : Description
    {
        #region Members
        /// <summary>
        /// All fields keep their defaults (null, false, 0) until set, and only setters mark them
        /// dirty.
        /// </summary>
        private String _propertyType;
        /// <summary>
        /// When false it stays false until assigned; the flag alone decides how top-level rows are
        /// combined.
        /// </summary>
        private Boolean _isTopLevelOr;
        /// <summary>
        /// Defaults to 0 and is not range-checked here; any Int32, including negative, is stored.
        /// </summary>
        private Int32 _maxGroupingLevels;
        /// <summary>
        /// Stored by reference; replacing elements in the array does not mark Rows dirty, only
        /// assigning a new array does.
        /// </summary>
        private GridFilterDialogViewModelRowDescription[] _rows;
        #endregion //Members
            
        /// <summary>
        /// A reference that identifies this type in type descriptions.
        /// </summary>
        public virtual String Type
		{ get { return "GridFilterDialogViewModel"; } }

        #region Properties
        #region PropertyType
        /// <summary>
        /// Gets/sets the PropertyType
        /// </summary>
        [ClientName("propertyType")]
        public String PropertyType
        {
            get
            {
                return this._propertyType;
            }
            set
            {
                this._propertyType = value;
                // Marks PropertyType changed on every assignment, including null.
                this.MarkDirty("PropertyType");
            }
        }
        #endregion // PropertyType
        #region IsTopLevelOr
        /// <summary>
        /// Gets/sets the IsTopLevelOr
        /// </summary>
        [ClientName("isTopLevelOr")]
        public Boolean IsTopLevelOr
        {
            get
            {
                return this._isTopLevelOr;
            }
            set
            {
                this._isTopLevelOr = value;
                // Marks IsTopLevelOr changed even when the same value is assigned again.
                this.MarkDirty("IsTopLevelOr");
            }
        }
        #endregion // IsTopLevelOr
        #region MaxGroupingLevels
        /// <summary>
        /// Gets/sets the MaxGroupingLevels
        /// </summary>
        [ClientName("maxGroupingLevels")]
        public Int32 MaxGroupingLevels
        {
            get
            {
                return this._maxGroupingLevels;
            }
            set
            {
                this._maxGroupingLevels = value;
                // Marks MaxGroupingLevels changed even when the same value is assigned again.
                this.MarkDirty("MaxGroupingLevels");
            }
        }
        #endregion // MaxGroupingLevels
        #region Rows
        /// <summary>
        /// Gets/sets the Rows
        /// </summary>
        [ClientName("rows")]
        public GridFilterDialogViewModelRowDescription[] Rows
        {
            get
            {
                return this._rows;
            }
            set
            {
                this._rows = value;
                // Marks Rows changed on every assignment, including null or the same array.
                this.MarkDirty("Rows");
            }
        }
        #endregion // Rows
		#endregion //Properties
    }
}
