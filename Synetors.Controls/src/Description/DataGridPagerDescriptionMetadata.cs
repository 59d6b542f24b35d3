/*
 * Builds one table of descriptor strings for the data grid pager's properties and registers it,
 * with a factory for DataGridPagerDescription, under the "DataGridPager" key of a
 * TypeDescriptionContext. The table is built lazily on the first call and cached in a static
 * field, so every context receives the same dictionary instance. EnsureMetadata asks the context
 * whether it has already seen that instance. Only on first sight does it mark the table and
 * register the metadata for the page-changed event arguments it refers to. Register then adds the
 * constructor and the table on every call.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class DataGridPagerDescriptionMetadata
    {
        /// <summary>
        /// Null until the first EnsureMetadata call, then shared by every context this class
        /// registers with.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A context that already holds this table skips marking and the dependent
            // registration, so calling Register repeatedly does not re-register
            // PageChangedEventArgs metadata.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
            // Needed because the "PageChangedRef@args" entry names PageChangedEventArgs as the
            // event's argument type.
            PageChangedEventArgsDescriptionMetadata.Register(context);
        }
        
        /// <summary>
        /// Keys are property names and values are type strings; an optional parenthesized prefix
        /// holds comma-separated tag:Name entries, some with a /Transform suffix, ahead of the base
        /// type.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["PagerText"] = "String";
            metadata["PageSize"] = "Number:int";
            metadata["PageCount"] = "Number:int";
            metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
            metadata["DataSource"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)ExportedType:BaseDataSource:BaseDataSource";
            metadata["CurrentPage"] = "Number:int";
            metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String";
            metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";
            metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
            metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";
            metadata["ActualBackground"] = "Brush";
            metadata["Background"] = "Brush";
            metadata["ActualBorder"] = "Brush";
            metadata["Border"] = "Brush";
            // The "@args" key that follows attaches the argument type to this event entry.
            metadata["PageChangedRef"] = "EventRef:PageChangedEventHandler:pageChanged";
            metadata["PageChangedRef@args"] = "PageChangedEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Runs even when EnsureMetadata returned early.
            context.RegisterDescriptionConstructor("DataGridPager", () => new DataGridPagerDescription());
            context.Register("DataGridPager", _metadata);
            
			}
	}
}
