/*
 * Loads WordprocessingML property elements into the rich-text model while a part is parsed. Each
 * Load…Element handler asks WordProcessingMLMain to read the current element's attributes. It then
 * looks up the settings object that should own the value on the part manager's ContextStack and
 * stores the converted value there. When no suitable owner is on the stack, the value is dropped.
 * LoadPPrElement, LoadRPrElement and LoadPBdrElement create a new settings object, push it and
 * attach it, so later child handlers find it on the stack. LoadPPrEndElement and LoadRPrEndElement
 * then replace settings equal to the default with null, or share an equal instance through the
 * part's map.
 */
namespace Synetors.Documents.RichText.Docx.PartManagers
{
	using System;
	using Synetors.Documents.OfficeOpenXml.Core;
	using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
	using Synetors.Documents.OfficeOpenXml.Word;
	using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
	using Synetors.Documents.RichText.Serialization;

	internal static partial class RichTextCommonPartHelpers
	{
		#region LoadInsideHElement
		/// <summary>
		/// Reads a table border's insideH element and stores it as InsideHorizontal on the
		/// TableBorderSettingsBase found on the stack. Outside a table border context it returns
		/// without reading anything. The BorderInfo gets isForTableCell set when a TableCellNode is
		/// also on the stack, so the same element loads for a whole table and for a single cell.
		/// </summary>
		static void LoadInsideHElement(XmlPartManagerBase partManager)
		{
			TableBorderSettingsBase border = partManager.ContextStack.Get<TableBorderSettingsBase>();
			if (border == null)
				return;

			bool isForTableCell = (partManager.ContextStack.Get<TableCellNode>() != null);
			ST_Border val;
			ST_HexColor? color;
			ST_ThemeColor? themeColor;
			ST_UcharHexNumber? themeShade;
			ST_UcharHexNumber? themeTint;
			ST_EighthPointMeasure? size;
			ST_PointMeasure? space;
			bool? shadow;
			bool? frame;
			WordProcessingMLMain.ReadInsideHElement(partManager, out val, out color, out themeColor, out themeShade, out themeTint, out size, out space, out shadow, out frame);
			bool anyValue;
			// ParseBorderValues also reports anyValue, but this handler does not act on it; only
			// LoadStartElement does.
			border.InsideHorizontal = ParseBorderValues(partManager, new BorderInfo(BorderSide.InsideHorizontal, isForTableCell, 0), val, color, themeColor, themeShade, themeTint, size, space, out anyValue);
		}

		#endregion LoadInsideHElement

		#region LoadInsideVElement
		/// <summary>
		/// Same steps as LoadInsideHElement, but for insideV, with the result stored as
		/// InsideVertical.
		/// </summary>
		static void LoadInsideVElement(XmlPartManagerBase partManager)
		{
			TableBorderSettingsBase border = partManager.ContextStack.Get<TableBorderSettingsBase>();
			if (border == null)
				return;

			bool isForTableCell = (partManager.ContextStack.Get<TableCellNode>() != null);
			ST_Border val;
			ST_HexColor? color;
			ST_ThemeColor? themeColor;
			ST_UcharHexNumber? themeShade;
			ST_UcharHexNumber? themeTint;
			ST_EighthPointMeasure? size;
			ST_PointMeasure? space;
			bool? shadow;
			bool? frame;
			WordProcessingMLMain.ReadInsideVElement(partManager, out val, out color, out themeColor, out themeShade, out themeTint, out size, out space, out shadow, out frame);
			bool anyValue;
			border.InsideVertical = ParseBorderValues(partManager, new BorderInfo(BorderSide.InsideVertical, isForTableCell, 0), val, color, themeColor, themeShade, themeTint, size, space, out anyValue);
		}

		#endregion LoadInsideVElement

		#region LoadJcElement
		/// <summary>
		/// jc is shared by paragraph and table properties with different value sets, so the owner
		/// decides which ReadJcElement overload runs. With a ParagraphSettings on the stack, the
		/// value is read as ST_Jc into ParagraphAlignment. Otherwise it is read as ST_JcTable and
		/// given to a TableSettingsBase or, failing that, to a TableRowSettings.
		/// </summary>
		static void LoadJcElement(XmlPartManagerBase partManager)
		{
			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph != null)
			{
				ST_Jc val;
				WordProcessingMLMain.ReadJcElement(partManager, out val);
				paragraph.ParagraphAlignment = DocXUtilities.ToParagraphAlignment(val);
				return;
			}

