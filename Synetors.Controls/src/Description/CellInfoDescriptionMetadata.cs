/*
 * Builds the table that maps each serialized CellInfo property name to a type descriptor string,
 * and hands it to a TypeDescriptionContext. Register first calls EnsureMetadata, which fills the
 * static dictionary through FillMetadata on first use. It then marks that dictionary as seen in
 * the given context, unless that context already holds it. Register then files the same dictionary
 * under the name "CellInfo". One dictionary instance is shared by every context it is registered
 * in, and only metadata is registered here, with no description constructor.
 */
using System.Collections.Generic;















namespace Synetors.Controls.Description
{
    /// <summary>
    /// Supports metadata for serialization of JSON to CLR in Native Views
    /// </summary>
    public class CellInfoDescriptionMetadata
    {
		/// <summary>
		/// Shared by every call and every context. It stays null until the first EnsureMetadata
		/// call fills it, and after that it is reused, not rebuilt.
		/// </summary>
		private static Dictionary<string, string> _metadata = null;

		/// <summary>
		/// Must run before the dictionary is handed to a context, since until the first call
		/// _metadata is still null and Register would pass null on.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// Lazy build: only the first call anywhere allocates and fills the table. Later calls,
			// even with a different context, skip straight to the seen check.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// A context that has already seen this dictionary is left unchanged, so registering
			// CellInfo twice with one context marks it only once.
			if (context.HasMetadata(_metadata))
				return;

			// Records the dictionary in this context so the check above returns early on the next
			// call with the same context.
			context.MarkSeen(_metadata);
		}

