/*
 * Lazily builds one static dictionary that maps each WebColumnTypeDescription property to a
 * type-descriptor string, then registers it with a TypeDescriptionContext under "WebColumnType",
 * along with a factory for new instances. Register calls EnsureMetadata, which fills the
 * dictionary on first use. If the context has not seen the dictionary yet, EnsureMetadata marks it
 * as seen and registers the description types that the column properties refer to. The
 * mark-then-recurse order is what stops the type graph from looping forever.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides the metadata for the type embedded in Synetors.Controls.Grids
	/// </summary>
	public class WebColumnTypeDescriptionMetadata
	{
		/// <summary>
		/// Shared by every context and every call; it stays null until the first EnsureMetadata
		/// call, so no code may read it before then.
		/// </summary>
		private static Dictionary<string, string> _metadata = null;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			// The self-registration below terminates only because HasMetadata reports true once
			// MarkSeen has recorded this dictionary; after that, a re-entry skips every nested
			// registration.
			if (context.HasMetadata(_metadata))
				return;

			// This must run before the nested Register calls, because they can come back here: the
			// call to this class's own Register comes back directly. Marking first makes that
			// re-entry return at the check above.
			context.MarkSeen(_metadata);
			WebGridTypeDescriptionMetadata.Register(context);
			// The inner call returns early from EnsureMetadata but still registers the constructor
			// and metadata; the outer Register then repeats both context calls.
			WebColumnTypeDescriptionMetadata.Register(context);
			WebSortingStrategyDescriptionMetadata.Register(context);
			WebFilteringExpressionsTreeDescriptionMetadata.Register(context);
			WebColumnPipeArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Base field entries go in first, so any column entry below that uses the same key
			// replaces the base value rather than being replaced by it.
			WebFieldTypeDescriptionMetadata.FillMetadata(metadata);
			// No property of WebColumnTypeDescription has a "__" name, so these entries describe
			// the type as a whole.
			metadata["__qualifiedNameTS"] = "String:ColumnType";
			metadata["__packageNameWC"] = "String:grids";
			metadata["__isPlainObject"] = "Boolean";
			metadata["__manageCollectionInMarkup"] = "Boolean";
			metadata["Grid"] = "ExportedType:WebGridType";
			metadata["Children"] = "Array:WebColumnTypeDescription:ColumnType";
			metadata["AllChildren"] = "Array:WebColumnTypeDescription:ColumnType";
			metadata["HeaderGroup"] = "Unknown";
			metadata["HeaderCell"] = "Unknown";
			metadata["ValidatorsRef"] = "(w:Validators,wf:Validators)DataRef:object";
			metadata["HeaderTemplateRef"] = "(w:HeaderTemplate,wf:HeaderTemplate)TemplateRef::object";
			metadata["CollapsibleIndicatorTemplateRef"] = "(w:CollapsibleIndicatorTemplate,wf:CollapsibleIndicatorTemplate)TemplateRef::object";
			metadata["HeaderClasses"] = "Unknown";
			metadata["HeaderStyles"] = "Unknown";
			metadata["HeaderGroupClasses"] = "Unknown";
			metadata["HeaderGroupStyles"] = "Unknown";
			metadata["CalcWidth"] = "Unknown";
			metadata["MinWidthPx"] = "Number:double";
			metadata["MaxWidthPx"] = "Number:double";
			metadata["MinWidth"] = "String";
			metadata["MaxWidth"] = "String";
			metadata["MinWidthPercent"] = "Number:double";
			metadata["MaxWidthPercent"] = "Number:double";
			metadata["Header"] = "String";
			metadata["Index"] = "Number:double";
			metadata["DataType"] = "ExportedType:string:GridColumnDataType";
			// Semicolon-separated names that go with the DataType entry above; there are eight,
			// from String to Percent.
			metadata["DataType@names"] = "String;Number;Boolean;Date;DateTime;Time;Currency;Percent";
			metadata["InlineEditorTemplateRef"] = "(w:InlineEditorTemplate,wf:InlineEditorTemplate)TemplateRef::object";
			metadata["VisibleIndex"] = "Number:double";
			metadata["Collapsible"] = "Boolean";
			metadata["Editable"] = "Boolean";
			metadata["Resizable"] = "Boolean";
			metadata["Searchable"] = "Boolean";
			metadata["ColumnGroup"] = "Boolean";
			metadata["Movable"] = "Boolean";
			metadata["Groupable"] = "Boolean";
			metadata["Sortable"] = "Boolean";
			metadata["Filterable"] = "Boolean";
			metadata["Hidden"] = "Boolean";
			metadata["DisablePinning"] = "Boolean";
			metadata["DisableHiding"] = "Boolean";
			metadata["SortStrategy"] = "ExportedType:WebSortingStrategy";
			metadata["SortingIgnoreCase"] = "Boolean";
			metadata["FilterCell"] = "Unknown";
			metadata["FilteringIgnoreCase"] = "Boolean";
			metadata["FilteringExpressionsTree"] = "ExportedType:WebFilteringExpressionsTree";
			metadata["HasSummary"] = "Boolean";
			metadata["Summaries"] = "Unknown";
			metadata["SummaryTemplateRef"] = "(w:SummaryTemplate,wf:SummaryTemplate)TemplateRef::object";
			metadata["Pinned"] = "Boolean";
			metadata["Expanded"] = "Boolean";
			metadata["Selected"] = "Boolean";
			metadata["Selectable"] = "Boolean";
			metadata["ColumnLayout"] = "Boolean";
			metadata["Level"] = "Number:double";
			metadata["RowStart"] = "Number:double";
			metadata["RowEnd"] = "Number:double";
			metadata["ColStart"] = "Number:double";
			metadata["ColEnd"] = "Number:double";
			metadata["GridRowSpan"] = "Number:double";
			metadata["GridColumnSpan"] = "Number:double";
			metadata["ColumnLayoutChild"] = "Boolean";
			metadata["Width"] = "String";
			metadata["TopLevelParent"] = "ExportedType:WebColumnType";
			metadata["ParentColumn"] = "(wc:Parent)ExportedType:WebColumnType";
			metadata["PipeArgs"] = "ExportedType:WebColumnPipeArgs";
			metadata["HasNestedPath"] = "Boolean";
			metadata["AdditionalTemplateContext"] = "Unknown";
			metadata["IsLastPinned"] = "Boolean";
			metadata["IsFirstPinned"] = "Boolean";
			metadata["ApplySelectableClass"] = "Boolean";
			metadata["Title"] = "String";
			metadata["FilterCellTemplateRef"] = "(w:FilterCellTemplate,wf:FilterCellTemplate)TemplateRef::object";
		}
		/// <summary>
		/// Registers the type with the type description context
		/// </summary>
		/// <param name="context">the type description context in which the type is registered</param>        
		public static void Register(TypeDescriptionContext context)
		{
			// This must come before the context.Register call below, because _metadata is still
			// null until EnsureMetadata fills it.
			EnsureMetadata(context);
			// Each call of the delegate returns a new, empty description, with every field at its
			// default.
			context.RegisterDescriptionConstructor("WebColumnType", delegate()
			{
				return new WebColumnTypeDescription(); ;
				});
			context.Register("WebColumnType", _metadata);
		}
	}
}
