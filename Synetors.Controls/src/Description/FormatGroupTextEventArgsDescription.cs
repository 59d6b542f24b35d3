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
    public class FormatGroupTextEventArgsDescription 
        : Description
    {
        #region Members
        /// <summary>
        /// Every field stays null until its setter runs, and only setters mark a property dirty.
        /// </summary>
        private String _groupName;
        /// <summary>
        /// Holds a reference name, not the value itself; the metadata types it as a DataRef that
        /// resolves to GroupValue.
        /// </summary>
        private String _groupValueRef;
        private String _formattedValue;
        private String _formattedText;
        #endregion //Members
            
        /// <summary>
        /// A reference that identifies this type in type descriptions.
        /// </summary>
        public virtual String Type
		{ get { return "FormatGroupTextEventArgs"; } }

        #region Properties
        #region GroupName
        /// <summary>
        /// Gets/sets the GroupName
        /// </summary>
        [ClientName("groupName")]
        public String GroupName
        {
            get
            {
                return this._groupName;
            }
            set
            {
                this._groupName = value;
                // The property is marked changed on every assignment, including assigning null or
                // an unchanged value.
                this.MarkDirty("GroupName");
            }
        }
        #endregion // GroupName
        #region GroupValueRef
        /// <summary>
        /// Reference item (w:GroupValue,p:GroupValue).
        /// </summary>
        [ClientName("groupValueRef")]
        public String GroupValueRef
        {
            get
            {
                return this._groupValueRef;
            }
            set
            {
                this._groupValueRef = value;
                // Storing the reference string only records the name; resolution to the referenced
                // object happens elsewhere.
                this.MarkDirty("GroupValueRef");
            }
        }
        #endregion // GroupValueRef
        #region FormattedValue
        /// <summary>
        /// Gets/sets the FormattedValue
        /// </summary>
        [ClientName("formattedValue")]
        public String FormattedValue
        {
            get
            {
                return this._formattedValue;
            }
            set
            {
                this._formattedValue = value;
                this.MarkDirty("FormattedValue");
            }
        }
        #endregion // FormattedValue
        #region FormattedText
        /// <summary>
        /// Gets/sets the FormattedText
        /// </summary>
        [ClientName("formattedText")]
        public String FormattedText
        {
            get
            {
                return this._formattedText;
            }
            set
            {
                this._formattedText = value;
                this.MarkDirty("FormattedText");
            }
        }
        #endregion // FormattedText
		#endregion //Properties
    }
}