			// The table form is read and converted before any owner is looked up, so when neither
			// a table nor a row is on the stack the value is read and then dropped.
			ST_JcTable val2;
			WordProcessingMLMain.ReadJcElement(partManager, out val2);
			TableAlignment alignment = DocXUtilities.ToTableAlignment(val2);

			TableSettingsBase tableOwner = partManager.ContextStack.Get<TableSettingsBase>();
			if (tableOwner != null)
			{
				tableOwner.Alignment = alignment;
				return;
			}

			TableRowSettings tableRow = partManager.ContextStack.Get<TableRowSettings>();
			if (tableRow != null)
				tableRow.Alignment = alignment;
		}

		#endregion // LoadJcElement

		#region LoadKeepLinesElement
		/// <summary>
		/// Copies keepLines onto KeepLinesOnOnePage; the element is ignored when no paragraph
		/// settings are on the stack.
		/// </summary>
		static void LoadKeepLinesElement(XmlPartManagerBase partManager)
		{
			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph == null)
				return;

			bool keepLines;
			WordProcessingMLMain.ReadKeepLinesElement(partManager, out keepLines);
			paragraph.KeepLinesOnOnePage = keepLines;
		}

		#endregion LoadKeepLinesElement

		#region LoadKeepNextElement
		/// <summary>
		/// Copies keepNext onto KeepWithNext; the element is ignored outside paragraph settings.
		/// </summary>
		static void LoadKeepNextElement(XmlPartManagerBase partManager)
		{
			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph == null)
				return;

			bool keepNext;
			WordProcessingMLMain.ReadKeepNextElement(partManager, out keepNext);
			paragraph.KeepWithNext = keepNext;
		}
		#endregion LoadKeepNextElement

		#region LoadKernElement
		/// <summary>
		/// kern arrives as an ST_HpsMeasure, a half-point measure in WordprocessingML; GetTwips
		/// converts it so that FontKerning is stored as a twips Extent.
		/// </summary>
		static void LoadKernElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character == null)
				return;

			ST_HpsMeasure val;
			WordProcessingMLMain.ReadKernElement(partManager, out val);
			character.FontKerning = new Extent(val.GetTwips(), ExtentUnitType.Twips);
		}

		#endregion // LoadKernElement

		#region LoadLangElement
		/// <summary>
		/// Builds a new LanguageSettings from the three lang attributes exactly as read, replacing
		/// any earlier language settings on the character.
		/// </summary>
		static void LoadLangElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character == null)
				return;

			string val;
			string eastAsia;
			string complexScript;
			WordProcessingMLMain.ReadLangElement(partManager, out val, out eastAsia, out complexScript);
			character.LanguageSettings = new LanguageSettings { Language = val, EastAsia = eastAsia, ComplexScript = complexScript };
		}

		#endregion // LoadLangElement

		#region LoadLeftElement
		/// <summary>
		/// Inside pBdr, left loads the paragraph's left border, mapped to BorderSide.Start. Outside
		/// a border context the element is ignored, except under Strict conformance, where it is
		/// handed to LoadStartElement. There verifyElementName is passed as false, because the
		/// element being read is named left rather than start.
		/// </summary>
		static void LoadLeftElement(XmlPartManagerBase partManager)
		{
			ParagraphBorderSettings border = partManager.ContextStack.Get<ParagraphBorderSettings>();
			if (border == null)
			{
				// When in Strict mode, if a 'left' element is encountered and we're not in a border context,
				// we will treat it like a 'start' element. 
				if (partManager.DocumentManager.Conformance == ST_ConformanceClass.Strict)
					LoadStartElement(partManager, false);
				return;
			}

			ST_Border val;
			ST_HexColor? color;
			ST_ThemeColor? themeColor;
			ST_UcharHexNumber? themeShade;
			ST_UcharHexNumber? themeTint;
			ST_EighthPointMeasure? size;
			ST_PointMeasure? space;
			bool? shadow;
			bool? frame;
			WordProcessingMLMain.ReadLeftElement(partManager, out val, out color, out themeColor, out themeShade, out themeTint, out size, out space, out shadow, out frame);
			bool anyValue;
			// Paragraph borders are built with isForTableCell false whatever else is on the stack.
			border.Left = ParseBorderValues(partManager, new BorderInfo(BorderSide.Start, false, 0), val, color, themeColor, themeShade, themeTint, size, space, out anyValue);
		}

		#endregion LoadLeftElement

		#region LoadMirrorIndentsElement
		/// <summary>
		/// Copies mirrorIndents onto the paragraph's MirrorIndents.
		/// </summary>
		static void LoadMirrorIndentsElement(XmlPartManagerBase partManager)
		{
			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph == null)
				return;

			bool mirrorIndents;
			WordProcessingMLMain.ReadMirrorIndentsElement(partManager, out mirrorIndents);
			paragraph.MirrorIndents = mirrorIndents;
		}

		#endregion LoadMirrorIndentsElement

		#region LoadNoProofElement
		/// <summary>
		/// noProof is stored as SuppressProofing on the character settings.
		/// </summary>
		static void LoadNoProofElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character == null)
				return;

			bool noProofing;
			WordProcessingMLMain.ReadNoProofElement(partManager, out noProofing);
			character.SuppressProofing = noProofing;
		}

		#endregion LoadNoProofElement

		#region LoadNoWrapElement
		/// <summary>
		/// The value is stored inverted: a noWrap of true sets Wrap to false on the
		/// TableCellSettingsBase from the stack.
		/// </summary>
		static void LoadNoWrapElement(XmlPartManagerBase partManager)
		{
			TableCellSettingsBase tableOwner = partManager.ContextStack.Get<TableCellSettingsBase>();
			if (tableOwner == null)
				return;

			bool noWrap;
			WordProcessingMLMain.ReadNoWrapElement(partManager, out noWrap);
			tableOwner.Wrap = !noWrap;
		}

		#endregion LoadNoWrapElement

		#region LoadNumIdElement

		/// <summary>
		/// numId is read and cast to int before any owner is looked up. Inside a list style, the id
		/// selects a ListWrapper whose template becomes the style's Template; an id with no wrapper
		/// leaves Template unchanged. Otherwise the id is mapped through GetListId onto the
		/// paragraph's ListId. The list style is checked first, so while a ListStyle is on the
		/// stack no ParagraphSettings is touched.
		/// </summary>
		private static void LoadNumIdElement(XmlPartManagerBase partManager)
		{
			ST_DecimalNumber id;
			WordProcessingMLMain.ReadNumIdElement(partManager, out id);

			RichTextWordDocumentManager winWordDocManager = GetWordDocumentManager(partManager);

			ListStyle listStyle = partManager.ContextStack.Get<ListStyle>();
			if (listStyle != null)
			{
				ListWrapper list = winWordDocManager.GetListWrapper((int)id);
				if (list != null)
					listStyle.Template = list.ListTemplateWrapper.ListTemplate;
				return;
			}

			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph != null)
				paragraph.ListId = winWordDocManager.GetListId((int)id);
		}

		#endregion LoadNumIdElement

		#region LoadNumPrElement
		static void LoadNumPrElement(XmlPartManagerBase partManager)
		{
		}

		#endregion // LoadNumPrElement

		#region LoadOutlineElement
		/// <summary>
		/// Copies outline onto the character's Outline flag.
		/// </summary>
		static void LoadOutlineElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character == null)
				return;

			bool outline;
			WordProcessingMLMain.ReadOutlineElement(partManager, out outline);
			character.Outline = outline;
		}

		#endregion LoadOutlineElement

		#region LoadOverflowPunctElement
		/// <summary>
		/// Copies overflowPunct onto OverflowPunctuation.
		/// </summary>
		static void LoadOverflowPunctElement(XmlPartManagerBase partManager)
		{
			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph == null)
				return;

			bool overflowPunct;
			WordProcessingMLMain.ReadOverflowPunctElement(partManager, out overflowPunct);
			paragraph.OverflowPunctuation = overflowPunct;
		}

		#endregion LoadOverflowPunctElement

		#region LoadPageBreakBeforeElement
		/// <summary>
		/// pageBreakBefore is kept as the paragraph's StartOnNextPage.
		/// </summary>
		static void LoadPageBreakBeforeElement(XmlPartManagerBase partManager)
		{
			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph == null)
				return;

			bool pagebreakBefore;
			WordProcessingMLMain.ReadPageBreakBeforeElement(partManager, out pagebreakBefore);
			paragraph.StartOnNextPage = pagebreakBefore;
		}
		#endregion LoadPageBreakBeforeElement

		#region LoadPBdrElement

		/// <summary>
		/// Starts a paragraph border block. A new ParagraphBorderSettings replaces any borders the
		/// paragraph already had and is pushed, so the left and right handlers that follow find it.
		/// Without a paragraph on the stack nothing is pushed, and those handlers take their
		/// non-border paths instead.
		/// </summary>
		private static void LoadPBdrElement(XmlPartManagerBase partManager)
		{
			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph == null)
				return;

			ParagraphBorderSettings border = new ParagraphBorderSettings();
			partManager.ContextStack.Push(border);
			paragraph.Borders = border;
		}

		#endregion LoadPBdrElement

		#region LoadPositionElement

		/// <summary>
		/// position is a signed half-point measure; GetTwips converts it so that VerticalOffset is
		/// stored in twips, and negative values stay negative.
		/// </summary>
		private static void LoadPositionElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character == null)
				return;

			ST_SignedHpsMeasure val;
			WordProcessingMLMain.ReadPositionElement(partManager, out val);
			character.VerticalOffset = new Extent(val.GetTwips(), ExtentUnitType.Twips);
		}

		#endregion LoadPositionElement

		#region LoadPPrElement
		/// <summary>
		/// Opens a paragraph properties block. Inside a ListStyle nothing is created or pushed.
		/// Otherwise a fresh ParagraphSettings is pushed and attached to the
		/// IParagraphSettingsOwner on the stack or, failing that, to the RemainingCells area of a
		/// TableStyle, which GetAreaSettingsAllocated creates if needed. LoadPPrEndElement later
		/// revisits this same object.
		/// </summary>
		static void LoadPPrElement(XmlPartManagerBase partManager)
		{
			ListStyle listStyle = partManager.ContextStack.Get<ListStyle>();
			if (listStyle != null)
				return;

			ParagraphSettings paragraph = new ParagraphSettings();
			partManager.ContextStack.Push(paragraph);

			IParagraphSettingsOwner paragraphOwner = partManager.ContextStack.Get<IParagraphSettingsOwner>();
			if (paragraphOwner != null)
			{
				paragraphOwner.ParagraphSettings = paragraph;
				return;
			}

			TableStyle tableOwner = partManager.ContextStack.Get<TableStyle>();
			if (tableOwner != null)
			{
				TableAreaSettings tableArea = tableOwner.GetAreaSettingsAllocated(TableArea.RemainingCells);
				tableArea.ParagraphSettings = paragraph;
			}
		}

		#endregion LoadPPrElement

		#region LoadPPrEndElement
		/// <summary>
		/// Runs when the pPr block ends and either clears or shares the settings built since
		/// LoadPPrElement. If they equal the default singleton, the owner gets null instead of an
		/// empty object. Otherwise, when the part manager is a RichTextDocumentPartManager with a
		/// SharedParagraphSettingsMap, an equal instance already in the map replaces this one. A
		/// first-seen instance is added so that later equal settings reuse it. When this object is
		/// kept, the owner already references it from LoadPPrElement, so the method returns early.
		/// </summary>
		static void LoadPPrEndElement(XmlPartManagerBase partManager)
		{
			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph == null)
				return;

			// Check for default instance and if not interned yet then intern it
			ParagraphSettings ps = paragraph;
			// Equality is checked by value through RichTextObjectEqualityComparer, so a pPr whose
			// children set nothing compares equal to the singleton.
			if (RichTextObjectEqualityComparer<ParagraphSettings>.Instance.Equals(paragraph, RichTextSingleton<ParagraphSettings>.Instance))
				ps = null;
			else
			{
				var owner = partManager as RichTextDocumentPartManager;
				var map = owner != null ? owner.SharedParagraphSettingsMap : null;

				// If this partmanager supports sharing via a local map then get the instanced object
				if (map != null)
				{
					// try and get an interned object from the map
					if (map.TryGetValue(ps, out ps) == false)
					{
						// If not add the original objet  to the map
						ps = paragraph;
						// On a miss, TryGetValue writes default into ps, which is why ps is set
						// back to paragraph before it is added.
						map.Add(paragraph, paragraph);
					}
				}

				// test for equality with the original item in case an equal obj was in cache
				if (ps == paragraph)
					return;
			}

			// Reached with ps either null (default settings) or a shared equal instance; the owner
			// lookup follows the same order as LoadPPrElement, so the same slot is overwritten.
			IParagraphSettingsOwner paragraphOwner = partManager.ContextStack.Get<IParagraphSettingsOwner>();
			if (paragraphOwner != null)
			{
				paragraphOwner.ParagraphSettings = ps;
				return;
			}

			TableStyle tableOwner = partManager.ContextStack.Get<TableStyle>();
			if (tableOwner != null)
			{
				TableAreaSettings tableArea = tableOwner.GetAreaSettingsAllocated(TableArea.RemainingCells);

				tableArea.ParagraphSettings = ps;

				// After the swap the area may hold nothing but defaults, for example when ps is
				// null and nothing else was set for it; such an area is removed from the style by
				// setting RemainingCells to null.
				if (RichTextObjectEqualityComparer<TableAreaSettings>.Instance.Equals(tableArea, RichTextSingleton<TableAreaSettings>.Instance))
					tableOwner.GetAreaSpecificSettingsAllocated().SetAreaSettings(TableArea.RemainingCells, null);
			}
		}

		#endregion LoadPPrEndElement

		#region LoadRFontsElement
		/// <summary>
		/// Replaces the character's FontSettings with a new object built from rFonts. Each script
		/// slot pairs its font name with its theme font through CreateFont, and the hint is
		/// converted separately. ReadRFontsElement returns highAnsi before eastAsia, so the
		/// argument order differs from the declarations above it.
		/// </summary>
		static void LoadRFontsElement(XmlPartManagerBase partManager)
		{
			CharacterSettings textFormat = partManager.ContextStack.Get<CharacterSettings>();
			if (textFormat == null)
				return;

			ST_Hint? hint;
			string ascii;
			string eastAsia;
			string highAnsi;
			string complexScript;
			ST_Theme? asciiTheme;
			ST_Theme? highAnsiTheme;
			ST_Theme? eastAsiaTheme;
			ST_Theme? complexScriptTheme;
			WordProcessingMLMain.ReadRFontsElement(partManager, out hint, out ascii, out highAnsi, out eastAsia, out complexScript, out asciiTheme, out highAnsiTheme, out eastAsiaTheme, out complexScriptTheme);
			FontSettings font = new FontSettings();
			textFormat.FontSettings = font;
			font.Ascii = CreateFont(ascii, asciiTheme);
			font.ComplexScript = CreateFont(complexScript, complexScriptTheme);
			font.EastAsia = CreateFont(eastAsia, eastAsiaTheme);
			font.HighAnsi = CreateFont(highAnsi, highAnsiTheme);
			font.Hint = DocXUtilities.ToFontUsageHint(hint);
		}

		#endregion LoadRFontsElement

		#region LoadRightElement
		/// <summary>
		/// Mirror of LoadLeftElement: inside pBdr, right loads the paragraph's end border. Outside
		/// a border context, Strict documents route it to LoadEndElement without name verification.
		/// </summary>
		static void LoadRightElement(XmlPartManagerBase partManager)
		{
			ParagraphBorderSettings border = partManager.ContextStack.Get<ParagraphBorderSettings>();
			if (border == null)
			{
				if (partManager.DocumentManager.Conformance == ST_ConformanceClass.Strict)
					LoadEndElement(partManager, false);
				return;
			}

			ST_Border val;
			ST_HexColor? color;
			ST_ThemeColor? themeColor;
			ST_UcharHexNumber? themeShade;
			ST_UcharHexNumber? themeTint;
			ST_EighthPointMeasure? size;
			ST_PointMeasure? space;
			bool? shadow;
			bool? frame;
			WordProcessingMLMain.ReadRightElement(partManager, out val, out color, out themeColor, out themeShade, out themeTint, out size, out space, out shadow, out frame);
			bool anyValue;
			border.Right = ParseBorderValues(partManager, new BorderInfo(BorderSide.End, false, 0), val, color, themeColor, themeShade, themeTint, size, space, out anyValue);
		}

		#endregion LoadRightElement

		#region LoadRPrElement
		/// <summary>
		/// Opens a run properties block. A new CharacterSettings is pushed and attached to the
		/// first owner found: an ICharacterSettingsOwner, then the RemainingCells area of a
		/// TableStyle, then the paragraph's MarkSettings when both a ParagraphSettings and a
		/// ParagraphNode are on the stack. With no owner the settings are still pushed, so child
		/// handlers still have a target.
		/// </summary>
		static void LoadRPrElement(XmlPartManagerBase partManager)
		{
			CharacterSettings textFormat = new CharacterSettings();
			partManager.ContextStack.Push(textFormat);

			ICharacterSettingsOwner charOwner = partManager.ContextStack.Get<ICharacterSettingsOwner>();
			if (charOwner != null)
			{
				charOwner.CharacterSettings = textFormat;
				return;
			}

			TableStyle tableOwner = partManager.ContextStack.Get<TableStyle>();
			if (tableOwner != null)
			{
				TableAreaSettings tableArea = tableOwner.GetAreaSettingsAllocated(TableArea.RemainingCells);
				tableArea.CharacterSettings = textFormat;
				return;
			}

			// Process mark settings if the parent is a paragraph node
			if (partManager.ContextStack.Get<ParagraphSettings>() != null)
			{
				ParagraphNode par = partManager.ContextStack.Get<ParagraphNode>();
				if (par != null)
					par.MarkSettings = textFormat;
			}
		}

		#endregion LoadRPrElement

		#region LoadRPrEndElement
		/// <summary>
		/// Same clearing and sharing as LoadPPrEndElement, but using SharedCharacterSettingsMap.
		/// Default settings become null and an equal cached instance replaces this one. A
		/// first-seen instance is added to the map and kept, with an early return because the owner
		/// already holds it.
		/// </summary>
		static void LoadRPrEndElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character == null)
				return;

			// Check for default instance and if not interned yet then intern it
			CharacterSettings cs = character;
			if (RichTextObjectEqualityComparer<CharacterSettings>.Instance.Equals(character, RichTextSingleton<CharacterSettings>.Instance))
				cs = null;
			else
			{
				var owner = partManager as RichTextDocumentPartManager;
				var map = owner != null ? owner.SharedCharacterSettingsMap : null;

				// If this partmanager supports sharing via a local map then get the instanced object
				if (map != null)
				{
					// try and get an interned object from the map
					if (map.TryGetValue(cs, out cs) == false)
					{
						// If not add the original objet  to the map
						cs = character;
						map.Add(character, character);
					}
				}

				// test for equality with the original item in case an equal obj was in cache
				if (cs == character)
					return;
			}

			ICharacterSettingsOwner charOwner = partManager.ContextStack.Get<ICharacterSettingsOwner>();
			if (charOwner != null)
			{
				charOwner.CharacterSettings = cs;
				return;
			}

			TableStyle tableOwner = partManager.ContextStack.Get<TableStyle>();
			if (tableOwner != null)
			{
				TableAreaSettings tableArea = tableOwner.GetAreaSettingsAllocated(TableArea.RemainingCells);

				tableArea.CharacterSettings = cs;

				// As with paragraph settings, a TableStyle area left holding only defaults is
				// removed from the style.
				if (RichTextObjectEqualityComparer<TableAreaSettings>.Instance.Equals(tableArea, RichTextSingleton<TableAreaSettings>.Instance))
					tableOwner.GetAreaSpecificSettingsAllocated().SetAreaSettings(TableArea.RemainingCells, null);
			}
		}

		#endregion LoadRPrEndElement

		#region LoadRtlElement

		/// <summary>
		/// Copies rtl onto the character's RightToLeft flag.
		/// </summary>
		private static void LoadRtlElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character == null)
				return;

			bool val;
			WordProcessingMLMain.ReadRtlElement(partManager, out val);
			character.RightToLeft = val;
		}

		#endregion LoadRtlElement

		#region LoadShadowElement
		/// <summary>
		/// Copies shadow onto the character's Shadow flag.
		/// </summary>
		static void LoadShadowElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character == null)
				return;

			bool shadow;
			WordProcessingMLMain.ReadShadowElement(partManager, out shadow);
			character.Shadow = shadow;
		}

		#endregion LoadShadowElement

		#region LoadShdElement
		/// <summary>
		/// Shading is parsed once and then stored on the first owner found, in this order:
		/// CharacterSettings, ParagraphSettings, TableLevelSettingsBase, TableCellSettingsBase. The
		/// order matters when several are on the stack; for example, shd inside an rPr nested in a
		/// pPr goes to the character settings, not the paragraph.
		/// </summary>
		static void LoadShdElement(XmlPartManagerBase partManager)
		{
			ST_Shd val;
			ST_HexColor? fill;
			ST_ThemeColor? themeFill;
			ST_UcharHexNumber? themeFillShade;
			ST_UcharHexNumber? themeFillTint;
			ST_HexColor? color;
			ST_ThemeColor? themeColor;
			ST_UcharHexNumber? themeShade;
			ST_UcharHexNumber? themeTint;
			WordProcessingMLMain.ReadShdElement(partManager, out val, out fill, out themeFill, out themeFillShade, out themeFillTint, out color, out themeColor, out themeShade, out themeTint);
			Shading shading = ParseShadingValues(partManager, val, fill, themeFill, themeFillShade, themeFillTint, color, themeColor, themeShade, themeTint);

			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character != null)
			{
				character.Shading = shading;
				return;
			}

			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph != null)
			{
				paragraph.Shading = shading;
				return;
			}

			TableLevelSettingsBase tableLevel = partManager.ContextStack.Get<TableLevelSettingsBase>();
			if (tableLevel != null)
			{
				tableLevel.Shading = shading;
				return;
			}

			TableCellSettingsBase tableOwner = partManager.ContextStack.Get<TableCellSettingsBase>();
			if (tableOwner != null)
				tableOwner.Shading = shading;
		}

		#endregion LoadShdElement

		#region LoadSmallCapsElement
		/// <summary>
		/// Copies smallCaps onto the character's SmallCaps flag.
		/// </summary>
		static void LoadSmallCapsElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character == null)
				return;

			bool smallCap;
			WordProcessingMLMain.ReadSmallCapsElement(partManager, out smallCap);
			character.SmallCaps = smallCap;
		}

		#endregion LoadSmallCapsElement

		#region LoadSnapToGridElement
		/// <summary>
		/// snapToGrid applies to both runs and paragraphs; character settings take priority when
		/// both are on the stack, and the value is read even when neither is present.
		/// </summary>
		static void LoadSnapToGridElement(XmlPartManagerBase partManager)
		{
			bool snapToGrid;
			WordProcessingMLMain.ReadSnapToGridElement(partManager, out snapToGrid);

			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character != null)
			{
				character.SnapToGrid = snapToGrid;
				return;
			}

			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph != null)
				paragraph.SnapToGrid = snapToGrid;
		}

		#endregion LoadSnapToGridElement

		#region LoadSpacingElement
		/// <summary>
		/// spacing has two unrelated forms. Under CharacterSettings it is one signed twips value,
		/// read with the single-value overload into the character's Spacing. Under
		/// ParagraphSettings, the before, after and line attributes are read with the eight-value
		/// overload.
		/// </summary>
		static void LoadSpacingElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character != null)
			{
				ST_SignedTwipsMeasure val;
				WordProcessingMLMain.ReadSpacingElement(partManager, out val);
				character.Spacing = DocXUtilities.ToExtent(val);
				return;
			}

			ParagraphSettings paragraph = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraph != null)
			{
				ST_TwipsMeasure? beforeVal;
				ST_DecimalNumber? beforeLinesVal;
				bool? beforeAutoVal;
				ST_TwipsMeasure? afterVal;
				ST_DecimalNumber? afterLinesVal;
				bool? afterAutoVal;
				ST_SignedTwipsMeasure? lineVal;
				ST_LineSpacingRule? lineRuleVal;

				WordProcessingMLMain.ReadSpacingElement(partManager, out beforeVal, out beforeLinesVal, out beforeAutoVal, out afterVal, out afterLinesVal, out afterAutoVal, out lineVal, out lineRuleVal);
				// A new ParagraphSpacingSettings replaces the paragraph's Spacing as a whole, so
				// no values from an earlier Spacing object carry over.
				ParagraphSpacingSettings spacing = new ParagraphSpacingSettings();

				spacing.AfterParagraph = ParseParagraphVerticalSpacingValues(afterVal, afterLinesVal, afterAutoVal);
				spacing.BeforeParagraph = ParseParagraphVerticalSpacingValues(beforeVal, beforeLinesVal, beforeAutoVal);
				spacing.LineSpacing = ParseLineSpacingValues(lineVal, lineRuleVal);

				paragraph.Spacing = spacing;
			}
		}

		#endregion LoadSpacingElement

		#region LoadStartElement
		/// <summary>
		/// The one-argument form handles an element actually named start, so it asks the reader to
		/// verify the name; LoadLeftElement calls the two-argument form with false.
		/// </summary>
		static void LoadStartElement(XmlPartManagerBase partManager)
		{
			LoadStartElement(partManager, true);
		}

		/// <summary>
		/// start is loaded either into a table border block or into a table cell margins block,
		/// tried in that order. For borders, when the border is for a cell and ParseBorderValues
		/// reports any value, the TableCellSettings is flagged so that its left border could match
		/// the right border of the left-adjacent cell. For margins, the width and its type become
		/// an Extent for margins.Start. With neither context the element is not read.
		/// </summary>
		static void LoadStartElement(XmlPartManagerBase partManager, bool verifyElementName)
		{
			TableBorderSettingsBase border = partManager.ContextStack.Get<TableBorderSettingsBase>();
			if (border != null)
			{
				bool isForTableCell = (partManager.ContextStack.Get<TableCellNode>() != null);
				ST_Border val;
				ST_HexColor? color;
				ST_ThemeColor? themeColor;
				ST_UcharHexNumber? themeShade;
				ST_UcharHexNumber? themeTint;
				ST_EighthPointMeasure? size;
				ST_PointMeasure? space;
				bool? shadow;
				bool? frame;
				WordProcessingMLMain.ReadStartElement(partManager, out val, out color, out themeColor, out themeShade, out themeTint, out size, out space, out shadow, out frame, verifyElementName);
				bool anyValue;
				border.Start = ParseBorderValues(partManager, new BorderInfo(BorderSide.Start, isForTableCell, 0), val, color, themeColor, themeShade, themeTint, size, space, out anyValue);
				// When anyValue is false the element set nothing, so the flag stays clear; a cell
				// border with no TableCellSettings on the stack also skips the flag.
				if (isForTableCell && anyValue)
				{
					var cell = partManager.ContextStack.Get<TableCellSettings>();
					if (cell == null)
						return;

					cell.BorderResolutionFlags |= TableCellBorderResolutionFlags.LeftCellBorderCouldMatchLeftAdjacentCellRightBorder;
				}

				return;
			}

			TableCellMargins margins = partManager.ContextStack.Get<TableCellMargins>();
			if (margins != null)
			{
				ST_MeasurementOrPercent width;
				ST_TblWidth type;
				WordProcessingMLMain.ReadStartElement(partManager, out width, out type, verifyElementName);
				margins.Start = ParseTableExtentValuesAsExtent(width, type);
			}
		}

		#endregion LoadStartElement

		#region LoadStrikeElement
		/// <summary>
		/// Copies strike onto the character's StrikeThrough flag.
		/// </summary>
		static void LoadStrikeElement(XmlPartManagerBase partManager)
		{
			CharacterSettings character = partManager.ContextStack.Get<CharacterSettings>();
			if (character == null)
				return;

			bool strike;
			WordProcessingMLMain.ReadStrikeElement(partManager, out strike);
			character.StrikeThrough = strike;
		}

		#endregion LoadStrikeElement
	}
}
