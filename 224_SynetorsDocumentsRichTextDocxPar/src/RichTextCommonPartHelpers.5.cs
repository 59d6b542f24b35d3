/*
 * Reads WordprocessingML formatting elements into settings objects while a part loads. Each Load
 * method looks on the part manager's context stack for the settings object it fills: cell, row,
 * character or paragraph settings. If that object is absent, the method returns without reading
 * anything. If it is present, the method reads the element's typed value through the part manager,
 * converts it where needed and stores it on the settings object. The two Register methods link
 * element names in the main WordprocessingML namespace to load methods, one set for paragraph
 * properties and one for run properties. A part manager needs these registrations before it loads
 * content, or none of the callbacks run.
 */
using System.Linq;

using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.RichText.FormatInfo;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	/// <summary>
	/// Contains static helper methods used by part managers.
	/// </summary>
	internal static partial class RichTextCommonPartHelpers
	{
		#region LoadVMergeElement
		/// <summary>
		/// Sets the vertical merge of the current table cell from a vMerge element.
		/// </summary>
		private static void LoadVMergeElement( XmlPartManagerBase partManager )
		{
			// A null result means no cell settings are open. The element is then skipped without
			// being read, so a stray vMerge is ignored instead of raising an error.
			TableCellSettings cellSettings = partManager.ContextStack.Get<TableCellSettings>();
			if ( cellSettings == null )
				return;

			ST_Merge verticalMerge;

			// The read yields the schema's ST_Merge value, which is not the rich-text model's own
			// type.
			partManager.ReadVMergeElement( out verticalMerge );
			// Converts the schema value into the model's vertical-merge type before storing it, so
			// cell settings never hold schema enumeration values.
			cellSettings.VerticalMerge = verticalMerge.ToTableCellVerticalMerge();
		}

		#endregion LoadVMergeElement

		#region LoadWAfterElement
		/// <summary>
		/// Fills the preferred width of the empty area after a table row's last cell. It mirrors
		/// LoadWBeforeElement but writes the trailing property.
		/// </summary>
		private static void LoadWAfterElement( XmlPartManagerBase partManager )
		{
			// Without row settings on the context stack, the element is not read and nothing
			// changes.
			TableRowSettings rowSettings = partManager.ContextStack.Get<TableRowSettings>();
			if ( rowSettings == null )
				return;

			ST_MeasurementOrPercent widthMeasurement;
			ST_TblWidth widthUnit;

			// The width comes in two parts: a measurement that may be an absolute value or a
			// percentage, and a unit type that says how to read that measurement.
			partManager.ReadWAfterElement( out widthMeasurement, out widthUnit );
			// ParseTableExtentValues combines the measurement and the unit into one extent value,
			// so the unit is never stored apart from its number.
			rowSettings.TrailingEmptyAreaPreferredWidth = ParseTableExtentValues( widthMeasurement, widthUnit );
		}

		#endregion LoadWAfterElement

		#region LoadWBeforeElement
		/// <summary>
		/// Fills the preferred width of the empty area before a table row's first cell, using the
		/// same measurement-and-unit parsing as the trailing width.
		/// </summary>
		private static void LoadWBeforeElement( XmlPartManagerBase partManager )
		{
			// Without row settings on the context stack, the element is not read and nothing
			// changes.
			TableRowSettings rowSettings = partManager.ContextStack.Get<TableRowSettings>();
			if ( rowSettings == null )
				return;

			ST_MeasurementOrPercent widthMeasurement;
			ST_TblWidth widthUnit;

			partManager.ReadWBeforeElement( out widthMeasurement, out widthUnit );
			// Writes the leading property. Swapping this with the trailing one in
			// LoadWAfterElement would shift the gap to the wrong side of the row.
			rowSettings.LeadingEmptyAreaPreferredWidth = ParseTableExtentValues( widthMeasurement, widthUnit );
		}

		#endregion LoadWBeforeElement

		#region LoadWebHiddenElement
		/// <summary>
		/// Copies the webHidden flag into the current character settings.
		/// </summary>
		private static void LoadWebHiddenElement( XmlPartManagerBase partManager )
		{
			// When there are no character settings on the context stack, the element is ignored.
			CharacterSettings charSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( charSettings == null )
				return;

			bool webHidden;

			// The read turns the element into a plain boolean. That boolean is stored directly,
			// with no conversion.
			partManager.ReadWebHiddenElement( out webHidden );
			charSettings.WebHidden = webHidden;
		}

		#endregion LoadWebHiddenElement

		#region LoadWElement
		/// <summary>
		/// Handles the run-level w element, which holds a text scale, and stores it on the
		/// character settings as ExpandPercent.
		/// </summary>
		private static void LoadWElement( XmlPartManagerBase partManager )
		{
			// When there are no character settings on the context stack, the element is ignored.
			CharacterSettings charSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( charSettings == null )
				return;

			ST_TextScale textScale;

			partManager.ReadWElement( out textScale );
			// The schema text-scale value is narrowed to short by an explicit conversion. The
			// result is stored without any further scaling.
			charSettings.ExpandPercent = (short)textScale;
		}

		#endregion LoadWElement

		#region LoadWidowControlElement
		/// <summary>
		/// Copies the widowControl flag into the current paragraph settings.
		/// </summary>
		private static void LoadWidowControlElement( XmlPartManagerBase partManager )
		{
			// When there are no paragraph settings on the context stack, the element is not read.
			ParagraphSettings paraSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paraSettings == null )
				return;

			bool widowControl;

			partManager.ReadWidowControlElement( out widowControl );
			paraSettings.WidowControl = widowControl;
		}

		#endregion LoadWidowControlElement

		#region LoadWordWrapElement
		/// <summary>
		/// Copies the wordWrap flag into the current paragraph settings.
		/// </summary>
		private static void LoadWordWrapElement( XmlPartManagerBase partManager )
		{
			// When there are no paragraph settings on the context stack, the element is not read.
			ParagraphSettings paraSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paraSettings == null )
				return;

			bool wordWrap;

			partManager.ReadWordWrapElement( out wordWrap );
			paraSettings.WordWrap = wordWrap;
		}

		#endregion LoadWordWrapElement

		#region RegisterPPrLoadCallbacks
		/// <summary>
		/// Registers callbacks for loading formatting from paragraph properties.
		/// </summary>
		public static void RegisterPPrLoadCallbacks( XmlPartManagerBase partManager )
		{
			#region Element callbacks

			// Each entry pairs a fully qualified element name with the method called for it. The
			// trailing comment gives the usual w-prefixed form.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/adjustRightInd", LoadAdjustRightIndElement, true ); // w:adjustRightInd
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/between", LoadBetweenElement, true ); // w:between
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/bidi", LoadBidiElement, true ); // w:bidi
			// Generic names such as bottom, left, right, top and between sit in this set as well.
			// The handler receives these elements wherever they appear under the registered names.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/bottom", LoadBottomElement, true ); // w:bottom
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/contextualSpacing", LoadContextualSpacingElement, true ); // w:contextualSpacing
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/framePr", LoadFramePrElement, true ); // w:framePr
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/ilvl", LoadIlvlElement, true ); // w:ilvl
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/ind", LoadIndElement, true ); // w:ind
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/jc", LoadJcElement, true ); // w:jc
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/keepLines", LoadKeepLinesElement, true ); // w:keepLines
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/keepNext", LoadKeepNextElement, true ); // w:keepNext
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/left", LoadLeftElement, true ); // w:left
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/mirrorIndents", LoadMirrorIndentsElement, true ); // w:mirrorIndents
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/numId", LoadNumIdElement, true ); // w:numId
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/numPr", LoadNumPrElement, true ); // w:numPr
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/overflowPunct", LoadOverflowPunctElement, true ); // w:overflowPunct
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/pageBreakBefore", LoadPageBreakBeforeElement, true ); // w:pageBreakBefore
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/pBdr", LoadPBdrElement, true ); // w:pBdr
			// pPr is registered twice: once when the element itself loads and once after its
			// children have loaded. The paragraph-level handling can therefore wrap the child
			// property callbacks listed here.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/pPr", LoadPPrElement, true ); // w:pPr
			// Registration order in this list follows the element names alphabetically. Nothing in
			// the list depends on that order.
			partManager.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/pPr", LoadPPrEndElement, true ); // w:pPr
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/right", LoadRightElement, true ); // w:right
			// The same shading handler is also registered in the run-property set, so it receives
			// both paragraph and run shading elements.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/shd", LoadShdElement, true ); // w:shd
			// snapToGrid appears in both sets too and shares one handler for paragraph and run
			// use.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/snapToGrid", LoadSnapToGridElement, true ); // w:snapToGrid
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressAutoHyphens", LoadSuppressAutoHyphensElement, true ); // w:suppressAutoHyphens
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressLineNumbers", LoadSuppressLineNumbersElement, true ); // w:suppressLineNumbers
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressOverlap", LoadSuppressOverlapElement, true ); // w:suppressOverlap
			// tab and tabs have separate handlers: one for the container and one for each tab stop
			// inside it.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tab", LoadTabElement, true ); // w:tab
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tabs", LoadTabsElement, true ); // w:tabs
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/textAlignment", LoadTextAlignmentElement, true ); // w:textAlignment
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/top", LoadTopElement, true ); // w:top
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/topLinePunct", LoadTopLinePunctElement, true ); // w:topLinePunct
			// LoadWidowControlElement and LoadWordWrapElement below write only to
			// ParagraphSettings. Outside a paragraph context these two elements have no effect.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/widowControl", LoadWidowControlElement, true ); // w:widowControl
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/wordWrap", LoadWordWrapElement, true ); // w:wordWrap
			#endregion Element callbacks
		}

		#endregion RegisterPPrLoadCallbacks

		#region RegisterRPrLoadCallbacks
		/// <summary>
		/// Registers callbacks for loading formatting from run properties.
		/// </summary>
		public static void RegisterRPrLoadCallbacks( XmlPartManagerBase partManager )
		{
			#region Element callbacks

			// Bold, italic and size each come as a plain and a complex-script variant, such as b
			// and bCs or sz and szCs. Each variant has its own handler.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/b", LoadBElement, true ); // w:b
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/bCs", LoadBCsElement, true ); // w:bCs
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/bdr", LoadBdrElement, true ); // w:bdr
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/caps", LoadCapsElement, true ); // w:caps
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/color", LoadColorElement, true ); // w:color
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/cs", LoadCsElement, true ); // w:cs
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/dstrike", LoadDStrikeElement, true ); // w:dstrike
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/em", LoadEmElement, true ); // w:em
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/emboss", LoadEmbossElement, true ); // w:emboss
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/highlight", LoadHighlightElement, true ); // w:highlight
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/i", LoadIElement, true ); // w:i
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/iCs", LoadICsElement, true ); // w:iCs
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/imprint", LoadImprintElement, true ); // w:imprint
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/kern", LoadKernElement, true ); // w:kern
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/lang", LoadLangElement, true ); // w:lang
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/noProof", LoadNoProofElement, true ); // w:noProof
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/outline", LoadOutlineElement, true ); // w:outline
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/position", LoadPositionElement, true ); // w:position
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/rFonts", LoadRFontsElement, true ); // w:rFonts
			// rPr mirrors pPr: one callback when the element loads and a second after its
			// children, bracketing the run property callbacks below.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/rPr", LoadRPrElement, true ); // w:rPr
			partManager.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/rPr", LoadRPrEndElement, true ); // w:rPr
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/rtl", LoadRtlElement, true ); // w:rtl
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/shadow", LoadShadowElement, true ); // w:shadow
			// Shares its handler with the paragraph-property set, as registered above.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/shd", LoadShdElement, true ); // w:shd
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/smallCaps", LoadSmallCapsElement, true ); // w:smallCaps
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/snapToGrid", LoadSnapToGridElement, true ); // w:snapToGrid
			// The spacing element is registered in this run set only. In the paragraph set there
			// is no spacing entry.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/spacing", LoadSpacingElement, true ); // w:spacing
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/strike", LoadStrikeElement, true ); // w:strike
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/sz", LoadSzElement, true ); // w:sz
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/szCs", LoadSzCsElement, true ); // w:szCs
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/u", LoadUElement, true ); // w:u
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/vanish", LoadVanishElement, true ); // w:vanish
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/vertAlign", LoadVertAlignElement, true ); // w:vertAlign
			// The single-letter w element maps to LoadWElement, which stores the text scale as
			// ExpandPercent on the character settings.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/w", LoadWElement, true ); // w:w
			// webHidden writes to CharacterSettings. It is ignored when no character settings are
			// on the context stack.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/webHidden", LoadWebHiddenElement, true ); // w:webHidden
			#endregion Element callbacks
		}

		#endregion RegisterRPrLoadCallbacks
	}
}
