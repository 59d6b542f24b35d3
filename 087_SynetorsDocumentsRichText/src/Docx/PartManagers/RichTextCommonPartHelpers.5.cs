using System.Linq;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	/// <summary>
	/// A helper class that contains procedural code shared between the different part managers rich text.
	/// </summary>
	internal static partial class RichTextCommonPartHelpers
	{
		#region Methods

		#region LoadUElement
		/// <summary>
		/// Reads the 'u' element and sets both the underline type and the underline color on the
		/// current character settings.
		/// </summary>
		private static void LoadUElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// Check to see if we're "in" a character setting
			CharacterSettings currentCharacterSettings = partManager.ContextStack.Get<CharacterSettings>();
			// The 'u' element is applied only inside a character properties context; anywhere else
			// it is skipped without reading its attributes.
			if ( currentCharacterSettings == null )
				return;

			// The color pieces come back nullable because the element may carry a hex color, a
			// theme color, both theme adjustments, or none of them.
			OfficeOpenXml.Word.ST_Underline? ST_UnderlineValue;
			OfficeOpenXml.Core.ST_HexColor? ST_HexColorValue;
			OfficeOpenXml.Word.ST_ThemeColor? ST_ThemeColorValue;
			OfficeOpenXml.Core.ST_UcharHexNumber? ST_UcharHexNumberValue;
			OfficeOpenXml.Core.ST_UcharHexNumber? ST_UcharHexNumberValue_1;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadUElement( partManager, out ST_UnderlineValue, out ST_HexColorValue, out ST_ThemeColorValue, out ST_UcharHexNumberValue, out ST_UcharHexNumberValue_1 );

			// The underline type is passed on as a nullable value, so an absent underline
			// attribute still goes through ToUnderlineType rather than leaving the previous type
			// in place.
			currentCharacterSettings.UnderlineType = DocXUtilities.ToUnderlineType( ST_UnderlineValue );
			// All four color parts go to ParseColorInfoValues together, which combines them into
			// one color with the part manager as context.
			currentCharacterSettings.UnderlineColor = ParseColorInfoValues( partManager, ST_HexColorValue, ST_ThemeColorValue, ST_UcharHexNumberValue, ST_UcharHexNumberValue_1 );
		} 
		#endregion //LoadUElement

		#region LoadVAlignElement
		/// <summary>
		/// Loads the 'vAlign' element.
		/// </summary>
		/// <param name="partManager">The <see cref="Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> that is loading the document.</param>
		private static void LoadVAlignElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// try to get a reference to the 'TableCellSettingsBase' from the context stack
			TableCellSettingsBase currentTableCellSettings = partManager.ContextStack.Get<TableCellSettingsBase>();

			// bail out, if the current element is not wrapped in a table cell properties section
			if ( currentTableCellSettings == null )
				return;

			// Looked up as TableCellSettingsBase rather than TableCellSettings, so vAlign is
			// applied to any cell settings type derived from the base.
			OfficeOpenXml.Word.ST_VerticalJc ST_VerticalJcValue;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadVAlignElement( partManager, out ST_VerticalJcValue );

			// convert from the OOXML data type to our 'TableCellVerticalAlignment' enum
			currentTableCellSettings.VerticalAlignment = DocXUtilities.ToTableCellVerticalAlignment( ST_VerticalJcValue );
		}
		#endregion //LoadVAlignElement

		#region LoadVanishElement
		/// <summary>
		/// Loads the 'vanish' element.
		/// </summary>
		/// <param name="partManager">The <see cref="Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> that is loading the document.</param>
		private static void LoadVanishElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// try to get a reference to the 'CharacterSettings' from the context stack
			CharacterSettings currentCharacterSettings = partManager.ContextStack.Get<CharacterSettings>();

			// bail out, if the current element is not wrapped in a character properties section
			if ( currentCharacterSettings == null )
				return;

			// The value is passed straight through to Hidden, whatever the reader returns for the
			// element, including its form without a value attribute.
			bool bValue;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadVanishElement( partManager, out bValue );

			// apply the 'hidden' to the context stack
			currentCharacterSettings.Hidden = bValue;
		}
		#endregion //LoadVanishElement

		#region LoadVertAlignElement
		/// <summary>
		/// Loads the 'vertAlign' element.
		/// </summary>
		/// <param name="partManager">The <see cref="Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> that is loading the document.</param>
		private static void LoadVertAlignElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// try to get a reference to the 'CharacterSettings' from the context stack
			CharacterSettings currentCharacterSettings = partManager.ContextStack.Get<CharacterSettings>();

			// bail out, if the current element is not wrapped in a character properties section
			if ( currentCharacterSettings == null )
				return;

			// The run vertical alignment type belongs to the Core namespace, while the other enums
			// here come from the Word namespace.
			OfficeOpenXml.Core.ST_VerticalAlignRun ST_VerticalAlignRunValue;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadVertAlignElement( partManager, out ST_VerticalAlignRunValue );

			// convert from the OOXML data type to our 'RunVerticalAlignment' enum
			currentCharacterSettings.VerticalAlignment = DocXUtilities.ToRunVerticalAlignment( ST_VerticalAlignRunValue );
		}
		#endregion //LoadVertAlignElement

		#region LoadVMergeElement
		/// <summary>
		/// Loads the 'vMerge' element.
		/// </summary>
		/// <param name="partManager">The <see cref="Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> that is loading the document.</param>
		private static void LoadVMergeElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// try to get a reference to the 'TableCellSettings' from the context stack
			TableCellSettings currentTableCellSettings = partManager.ContextStack.Get<TableCellSettings>();

			// bail out, if the current element is not wrapped in a table cell properties section
			if ( currentTableCellSettings == null )
				return;

			// vMerge, unlike vAlign, needs the concrete TableCellSettings type on the context
			// stack; a context that holds only another TableCellSettingsBase subtype skips it.
			OfficeOpenXml.Word.ST_Merge ST_MergeValue;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadVMergeElement( partManager, out ST_MergeValue );

			// convert from the OOXML data type to our 'TableCellVerticalMerge' enum
			currentTableCellSettings.VerticalMerge = DocXUtilities.ToTableCellVerticalMerge( ST_MergeValue );
		}
		#endregion //LoadVMergeElement

		#region LoadWAfterElement

		/// <summary>
		/// Reads the 'wAfter' element into the preferred width of the empty area that trails a
		/// table row.
		/// </summary>
		private static void LoadWAfterElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			TableRowSettings rowSettings = partManager.ContextStack.Get<TableRowSettings>( );

			// wAfter applies only while a table row properties context is on the stack; outside
			// one it is ignored.
			if ( rowSettings == null )
				return;

			// The width value and its unit type are read separately and combined by
			// ParseTableExtentValues, so the numeric value is read according to the type.
			OfficeOpenXml.Core.ST_MeasurementOrPercent ST_MeasurementOrPercentValue;
			OfficeOpenXml.Word.ST_TblWidth ST_TblWidthValue;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadWAfterElement( partManager, out ST_MeasurementOrPercentValue, out ST_TblWidthValue );

			rowSettings.TrailingEmptyAreaPreferredWidth = ParseTableExtentValues( ST_MeasurementOrPercentValue, ST_TblWidthValue );
		}
		#endregion //LoadWAfterElement

		#region LoadWBeforeElement

		/// <summary>
		/// Reads the 'wBefore' element into the preferred width of the empty area that leads a
		/// table row; it mirrors LoadWAfterElement except for the target property.
		/// </summary>
		private static void LoadWBeforeElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			TableRowSettings rowSettings = partManager.ContextStack.Get<TableRowSettings>( );

			// wBefore applies only while a table row properties context is on the stack; outside
			// one it is ignored.
			if ( rowSettings == null )
				return;

			OfficeOpenXml.Core.ST_MeasurementOrPercent ST_MeasurementOrPercentValue;
			OfficeOpenXml.Word.ST_TblWidth ST_TblWidthValue;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadWBeforeElement( partManager, out ST_MeasurementOrPercentValue, out ST_TblWidthValue );

			rowSettings.LeadingEmptyAreaPreferredWidth = ParseTableExtentValues( ST_MeasurementOrPercentValue, ST_TblWidthValue );
		}
		#endregion //LoadWBeforeElement

		#region LoadWebHiddenElement
		/// <summary>
		/// Loads the 'webHidden' element.
		/// </summary>
		/// <param name="partManager">The <see cref="Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> that is loading the document.</param>
		private static void LoadWebHiddenElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// try to get a reference to the 'CharacterSettings' from the context stack
			CharacterSettings currentCharacterSettings = partManager.ContextStack.Get<CharacterSettings>();

			// bail out, if the current element is not wrapped in a character properties section
			if ( currentCharacterSettings == null )
				return;

			// WebHidden is set on its own and does not touch Hidden; the two flags are independent
			// on CharacterSettings.
			bool bValue;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadWebHiddenElement( partManager, out bValue );

			// apply the 'webHidden' to the context stack
			currentCharacterSettings.WebHidden = bValue;
		} 
		#endregion //LoadWebHiddenElement

		#region LoadWElement
		/// <summary>
		/// Loads the 'w' element.
		/// </summary>
		/// <param name="partManager">The <see cref="Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> that is loading the document.</param>
		private static void LoadWElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// try to get a reference to the 'CharacterSettings' from the context stack
			CharacterSettings currentCharacterSettings = partManager.ContextStack.Get<CharacterSettings>();

			// bail out, if the current element is not wrapped in a character properties section
			if ( currentCharacterSettings == null )
				return;

			// The text scale is a percentage that widens or narrows characters horizontally.
			OfficeOpenXml.Word.ST_TextScale ST_TextScaleValue;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadWElement( partManager, out ST_TextScaleValue );

			// apply the 'ExpandPercent' to the context stack
			currentCharacterSettings.ExpandPercent = (short)ST_TextScaleValue;
		} 
		#endregion //LoadWElement

		#region LoadWidowControlElement
		/// <summary>
		/// Loads the 'widowControl' element.
		/// </summary>
		/// <param name="partManager">The <see cref="Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> that is loading the document.</param>
		private static void LoadWidowControlElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// Check to see if we're "in" a paragraph setting
			ParagraphSettings currentParagraphSetting = partManager.ContextStack.Get<ParagraphSettings>();
			// widowControl belongs to paragraph properties, so it takes effect only when
			// ParagraphSettings is on the context stack.
			if ( currentParagraphSetting == null )
				return;

			bool bValue;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadWidowControlElement( partManager, out bValue );

			// apply 'widowControl' to the context stack
			currentParagraphSetting.WidowControl = bValue;
		} 
		#endregion //LoadWidowControlElement

		#region LoadWordWrapElement
		/// <summary>
		/// Loads the 'wordWrap' element.
		/// </summary>
		/// <param name="partManager">The <see cref="Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> that is loading the document.</param>
		private static void LoadWordWrapElement( OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// try to get a reference to the 'ParagraphSettings' from the context stack
			ParagraphSettings currentParagraphSetting = partManager.ContextStack.Get<ParagraphSettings>();

			// bail out, if the current element is not wrapped in a paragraph properties section
			if ( currentParagraphSetting == null )
				return;

			// The value is copied straight into WordWrap; any default for an element without a
			// value comes from the reader.
			bool bValue;
			OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain.ReadWordWrapElement( partManager, out bValue );

			// apply the 'WordWrap' value to the context stack
			currentParagraphSetting.WordWrap = bValue;
		} 
		#endregion //LoadWordWrapElement

		#region RegisterPPrLoadCallbacks
		/// <summary>
		/// Registers the CommonPart Paragraph Properties (pPr) element callbacks with the passed in part manager.
		/// </summary>
		/// <param name="partManager">The <see cref="Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> that is loading the document.</param>
		public static void RegisterPPrLoadCallbacks( Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// Each handler is keyed by the full namespace-qualified element name, so only elements
			// in this namespace reach these loaders; an element with the same local name in
			// another namespace is not dispatched here.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/adjustRightInd", LoadAdjustRightIndElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/between", LoadBetweenElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/bidi", LoadBidiElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/bottom", LoadBottomElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/contextualSpacing", LoadContextualSpacingElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/framePr", LoadFramePrElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/ilvl", LoadIlvlElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/ind", LoadIndElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/jc", LoadJcElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/keepLines", LoadKeepLinesElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/keepNext", LoadKeepNextElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/left", LoadLeftElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/mirrorIndents", LoadMirrorIndentsElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/numId", LoadNumIdElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/numPr", LoadNumPrElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/overflowPunct", LoadOverflowPunctElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/pageBreakBefore", LoadPageBreakBeforeElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/pBdr", LoadPBdrElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/pPr", LoadPPrElement );
			// pPr gets two callbacks: LoadPPrElement runs when the element opens and
			// LoadPPrEndElement after its children are read, so the child handlers below find the
			// paragraph settings on the context stack in between.
			partManager.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/pPr", LoadPPrEndElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/right", LoadRightElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/shd", LoadShdElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/snapToGrid", LoadSnapToGridElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressAutoHyphens", LoadSuppressAutoHyphensElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressLineNumbers", LoadSuppressLineNumbersElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/suppressOverlap", LoadSuppressOverlapElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tab", LoadTabElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/tabs", LoadTabsElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/textAlignment", LoadTextAlignmentElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/top", LoadTopElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/topLinePunct", LoadTopLinePunctElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/widowControl", LoadWidowControlElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/wordWrap", LoadWordWrapElement );
		}
		#endregion //RegisterPPrLoadCallbacks

		#region RegisterRPrLoadCallbacks
		/// <summary>
		/// Registers the CommonPart Run Properties (rPr) element callbacks with the passed in part manager.
		/// </summary>
		/// <param name="partManager">The <see cref="Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase"/> that is loading the document.</param>
		public static void RegisterRPrLoadCallbacks( Synetors.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/b", LoadBElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/bCs", LoadBCsElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/bdr", LoadBdrElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/caps", LoadCapsElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/color", LoadColorElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/cs", LoadCsElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/dstrike", LoadDStrikeElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/em", LoadEmElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/emboss", LoadEmbossElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/highlight", LoadHighlightElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/i", LoadIElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/iCs", LoadICsElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/imprint", LoadImprintElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/kern", LoadKernElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/lang", LoadLangElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/noProof", LoadNoProofElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/outline", LoadOutlineElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/position", LoadPositionElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/rFonts", LoadRFontsElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/rPr", LoadRPrElement );
			// As with pPr, rPr is bracketed by an element-loaded and a children-loaded callback,
			// so child handlers such as u, vanish and w run while the character settings are on
			// the context stack.
			partManager.RegisterOnChildrenLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/rPr", LoadRPrEndElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/rtl", LoadRtlElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/shadow", LoadShadowElement );
			// shd is registered in both the pPr and rPr sets with the same LoadShdElement handler,
			// so that handler is reached from paragraph and from run properties alike.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/shd", LoadShdElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/smallCaps", LoadSmallCapsElement );
			// snapToGrid is likewise shared with the pPr registrations and goes to the same
			// LoadSnapToGridElement handler.
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/snapToGrid", LoadSnapToGridElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/spacing", LoadSpacingElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/strike", LoadStrikeElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/sz", LoadSzElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/szCs", LoadSzCsElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/u", LoadUElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/vanish", LoadVanishElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/vertAlign", LoadVertAlignElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/w", LoadWElement );
			partManager.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/wordprocessingml/main/webHidden", LoadWebHiddenElement );
		}
		#endregion //RegisterRPrLoadCallbacks
		#endregion //Methods
	}
}
