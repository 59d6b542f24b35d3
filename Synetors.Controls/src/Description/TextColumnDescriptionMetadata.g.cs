using System;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    public class TextColumnDescriptionMetadata
    {
        #region Methods

        static Dictionary<String, String> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                TextColumnDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            
            
        }

        internal static void FillMetadata(Dictionary<String, String> metadata)
        {

            DataGridColumnDescriptionMetadata.FillMetadata(metadata);
            metadata["EditorType"] = "ExportedType:string:EditorType";
            metadata["EditorType@names"] = "Default;Text;Numeric;Date;Combo";
            metadata["EditorDataSourceRef"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)DataRef::object";
            metadata["DataSource"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)ExportedType:BaseDataSource:BaseDataSource";
            metadata["GenericDataSource"] = "(w:EditorItemsSource,xam:EditorItemsSource,wc:editorDataSource,p:EditorItemsSource)ExportedType:BaseGenericDataSource:BaseGenericDataSource";
            metadata["EditorTextField"] = "String";
            metadata["EditorValueField"] = "String";
        }

        /// <summary>
        /// Registers the TextColumn metadata on the provided context.
        /// </summary>
        /// <param name="context">The context on which to register metadata.</param>
        public static void Register(TypeDescriptionContext context)
        {
            DataGridColumnDescriptionMetadata.Register(context);
            
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TextColumn", () => { return new TextColumnDescription();});
            context.Register("TextColumn", _metadata);
        }

        #endregion
    }
}
