/*
 * Loads and saves the styles part of a Word package for the rich-text document model. One shared
 * instance registers a load callback for each element name in its constructor. While loading, each
 * callback finds its target on the part manager's context stack: the current style, the document
 * settings, table area settings or cell borders. It fills that target from the element just read,
 * and some callbacks push a new object for child elements to attach to. Saving writes the styles
 * root, then docDefaults from the document settings, then each style in the document root's
 * collection, closing every opened element with WriteEndElement in nesting order.
 */
using System.Linq;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;
using Synetors.Documents.Word;

using WordNamespace = Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	/// <summary>
	/// Sealed and built only through a private constructor, so Instance is the only object of this
	/// type and its callback table is built exactly once.
	/// </summary>
	internal sealed class RichTextStylesPartManager : StylesPartManager
	{
		#region Static Members

		public static readonly RichTextStylesPartManager Instance = new RichTextStylesPartManager();

		#endregion Static Members

		#region Constructors

		/// <summary>
		/// Each registration ties a Word element name to a static callback that runs when that
		/// element is loaded, so the handlers keep no per-load state in fields and rely entirely on
		/// the context stack.
		/// </summary>
		private RichTextStylesPartManager()
		{
			this.RegisterOnElementLoadedCallback( WordNamespace.Aliases.ElementName, LoadAliasesElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.AutoRedefine.ElementName, LoadAutoRedefineElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.BasedOn.ElementName, LoadBasedOnElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.DocDefaults.ElementName, LoadDocDefaultsElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.Link.ElementName, LoadLinkElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.Locked.ElementName, LoadLockedElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.Name.ElementName, LoadNameElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.Next.ElementName, LoadNextElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.PPrDefault.ElementName, LoadPPrDefaultElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.QFormat.ElementName, LoadQFormatElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.RPrDefault.ElementName, LoadRPrDefaultElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.SemiHidden.ElementName, LoadSemiHiddenElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.Style.ElementName, LoadStyleElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.Styles.ElementName, LoadStylesElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.TblStylePr.ElementName, LoadTblStylePrElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.Tl2br.ElementName, LoadTl2brElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.Tr2bl.ElementName, LoadTr2blElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.UIPriority.ElementName, LoadUIPriorityElement );
			this.RegisterOnElementLoadedCallback( WordNamespace.UnhideWhenUsed.ElementName, LoadUnhideWhenUsedElement );

			// Paragraph, run and table property elements found inside styles and docDefaults are
			// handled by callbacks that RichTextCommonPartHelpers registers on this manager, not
			// by the methods in this class.
			RichTextCommonPartHelpers.RegisterPPrLoadCallbacks( this );
			RichTextCommonPartHelpers.RegisterRPrLoadCallbacks( this );
			RichTextCommonPartHelpers.RegisterTblPrLoadCallbacks( this );
		}

		#endregion Constructors

		#region Properties

		#region Public Properties

		#region WordDocumentManager

		public RichTextWordDocumentManager WordDocumentManager
		{
			get { return GetWordDocumentManager( this ); }
		}

		#endregion WordDocumentManager

		#endregion Public Properties

		#region Private Properties

		/// <summary>
		/// Static so the static load callbacks, which receive only an XmlPartManagerBase, can reach
		/// the rich-text document manager; the cast throws if the part manager belongs to a
		/// different document manager type.
		/// </summary>
		private static RichTextWordDocumentManager GetWordDocumentManager( XmlPartManagerBase partManager )
		{
			return (RichTextWordDocumentManager)partManager.DocumentManager;
		}

		#endregion Private Properties

		#endregion Properties

		#region Methods

		#region Protected

		#region SaveCore

		/// <summary>
		/// Output order is the styles root, an optional docDefaults block, then one style element
		/// per entry in DocumentRootNode.Styles; the final WriteEndElement closes the styles root
		/// opened first.
		/// </summary>
		protected override Synetors.Documents.Core.WorkItem SaveCore( object context )
		{
			WordNamespace.WriteStylesElement( this );

			DocumentRootNode docRoot = this.WordDocumentManager.DocumentRootNode;

			DocumentSettings docSettings = docRoot.Settings;
			if ( docSettings != null )
			{
				// docDefaults is written only when at least one default is set, so a Settings
				// object with neither default produces no empty element; rPrDefault is always
				// written before pPrDefault.
				if ( docSettings.DefaultCharacterSettings != null ||
					docSettings.DefaultParagraphSettings != null )
				{
					WordNamespace.WriteDocDefaultsElement( this );

					if ( docSettings.DefaultCharacterSettings != null )
					{
						WordNamespace.WriteRPrDefaultElement( this );

						this.SaveCharacterSettings( docSettings.DefaultCharacterSettings, null );

						this.XmlWriteManager.WriteEndElement();
					}

					if ( docSettings.DefaultParagraphSettings != null )
					{
						WordNamespace.WritePPrDefaultElement( this );

						this.SaveParagraphSettings( docSettings.DefaultParagraphSettings, null, null, true );

						this.XmlWriteManager.WriteEndElement();
					}

					this.XmlWriteManager.WriteEndElement();
				}
			}

			foreach ( var style in docRoot.Styles )
				SaveStyle( style );

			this.XmlWriteManager.WriteEndElement();

			return null;
		}

		#endregion SaveCore

		#endregion Protected

		#region Private

		#region LoadElement Callbacks

		#region LoadAliasesElement

		/// <summary>
		/// Style-level callbacks take the nearest RichTextStyleBase from the context stack; when
		/// the element appears where no style has been pushed, Get returns null and the element is
		/// skipped.
		/// </summary>
		private static void LoadAliasesElement( XmlPartManagerBase partManager )
		{
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if ( style == null )
				return;

			string value;
			WordNamespace.ReadAliasesElement( partManager, out value );
			style.Aliases = value;
		}

		#endregion LoadAliasesElement

		#region LoadAutoRedefineElement

		private static void LoadAutoRedefineElement( XmlPartManagerBase partManager )
		{
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if ( style == null )
				return;

			bool value;
			WordNamespace.ReadAutoRedefineElement( partManager, out value );
			style.AutoRedefine = value;
		}

		#endregion LoadAutoRedefineElement

		#region LoadBasedOnElement

		private static void LoadBasedOnElement( XmlPartManagerBase partManager )
		{
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if ( style == null )
				return;

			string value;
			WordNamespace.ReadBasedOnElement( partManager, out value );
			style.BasedOn = value;
		}

		#endregion LoadBasedOnElement

		#region LoadDocDefaultsElement

		private static void LoadDocDefaultsElement( XmlPartManagerBase partManager )
		{
			// Only styles reached from a part with the main-document content type are loaded; for
			// any other parent part an ignore marker is pushed so the children of docDefaults are
			// skipped.
			Core.Packaging.IPackagePart part = partManager.DocumentManager.ParentPartStack.Peek();
			
			if ( part.ContentType != "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml" )
			{
				partManager.ContextStack.Push( Synetors.Documents.OfficeOpenXml.Core.IgnoreChildrenMarker.Instance );
				return;
			}

			var docRoot = GetWordDocumentManager( partManager ).DocumentRootNode;

			// Existing Settings are reused so earlier values survive; pushing them makes
			// DocumentSettings the target that the pPrDefault and rPrDefault callbacks look up.
			if ( docRoot.Settings == null )
				docRoot.Settings = new DocumentSettings();

			partManager.ContextStack.Push( docRoot.Settings );
		}

		#endregion LoadDocDefaultsElement

		#region LoadLinkElement

		private static void LoadLinkElement( XmlPartManagerBase partManager )
		{
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if ( style == null )
				return;

			string value;
			WordNamespace.ReadLinkElement( partManager, out value );
			style.LinkedStyle = value;
		}

		#endregion LoadLinkElement

		#region LoadLockedElement

		private static void LoadLockedElement( XmlPartManagerBase partManager )
		{
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if ( style == null )
				return;

			bool value;
			WordNamespace.ReadLockedElement( partManager, out value );
			style.IsLocked = value;
		}

		#endregion LoadLockedElement

		#region LoadNameElement

		private static void LoadNameElement( XmlPartManagerBase partManager )
		{
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if ( style == null )
				return;

			string value;
			WordNamespace.ReadNameElement( partManager, out value );
			style.Name = value;
		}

		#endregion LoadNameElement

		#region LoadNextElement

		private static void LoadNextElement( XmlPartManagerBase partManager )
		{
			// Only paragraph styles store a next-style id. On a table style the element is logged
			// as unsupported, and on any other style it is silently dropped.
			ParagraphStyle parStyle = partManager.ContextStack.Get<ParagraphStyle>();
			if ( parStyle == null )
			{
				TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
				if ( tableStyle != null )
					Synetors.Documents.Core.Utilities.LogDebuggerError( "Table style next values are currently unsupported.", 40, "Global" );

				return;
			}

			string value;
			WordNamespace.ReadNextElement( partManager, out value );
			parStyle.NextParagraphStyleId = value;
		}

		#endregion LoadNextElement

		#region LoadPPrDefaultElement

		private static void LoadPPrDefaultElement( XmlPartManagerBase partManager )
		{
			// Any DefaultParagraphSettings already present is replaced here, so the 0 pt
			// after-spacing and line spacing of 1 hold unless later pPr content overrides them.
			DocumentSettings docSettings = partManager.ContextStack.Get<DocumentSettings>();
			if ( docSettings == null )
				return;

			// Set some defaults - these will be overridden if the Document Settings element has them included.
			docSettings.DefaultParagraphSettings = new ParagraphSettings()
			{
				Spacing = new ParagraphSpacingSettings()
				{
					AfterParagraph = new ParagraphVerticalSpacing( new Extent( 0, ExtentUnitType.Points ) ),
					LineSpacing = new LineSpacing( 1 )
				}
			};
		}

		#endregion LoadPPrDefaultElement

		#region LoadQFormatElement

		private static void LoadQFormatElement( XmlPartManagerBase partManager )
		{
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if ( style == null )
				return;

			bool value;
			WordNamespace.ReadQFormatElement( partManager, out value );
			style.IsPrimary = value;
		}

		#endregion LoadQFormatElement

		#region LoadRPrDefaultElement

		/// <summary>
		/// Replaces any earlier default character settings with an empty CharacterSettings; unlike
		/// pPrDefault, no built-in values are seeded.
		/// </summary>
		private static void LoadRPrDefaultElement( XmlPartManagerBase partManager )
		{
			DocumentSettings docSettings = partManager.ContextStack.Get<DocumentSettings>();
			if ( docSettings == null )
				return;

			docSettings.DefaultCharacterSettings = new CharacterSettings();
		}

		#endregion LoadRPrDefaultElement

		#region LoadSemiHiddenElement

		private static void LoadSemiHiddenElement( XmlPartManagerBase partManager )
		{
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if ( style == null )
				return;

			bool value;
			WordNamespace.ReadSemiHiddenElement( partManager, out value );

			// semiHidden only moves a style from Normal to SemiHidden; a false value, or a style
			// already marked Hidden, leaves DisplayMode unchanged.
			if ( value && style.DisplayMode == StyleDisplayMode.Normal )
				style.DisplayMode = StyleDisplayMode.SemiHidden;
		}

		#endregion LoadSemiHiddenElement

		#region LoadStyleElement

		/// <summary>
		/// Applies the same parent-part content-type check as docDefaults, so styles reached from
		/// any other part are skipped together with all their children.
		/// </summary>
		private static void LoadStyleElement( XmlPartManagerBase partManager )
		{
			Core.Packaging.IPackagePart part = partManager.DocumentManager.ParentPartStack.Peek();

			if (part.ContentType != "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml")
			{
				partManager.ContextStack.Push(Synetors.Documents.OfficeOpenXml.Core.IgnoreChildrenMarker.Instance);
				return;
			}

			ST_StyleType styleType;
			string id;
			bool isDefault,
				isCustom;

			// Reads the type, id, default and custom attributes in one call; the type selects
			// which style class is created below.
			WordNamespace.ReadStyleElement( partManager, out styleType, out id, out isDefault, out isCustom );

			var docRoot = GetWordDocumentManager( partManager ).DocumentRootNode;
			RichTextStyleBase newStyle;

			switch ( styleType )
			{
				case ST_StyleType.Paragraph:
					newStyle = new ParagraphStyle();
					break;

				case ST_StyleType.Numbering:
					newStyle = new ListStyle();
					break;

				case ST_StyleType.Character:
					newStyle = new CharacterStyle();
					break;

				case ST_StyleType.Table:
					newStyle = new TableStyle();
					break;

				// For an unrecognized style type nothing is created or pushed, so the style's
				// child elements find whatever target the stack already holds.
				default:
					return;
			}

			newStyle.IsCustom = isCustom;
			newStyle.IsDefault = isDefault;
			newStyle.Id = id;

			// The style is added to the document before its children load, so name, basedOn, pPr
			// and the other child callbacks change an object that is already in the collection.
			docRoot.Styles.Add( newStyle );

			partManager.ContextStack.Push( newStyle );
		}

		#endregion LoadStyleElement

		#region LoadStylesElement

		/// <summary>
		/// Registered with no action; the styles root creates nothing and pushes nothing.
		/// </summary>
		private static void LoadStylesElement( XmlPartManagerBase partManager )
		{
		}

		#endregion LoadStylesElement

		#region LoadTblStylePrElement

		/// <summary>
		/// Each tblStylePr creates a new TableAreaSettings and stores it under the area mapped from
		/// its override type. Pushing it lets the nested property callbacks write into that area
		/// rather than into the style as a whole.
		/// </summary>
		private static void LoadTblStylePrElement( XmlPartManagerBase partManager )
		{
			TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
			if ( tableStyle == null )
				return;

			ST_TblStyleOverrideType type;
			WordNamespace.ReadTblStylePrElement( partManager, out type );

			TableAreaSettings areaSettings = new TableAreaSettings();
			tableStyle.GetAreaSpecificSettingsAllocated().SetAreaSettings( type.ToTableArea(), areaSettings );

			partManager.ContextStack.Push( areaSettings );
		}

		#endregion LoadTblStylePrElement

		#region LoadTl2brElement

		private static void LoadTl2brElement( XmlPartManagerBase partManager )
		{
			TableCellBorderSettings cellBorders = partManager.ContextStack.Get<TableCellBorderSettings>();
			if ( cellBorders == null )
				return;

			// isCell is true when a TableCellNode is on the stack, meaning the diagonal border
			// belongs to a cell in the document body rather than to a style's cell properties.
			bool isCell = partManager.ContextStack.Get<TableCellNode>() != null;

			ST_Border val;
			ST_HexColor? color;
			ST_ThemeColor? themeColor;
			ST_UcharHexNumber? themeShade,
				themeTint;
			ST_EighthPointMeasure? width;
			ST_PointMeasure? space;
			bool? shadow;
			bool? frame;

			WordNamespace.ReadTl2brElement( partManager,
				out val, out color, out themeColor, out themeShade,
				out themeTint, out width, out space, out shadow, out frame );

			bool hasOverride;

			// ParseBorderValues builds the diagonal border from the raw attributes with no
			// resolution flags and assigns it to the top-left-to-bottom-right slot, which the
			// model names BottomRightToTopLeft.
			cellBorders.BottomRightToTopLeft = RichTextCommonPartHelpers.ParseBorderValues( partManager,
				new RichTextCommonPartHelpers.BorderInfo( BorderSide.BottomRightToTopLeft, isCell, TableCellBorderResolutionFlags.None ),
				val, color, themeColor,
				themeShade, themeTint, width,
				space, out hasOverride
			);
		}

		#endregion LoadTl2brElement

		#region LoadTr2blElement

		private static void LoadTr2blElement( XmlPartManagerBase partManager )
		{
			TableCellBorderSettings cellBorders = partManager.ContextStack.Get<TableCellBorderSettings>();
			if ( cellBorders == null )
				return;

			bool isCell = partManager.ContextStack.Get<TableCellNode>() != null;

			ST_Border val;
			ST_HexColor? color;
			ST_ThemeColor? themeColor;
			ST_UcharHexNumber? themeShade,
				themeTint;
			ST_EighthPointMeasure? width;
			ST_PointMeasure? space;
			bool? shadow;
			bool? frame;

			WordNamespace.ReadTr2blElement( partManager,
				out val, out color, out themeColor, out themeShade,
				out themeTint, out width, out space, out shadow, out frame );

			bool hasOverride;

			// Mirror of LoadTl2brElement for the other diagonal, stored in BottomLeftToTopRight.
			cellBorders.BottomLeftToTopRight = RichTextCommonPartHelpers.ParseBorderValues( partManager,
				new RichTextCommonPartHelpers.BorderInfo( BorderSide.BottomLeftToTopRight, isCell, TableCellBorderResolutionFlags.None ),
				val, color, themeColor,
				themeShade, themeTint, width,
				space, out hasOverride
			);
		}

		#endregion LoadTr2blElement

		#region LoadUIPriorityElement

		private static void LoadUIPriorityElement( XmlPartManagerBase partManager )
		{
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if ( style == null )
				return;

			ST_DecimalNumber value;
			WordNamespace.ReadUIPriorityElement( partManager, out value );
			// The decimal-number value is cast straight to int and becomes the style's sort
			// priority.
			style.SortPriority = (int)value;
		}

		#endregion LoadUIPriorityElement

		#region LoadUnhideWhenUsedElement

		private static void LoadUnhideWhenUsedElement( XmlPartManagerBase partManager )
		{
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if ( style == null )
				return;

			bool value;
			WordNamespace.ReadUnhideWhenUsedElement( partManager, out value );
			style.UnhideWhenUsed = value;
		}

		#endregion LoadUnhideWhenUsedElement

		#endregion LoadElement Callbacks

		#region SaveStyle

		/// <summary>
		/// The style kind is chosen by the first successful cast, tried in the order paragraph,
		/// character, table, list. A style of any other class writes nothing, not even an empty
		/// style element.
		/// </summary>
		private void SaveStyle( RichTextStyleBase style )
		{
			ParagraphStyle pStyle = style as ParagraphStyle;
			CharacterStyle cStyle = style as CharacterStyle;
			TableStyle tblStyle = style as TableStyle;
			ListStyle lstStyle = style as ListStyle;

			ST_StyleType styleType;
			if ( pStyle != null )
				styleType = ST_StyleType.Paragraph;
			else if ( cStyle != null )
				styleType = ST_StyleType.Character;
			else if ( tblStyle != null )
				styleType = ST_StyleType.Table;
			else if ( lstStyle != null )
				styleType = ST_StyleType.Numbering;
			else
				return;

			WordNamespace.WriteStyleElement( this, styleType, style.Id, style.IsDefault, style.IsCustom );

			// Child elements are written in the sequence the WordprocessingML schema requires for
			// a style: name, aliases, basedOn, next, link, autoRedefine, hidden, uiPriority,
			// semiHidden, unhideWhenUsed, qFormat, locked, then the property blocks. Reordering
			// these blocks would produce out-of-order XML.
			if ( style.Name != null )
			{
				WordNamespace.WriteNameElement( this, style.Name );

				this.XmlWriteManager.WriteEndElement();
			}

			if ( style.Aliases != null )
			{
				WordNamespace.WriteAliasesElement( this, style.Aliases );

				this.XmlWriteManager.WriteEndElement();
			}

			if ( style.BasedOn != null )
			{
				WordNamespace.WriteBasedOnElement( this, style.BasedOn );

				this.XmlWriteManager.WriteEndElement();
			}

			if ( pStyle != null && pStyle.NextParagraphStyleId != null )
			{
				WordNamespace.WriteNextElement( this, pStyle.NextParagraphStyleId );

				this.XmlWriteManager.WriteEndElement();
			}

			if ( style.LinkedStyle != null )
			{
				WordNamespace.WriteLinkElement( this, style.LinkedStyle );

				this.XmlWriteManager.WriteEndElement();
			}

			if ( style.AutoRedefine )
			{
				WordNamespace.WriteAutoRedefineElement( this, true );

				this.XmlWriteManager.WriteEndElement();
			}

			// DisplayMode is written as at most one of hidden or semiHidden; Normal writes
			// neither.
			if ( style.DisplayMode == StyleDisplayMode.Hidden )
			{
				WordNamespace.WriteHiddenElement( this, true );

				this.XmlWriteManager.WriteEndElement();
			}

			// A SortPriority of 0 is treated as unset and omitted, so an explicit uiPriority of 0
			// is not written back out.
			if ( style.SortPriority != 0 )
			{
				WordNamespace.WriteUIPriorityElement( this, (ST_DecimalNumber)style.SortPriority );
				this.XmlWriteManager.WriteEndElement();
			}

			if ( style.DisplayMode == StyleDisplayMode.SemiHidden )
			{
				WordNamespace.WriteSemiHiddenElement( this, true );
				this.XmlWriteManager.WriteEndElement();
			}

			if ( style.UnhideWhenUsed )
			{
				WordNamespace.WriteUnhideWhenUsedElement( this, true );
				this.XmlWriteManager.WriteEndElement();
			}

			if ( style.IsPrimary )
			{
				WordNamespace.WriteQFormatElement( this, true );
				this.XmlWriteManager.WriteEndElement();
			}

			if ( style.IsLocked )
			{
				WordNamespace.WriteLockedElement( this, true );
				this.XmlWriteManager.WriteEndElement();
			}

			if ( pStyle != null )
			{
				// pPr goes before rPr, as the schema requires for paragraph styles.
				this.SaveParagraphSettings( pStyle.ParagraphSettings, null, null, true );
				this.SaveCharacterSettings( pStyle.CharacterSettings, null );
			}
			else if ( cStyle != null )
			{
				this.SaveCharacterSettings( cStyle.CharacterSettings, null );
			}
			else if ( lstStyle != null )
			{
				if ( lstStyle.Template != null )
				{
					// A list style writes no properties of its own. Instead it writes a pPr
					// carrying the NumId of the first list wrapper whose template's StyleLink
					// equals this style's id: for a style with id "A", the first wrapper with
					// StyleLink "A" supplies the number. If no wrapper matches, nothing is
					// written.
					var lstWrapper = this.WordDocumentManager.ListWrappers.Where( l => l.ListTemplateWrapper.StyleLink == lstStyle.Id ).FirstOrDefault();

					if (lstWrapper != null)
						this.SaveParagraphSettings(null, lstWrapper.NumId, null, null);
				}
			}
			else if ( tblStyle != null )
			{
				// The whole-table area is written directly inside the style, with the band sizes,
				// and without a tblStylePr wrapper. Every other area is then written inside its
				// own tblStylePr.
				this.SaveTableAreaSettings( tblStyle, TableArea.WholeTable, false, tblStyle.RowsInBand, tblStyle.ColumnsInBand );

				foreach ( TableArea area in SerializationUtilities.GetEnumValues<TableArea>() )
				{
					if ( area == TableArea.WholeTable )
						continue;

					this.SaveTableAreaSettings( tblStyle, area, true );
				}
			}

			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes one table area's pPr, rPr, tblPr, trPr and tcPr, in that order. Band sizes are
		/// passed only for the whole-table call, so other areas appear only when they have settings
		/// of their own.
		/// </summary>
		private void SaveTableAreaSettings( TableStyle tableStyle, TableArea area, bool shouldWrapInTblStylePrElement = true, int? rowsInBand = null, int? columnsInBand = null )
		{
			TableAreaSettings areaSettings = null;

			if ( tableStyle.AreaSpecificSettings != null )
				areaSettings = tableStyle.AreaSpecificSettings.GetAreaSettings( area );

			// We're not saving anything.
			if ( areaSettings == null && rowsInBand == null && columnsInBand == null)
				return;

			if ( shouldWrapInTblStylePrElement )
				WordNamespace.WriteTblStylePrElement( this, area.ToST_TblStyleOverrideType() );

			// When only band sizes exist, just a tblPr holding them is written, with no paragraph,
			// run, row or cell properties.
			if ( areaSettings == null )
			{
				this.SaveTableSettings( null, null, null, rowsInBand, columnsInBand );
			}
			else
			{
				this.SaveParagraphSettings( areaSettings.ParagraphSettings, null, null, true );
				this.SaveCharacterSettings( areaSettings.CharacterSettings, null );
				this.SaveTableSettings( areaSettings.TableSettings, null, null, rowsInBand, columnsInBand );
				this.SaveTableRowSettings( areaSettings.RowSettings );
				this.SaveTableCellSettings( areaSettings.CellSettings, false );
			}

			// Closes the tblStylePr opened above; the condition must match the opening one or the
			// element nesting breaks.
			if ( shouldWrapInTblStylePrElement )
				this.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveStyle

		#endregion Private

		#endregion Methods
	}
}
