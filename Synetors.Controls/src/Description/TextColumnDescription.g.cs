using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="TextColumn"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class TextColumnDescription : DataGridColumnDescription 
    {
        #region Members

        string _editorType;
        string _editorDataSourceRef;
        BaseDataSourceDescription _dataSource;
        BaseGenericDataSourceDescription _genericDataSource;
        string _editorTextField;
        string _editorValueField;

        #endregion // Members

        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public override string Type
        {
            get { return "TextColumn"; }
        }

        #endregion // Properties

        #region Public Properties

        #region EditorType

        /// <summary>
        /// Returns the EditorType EditorType.
        /// </summary>
        [ClientName("editorType")]
        public string EditorType
        {
            get
            {
                return this._editorType;
            }
            set
            {
                this._editorType = value;
                this.MarkDirty("EditorType");
            }
            
        }
        #endregion // EditorType

        #region EditorDataSourceRef

        /// <summary>
        /// Returns the EditorDataSource data.
        /// </summary>
        [ClientName("editorDataSourceRef")]
        public string EditorDataSourceRef
        {
            get
            {
                return this._editorDataSourceRef;
            }
            set
            {
                this._editorDataSourceRef = value;
                this.MarkDirty("EditorDataSourceRef");
            }
            
        }
        #endregion // EditorDataSourceRef

        #region DataSource

        /// <summary>
        /// Returns the _dataSource data.
        /// </summary>
        [ClientName("dataSource")]
        public BaseDataSourceDescription DataSource
        {
            get
            {
                return this._dataSource;
            }
            set
            {
                this._dataSource = value;
                this.MarkDirty("DataSource");
            }
            
        }
        #endregion // DataSource

        #region GenericDataSource

        /// <summary>
        /// Returns the _genericDataSource data.
        /// </summary>
        [ClientName("genericDataSource")]
        public BaseGenericDataSourceDescription GenericDataSource
        {
            get
            {
                return this._genericDataSource;
            }
            set
            {
                this._genericDataSource = value;
                this.MarkDirty("GenericDataSource");
            }
            
        }
        #endregion // GenericDataSource

        #region EditorTextField

        /// <summary>
        /// Returns the EditorTextField String.
        /// </summary>
        [ClientName("editorTextField")]
        public string EditorTextField
        {
            get
            {
                return this._editorTextField;
            }
            set
            {
                this._editorTextField = value;
                this.MarkDirty("EditorTextField");
            }
            
        }
        #endregion // EditorTextField

        #region EditorValueField

        /// <summary>
        /// Returns the EditorValueField String.
        /// </summary>
        [ClientName("editorValueField")]
        public string EditorValueField
        {
            get
            {
                return this._editorValueField;
            }
            set
            {
                this._editorValueField = value;
                this.MarkDirty("EditorValueField");
            }
            
        }
        #endregion // EditorValueField
        #endregion // Public Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="TextColumnDescription"/> instance.
        /// </summary>
        public TextColumnDescription()
        {
        }

        #endregion // Constructor
        [DontObfuscate]
        private static bool __canMarshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "TextColumn";
    }
}
