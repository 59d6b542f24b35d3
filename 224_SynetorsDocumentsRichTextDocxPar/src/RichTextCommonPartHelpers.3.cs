/*
 * Handles WordprocessingML property elements while a part is read, turning each element into a
 * value on whichever settings object is open on the part manager's context stack. Each handler
 * asks the context stack for the settings type it targets, reads the element's attributes through
 * WordProcessingMLMain, and stores a converted value; when no fitting target is open, most
 * handlers return before reading. The pPr, rPr and pBdr handlers push new settings objects for the
 * handlers of their child elements to find. The pPr and rPr end handlers then replace a result
 * equal to the RichTextSingleton instance with null, or swap it for an equal instance already kept
 * in the document part manager's shared map. Several handlers choose among paragraph, character,
 * table, row and cell targets by trying their lookups in a fixed order.
 */
using System;
using System.Collections.Generic;
using Synetors.Documents.RichText.Serialization;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using SD = System.Diagnostics;

using WP = Synetors.Documents.OfficeOpenXml.Core;
using WPML = Synetors.Documents.OfficeOpenXml.Word;
using SX = System.Xaml;




namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal static partial class RichTextCommonPartHelpers
	{
		#region Private Methods


		#region LoadJcElement

		/// <summary>
		/// Sets alignment from a jc element. An open ParagraphSettings takes precedence, and the
		/// value is then read as paragraph justification. Otherwise the same element is read with
		/// the table justification type and given to the open table settings or, failing that, to
		/// the open row settings. With none of these open, the value is read and dropped.
		/// </summary>
		private static void LoadJcElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings != null )
			{
				WPML::ST_Jc jc;
				WordProcessingMLMain.ReadJcElement( partManager, out jc );
				paragraphSettings.ParagraphAlignment = DocXUtilities.ToParagraphAlignment( jc );
			}
			else
			{
				// Table alignment uses its own enumeration, so this branch reads the element
				// through the ST_JcTable overload of ReadJcElement before converting it.
				WPML::ST_JcTable jc;
				WordProcessingMLMain.ReadJcElement( partManager, out jc );
				TableAlignment tableAlignment = DocXUtilities.ToTableAlignment( jc );

				TableSettingsBase tableSettings = partManager.ContextStack.Get<TableSettingsBase>();
				if ( tableSettings != null )
					tableSettings.Alignment = tableAlignment;
				else
				{
					TableRowSettings rowSettings = partManager.ContextStack.Get<TableRowSettings>();
					if ( rowSettings != null )
						rowSettings.Alignment = tableAlignment;
				}
			}
		}

		#endregion // LoadJcElement

		#region LoadKeepLinesElement

		/// <summary>
		/// Copies the keepLines flag onto the open paragraph settings as KeepLinesOnOnePage; with
		/// no paragraph settings open, the method returns before reading the element.
		/// </summary>
		private static void LoadKeepLinesElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadKeepLinesElement( partManager, out val );
			paragraphSettings.KeepLinesOnOnePage = val;
		}

		#endregion // LoadKeepLinesElement

		#region LoadKeepNextElement

		/// <summary>
		/// Copies the keepNext flag onto the open paragraph settings as KeepWithNext, and is
		/// skipped outside a paragraph context.
		/// </summary>
		private static void LoadKeepNextElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadKeepNextElement( partManager, out val );
			paragraphSettings.KeepWithNext = val;
		}

		#endregion // LoadKeepNextElement

		#region LoadKernElement

		/// <summary>
		/// Stores the kerning value of the open character settings in twips. The element holds a
		/// half-point measure that GetTwips converts, so 24 half-points, which is 12 pt, becomes
		/// 240 twips.
		/// </summary>
		private static void LoadKernElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			WP::ST_HpsMeasure kern;
			WordProcessingMLMain.ReadKernElement( partManager, out kern );
			characterSettings.FontKerning = new Extent( kern.GetTwips(), ExtentUnitType.Twips );
		}

		#endregion // LoadKernElement

		#region LoadLangElement

		/// <summary>
		/// Builds a new LanguageSettings from the three lang attributes, mapping the bidi attribute
		/// to ComplexScript. It replaces any language settings already on the character settings
		/// instead of merging with them.
		/// </summary>
		private static void LoadLangElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			string val;
			string valEastAsia;
			string valBidi;
			WordProcessingMLMain.ReadLangElement( partManager, out val, out valEastAsia, out valBidi );
			characterSettings.LanguageSettings = new LanguageSettings() { Language = val, EastAsia = valEastAsia, ComplexScript = valBidi };
		}

		#endregion // LoadLangElement

		#region LoadLeftElement

		/// <summary>
		/// Reads a left border into the open paragraph border settings as the Start side, flagged
		/// as not a table cell border. When no pBdr is open and the document uses Strict
		/// conformance, the element is passed to LoadStartElement with element-name checking off,
		/// so it can fill a table border or cell margin instead.
		/// </summary>
		private static void LoadLeftElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphBorderSettings paragraphBorderSettings = partManager.ContextStack.Get<ParagraphBorderSettings>();
			if ( paragraphBorderSettings == null )
			{
				if ( partManager.DocumentManager.Conformance == WP::ST_ConformanceClass.Strict )
					RichTextCommonPartHelpers.LoadStartElement( partManager, false );
			}
			else
			{
				WPML::ST_Border val;
				WP::ST_HexColor? color;
				WPML::ST_ThemeColor? themeColor;
				WP::ST_UcharHexNumber? shadow;
				WP::ST_UcharHexNumber? frame;
				WP::ST_EighthPointMeasure? sz;
				WP::ST_PointMeasure? space;
				bool? shadow2;
				bool? frame2;
				WordProcessingMLMain.ReadLeftElement( partManager, out val, out color, out themeColor, out shadow, out frame, out sz, out space, out shadow2, out frame2 );
				
				bool valIsNil;
				paragraphBorderSettings.Left = RichTextCommonPartHelpers.ParseBorderValues( partManager, new BorderInfo( BorderSide.Start, false, TableCellBorderResolutionFlags.None ), val, color, themeColor, shadow, frame, sz, space, out valIsNil );
			}
		}

		#endregion // LoadLeftElement

		#region LoadMirrorIndentsElement

		/// <summary>
		/// Copies the mirrorIndents flag onto the open paragraph settings; without them the element
		/// is not read.
		/// </summary>
		private static void LoadMirrorIndentsElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadMirrorIndentsElement( partManager, out val );
			paragraphSettings.MirrorIndents = val;
		}

		#endregion // LoadMirrorIndentsElement

		#region LoadNoProofElement

		/// <summary>
		/// Stores the noProof flag as SuppressProofing on the open character settings.
		/// </summary>
		private static void LoadNoProofElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadNoProofElement( partManager, out val );
			characterSettings.SuppressProofing = val;
		}

		#endregion // LoadNoProofElement

		#region LoadNoWrapElement

		/// <summary>
		/// The element states that the cell must not wrap, so Wrap receives the inverse: a true
		/// noWrap gives Wrap false.
		/// </summary>
		private static void LoadNoWrapElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			TableCellSettingsBase tableCellSettings = partManager.ContextStack.Get<TableCellSettingsBase>();
			if ( tableCellSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadNoWrapElement( partManager, out val );
			tableCellSettings.Wrap = !val;
		}

		#endregion // LoadNoWrapElement

		#region LoadNumIdElement

		/// <summary>
		/// Resolves a numbering id. The value is read before any context check, so the element is
		/// consumed even when nothing takes it. Inside a list style, the id selects a list wrapper
		/// whose template becomes the style's template, and an id with no wrapper leaves the
		/// template unchanged. Otherwise the open paragraph settings get the list id that the
		/// document manager maps the number to.
		/// </summary>
		private static void LoadNumIdElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			WP::ST_DecimalNumber val;
			WordProcessingMLMain.ReadNumIdElement( partManager, out val );

			var documentManager = RichTextCommonPartHelpers.GetWordDocumentManager( partManager );
			ListStyle listStyle = partManager.ContextStack.Get<ListStyle>();
			if ( listStyle != null )
			{
				// The decimal number is cast to int for this lookup and for GetListId below.
				var listWrapper = documentManager.GetListWrapper( (int)val );
				if ( listWrapper != null )
					listStyle.Template = listWrapper.ListTemplateWrapper.ListTemplate;
			}
			else
			{
				ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
				if ( paragraphSettings != null )
					paragraphSettings.ListId = documentManager.GetListId( (int)val );
			}
		}

		#endregion // LoadNumIdElement

		#region LoadNumPrElement

		private static void LoadNumPrElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
		}

		#endregion // LoadNumPrElement

		#region LoadOutlineElement

		/// <summary>
		/// Stores the outline flag on the open character settings.
		/// </summary>
		private static void LoadOutlineElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadOutlineElement( partManager, out val );
			characterSettings.Outline = val;
		}

		#endregion // LoadOutlineElement

		#region LoadOverflowPunctElement

		/// <summary>
		/// Stores the overflowPunct flag as OverflowPunctuation on the open paragraph settings.
		/// </summary>
		private static void LoadOverflowPunctElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadOverflowPunctElement( partManager, out val );
			paragraphSettings.OverflowPunctuation = val;
		}

		#endregion // LoadOverflowPunctElement

		#region LoadPageBreakBeforeElement

		/// <summary>
		/// Stores the pageBreakBefore flag as StartOnNextPage on the open paragraph settings.
		/// </summary>
		private static void LoadPageBreakBeforeElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadPageBreakBeforeElement( partManager, out val );
			paragraphSettings.StartOnNextPage = val;
		}

		#endregion // LoadPageBreakBeforeElement

		#region LoadPBdrElement

		/// <summary>
		/// Starts a pBdr element. A fresh ParagraphBorderSettings is pushed onto the context stack
		/// so the left and right handlers that follow can find it. It is attached to the paragraph
		/// at once, replacing any borders already there. Nothing is pushed when no paragraph
		/// settings are open.
		/// </summary>
		private static void LoadPBdrElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			ParagraphBorderSettings paragraphBorderSettings = new ParagraphBorderSettings();
			partManager.ContextStack.Push( paragraphBorderSettings );

			paragraphSettings.Borders = paragraphBorderSettings;
		}

		#endregion // LoadPBdrElement

		#region LoadPositionElement

		/// <summary>
		/// Stores the vertical offset in twips from a signed half-point measure, so a position of
		/// -6 half-points becomes -60 twips.
		/// </summary>
		private static void LoadPositionElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			WP::ST_SignedHpsMeasure position;
			WordProcessingMLMain.ReadPositionElement( partManager, out position );
			characterSettings.VerticalOffset = new Extent( position.GetTwips(), ExtentUnitType.Twips );
		}

		#endregion // LoadPositionElement

		#region LoadPPrElement

		/// <summary>
		/// Starts a pPr element. Inside a list style, nothing is created or pushed. Otherwise a new
		/// ParagraphSettings is pushed for the child handlers and attached right away: to the
		/// nearest IParagraphSettingsOwner or, when there is none, to the whole-table area of an
		/// open table style. LoadPPrEndElement may later swap or clear this reference.
		/// </summary>
		private static void LoadPPrElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ListStyle listStyle = partManager.ContextStack.Get<ListStyle>();
			if ( listStyle != null )
				return;

			ParagraphSettings paragraphSettings = new ParagraphSettings();
			partManager.ContextStack.Push( paragraphSettings );

			IParagraphSettingsOwner paragraphSettingsOwner = partManager.ContextStack.Get<IParagraphSettingsOwner>();
			if ( paragraphSettingsOwner != null )
				paragraphSettingsOwner.ParagraphSettings = paragraphSettings;
			else
			{
				TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
				if ( tableStyle != null )
				{
					// GetAreaSettingsAllocated supplies the whole-table area, which the end
					// handler compares with the singleton value once the settings are complete.
					TableAreaSettings tableAreaSettings = tableStyle.GetAreaSettingsAllocated( TableArea.WholeTable );
					tableAreaSettings.ParagraphSettings = paragraphSettings;
				}
			}
		}

		#endregion // LoadPPrElement

		#region LoadPPrEndElement

		/// <summary>
		/// Finishes a pPr element by normalising the settings that LoadPPrElement attached.
		/// Settings equal by value to the RichTextSingleton instance become null, so the owner
		/// holds no empty object. Other settings are interned through SharedParagraphSettingsMap:
		/// the first instance with given values is stored as its own key and value, and later equal
		/// instances are swapped for it. When the outcome is the instance already attached,
		/// including when there is no map, the method returns because the owner needs no update.
		/// </summary>
		private static void LoadPPrEndElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			ParagraphSettings newParagraphSettings = paragraphSettings;

			if ( RichTextObjectEqualityComparer<ParagraphSettings>.Instance.Equals( paragraphSettings, RichTextSingleton<ParagraphSettings>.Instance ) )
				newParagraphSettings = null;
			else
			{
				RichTextDocumentPartManager docManager = partManager as RichTextDocumentPartManager;
				Dictionary<ParagraphSettings, ParagraphSettings> map = docManager != null ? docManager.SharedParagraphSettingsMap : null;
				if ( map != null )
				{
					// TryGetValue sets its out argument to null on a miss, so the next line
					// restores the read instance before it is added as the canonical entry.
					if ( !map.TryGetValue( newParagraphSettings, out newParagraphSettings ) )
					{
						newParagraphSettings = paragraphSettings;
						map.Add( paragraphSettings, paragraphSettings );
					}
				}

				if ( newParagraphSettings == paragraphSettings )
					return;
			}

			// Reached only with null or with a different shared instance; the owner lookup follows
			// the same order as in LoadPPrElement, so the reference set there is overwritten.
			IParagraphSettingsOwner paragraphSettingsOwner = partManager.ContextStack.Get<IParagraphSettingsOwner>();
			if ( paragraphSettingsOwner != null )
				paragraphSettingsOwner.ParagraphSettings = newParagraphSettings;
			else
			{
				TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
				if ( tableStyle != null )
				{
					TableAreaSettings tableAreaSettings = tableStyle.GetAreaSettingsAllocated( TableArea.WholeTable );
					tableAreaSettings.ParagraphSettings = newParagraphSettings;
					// After the paragraph settings are cleared or swapped, the whole-table area
					// may now equal the singleton value; it is then removed from the style's
					// area-specific settings so that no empty area is kept.
					if ( RichTextObjectEqualityComparer<TableAreaSettings>.Instance.Equals( tableAreaSettings, RichTextSingleton<TableAreaSettings>.Instance ) )
						tableStyle.GetAreaSpecificSettingsAllocated().SetAreaSettings( TableArea.WholeTable, null );
				}
			}
		}

		#endregion // LoadPPrEndElement

		#region LoadRFontsElement

		/// <summary>
		/// Replaces the fonts of the open character settings with a new FontSettings built from the
		/// rFonts attributes. Each of the four script slots pairs an explicit font name with its
		/// theme font through CreateFont, with bidi feeding ComplexScript and hAnsi feeding
		/// HighAnsi. The hint is converted separately.
		/// </summary>
		private static void LoadRFontsElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			WPML::ST_Hint? hint;
			string ascii, hAnsi, eastAsia, bidi;
			WPML::ST_Theme? asciiTheme;
			WPML::ST_Theme? hAnsiTheme;
			WPML::ST_Theme? eastAsiaTheme;
			WPML::ST_Theme? bidiTheme;
			WordProcessingMLMain.ReadRFontsElement( partManager, out hint, out ascii, out hAnsi, out eastAsia, out bidi, out asciiTheme, out hAnsiTheme, out eastAsiaTheme, out bidiTheme );

			FontSettings newFontSettings;
			characterSettings.FontSettings = newFontSettings = new FontSettings();

			newFontSettings.Ascii = RichTextCommonPartHelpers.CreateFont( ascii, asciiTheme );
			newFontSettings.ComplexScript = RichTextCommonPartHelpers.CreateFont( bidi, bidiTheme );
			newFontSettings.EastAsia = RichTextCommonPartHelpers.CreateFont( eastAsia, eastAsiaTheme );
			newFontSettings.HighAnsi = RichTextCommonPartHelpers.CreateFont( hAnsi, hAnsiTheme );
			newFontSettings.Hint = DocXUtilities.ToFontUsageHint( hint );
		}

		#endregion // LoadRFontsElement

		#region LoadRightElement

		/// <summary>
		/// Mirror of LoadLeftElement for the End side: it reads a right border into the open
		/// paragraph border settings. With no pBdr open under Strict conformance, it forwards to
		/// LoadEndElement without name checking.
		/// </summary>
		private static void LoadRightElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphBorderSettings paragraphBorderSettings = partManager.ContextStack.Get<ParagraphBorderSettings>();
			if ( paragraphBorderSettings == null )
			{
				if ( partManager.DocumentManager.Conformance == WP::ST_ConformanceClass.Strict )
					RichTextCommonPartHelpers.LoadEndElement( partManager, false );
			}
			else
			{

				WPML::ST_Border val;
				WP::ST_HexColor? color;
				WPML::ST_ThemeColor? themeColor;
				WP::ST_UcharHexNumber? shadow;
				WP::ST_UcharHexNumber? frame;
				WP::ST_EighthPointMeasure? sz;
				WP::ST_PointMeasure? space;
				bool? shadow2;
				bool? frame2;
				WordProcessingMLMain.ReadRightElement( partManager, out val, out color, out themeColor, out shadow, out frame, out sz, out space, out shadow2, out frame2 );
				
				bool valIsNil;
				paragraphBorderSettings.Right = RichTextCommonPartHelpers.ParseBorderValues( partManager, new BorderInfo( BorderSide.End, false, TableCellBorderResolutionFlags.None ), val, color, themeColor, shadow, frame, sz, space, out valIsNil );
			}
		}

		#endregion // LoadRightElement

		#region LoadRPrElement

		/// <summary>
		/// Starts an rPr element. Unlike the pPr handler, it pushes a new CharacterSettings in
		/// every context, including inside a list style. The settings go to the nearest
		/// ICharacterSettingsOwner, else to the whole-table area of an open table style. Else, when
		/// paragraph settings are open, they go to the paragraph node's MarkSettings, matching an
		/// rPr nested in a pPr.
		/// </summary>
		private static void LoadRPrElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = new CharacterSettings();
			partManager.ContextStack.Push( characterSettings );

			ICharacterSettingsOwner characterSettingsOwner = partManager.ContextStack.Get<ICharacterSettingsOwner>();
			if ( characterSettingsOwner != null )
				characterSettingsOwner.CharacterSettings = characterSettings;
			else
			{
				TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
				if ( tableStyle != null )
				{
					TableAreaSettings tableAreaSettings = tableStyle.GetAreaSettingsAllocated( TableArea.WholeTable );
					tableAreaSettings.CharacterSettings = characterSettings;
				}
				else if ( partManager.ContextStack.Get<ParagraphSettings>() != null )
				{
					ParagraphNode paragraphNode = partManager.ContextStack.Get<ParagraphNode>();
					if ( paragraphNode != null )
						paragraphNode.MarkSettings = characterSettings;
				}
			}
		}

		#endregion // LoadRPrElement

		#region LoadRPrEndElement

		/// <summary>
		/// Finishes an rPr element with the same normalisation as LoadPPrEndElement, using
		/// SharedCharacterSettingsMap. Values equal to the RichTextSingleton instance become null,
		/// and others are replaced by the first equal instance seen. Only the owner and table style
		/// targets are updated here; a MarkSettings reference set by LoadRPrElement is not
		/// revisited.
		/// </summary>
		private static void LoadRPrEndElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			CharacterSettings newCharacterSettings = characterSettings;

			if ( RichTextObjectEqualityComparer<CharacterSettings>.Instance.Equals( characterSettings, RichTextSingleton<CharacterSettings>.Instance ) )
				newCharacterSettings = null;
			else
			{
				RichTextDocumentPartManager docManager = partManager as RichTextDocumentPartManager;
				Dictionary<CharacterSettings, CharacterSettings> map = docManager != null ? docManager.SharedCharacterSettingsMap : null;
				if ( map != null )
				{
					// On a miss TryGetValue leaves the variable null, which is why the read
					// instance is restored before being added as its own canonical value.
					if ( !map.TryGetValue( newCharacterSettings, out newCharacterSettings ) )
					{
						newCharacterSettings = characterSettings;
						map.Add( characterSettings, characterSettings );
					}
				}

				if ( newCharacterSettings == characterSettings )
					return;
			}

			ICharacterSettingsOwner characterSettingsOwner = partManager.ContextStack.Get<ICharacterSettingsOwner>();
			if ( characterSettingsOwner != null )
				characterSettingsOwner.CharacterSettings = newCharacterSettings;
			else
			{
				TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
				if ( tableStyle != null )
				{
					TableAreaSettings tableAreaSettings = tableStyle.GetAreaSettingsAllocated( TableArea.WholeTable );
					tableAreaSettings.CharacterSettings = newCharacterSettings;
					// Clearing or sharing the character settings can leave the whole-table area
					// equal to the singleton value, in which case the area entry is dropped.
					if ( RichTextObjectEqualityComparer<TableAreaSettings>.Instance.Equals( tableAreaSettings, RichTextSingleton<TableAreaSettings>.Instance ) )
						tableStyle.GetAreaSpecificSettingsAllocated().SetAreaSettings( TableArea.WholeTable, null );
				}
			}
		}

		#endregion // LoadRPrEndElement

		#region LoadRtlElement

		/// <summary>
		/// Stores the rtl flag as RightToLeft on the open character settings.
		/// </summary>
		private static void LoadRtlElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadRtlElement( partManager, out val );
			characterSettings.RightToLeft = val;
		}

		#endregion // LoadRtlElement

		#region LoadShadowElement

		/// <summary>
		/// Stores the shadow flag on the open character settings.
		/// </summary>
		private static void LoadShadowElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadShadowElement( partManager, out val );
			characterSettings.Shadow = val;
		}

		#endregion // LoadShadowElement

		#region LoadShdElement

		/// <summary>
		/// Reads a shd element in full before looking for a target, then converts it once through
		/// ParseShadingValues. The resulting Shading goes to the first open target in this order:
		/// character settings, paragraph settings, table-level settings, table cell settings. With
		/// none open, it is discarded.
		/// </summary>
		private static void LoadShdElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			WPML::ST_Shd val;
			WP::ST_HexColor? fill;
			WPML::ST_ThemeColor? themeFill;
			WP::ST_UcharHexNumber? themeFillTint;
			WP::ST_UcharHexNumber? themeFillShade;
			WP::ST_HexColor? color;
			WPML::ST_ThemeColor? themeColor;
			WP::ST_UcharHexNumber? themeColorTint;
			WP::ST_UcharHexNumber? themeColorShade;
			WordProcessingMLMain.ReadShdElement( partManager, out val, out fill, out themeFill, out themeFillTint, out themeFillShade, out color, out themeColor, out themeColorTint, out themeColorShade );
			
			Shading shading = RichTextCommonPartHelpers.ParseShadingValues( partManager, val, fill, themeFill, themeFillTint, themeFillShade, color, themeColor, themeColorTint, themeColorShade );

			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings != null )
				characterSettings.Shading = shading;
			else
			{
				ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
				if ( paragraphSettings != null )
					paragraphSettings.Shading = shading;
				else
				{
					TableLevelSettingsBase tableLevelSettingsBase = partManager.ContextStack.Get<TableLevelSettingsBase>();
					if ( tableLevelSettingsBase != null )
						tableLevelSettingsBase.Shading = shading;
					else
					{
						TableCellSettingsBase tableCellSettingsBase = partManager.ContextStack.Get<TableCellSettingsBase>();
						if ( tableCellSettingsBase != null )
							tableCellSettingsBase.Shading = shading;
					}
				}
			}
		}

		#endregion // LoadShdElement

		#region LoadSmallCapsElement

		/// <summary>
		/// Stores the smallCaps flag on the open character settings.
		/// </summary>
		private static void LoadSmallCapsElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadSmallCapsElement( partManager, out val );
			characterSettings.SmallCaps = val;
		}

		#endregion // LoadSmallCapsElement

		#region LoadSnapToGridElement

		/// <summary>
		/// The flag is read before any lookup, then given to the character settings when they are
		/// open, else to the paragraph settings; both types carry their own SnapToGrid.
		/// </summary>
		private static void LoadSnapToGridElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			bool val;
			WordProcessingMLMain.ReadSnapToGridElement( partManager, out val );
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings != null )
				characterSettings.SnapToGrid = val;
			else
			{
				ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
				if ( paragraphSettings != null )
					paragraphSettings.SnapToGrid = val;
			}
		}

		#endregion // LoadSnapToGridElement

		#region LoadSpacingElement

		/// <summary>
		/// The spacing element means different things by context, so the ReadSpacingElement
		/// overload depends on the target found. Under character settings, it is one signed twips
		/// value converted by ToExtent. Under paragraph settings, it carries before, after and line
		/// values. With neither open, nothing is read.
		/// </summary>
		private static void LoadSpacingElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings != null )
			{
				WP::ST_SignedTwipsMeasure spacing;
				WordProcessingMLMain.ReadSpacingElement( partManager, out spacing );
				characterSettings.Spacing = DocXUtilities.ToExtent( spacing );
			}
			else
			{
				ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
				if ( paragraphSettings != null )
				{
					WP::ST_TwipsMeasure? before;
					WP::ST_DecimalNumber? beforeLines;
					bool? beforeAutospacing;
					WP::ST_TwipsMeasure? after;
					WP::ST_DecimalNumber? afterLines;
					bool? afterAutospacing;
					WP::ST_SignedTwipsMeasure? line;
					WPML::ST_LineSpacingRule? lineRule;
					WordProcessingMLMain.ReadSpacingElement( partManager, out before, out beforeLines, out beforeAutospacing, out after, out afterLines, out afterAutospacing, out line, out lineRule );

					// A new ParagraphSpacingSettings replaces any earlier spacing on the
					// paragraph. Before and after are each parsed from their twips value, line
					// count and autospacing flag together, and line spacing comes from the line
					// value and its rule.
					ParagraphSpacingSettings paragraphSpacingSettings = new ParagraphSpacingSettings();
					paragraphSpacingSettings.AfterParagraph = ParseParagraphVerticalSpacingValues( after, afterLines, afterAutospacing );
					paragraphSpacingSettings.BeforeParagraph = ParseParagraphVerticalSpacingValues( before, beforeLines, beforeAutospacing );
					paragraphSpacingSettings.LineSpacing = ParseLineSpacingValues( line, lineRule );

					paragraphSettings.Spacing = paragraphSpacingSettings;
				}
			}
		}

		#endregion // LoadSpacingElement

		#region LoadStartElement

		/// <summary>
		/// Entry for a start element met under its own name, so the reader checks the element name.
		/// </summary>
		private static void LoadStartElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			LoadStartElement( partManager, true );
		}

		/// <summary>
		/// Fills a start side in table context. Open table border settings take precedence: the
		/// border is read and stored as Start, marked as a cell border when a TableCellNode is
		/// open. Otherwise an open TableCellMargins receives the start margin from the width and
		/// its type. verifyElementName is false when LoadLeftElement forwards a left element under
		/// Strict conformance.
		/// </summary>
		private static void LoadStartElement( WP::PartManagers.XmlPartManagerBase partManager, bool verifyElementName )
		{
			TableBorderSettingsBase tableBorderSettingsBase = partManager.ContextStack.Get<TableBorderSettingsBase>();
			if ( tableBorderSettingsBase != null )
			{
				bool isTableCell = partManager.ContextStack.Get<TableCellNode>() != null;

				WPML::ST_Border val;
				WP::ST_HexColor? color;
				WPML::ST_ThemeColor? themeColor;
				WP::ST_UcharHexNumber? shadow;
				WP::ST_UcharHexNumber? frame;
				WP::ST_EighthPointMeasure? sz;
				WP::ST_PointMeasure? space;
				bool? shadow2;
				bool? frame2;
				WordProcessingMLMain.ReadStartElement( partManager, out val, out color, out themeColor, out shadow, out frame, out sz, out space, out shadow2, out frame2, verifyElementName );

				bool valIsNil;
				tableBorderSettingsBase.Start = RichTextCommonPartHelpers.ParseBorderValues( partManager, new BorderInfo( BorderSide.Start, isTableCell, TableCellBorderResolutionFlags.None ), val, color, themeColor, shadow, frame, sz, space, out valIsNil );
			
				// A nil border on a cell adds SpecificBordersInEffect to the cell settings. The OR
				// keeps flags already set, and with no TableCellSettings open nothing is flagged.
				if ( isTableCell && valIsNil )
				{
					TableCellSettings cellSettings = partManager.ContextStack.Get<TableCellSettings>();
					if ( cellSettings == null )
						return;

					cellSettings.BorderResolutionFlags |= TableCellBorderResolutionFlags.SpecificBordersInEffect;
				}
			}
			else
			{
				TableCellMargins tableCellMargins = partManager.ContextStack.Get<TableCellMargins>();
				if ( tableCellMargins != null )
				{
					WP::ST_MeasurementOrPercent w;
					WPML::ST_TblWidth type;
					WordProcessingMLMain.ReadStartElement( partManager, out w, out type, verifyElementName );
					// The width and its type are combined into one Extent by
					// ParseTableExtentValuesAsExtent.
					tableCellMargins.Start = RichTextCommonPartHelpers.ParseTableExtentValuesAsExtent( w, type );
				}
			}
		}

		#endregion // LoadStartElement

		#region LoadStrikeElement

		/// <summary>
		/// Stores the strike flag as StrikeThrough on the open character settings.
		/// </summary>
		private static void LoadStrikeElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadStrikeElement( partManager, out val );
			characterSettings.StrikeThrough = val;
		}

		#endregion // LoadStrikeElement

		#region LoadSuppressAutoHyphensElement

		/// <summary>
		/// Stores the suppressAutoHyphens flag on the open paragraph settings.
		/// </summary>
		private static void LoadSuppressAutoHyphensElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadSuppressAutoHyphensElement( partManager, out val );
			paragraphSettings.SuppressAutoHyphens = val;
		}

		#endregion // LoadSuppressAutoHyphensElement

		#region LoadSuppressLineNumbersElement

		/// <summary>
		/// Stores the suppressLineNumbers flag on the open paragraph settings.
		/// </summary>
		private static void LoadSuppressLineNumbersElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadSuppressLineNumbersElement( partManager, out val );
			paragraphSettings.SuppressLineNumbers = val;
		}

		#endregion // LoadSuppressLineNumbersElement

		#region LoadSuppressOverlapElement

		/// <summary>
		/// Stores the suppressOverlap flag on the open paragraph settings.
		/// </summary>
		private static void LoadSuppressOverlapElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			bool val;
			WordProcessingMLMain.ReadSuppressOverlapElement( partManager, out val );
			paragraphSettings.SuppressOverlap = val;
		}

		#endregion // LoadSuppressOverlapElement

		#region LoadSzCsElement

		/// <summary>
		/// Stores the complex script font size, converted from half-points to twips in the same way
		/// as the kern and sz values.
		/// </summary>
		private static void LoadSzCsElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			WP::ST_HpsMeasure complexScriptFontSize;
			WordProcessingMLMain.ReadSzCsElement( partManager, out complexScriptFontSize );
			characterSettings.ComplexScriptFontSize = new Extent( complexScriptFontSize.GetTwips(), ExtentUnitType.Twips );
		}

		#endregion // LoadSzCsElement

		#region LoadSzElement

		/// <summary>
		/// Stores the font size in twips; a sz of 22 half-points, which is 11 pt, becomes 220
		/// twips.
		/// </summary>
		private static void LoadSzElement( WP::PartManagers.XmlPartManagerBase partManager )
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			WP::ST_HpsMeasure fontSize;
			WordProcessingMLMain.ReadSzElement( partManager, out fontSize );
			characterSettings.FontSize = new Extent( fontSize.GetTwips(), ExtentUnitType.Twips );
		}

		#endregion // LoadSzElement


		#endregion // Private Methods

	}
}
