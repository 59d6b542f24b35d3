/*
 * Extends the cell info description with an image path, a string-valued stretch option and a
 * resource type. Each setter stores the value and passes the property name to MarkDirty, matching
 * the key in ImageCellInfoDescriptionMetadata. Two private static fields in the MarshalByValue
 * region hold a true flag and an alias string.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class ImageCellInfoDescription : CellInfoDescription
    {
        public override string Type { get { return "ImageCellInfo"; } }

        #region Regular Properties

        

        
        private string _imagePath;
        /// <summary>
        /// Gets or sets the image path
        /// </summary>
        [ClientName("imagePath")]
        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                _imagePath = value;
                MarkDirty("ImagePath");
            }
        }


        
        /// <summary>
        /// This is stored as a string; the metadata lists Uniform, Fill and None as its names.
        /// </summary>
        private string _imageStretchOption;
        /// <summary>
        /// Sets how the image is stretched.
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


        
        private string _imageResourceType;
        /// <summary>
        /// Gets or sets the resource type.
        /// </summary>
        [ClientName("imageResourceType")]
        public string ImageResourceType
        {
            get { return _imageResourceType; }
            set
            {
                _imageResourceType = value;
                MarkDirty("ImageResourceType");
            }
        }


        #endregion

        #region MarshalByValue Properties

        [DontObfuscate]
        private static bool __marshalByValue = true;

        /// <summary>
        /// The alias ImageCellModel differs from the Type name ImageCellInfo.
        /// </summary>
        [DontObfuscate]
        private static string __marshalByValueAlias = "ImageCellModel";

        #endregion
    }
}
