using System;
using System.Runtime.CompilerServices;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used for data binding/serialization/deserialization, this class is suitable for describing how to create object instance with state using JSON notation.
    /// </summary>
    [DontObfuscateAttribute()]
    [DontHide()]
    public class FunctionFilterExpressionDescription : FilterExpressionDescription
    {
        #region Members
        private String _functionType;
        /// <summary>
        /// Holds child filter expressions, so expressions can nest to any depth; null until
        /// assigned.
        /// </summary>
        private FilterExpressionDescription[] _functionArguments;
        /// <summary>
        /// Set independently of FunctionArguments; neither setter updates the other, so the two can
        /// disagree.
        /// </summary>
        private Boolean _hasFunctionArguments;

        #endregion //Members
             /// <summary>
        /// A reference that identifies this type in type descriptions.
        /// </summary>
        public override String Type
		{ get { return "FunctionFilterExpression"; } }

        #region Properties
        #region FunctionType
        /// <summary>
        /// Gets/sets the FunctionType
        /// </summary>
        [ClientName("functionType")]
        public String FunctionType
        {
            get
            {
                return this._functionType;
            }
            set
            {
                this._functionType = value;
                this.MarkDirty("FunctionType");
            }
        }
        #endregion // FunctionType
        #region FunctionArguments
        /// <summary>
        /// Gets/sets the FunctionArguments
        /// </summary>
        [ClientName("functionArguments")]
        public FilterExpressionDescription[] FunctionArguments
        {
            get
            {
                return this._functionArguments;
            }
            set
            {
                this._functionArguments = value;
                // The array reference is stored as given; later changes to its elements do not
                // mark the property dirty.
                this.MarkDirty("FunctionArguments");
            }
        }
        #endregion // FunctionArguments
        #region HasFunctionArguments
        /// <summary>
        /// Gets/sets the HasFunctionArguments
        /// </summary>
        [ClientName("hasFunctionArguments")]
        public Boolean HasFunctionArguments
        {
            get
            {
                return this._hasFunctionArguments;
            }
            set
            {
                this._hasFunctionArguments = value;
                // Marks the flag changed on every assignment regardless of the array's contents.
                this.MarkDirty("HasFunctionArguments");
            }
        }
        #endregion // HasFunctionArguments
		/// <summary>
		/// These static values are read by name rather than used in this class, which is why they
		/// must keep their names.
		/// </summary>
		[DontObfuscateAttribute()]
        private static Boolean __marshalByValue = true;
        [DontObfuscateAttribute()]
        private static String __marshalByValueAlias = "FunctionFilterExpression";
        #endregion //Properties
    }
}
