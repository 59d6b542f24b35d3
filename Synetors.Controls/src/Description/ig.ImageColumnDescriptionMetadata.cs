/*
 * Defines ImageColumn metadata on top of the data grid column metadata and registers it with a
 * factory for ImageColumnDescription objects. Register first registers DataGridColumn.
 * EnsureMetadata then fills the static dictionary on its first call and marks it seen in the
 * context. Finally the constructor and the dictionary are registered under the name ImageColumn.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A set of metadata for Control and Description types.
    /// </summary>
    public class ImageColumnDescriptionMetadata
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
            // The base entries are written first; a key written below with the same name replaces
            // the base value.
            DataGridColumnDescriptionMetadata.FillMetadata(metadata);

            metadata["ImageStretchOption"] = "ExportedType:string:ImageStretchOptions";
            metadata["ImageStretchOption@names"] = "Uniform;Fill;None";
            metadata["EditorType"] = "ExportedType:string:EditorType";
            metadata["EditorType@names"] = "Default;Text;Numeric;Date;Combo";
            // These three entries share one parenthesised prefix and differ only in the type after
            // it: a DataRef, a BaseDataSource and a BaseGenericDataSource.
            metadata["EditorDataSourceRef"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)DataRef::object";
            metadata["DataSource"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)ExportedType:BaseDataSource:BaseDataSource";
            metadata["GenericDataSource"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)ExportedType:BaseGenericDataSource:BaseGenericDataSource";
            // Plain strings that name fields in the editor items source.
            metadata["EditorTextField"] = "String";
            metadata["EditorValueField"] = "String";
        }
		#endregion

		/// <summary>
        /// Registers the ImageColumnDescription in a specified TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            DataGridColumnDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ImageColumn", () =>
            {
                return new ImageColumnDescription();
            });

            context.Register("ImageColumn", _metadata);
        }
    }
}
