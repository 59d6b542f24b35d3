/*
 * Describes an image column of a data grid: how the image is stretched, which editor type is used,
 * where the editor gets its items, and which fields supply their text and value. Every setter
 * stores the new value without comparing it to the old one, then passes the property name to
 * MarkDirty. Two private static fields in the MarshalByValue region hold a true flag and the alias
 * ImageColumn.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class ImageColumnDescription : DataGridColumnDescription
    {
        public override string Type { get { return "ImageColumn"; } }

        #region Regular Properties

        

        
        private string _imageStretchOption;
        /// <summary>
        /// Gets or sets the image stretch option.
        /// </summary>
        [ClientName("imageStretchOption")]
        public string ImageStretchOption
        {
            get { return _imageStretchOption; }
            set
            {
                _imageStretchOption = value;
                MarkDirty("ImageStretchOption");
            }
        }


        
        /// <summary>
        /// This is a string rather than an enum; the metadata lists Default, Text, Numeric, Date
        /// and Combo as its names.
        /// </summary>
        private string _editorType;
        /// <summary>
        /// Gets or sets the editor type.
        /// </summary>
        [ClientName("editorType")]
        public string EditorType
        {
            get { return _editorType; }
            set
            {
                _editorType = value;
                MarkDirty("EditorType");
            }
        }


        
        /// <summary>
        /// EditorDataSourceRef, DataSource and GenericDataSource share the same parenthesised
        /// prefix in the metadata, so they are three forms of one editor items source. Setting one
        /// leaves the other two as they are.
        /// </summary>
        private string _editorDataSourceRef;
        /// <summary>
        /// Specifies the reference to the Combo Box column DataSource.
        /// </summary>
        [ClientName("editorDataSourceRef")]
        public string EditorDataSourceRef
        {
            get { return _editorDataSourceRef; }
            set
            {
                _editorDataSourceRef = value;
                MarkDirty("EditorDataSourceRef");
            }
        }


        
        /// <summary>
        /// This holds a description object rather than a string reference; the setter stores
        /// whatever reference it is given, null included.
        /// </summary>
        private BaseDataSourceDescription _dataSource;
        /// <summary>
        /// Specifies the Combo Box column DataSource.
        /// </summary>
        [ClientName("dataSource")]
        public BaseDataSourceDescription DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                MarkDirty("DataSource");
            }
        }


        
        private BaseGenericDataSourceDescription _genericDataSource;
        /// <summary>
        /// Specifies the Combo Box column DataSource.
        /// </summary>
        [ClientName("genericDataSource")]
        public BaseGenericDataSourceDescription GenericDataSource
        {
            get { return _genericDataSource; }
            set
            {
                _genericDataSource = value;
                MarkDirty("GenericDataSource");
            }
        }


        
        /// <summary>
        /// Names a field within the items source; nothing here checks that the field exists.
        /// </summary>
        private string _editorTextField;
        /// <summary>
        /// Specifies the text field in the DataSource.
        /// </summary>
        [ClientName("editorTextField")]
        public string EditorTextField
        {
            get { return _editorTextField; }
            set
            {
                _editorTextField = value;
                MarkDirty("EditorTextField");
            }
        }


        
        private string _editorValueField;
        /// <summary>
        /// Specifies the value field in the DataSource.
        /// </summary>
        [ClientName("editorValueField")]
        public string EditorValueField
        {
            get { return _editorValueField; }
            set
            {
                _editorValueField = value;
                MarkDirty("EditorValueField");
            }
        }


        #endregion

        #region MarshalByValue Properties

        [DontObfuscate]
        private static bool __canMarshalByValue = true;

        /// <summary>
        /// The alias equals the Type string ImageColumn.
        /// </summary>
        [DontObfuscate]
        private static string __marshalByValueAlias = "ImageColumn";

        #endregion
    }
}
