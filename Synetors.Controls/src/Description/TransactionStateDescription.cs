/*
 * Describes a TransactionState through four string properties: IdRef, TransactionType, ValueRef
 * and VersionRef. Each setter stores the value in its backing field and then calls MarkDirty with
 * the property's C# name. That name is also the key TransactionStateDescriptionMetadata uses for
 * the property, while the ClientName attribute gives the lower-camel name.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows;

    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class TransactionStateDescription : Description
    
    {
        private System.String _idRef;
        
        /// <summary>
        /// The setter accepts any string, including null; the allowed names Add, Update and Delete
        /// are listed only in the metadata.
        /// </summary>
        private System.String _transactionType;
        
        private System.String _valueRef;
        
        private System.String _versionRef;
        
        
		/// <summary>
		/// gets the type name for this object
		/// </summary>
        public virtual string Type 
        { 
            // Returns the same name TransactionStateDescriptionMetadata registers its constructor
            // under.
            get 
            { 
                return "TransactionState"; 
            } 
        }
        
        /// <summary>
        /// Context property path for resolving the target object.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("idRef")]
        public System.String IdRef
        {
            get
            {
                return this._idRef;
            }
            set
            {
                // Stores the value before MarkDirty runs, so reading IdRef during that call
                // returns the new value.
                this._idRef = value;
                // Called on every set, even when the new value equals the old one.
                this.MarkDirty("IdRef");
            }
        }
        
        /// <summary>
        /// One of the enumerated values.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("transactionType")]
        public System.String TransactionType
        {
            get
            {
                return this._transactionType;
            }
            set
            {
                // As with the other setters, the field is assigned before the property is marked
                // dirty.
                this._transactionType = value;
                this.MarkDirty("TransactionType");
            }
        }
        
        /// <summary>
        /// Binding reference for the value of the operation.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("valueRef")]
        public System.String ValueRef
        {
            get
            {
                return this._valueRef;
            }
            set
            {
                this._valueRef = value;
                this.MarkDirty("ValueRef");
            }
        }
        
        /// <summary>
        /// Binding reference for the version.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("versionRef")]
        public System.String VersionRef
        {
            get
            {
                return this._versionRef;
            }
            set
            {
                this._versionRef = value;
                this.MarkDirty("VersionRef");
            }
        }
    }
}
