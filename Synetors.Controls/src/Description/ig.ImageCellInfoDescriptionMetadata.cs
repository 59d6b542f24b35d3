/*
 * Registers ImageCellInfo, starting with the cell info base type. The dictionary for this type
 * holds every base entry plus the image keys; it is built once and marked seen in the context if
 * needed. It is then registered together with a factory that returns a new
 * ImageCellInfoDescription.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A set of metadata for Control and Description types.
    /// </summary>
    public class ImageCellInfoDescriptionMetadata
    {
        #region PrivateMethods

        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            CellInfoDescriptionMetadata.FillMetadata(metadata);

            metadata["ImagePath"] = "String";
            metadata["ImageStretchOption"] = "ExportedType:string:ImageStretchOptions";
            // These are the names for the string-typed ImageStretchOption, separated by
            // semicolons; the same list is written for ImageColumn.
            metadata["ImageStretchOption@names"] = "Uniform;Fill;None";
            metadata["ImageResourceType"] = "ExportedType:string:ImageResourceType";
            // Five names for ImageResourceType, from Unspecified to RemoteResource, listed with
            // semicolons between them.
            metadata["ImageResourceType@names"] = "Unspecified;LocalResource;LocalAsset;EmbeddedResource;RemoteResource";
        }
		#endregion

		/// <summary>
        /// Registers the ImageCellInfoDescription in a specified TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            CellInfoDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            // The constructor is registered after the base registration and before the metadata
            // dictionary.
            context.RegisterDescriptionConstructor("ImageCellInfo", () =>
            {
                return new ImageCellInfoDescription();
            });

            context.Register("ImageCellInfo", _metadata);
        }
    }
}