		/// <summary>
		/// Writes through the indexer, so a key already present is overwritten instead of throwing.
		/// A caller that passes a dictionary already holding entries of the same name gets them
		/// replaced. Being internal, the method lets other metadata classes in the assembly copy
		/// these entries into their own dictionaries.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__marshalByValue"] = "Boolean" ;
			metadata["StyleKey"] = "String" ;
			// Number descriptors keep the numeric kind after the colon. DataRow and ColumnIdx are
			// Number:int, while X, Y and the opacity entries below are Number:double.
			metadata["DataRow"] = "Number:int" ;
			metadata["ColumnIdx"] = "Number:int" ;
			metadata["IsSectionSummary"] = "Boolean" ;
			metadata["IsRootSummary"] = "Boolean" ;
			metadata["IsFirstRootSummarySeparator"] = "Boolean" ;
			metadata["IsPositionDirty"] = "Boolean" ;
			metadata["IsSizeDirty"] = "Boolean" ;
			metadata["IsContentDirty"] = "Boolean" ;
			metadata["IsBorderDirty"] = "Boolean" ;
			metadata["IsLayerDirty"] = "Boolean" ;
			metadata["IsStateDirty"] = "Boolean" ;
			metadata["IsDataDirty"] = "Boolean" ;
			metadata["IsPlaceholdContentNeeded"] = "Boolean" ;
			metadata["ActionManager"] = "ExportedType" ;
			metadata["IsHitTestVisible"] = "Boolean" ;
			metadata["IsRowPinned"] = "Boolean" ;
			metadata["IsRowSticky"] = "Boolean" ;
			metadata["IsLastStickyRow"] = "Boolean" ;
			metadata["IsFilterRow"] = "Boolean" ;
			metadata["Indent"] = "Number:int" ;
			// DataRef descriptors carry a parenthesised prefix ahead of the word DataRef. The
			// whole string is stored exactly as written and is read by whatever consumes the
			// context.
			metadata["RowItemRef"] = "(w:RowItem,p:RowItem)DataRef" ;
			metadata["X"] = "Number:double" ;
			metadata["Y"] = "Number:double" ;
			metadata["SnappedX"] = "Number:int" ;
			metadata["SnappedY"] = "Number:int" ;
			metadata["EditOpacity"] = "Number:double" ;
			metadata["ContentOpacity"] = "Number:double" ;
			metadata["ActualContentOpacity"] = "Number:double" ;
			metadata["Opacity"] = "Number:double" ;
			metadata["ActualOpacity"] = "Number:double" ;
			metadata["Height"] = "Number:int" ;
			metadata["Width"] = "Number:int" ;
			metadata["IsSelected"] = "Boolean" ;
			metadata["SelectedStatus"] = "Number:double" ;
			metadata["ActivationStatus"] = "Number:double" ;
			metadata["HoverStatus"] = "Number:double" ;
			metadata["IsHoverable"] = "Boolean" ;
			// An ExportedType:string:Name entry is paired with a key made of the same property
			// name plus "@names". That key lists the allowed names separated by semicolons. For
			// HorizontalAlignment the list on the next line splits into five names, Left, Center,
			// Right, Stretch and Auto.
			metadata["HorizontalAlignment"] = "ExportedType:string:CellContentHorizontalAlignment" ;
			metadata["HorizontalAlignment@names"] = "Left;Center;Right;Stretch;Auto";
			metadata["VerticalAlignment"] = "ExportedType:string:CellContentVerticalAlignment" ;
			metadata["VerticalAlignment@names"] = "Top;Center;Bottom;Stretch;Auto";
			metadata["Background"] = "Brush" ;
			metadata["Border"] = "Brush" ;
			metadata["ActualBackground"] = "Brush" ;
			metadata["ActualBorder"] = "Brush" ;
			metadata["ActivationBorder"] = "Brush" ;
			metadata["ErrorBorder"] = "Brush" ;
			metadata["SelectedBackground"] = "Brush" ;
			metadata["SelectedTextColor"] = "Brush" ;
			metadata["HoverBackground"] = "Brush" ;
			metadata["HoverTextColor"] = "Brush" ;
			metadata["SortIndicatorColor"] = "Brush" ;
			metadata["StickyRowBackground"] = "Brush" ;
			metadata["PinnedRowBackground"] = "Brush" ;
			metadata["LastStickyRowBackground"] = "Brush" ;
			metadata["FilterRowBackground"] = "Brush" ;
			metadata["PinnedRowOpacity"] = "Number:double" ;
			metadata["OriginalValueRef"] = "(w:OriginalValue,p:OriginalValue)DataRef" ;
			metadata["RenderValue"] = "String" ;
			metadata["UserFormattedValue"] = "String" ;
			metadata["TextColor"] = "Brush" ;
			metadata["ActualTextColor"] = "Brush" ;
			metadata["DeletedTextColor"] = "Brush" ;
			// The font entries end in a base type, String here and Number:double for the size
			// entries, after a parenthesised, comma-separated list. The list is stored unchanged,
			// like every other descriptor.
			metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:Font/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:font/FontFamilyTransform)String" ;
			metadata["FontSize"] = "(w:FontSize,s:Font/FontSizeTransform,xam:FontSize,wf:FontSize,web:font/FontSizeTransform)Number:double" ;
			metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:Font/FontStyleTransform,web:font/FontStyleTransform)String" ;
			metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:Font/FontWeightTransform,web:font/FontWeightTransform)String" ;
			metadata["ActualFontFamily"] = "(w:ActualFontFamily/FontFamilyTransform,s:ActualFont/FontFamilyTransform,xam:ActualFontFamily,wf:ActualFontFamily,web:actualFont/FontFamilyTransform)String" ;
			metadata["ActualFontSize"] = "(w:ActualFontSize,s:ActualFont/FontSizeTransform,xam:ActualFontSize,wf:ActualFontSize,web:actualFont/FontSizeTransform)Number:double" ;
			metadata["ActualFontStyle"] = "(w:ActualFontStyle/FontStyleTransform,p:ActualFontStyle/FontStyleTransform,wf:ActualTextStyle/FontStyleTransform,s:ActualFont/FontStyleTransform,web:actualFont/FontStyleTransform)String" ;
			metadata["ActualFontWeight"] = "(w:ActualFontWeight/FontWeightTransform,p:ActualFontWeight/FontWeightTransform,wf:ActualTextStyle/FontWeightTransform,s:ActualFont/FontWeightTransform,web:actualFont/FontWeightTransform)String" ;
			metadata["SuffixText"] = "String" ;
			metadata["SuffixTextColor"] = "Brush" ;
			metadata["SuffixTextFontFamily"] = "(w:SuffixTextFontFamily/FontFamilyTransform,s:SuffixTextFont/FontFamilyTransform,xam:SuffixTextFontFamily,wf:SuffixTextFontFamily,web:suffixTextFont/FontFamilyTransform)String" ;
			metadata["SuffixTextFontSize"] = "(w:SuffixTextFontSize,s:SuffixTextFont/FontSizeTransform,xam:SuffixTextFontSize,wf:SuffixTextFontSize,web:suffixTextFont/FontSizeTransform)Number:double" ;
			metadata["SuffixTextFontStyle"] = "(w:SuffixTextFontStyle/FontStyleTransform,p:SuffixTextFontStyle/FontStyleTransform,wf:SuffixTextTextStyle/FontStyleTransform,s:SuffixTextFont/FontStyleTransform,web:suffixTextFont/FontStyleTransform)String" ;
			metadata["SuffixTextFontWeight"] = "(w:SuffixTextFontWeight/FontWeightTransform,p:SuffixTextFontWeight/FontWeightTransform,wf:SuffixTextTextStyle/FontWeightTransform,s:SuffixTextFont/FontWeightTransform,web:suffixTextFont/FontWeightTransform)String" ;
			metadata["SuffixIconName"] = "String" ;
			metadata["SuffixIconCollectionName"] = "String" ;
			metadata["SuffixIconStroke"] = "Brush" ;
			metadata["SuffixIconFill"] = "Brush" ;
			metadata["SuffixIconViewBoxLeft"] = "Number:double" ;
			metadata["SuffixIconViewBoxTop"] = "Number:double" ;
			metadata["SuffixIconViewBoxWidth"] = "Number:double" ;
			metadata["SuffixIconViewBoxHeight"] = "Number:double" ;
			metadata["SuffixMargin"] = "Number:double" ;
			// Same pairing as the alignments: TextDecoration's @names key below yields four names,
			// None, Strikethrough, Overline and Underline.
			metadata["TextDecoration"] = "ExportedType:string:TextCellDecoration" ;
			metadata["TextDecoration@names"] = "None;Strikethrough;Overline;Underline";
			metadata["LineBreakMode"] = "ExportedType:string:TextCellLineBreakMode" ;
			metadata["LineBreakMode@names"] = "Ellipsis;NoWrap;WordWrap;CharacterWrap";
			metadata["VirtualizationPercentage"] = "Number:double" ;
			metadata["PaddingLeft"] = "Number:int" ;
			metadata["PaddingTop"] = "Number:int" ;
			metadata["PaddingRight"] = "Number:int" ;
			metadata["PaddingBottom"] = "Number:int" ;
			metadata["ActualPaddingLeft"] = "Number:int" ;
			metadata["ActualPaddingTop"] = "Number:int" ;
			metadata["ActualPaddingRight"] = "Number:int" ;
			metadata["ActualPaddingBottom"] = "Number:int" ;
			metadata["BorderLeftWidth"] = "Number:int" ;
			metadata["BorderTopWidth"] = "Number:int" ;
			metadata["BorderRightWidth"] = "Number:int" ;
			metadata["BorderBottomWidth"] = "Number:int" ;
			metadata["ActivationBorderLeftWidth"] = "Number:int" ;
			metadata["ActivationBorderTopWidth"] = "Number:int" ;
			metadata["ActivationBorderRightWidth"] = "Number:int" ;
			metadata["ActivationBorderBottomWidth"] = "Number:int" ;
			metadata["ErrorBorderLeftWidth"] = "Number:int" ;
			metadata["ErrorBorderTopWidth"] = "Number:int" ;
			metadata["ErrorBorderRightWidth"] = "Number:int" ;
			metadata["ErrorBorderBottomWidth"] = "Number:int" ;
			metadata["ActualBorderLeftWidth"] = "Number:int" ;
			metadata["ActualBorderTopWidth"] = "Number:int" ;
			metadata["ActualBorderRightWidth"] = "Number:int" ;
			metadata["ActualBorderBottomWidth"] = "Number:int" ;
			// SortDirection pairs with three names: None, Ascending and Descending.
			metadata["SortDirection"] = "ExportedType:string:ColumnSortDirection" ;
			metadata["SortDirection@names"] = "None;Ascending;Descending";
			metadata["IsExpanded"] = "Boolean" ;
			metadata["IsCollapsable"] = "Boolean" ;
			metadata["ExpansionIndicatorIconColor"] = "Brush" ;
			metadata["Pinned"] = "ExportedType:string:PinnedPositions" ;
			metadata["Pinned@names"] = "None;Left;Right";
			metadata["EditFontFamily"] = "(w:EditFontFamily/FontFamilyTransform,s:EditFont/FontFamilyTransform,xam:EditFontFamily,wf:EditFontFamily,web:editFont/FontFamilyTransform)String" ;
			metadata["EditFontSize"] = "(w:EditFontSize,s:EditFont/FontSizeTransform,xam:EditFontSize,wf:EditFontSize,web:editFont/FontSizeTransform)Number:double" ;
			metadata["EditFontStyle"] = "(w:EditFontStyle/FontStyleTransform,p:EditFontStyle/FontStyleTransform,wf:EditTextStyle/FontStyleTransform,s:EditFont/FontStyleTransform,web:editFont/FontStyleTransform)String" ;
			metadata["EditFontWeight"] = "(w:EditFontWeight/FontWeightTransform,p:EditFontWeight/FontWeightTransform,wf:EditTextStyle/FontWeightTransform,s:EditFont/FontWeightTransform,web:editFont/FontWeightTransform)String" ;
			metadata["IsEdited"] = "Boolean" ;
			metadata["IsDeleted"] = "Boolean" ;
			metadata["EditError"] = "String" ;
			metadata["IsInEditMode"] = "Boolean" ;
			metadata["EditID"] = "Number:int" ;
		}

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Has to come first so _metadata is filled and marked in this context before the
			// Register call below passes it on.
			EnsureMetadata(context);
			// Files the shared dictionary instance under "CellInfo". Later edits to _metadata
			// would be visible through every context that holds it.
			context.Register("CellInfo", _metadata);
        }
    }
}
