/*
 * Carries the fields of an image-load event as four strings: a status name, a path, an error text
 * and a data reference. As elsewhere, each setter stores the value and then calls MarkDirty with
 * the PascalCase name that is also its key in ImageLoadEventArgsDescriptionMetadata. All four
 * fields are null until set.
 */
namespace Synetors.Controls.Description
{
    using System;
    using Synetors;
    using System.ComponentModel;
    
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ImageLoadEventArgsDescription : Description
    {
        /// <summary>
        /// Any string is accepted; the metadata lists five status names for it, but the setter does
        /// not check against them.
        /// </summary>
        private string _status;
        
        private string _path;
        
        private string _error;
        
        /// <summary>
        /// Registered with a parenthesised DataRef descriptor, not String, unlike _path and _error.
        /// </summary>
        private string _dataRef;
        
        public virtual string Type
        {
            get
            {
                return "ImageLoadEventArgs";
            }
        }
        
        #region Status
        [System.Runtime.CompilerServices.ClientNameAttribute("status")]
        public string Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
                this.MarkDirty("Status");
            }
        }
        #endregion

        #region Path
        [System.Runtime.CompilerServices.ClientNameAttribute("path")]
        public string Path
        {
            get
            {
                return this._path;
            }
            set
            {
                this._path = value;
                this.MarkDirty("Path");
            }
        }
        #endregion

        #region Error
        [System.Runtime.CompilerServices.ClientNameAttribute("error")]
        public string Error
        {
            get
            {
                return this._error;
            }
            set
            {
                this._error = value;
                this.MarkDirty("Error");
            }
        }
        #endregion

        #region DataRef
        [System.Runtime.CompilerServices.ClientNameAttribute("dataRef")]
        public string DataRef
        {
            get
            {
                return this._dataRef;
            }
            set
            {
                this._dataRef = value;
                this.MarkDirty("DataRef");
            }
        }
        #endregion

    }
}
