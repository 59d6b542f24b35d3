/*
 * Turns a parsed RTF group tree into the rich text node model: a root node holding a body,
 * paragraphs, runs, text, breaks, images, hyperlinks and nested tables. The base interpreter walks
 * groups and control words and looks each one up by name in two static action maps; every action
 * works on shared "current" state, namely the block owner, paragraph, run owner, run, table and
 * row, plus the character, paragraph and table settings infos. Nodes are created lazily through
 * the Verify chain (run, then paragraph, then the nesting level's tables, then block owner, row
 * and table), and the Close methods finish each node by trimming its settings and dropping empty
 * nodes. A group context saves the settings when a group starts and restores them when it ends,
 * closing any table opened inside it, while a TableInfo stack saves the outer table's state around
 * nested tables. Interpret validates the document group, visits it once and returns the filled
 * root node after closing the last open paragraph.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Model;
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText;
using Synetors.Documents.RichText.Docx;
using Synetors.Documents.RichText.Serialization;


namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Represents the object responsible for converting an RTF document into 
    /// an object model that can be used within controls that support rich text documents.
    /// </summary>
	internal sealed class RichTextDocumentInterpreter : InterpreterBase<RichTextDocumentInterpreter>, ICharacterSettingsInterpreter, IBorderInterpreter, IParagraphSettingsInterpreter, ITableSettingsInterpreter
	{
        #region Constructors

        /// <summary>
        /// Initializes a new instance of RichTextDocumentInterpreter.
        /// </summary>
        public RichTextDocumentInterpreter()
        {

        }

        /// <summary>
		/// Initializes a new instance of RichTextDocumentInterpreter.
		/// </summary>
		/// <param name="associatedDocument">The <see cref="RichTextDocument"/> to associated with.</param>
		public RichTextDocumentInterpreter( RichTextDocument associatedDocument )
		{
			// Each instance owns its own lookup tables and root node. Interpret fills this same
			// root node in place, and the user property builder writes what it reads from a
			// userprops group into _userProperties.
			_associatedDocument = associatedDocument;
			_cellSpansByRow = new Dictionary<TableRowNode, List<TableCellSpan>>();
			_colorTable = new List<ColorInfo>();
			_fontTable = new Dictionary<int, RichTextFont>();
			_listOverrideIdsPendingDefinitions = new Dictionary<ParagraphStyle, int>();
			_listTemplateWrappersById = new Dictionary<int, ListTemplateWrapper>();
			_listWrappersById = new Dictionary<int, ListWrapper>();
			_rootNode = new DocumentRootNode();
			_styleTable = new StyleTable();
			_tableInfoStack = new Stack<TableInfo>();
			_userProperties = new RtfDocumentPropertyCollection();
			_userPropertyBuilder = new RtfUserPropertyBuilder( _userProperties );

		}

		#endregion // Constructors

		#region Type Members

			#region Group Action Map

				#region Members

		/// <summary>
		/// Static, so one map is shared by all instances. Each action receives the interpreter as
		/// its first argument, which keeps per-document state out of the map.
		/// </summary>
		private static readonly Dictionary<string, Action<RichTextDocumentInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();

				#endregion // Members
	
		/// <summary>
		/// Builds the destination-to-action map used by the base dispatcher. Most entries either
		/// hand the group to a dedicated loader together with this interpreter, or call
		/// VisitChildrenOfGroup with an enter callback, an exit callback and a callback that
		/// receives the group's text.
		/// </summary>
		private static Dictionary<string, Action<RichTextDocumentInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<RichTextDocumentInterpreter, IRtfGroup>> actionMap = new Dictionary<string, Action<RichTextDocumentInterpreter, IRtfGroup>>();

			// The background loader reports the colour it finds through OnBackgroundLoaded, which
			// stores it on the root node's settings.
			actionMap[ "background" ] = ( i, g ) => BackgroundInterpreter.LoadBackground( i, g, i.OnBackgroundLoaded );
			actionMap[ "colorschememapping" ] = ( i, g ) => ColorSchemeMappingInterpreter.LoadColorScheme( i, g );
			actionMap[ "colortbl" ] = ( i, g ) => ColorTableInterpreter.LoadColorTable( i, g );
			actionMap[ "field" ] = ( i, g ) => FieldInterpreter.LoadField( i, g );
			actionMap[ "fonttbl" ] = ( i, g ) => FontTableInterpreter.LoadFontTable( i, g );
			// Generator text is appended to _generator because a group's text can arrive in more
			// than one piece.
			actionMap[ "generator" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, s => i._generator += s, true );
			actionMap[ "info" ] = ( i, g ) => DocumentInfoInterpreter.LoadInfo( i, g );
			// List names reach AppendListName, which discards them, so they add nothing to the
			// document.
			actionMap[ "listname" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendListName, true );
			
			// While a listtext or pntext group is visited, _isInListText is true, which stops a \s
			// inside it from changing the paragraph style. The empty text callback drops the
			// group's text, and OnListTextLoaded clears the flag when the group ends.
			Action<RichTextDocumentInterpreter, IRtfGroup> listTextAction = ( i, g ) => i.VisitChildrenOfGroup( g, () => i._isInListText = true, i.OnListTextLoaded, s => { }, true );
			actionMap[ "listtext" ] = listTextAction;
			actionMap[ "pntext" ] = listTextAction;

			// The list tables fill ListWrappersById and ListTemplateWrappersById, which
			// SetListOverrideId later reads when it meets \ls.
			actionMap[ "listoverridetable" ] = ( i, g ) => ListOverrideTableInterpreter.LoadListOverrideTable( i, g );
			actionMap[ "listtable" ] = ( i, g ) => ListTableInterpreter.LoadListTable( i, g );
			// Each IG…NodeId group carries a node id as text, and its callback appends that text
			// to the id of the matching current node.
			actionMap[ "IGBodyNodeId" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendIGBodyNodeId, false );
			actionMap[ "IGBreakNodeId" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendIGBreakNodeId, false );
			actionMap[ "IGHyperlinkNodeId" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendIGHyperlinkNodeId, false );
			actionMap[ "IGParagraphNodeId" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendIGParagraphNodeId, false );
			actionMap[ "IGRootNodeId" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendIGRootNodeId, false );
			actionMap[ "IGRunNodeId" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendIGRunNodeId, false );
			actionMap[ "IGTableCellNodeId" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendIGTableCellNodeId, false );
			actionMap[ "IGTableNodeId" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendIGTableNodeId, false );
			actionMap[ "IGTableRowNodeId" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendIGTableRowNodeId, false );
			actionMap[ "IGTextNodeId" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendIGTextNodeId, false );
			// Children of nesttableprops are dispatched like ordinary content, so the row
			// definition words inside them reach the tag actions.
			actionMap[ "nesttableprops" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, null, true );
			// The content of a nonesttables group is never visited.
			actionMap[ "nonesttables" ] = ( i, g ) => { };
			actionMap[ "pict" ] = ( i, g ) => PictureInterpreter.LoadPicture( i, g, i.OnPictureLoaded );
			// When a shppict group ends, its exit callback sets _lastGroupWasPictureWrapper. A
			// nonshppict group that follows directly is then not visited, so the same picture is
			// not loaded twice. DispatchGroupAction clears the flag after any other group.
			actionMap[ "shppict" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, () => i._lastGroupWasPictureWrapper = true, null, true );
			actionMap[ "nonshppict" ] = ( i, g ) => i.VisitChildrenOfGroupIf( !i._lastGroupWasPictureWrapper, g, null, null, null, true );
			actionMap[ "shp" ] = ( i, g ) => ShapeInterpreter.LoadShape( i, g, i.OnShapeLoaded );
			actionMap[ "stylesheet" ] = ( i, g ) => StyleSheetInterpreter.LoadStyleSheet( i, g );
			actionMap[ "themedata" ] = ( i, g ) => ThemeDataInterpreter.LoadThemeData( i, g );
			// Table-of-contents entry groups are visited inside an unsupported content region.
			// Runs created for their text therefore go through the unsupported path in
			// CreateRunNode, and the region counter lets such groups nest.
			actionMap[ "tc" ] = actionMap[ "tcn" ] = ( i, g ) => i.VisitChildrenOfGroup( g, i.EnterUnsupportedContentRegion, i.ExitUnsupportedContentRegion, null, true );
			actionMap[ "upr" ] = ( i, g ) => i.LoadUnicodeAlternativeChoices( g );
			// User properties bypass the normal dispatch and are read entirely by the builder.
			actionMap[ "userprops" ] = ( i, g ) => i._userPropertyBuilder.VisitGroup( g );

			// These groups only carry formatting words, so their children are dispatched as
			// ordinary content and reach the tag map.
			Action<RichTextDocumentInterpreter, IRtfGroup> visitChildren = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, null, true );
			actionMap["defchp"] = actionMap["defpap"] = actionMap["ltrch"] = actionMap["lfolevel"] = actionMap["rtlch"] = visitChildren;
			
			// Don't process any headers or footers (since the RichTextDocument does not support them).
			actionMap[ "header" ] = actionMap[ "headerf" ] = actionMap[ "headerl" ] = actionMap[ "headerr" ] = actionMap[ "footer" ] = actionMap[ "footerf" ] = actionMap[ "footerl" ] = actionMap[ "footerr" ] = actionMap[ "footnote" ] = ( i, g ) => i.OnUnsupportedContentDetected();

			// Destinations not in the map are left to the base class dispatcher.
			return actionMap;
		}

			#endregion // Group Action Map

			#region Tag Action Map

				#region Members

		/// <summary>
		/// Static and shared like the group map; it is keyed by control word name without the
		/// backslash.
		/// </summary>
		private static readonly Dictionary<string, Action<RichTextDocumentInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

				#endregion // Members
		
		/// <summary>
		/// Builds the control-word-to-action map. The four handler classes register their word sets
		/// first, and any entry assigned after those calls replaces a same-named entry they added.
		/// </summary>
		private static Dictionary<string, Action<RichTextDocumentInterpreter, IRtfTag>> CreateTagActionMap()
		{
			Dictionary<string, Action<RichTextDocumentInterpreter, IRtfTag>> actionMap = new Dictionary<string, Action<RichTextDocumentInterpreter, IRtfTag>>();

			BorderHandler.RegisterTagActions( actionMap );
			CharacterSettingsHandler.RegisterTagActions( actionMap );
			ParagraphSettingsHandler.RegisterTagActions( actionMap );
			TableSettingsHandler.RegisterTagActions( actionMap );

			// \pard resets paragraph settings to defaults, and \trowd starts the definition of a
			// new table row.
			actionMap[ "pard" ] = ( i, t ) => i.ResetParagraphSettingsInDocument();
			actionMap[ "trowd" ] = ( i, t ) => i.ResetTableRowSettingsInDocument();

			// Every special character goes through InsertSpecialChar, which feeds a literal string
			// to OnTextEncountered so it lands in the current run like ordinary text.
			actionMap[ "bullet" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.Bullet );
			// \cs selects a character style by its stylesheet number; SetCharacterStyleId turns
			// that number into a style id.
			actionMap[ "cs" ] = ( i, t ) => i.SetCharacterStyleId( t.ValueAsNumber );
			actionMap[ "column" ] = ( i, t ) => i.InsertBreak( RtfVisualBreakKind.Column );
			// As a control word, \defchp stores the current character settings object as the
			// document default. Passing true first closes a run that already holds content.
			actionMap[ "defchp" ] = ( i, t ) => SerializationUtilities.GetSettingsAllocated( i._rootNode ).DefaultCharacterSettings = i.GetCurrentCharacterSettingsAllocated( true );
			// \deff gives the font id that every Default…Font property falls back to when its own
			// id was not given.
			actionMap[ "deff" ] = ( i, t ) => i._defaultFontId = t.ValueAsNumber;
			actionMap[ "adeff" ] = ( i, t ) => i._defaultComplexScriptFontId = t.ValueAsNumber;
			actionMap[ "deflang" ] = ( i, t ) => i._defaultLanguageId = t.ValueAsNumber;
			actionMap[ "adeflang" ] = ( i, t ) => i._defaultLanguageIdComplexScript = t.ValueAsNumber;
			actionMap[ "deflangfe" ] = ( i, t ) => i._defaultLanguageIdEastAsia = t.ValueAsNumber;
			// \defpap stores the current paragraph settings object as the document's default
			// paragraph settings.
			actionMap[ "defpap" ] = ( i, t ) => SerializationUtilities.GetSettingsAllocated( i._rootNode ).DefaultParagraphSettings = i.GetCurrentParagraphSettingsAllocated();
			actionMap[ "stshfloch" ] = ( i, t ) => i._defaultStyleSheetAsciiFontId = t.ValueAsNumber;
			actionMap[ "stshfbi" ] = ( i, t ) => i._defaultStyleSheetComplexScriptFontId = t.ValueAsNumber;
			actionMap[ "stshfdbch" ] = ( i, t ) => i._defaultStyleSheetEastAsiaFontId = t.ValueAsNumber;
			actionMap[ "stshfhich" ] = ( i, t ) => i._defaultStyleSheetHighAnsiFontId = t.ValueAsNumber;
			// The \deftab value is taken as twips; for example \deftab720 becomes an Extent of 720
			// twips.
			actionMap[ "deftab" ] = ( i, t ) => SerializationUtilities.GetSettingsAllocated( i._rootNode ).DefaultTabStop = new Extent( t.ValueAsNumber, ExtentUnitType.Twip );
			actionMap[ "emdash" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.EmDash );
			actionMap[ "emspace" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.EmSpace );
			// The code page number is cast to ushort before it is stored in the nullable field.
			actionMap[ "ansicpg" ] = ( i, t ) => i._defaultAnsiCodePage = (ushort)t.ValueAsNumber;
			actionMap[ "endash" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.EnDash );
			actionMap[ "enspace" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.EnSpace );
			actionMap[ "-" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.OptionalHyphen );
			actionMap[ "ldblquote" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.LeftDoubleQuote );
			actionMap[ "lquote" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.LeftSingleQuote );
			actionMap[ "line" ] = ( i, t ) => i.InsertBreak( RtfVisualBreakKind.Line );
			// \lbr converts its numeric parameter into a clear mode through RtfUtilities, while a
			// plain \line always uses LineBreakClearMode.None.
			actionMap[ "lbr" ] = ( i, t ) => i.InsertBreak(RtfVisualBreakKind.Line, RtfUtilities.ToLineBreakClearMode(t.ValueAsNumber));
			// \ls refers to a list override; the id is resolved through ListWrappersById.
			actionMap[ "ls" ] = ( i, t ) => i.SetListOverrideId( t.ValueAsNumber );
			actionMap[ "page" ] = ( i, t ) => i.InsertBreak( RtfVisualBreakKind.Page );
			// \par closes the open paragraph; the next content creates a new one.
			actionMap[ "par" ] = ( i, t ) => i.InsertBreak( RtfVisualBreakKind.Paragraph );
			actionMap[ "s" ] = ( i, t ) => i.SetParagraphStyleId( t.ValueAsNumber );
			actionMap[ "qmspace" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.QmSpace );
			actionMap[ "rdblquote" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.RightDoubleQuote );
			actionMap[ "rquote" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.RightSingleQuote );
			// Cell and row ends are handled the same way for top-level and nested tables, because
			// the table depth comes from the paragraph nesting level and not from the control
			// word.
			actionMap[ "cell" ] = actionMap[ "nestcell" ] = ( i, t ) => i.OnTableCellLoaded();
			// Each \cellx gives the right edge of the next cell definition in the row.
			actionMap[ "cellx" ] = ( i, t ) => i.SetTableCellRightBoundary( t.ValueAsNumber );
			// \lastrow makes the next OnTableRowLoaded close the table.
			actionMap[ "lastrow" ] = ( i, t ) => i._isCurrentRowLastRow = true;
			// \trleft gives the row's left edge, which becomes the left edge of the first cell
			// span.
			actionMap[ "trleft" ] = ( i, t ) => i.SetTableLeftEdge( t.ValueAsNumber );
			// These words map to empty actions, so they change nothing.
			actionMap[ "irowband" ] = ( i, t ) => { };
			actionMap[ "row" ] = actionMap[ "nestrow" ] = ( i, t ) => i.OnTableRowLoaded();
			actionMap[ "irow" ] = ( i, t ) => { };
			actionMap[ "ts" ] = ( i, t ) => i.SetTableStyleId( t.ValueAsNumber );
			actionMap[ "tab" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.Tabulator );
			// The three theme language words turn a numeric language id into a name with
			// GetLanguage and store it on the theme font language settings, which are allocated on
			// the root node's settings as needed.
			actionMap[ "themelang" ] = ( i, t ) => SerializationUtilities.GetThemeFontLanguageSettingsAllocated( SerializationUtilities.GetSettingsAllocated( i._rootNode ) ).Language = i.GetLanguage( t.ValueAsNumber );
			actionMap[ "themelangcs" ] = ( i, t ) => SerializationUtilities.GetThemeFontLanguageSettingsAllocated( SerializationUtilities.GetSettingsAllocated( i._rootNode ) ).ComplexScript = i.GetLanguage( t.ValueAsNumber );
			actionMap[ "themelangfe" ] = ( i, t ) => SerializationUtilities.GetThemeFontLanguageSettingsAllocated( SerializationUtilities.GetSettingsAllocated( i._rootNode ) ).EastAsia = i.GetLanguage( t.ValueAsNumber );
			actionMap[ "~" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.NonBreakingSpace );
			actionMap[ "_" ] = ( i, t ) => i.InsertSpecialChar( RtfVisualSpecialCharKind.NonBreakingHyphen );
			actionMap[ "viewbksp" ] = ( i, t ) => { };
			// These words are listed with empty actions, so meeting them changes no state.
			actionMap[ "nocxsptable" ] = actionMap[ "nouicompat" ] = actionMap[ "ansi" ] = actionMap[ "fldrslt" ] = actionMap[ "rtf" ] = actionMap[ "yts" ] = ( i, t ) => { };

			// Control words not in the map are left to the base class dispatcher.
			return actionMap;
		}

			#endregion // Tag Action Map

		#endregion // Type Members

		#region Interface Implementations

			#region IBorderInterpreter

		/// <summary>
		/// The border is created lazily and then shared by the border handler across consecutive
		/// border words. It lasts until SetCurrentBorder replaces it or
		/// CloseCurrentTableCellDefinition clears it after a \cellx.
		/// </summary>
		RichTextBorder IBorderInterpreter.GetCurrentBorderAllocated()
		{
			if ( _currentBorder == null )
				_currentBorder = new RichTextBorder();

			return _currentBorder;
		}

		void IBorderInterpreter.SetCurrentBorder( RichTextBorder border )
		{
			_currentBorder = border;
		}

			#endregion // IBorderInterpreter

			#region ICharacterSettingsInterpreter

		/// <summary>
		/// The character interface members read and write _currentCharacterSettingsInfo. The group
		/// context saves and restores that info, so changes a handler makes inside a group are
		/// undone when the group ends.
		/// </summary>
		CharacterType ICharacterSettingsInterpreter.CurrentCharacterType
		{
			get
			{
				return _currentCharacterSettingsInfo.CharacterType;
			}
			set
			{
				_currentCharacterSettingsInfo.CharacterType = value;
			}
		}

		CharacterSettings ICharacterSettingsInterpreter.CurrentCharacterSettings
		{
			get
			{
				return _currentCharacterSettingsInfo.Settings;
			}
			set
			{
				_currentCharacterSettingsInfo.Settings = value;
			}
		}

		/// <summary>
		/// Passes willModify as true. A handler that is about to change formatting therefore closes
		/// a run that already holds text, and the change applies only to text that follows.
		/// </summary>
		CharacterSettings ICharacterSettingsInterpreter.GetCurrentCharacterSettingsAllocated()
		{
			return this.GetCurrentCharacterSettingsAllocated( true );
		}

		bool ICharacterSettingsInterpreter.IsComplexScript
		{
			get
			{
				return _currentCharacterSettingsInfo.IsComplexScript;
			}
			set
			{
				_currentCharacterSettingsInfo.IsComplexScript = value;
			}
		}

			#endregion // ICharacterSettingsInterpreter

			#region IParagraphSettingsInterpreter

		/// <summary>
		/// The nesting level set here is what VerifyCurrentParagraphNestingLevel compares with the
		/// table stack depth to decide whether to open or close tables.
		/// </summary>
		int? IParagraphSettingsInterpreter.CurrentParagraphNestingLevel
		{
			get
			{
				return _currentParagraphSettingsInfo.NestingLevel;
			}
			set
			{
				_currentParagraphSettingsInfo.NestingLevel = value;
			}
		}

		ParagraphSettings IParagraphSettingsInterpreter.CurrentParagraphSettings
		{
			get
			{
				return _currentParagraphSettingsInfo.Settings;
			}
			set
			{
				_currentParagraphSettingsInfo.Settings = value;
			}
		}

		ParagraphSettings IParagraphSettingsInterpreter.GetCurrentParagraphSettingsAllocated()
		{
			return this.GetCurrentParagraphSettingsAllocated();
		}

		/// <summary>
		/// Pending paragraph values are kept on the paragraph settings info, so group save and
		/// restore treat them the same as the settings themselves.
		/// </summary>
		int? IParagraphSettingsInterpreter.PendingLineSpacing
		{
			get
			{
				return _currentParagraphSettingsInfo.PendingLineSpacing;
			}
			set
			{
				_currentParagraphSettingsInfo.PendingLineSpacing = value;
			}
		}

		TabStopAlignment? IParagraphSettingsInterpreter.PendingTabStopAlignment
		{
			get
			{
				return _currentParagraphSettingsInfo.PendingTabStopAlignment;
			}
			set
			{
				_currentParagraphSettingsInfo.PendingTabStopAlignment = value;
			}
		}

		TabStopLeader? IParagraphSettingsInterpreter.PendingTabStopLeader
		{
			get
			{
				return _currentParagraphSettingsInfo.PendingTabStopLeader;
			}
			set
			{
				_currentParagraphSettingsInfo.PendingTabStopLeader = value;
			}
		}

			#endregion // IParagraphSettingsInterpreter

			#region ITableSettingsInterpreter

		/// <summary>
		/// The table interface members read and write _currentTableSettingsInfo. The group context
		/// saves it as a whole, while TableInfo saves only its Settings around a nested table.
		/// </summary>
		TableCellMarginSide ITableSettingsInterpreter.CurrentTableCellMarginsUsingRowHalfGap
		{
			get
			{
				return _currentTableSettingsInfo.CellMarginsUsingRowHalfGap;
			}
			set
			{
				_currentTableSettingsInfo.CellMarginsUsingRowHalfGap = value;
			}
		}

		TableCellSettings ITableSettingsInterpreter.CurrentTableCellSettings
		{
			get
			{
				return _currentTableSettingsInfo.CellSettings;
			}
			set
			{
				_currentTableSettingsInfo.CellSettings = value;
			}
		}

		/// <summary>
		/// The flow direction set here is passed to InitializeDefaultTableSettings whenever table
		/// settings are allocated; Interpret seeds it as left-to-right.
		/// </summary>
		FlowDirection ITableSettingsInterpreter.CurrentTableRowFlowDirection
		{
			get
			{
				return _currentTableSettingsInfo.FlowDirection;
			}
			set
			{
				_currentTableSettingsInfo.FlowDirection = value;
			}
		}

		Extent? ITableSettingsInterpreter.CurrentTableRowHalfGapExtent
		{
			get
			{
				return _currentTableSettingsInfo.HalfGapExtent;
			}
			set
			{
				_currentTableSettingsInfo.HalfGapExtent = value;
			}
		}

		TableRowSettings ITableSettingsInterpreter.CurrentTableRowSettings
		{
			get
			{
				return _currentTableSettingsInfo.RowSettings;
			}
			set
			{
				_currentTableSettingsInfo.RowSettings = value;
			}
		}

		TableSettings ITableSettingsInterpreter.CurrentTableSettings
		{
			get
			{
				return _currentTableSettingsInfo.Settings;
			}
			set
			{
				_currentTableSettingsInfo.Settings = value;
			}
		}

		/// <summary>
		/// These forward to the private allocators, which create default settings on first use and
		/// afterwards return the same object.
		/// </summary>
		TableCellSettings ITableSettingsInterpreter.GetCurrentTableCellSettingsAllocated()
		{
			return this.GetCurrentTableCellSettingsAllocated();
		}

		TableRowSettings ITableSettingsInterpreter.GetCurrentTableRowSettingsAllocated()
		{
			return this.GetCurrentTableRowSettingsAllocated();
		}

		TableSettings ITableSettingsInterpreter.GetCurrentTableSettingsAllocated()
		{
			return this.GetCurrentTableSettingsAllocated();
		}

			#endregion // ITableSettingsInterpreter

		#endregion // Interface Implementations

		#region Base Class Overrides

			#region CreateGroupContext

		/// <summary>
		/// Creates the context that stores the state to restore when a group ends.
		/// </summary>
		protected override GroupContext CreateGroupContext()
		{
			// The context captures the border, the settings infos, the in-table flag and the table
			// stack depth, so all of them can be restored when the group ends.
			return new RichTextDocumentGroupContext( this );
		}

			#endregion // CreateGroupContext

			#region DispatchGroupAction

		/// <summary>
		/// Performs an action for an <see cref="IRtfGroup"/> element.
		/// </summary>
		/// <param name="group"></param>
		public override void DispatchGroupAction( IRtfGroup group )
		{
			// The destination is read before dispatch because the checks after the action still
			// need it.
			string destination = group.Destination;

			// Until the \rtf control word has been seen, only a group named rtf is accepted. Its
			// children are visited with a text callback that raises FormatException if it is
			// called; any other group raises FormatException at once.
			if ( !this._isInitialized )
			{
				if ( "rtf".Equals( destination ) )
					VisitChildrenOfGroup( group, null, null, s => { throw new FormatException( RtfUtilities.GetString( "InvalidInitTextState", s ) ); }, true );
				else
					throw new FormatException( RtfUtilities.GetString( "InvalidInitGroupState", group.Destination ) );
			}
			else
			{
				// Runs the mapped action, or the base class behaviour for destinations not in the
				// map.
				base.DispatchGroupAction( group );
				// The picture wrapper flag survives only the shppict group that set it, so a
				// nonshppict is skipped only when it comes directly after one.
				if ( this._lastGroupWasPictureWrapper && group.Destination != "shppict" )
					this._lastGroupWasPictureWrapper = false;
				// The run is closed after every group except a run id group. A run id group
				// therefore still reaches the run it names, while text after any other group
				// starts a new run that carries the restored settings.
				if ( destination != "IGRunNodeId" )
					this.CloseCurrentRun();
			}
		}

			#endregion // DispatchGroupAction

			#region DispatchTagAction

		/// <summary>
		/// Performs an action for an <see cref="IRtfTag"/> element.
		/// </summary>
		/// <param name="tag"></param>
		public override void DispatchTagAction( IRtfTag tag )
		{
			// The first control word must be \rtf; any other word before it raises
			// FormatException.
			if ( !this._isInitialized )
			{
				if ( "rtf".Equals( tag.Name ) )
				{
					// The version parameter is recorded, so \rtf1 stores 1.
					this._isInitialized = true;
					this._rtfVersion = tag.ValueAsNumber;
				}
				else
					throw new FormatException( RtfUtilities.GetString( "InvalidInitTagState", tag.ToString() ) );
			}

			// Base dispatch runs for \rtf as well, and that word maps to an empty action.
			base.DispatchTagAction( tag );
		}

			#endregion // DispatchTagAction
		
			#region GroupActionMap
		
		/// <summary>
		/// The map of <see cref="IRtfGroup.Destination"/> values to an associated <see cref="Action"/>.
		/// </summary>
		protected override Dictionary<string, Action<RichTextDocumentInterpreter, IRtfGroup>> GroupActionMap
		{
			get
			{
				return _groupActionMap;
			}
		}
		
			#endregion // GroupActionMap

			#region OnTextEncountered

		/// <summary>
		/// Performs an action when text is encountered (default behavior it to output the text).
		/// </summary>
		/// <param name="text">The text that was found.</param>
		/// <returns><c>True</c> if the text was handled and ready to be posted to the resulting stream, otherwise <c>False</c>.</returns>
		protected override bool OnTextEncountered( string text )
		{
			// The base class gets the text first and may consume it; only text it does not consume
			// is added to the document.
			if ( base.OnTextEncountered( text ) )
				return true;

			// May create a paragraph, and through it tables, a row and a cell, before the text
			// node is added.
			this.VerifyCurrentRun();
			this._currentRun.ChildNodes.Add( new TextNode { Text = text } );
			// Any text clears the flag that records a line break as the last inserted content.
			this._insertedLineBreakLast = false;
			return true;
		}

			#endregion // OnTextEncountered

			#region OnUnsupportedContentDetected

		/// <summary>
		/// Sets the <see cref="DocumentRootNode"/>'s <see cref="DocumentRootNode.HasUnsupportedContent"/> 
		/// property to <c>true</c>.
		/// </summary>
		public override void OnUnsupportedContentDetected()
		{
			// Only sets the flag; whether the unsupported content is skipped or kept is decided by
			// the action that reported it.
			this._rootNode.HasUnsupportedContent = true;
		}

			#endregion // OnUnsupportedContentDetected

			#region TagActionMap
		/// <summary>
		/// The map of <see cref="IRtfTag.Name"/> values to an associated <see cref="Action"/>.
		/// </summary>
		protected override Dictionary<string, Action<RichTextDocumentInterpreter, IRtfTag>> TagActionMap
		{
			get
			{
				return _tagActionMap;
			}
		}

			#endregion // TagActionMap

            #region PushGroupContext

        /// <summary>
        /// Pushes the current <see cref="GroupContext"/> onto the context stack. The state of the context is restored when the context is applied.
        /// </summary>
        public override void PushGroupContext()
        {
            // The base push stores the context built by CreateGroupContext, which captures the
            // settings infos as they are now.
            base.PushGroupContext();

            // The settings are cloned when a group is loaded so that a paragraph code (e.g. pard) 
            // within a group does not change the settings of the enclosing scope.
            _currentCharacterSettingsInfo.CloneSettingsIfPresent();
            _currentParagraphSettingsInfo.CloneSettingsIfPresent();
        }

            #endregion // PushGroupContext

		#endregion // Base Class Overrides

		#region Methods

			#region AppendIGBodyNodeId

		/// <summary>
		/// Creates the body node if the root has none yet. The id is appended because the group's
		/// text may arrive in pieces.
		/// </summary>
		private void AppendIGBodyNodeId( string id )
		{
			if ( this._rootNode.Body == null )
				this._rootNode.ChildNodes.Add( new DocumentBodyNode() );
			this._rootNode.Body.Id += id;
		}

			#endregion // AppendIGBodyNodeId

			#region AppendIGBreakNodeId

		/// <summary>
		/// The id is held until the next line, page or column break uses it; InsertBreak clears it
		/// after any break, including a paragraph break.
		/// </summary>
		private void AppendIGBreakNodeId( string id )
		{
			_nextBreakNodeId = _nextBreakNodeId + id;
		}

			#endregion // AppendIGBreakNodeId

			#region AppendIGHyperlinkNodeId

		/// <summary>
		/// Ignored unless the current run owner is a hyperlink, so an id for a hyperlink that has
		/// already ended is dropped.
		/// </summary>
		private void AppendIGHyperlinkNodeId( string id )
		{
			if ( !( _currentRunOwner is HyperlinkNode ) )
				return;

			_currentRunOwner.Id += id;
		}

			#endregion // AppendIGHyperlinkNodeId
	  
			#region AppendIGParagraphNodeId

		/// <summary>
		/// Creates the paragraph if needed, so an id group that arrives before any text still has a
		/// node to name.
		/// </summary>
		private void AppendIGParagraphNodeId( string id )
		{
			this.VerifyCurrentParagraph();
			this._currentParagraph.Id += id;
		}

			#endregion // AppendIGParagraphNodeId

			#region AppendIGRootNodeId

		private void AppendIGRootNodeId( string id )
		{
			// The root node always exists, so no verification is needed.
			this._rootNode.Id += id;
		}

			#endregion // AppendIGRootNodeId

			#region AppendIGRunNodeId

		/// <summary>
		/// The run is created if needed and stays open, because DispatchGroupAction does not close
		/// it after a run id group, so the text that follows goes into the named run.
		/// </summary>
		private void AppendIGRunNodeId( string id )
		{
			this.VerifyCurrentRun();
			this._currentRun.Id += id;
		}

			#endregion // AppendIGRunNodeId

			#region AppendIGTableCellNodeId

		/// <summary>
		/// After VerifyCurrentParagraph the block owner is not null; it is the enclosing table cell
		/// when the paragraph is inside a table, and the body otherwise.
		/// </summary>
		private void AppendIGTableCellNodeId( string id )
		{
			this.VerifyCurrentParagraph();
			this._currentBlockOwner.Id += id;
		}

			#endregion // AppendIGTableCellNodeId				

			#region AppendIGTableNodeId

		/// <summary>
		/// Creates a table if none is open, so the id always has a node to attach to.
		/// </summary>
		private void AppendIGTableNodeId( string id )
		{
			this.VerifyCurrentTable();
			this._currentTable.Id += id;
		}

			#endregion // AppendIGTableNodeId				

			#region AppendIGTableRowNodeId

		/// <summary>
		/// Outside a row the id is dropped.
		/// </summary>
		private void AppendIGTableRowNodeId( string id )
		{
			if ( _currentTableRow == null )
				return;

			_currentTableRow.Id += id;
		}

			#endregion // AppendIGTableRowNodeId

			#region AppendIGTextNodeId

		/// <summary>
		/// The id names the most recent text node of the open run. It is dropped when there is no
		/// run, the run is empty, or its last child is a break or an image.
		/// </summary>
		private void AppendIGTextNodeId( string id )
		{
			if ( _currentRun == null || this._currentRun.ChildNodes.Count == 0 )
				return;
            
			TextNode textNode = this._currentRun.ChildNodes.Last() as TextNode;

			if ( textNode == null )
				return;

			textNode.Id += id;
		}

			#endregion // AppendIGTextNodeId
	  
			#region AppendListName

		/// <summary>
		/// List names are read only so their text does not reach the document; nothing is stored.
		/// </summary>
		private void AppendListName( string listName )
		{
			// ignore this
		}

			#endregion // AppendListName

			#region CloseCurrentParagraph

		/// <summary>
		/// Finishes the open paragraph and returns false when there was none. Interpret uses the
		/// result to tell whether content followed the last \par.
		/// </summary>
		private bool CloseCurrentParagraph()
		{
			// The run is closed first so its cleanup happens while it is still attached to the
			// paragraph.
			this.CloseCurrentRun();

			if ( _currentParagraph == null )
				return false;

			// The IG_IsUnsupported attribute is an internal marker. It is removed so it never
			// stays on the model, and it is remembered for the empty-paragraph decision below.
			bool hadUnsupportedContent = false;
			if ( _currentParagraph.HasCustomAttributes )
			{
				NodeAttribute attribute = _currentParagraph.CustomAttributes.FirstOrDefault( a => a.Name == "IG_IsUnsupported" );
				if ( attribute != null )
				{
					hadUnsupportedContent = true;
					_currentParagraph.CustomAttributes.Remove( attribute );
				}
			}

			// An empty paragraph that carried the unsupported marker is removed from its parent.
			// Any other empty paragraph gets an empty RunNode so the paragraph is kept with
			// content.
			if ( _currentParagraph != null && _currentParagraph.ChildNodes.Count == 0 )
			{
				if ( hadUnsupportedContent && _currentParagraph.Parent != null )
					_currentParagraph.Parent.ChildNodes.Remove( _currentParagraph );
				else
					_currentParagraph.ChildNodes.Add( new RunNode() );
			}

			// It is possible that the list id was set but no list overrides were processed because the
			// paragraph level was already setup.
			if (!string.IsNullOrEmpty(_currentParagraph.SettingsResolved.ListId))
			{
				// When the resolved ListId is not empty but the paragraph has no ListId of its
				// own, the ListId is set to an empty string on the paragraph's own settings.
				if (_currentParagraph.Settings == null || _currentParagraph.Settings.ListId == null)
				{
					SerializationUtilities.GetSettingsAllocated(_currentParagraph).ListId = string.Empty;
				}
			}

			// Settings that only repeat what the paragraph style already gives are removed first,
			// so the cleanup below sees only local values.
			RichTextObjectHelpers.ResetParagraphNodeSettingsResolvedFromStyle( _currentParagraph );

			// The character settings may have been set on the paragraph influencing the character settings which
			// was then used to resolve settings for the paragraph mark. So compare each setting to the character
			// settings used to resolve the paragraph mark character settings and remove the setting if it matches.
			RichTextObjectHelpers.ResetMatchingProperties(_currentParagraph.RunSettingsResolved, _currentParagraph.MarkSettings);

			// Both settings objects are replaced by their cleaned results before the paragraph is
			// released.
			_currentParagraph.Settings = RtfUtilities.CleanupParagraphSettings( _currentParagraph.Settings );
			_currentParagraph.MarkSettings = RtfUtilities.CleanupCharacterSettings( _currentParagraph.MarkSettings );

			// With no open paragraph, the next content makes VerifyCurrentParagraph create one.
			// The clone that follows gives that paragraph its own copy of the settings, so later
			// changes cannot touch the closed paragraph.
			_currentParagraph = null;
			// We need to carry the settings forward to the next paragraph including those set on the pard.
			_currentParagraphSettingsInfo.CloneSettingsIfPresent();

			// handle hyperlinks that span paragraph boundaries
			//
			this._hyperlinkNodeToCloneInNextParagraph = _currentRunOwner as HyperlinkNode;
			// The run owner is cleared here and set again when the next paragraph is created; an
			// open hyperlink is carried into that paragraph as a clone.
			_currentRunOwner = null;

			// Reaching this point means a paragraph was open and has now been finished.
			return true;
		}

			#endregion // CloseCurrentParagraph

			#region CloseCurrentRun

		/// <summary>
		/// Finishes the open run: it adds a pending linked picture, strips settings repeated from
		/// the style, applies the unsupported highlight, trims the settings and drops the run if it
		/// is empty.
		/// </summary>
		private void CloseCurrentRun()
		{
			// An INCLUDEPICTURE field that leaves out graphics data only gives a location. The run
			// gets one ImageNode with that location unless it already holds an image, and the
			// field is then cleared so this is done only once.
			if ( this.CurrentIncludePictureField != null && this.CurrentIncludePictureField.ExcludeGraphicsData )
			{
				this.VerifyCurrentRun();
				if ( !this._currentRun.ChildNodes.OfType<ImageNode>().Any() )
					this._currentRun.ChildNodes.Add( new ImageNode { ImageUri = this.CurrentIncludePictureField.PictureLocation } );
				this.CurrentIncludePictureField = null;
			}

			// Nothing else to finish when no run is open, although the picture step above may have
			// opened one.
			if ( _currentRun == null )
				return;

			// Settings equal to the character style's are removed before the unsupported-highlight
			// step.
			RichTextObjectHelpers.ResetRunNodeSettingsResolvedFromStyle( _currentRun );

			// HighlightAsUnsupported is an internal marker. It is removed, and
			// RichTextObjectHelpers applies the associated document's highlight to the run
			// instead.
			if ( _currentRun.HasCustomAttributes )
			{
				NodeAttribute attribute = _currentRun.CustomAttributes.FirstOrDefault( a => a.Name == "HighlightAsUnsupported" );
				if ( attribute != null )
				{
					_currentRun.CustomAttributes.Remove( attribute );
					RichTextObjectHelpers.ApplyUnsupportedContentHighlight( _associatedDocument, _currentRun );
				}
			}

			// The settings are trimmed before the empty check, so even a run that is about to be
			// removed is cleaned.
			_currentRun.Settings = RtfUtilities.CleanupCharacterSettings( _currentRun.Settings );

			// it is possible at the end of a field group to have no child nodes so we would leave
			// an empty run node in the model
			if ( _currentRun.Parent != null && !_currentRun.HasChildNodes )
				_currentRun.Parent.ChildNodes.Remove( _currentRun );

			// Cloning after the run is released means the next run edits a separate copy of the
			// character settings and never the one the closed run holds.
			_currentRun = null;

			_currentCharacterSettingsInfo.CloneSettingsIfPresent();
		}

			#endregion // CloseCurrentRun
	  
			#region CloseCurrentTable

		/// <summary>
		/// Finishes the innermost table: it builds the column grid from the sorted cell boundaries,
		/// turns each row's stored cell spans into column spans and leading or trailing empty-cell
		/// counts, and trims default settings. It then pops TableInfo to restore the enclosing
		/// table's state.
		/// </summary>
		private void CloseCurrentTable()
		{
			// A table with no recorded boundaries keeps no grid, but the stack is still popped
			// below.
			if ( _currentTable != null && this._currentTableCellBoundaries != null && this._currentTableCellBoundaries.Count > 0 )
			{
				// Synthesize a boundary from the preferred width of the table when only one boundary 
				// was specified.
				bool wasMissingBoundary = false;
				// With only one boundary there is no column. When the table's preferred width is
				// in twips, a second boundary is made by subtracting that width from the first
				// one, with a floor of zero.
				if (this._currentTableCellBoundaries.Count == 1 && _currentTableSettingsInfo.Settings != null)
				{
					TableExtent? allocatedWidth = _currentTableSettingsInfo.Settings.PreferredWidth;

					if (allocatedWidth.HasValue)
					{
						TableExtent ext = allocatedWidth.Value;

						if (ext.UnitType == TableExtentUnitType.Twips)
						{
							wasMissingBoundary = true;

							// Example: boundaries [4320] with a preferred width of 4320 twips give
							// lastRight = max(0, 4320 - 4320) = 0, and the list becomes [4320, 0].
							// The new value is appended at the end and not inserted in sorted
							// order.
							int existing = this._currentTableCellBoundaries[0];
							int extWidth = (int)ext.Value;
							int lastRight = Math.Max(0, existing - extWidth);
							this._currentTableCellBoundaries.Add(lastRight);
						}
					}
				}

				// One column is made for each pair of neighbouring boundaries, with width =
				// boundary[i] - boundary[i+1] in twips. The absolute value is taken only for a
				// made-up boundary, so [4320, 0] gives one column 4320 twips wide.
				var colWidths = from i in Enumerable.Range( 0, _currentTableCellBoundaries.Count - 1 )
								select new { i, leftEdge = _currentTableCellBoundaries[i] } into a
								select new { a, rightEdge = _currentTableCellBoundaries[a.i + 1] } into a
								select new { a, width = wasMissingBoundary ? Math.Abs(a.a.leftEdge - a.rightEdge) : a.a.leftEdge - a.rightEdge } into a
								select new TableColumn { Width = new Extent( a.width, ExtentUnitType.Twip ) };

				// The grid replaces any grid the table already had.
				TableGrid grid = new TableGrid();
				foreach ( TableColumn col in colWidths )
					grid.Columns.Add( col );

				_currentTable.Grid = grid;

				// finish updating row and cell with left/right boundaries
				foreach ( NodeBase child in _currentTable.ChildNodes )
				{
					TableRowNode rowNode = child as TableRowNode;

					List<TableCellSpan> cellSpans;

					// Only rows whose spans were stored by OnTableRowLoaded are processed. Each
					// entry is removed once it has been used, so the dictionary does not keep rows
					// of finished tables.
					if ( rowNode != null && _cellSpansByRow.TryGetValue( rowNode, out cellSpans ) )
					{
						this._cellSpansByRow.Remove( rowNode );

						// Cells and spans are paired by index, and any extra on either side is
						// ignored.
						int len = Math.Min( rowNode.ChildNodes.Count, cellSpans.Count );

						// Leading and trailing empty counts are column spans measured from the
						// first boundary to the first cell's left edge, and from the last cell's
						// right edge to the last boundary. Example: boundaries [0,1440,2880,4320]
						// with cell spans (1440,2880) and (2880,4320) give a leading count of 1
						// and a trailing count of 0.
						TableRowSettings rowSettings = SerializationUtilities.GetSettingsAllocated( rowNode );

						// account for empty cells before any actual cells (since RTF only supports setting the definition of a cell at the end of the cell)
						//
						rowSettings.LeadingEmptyCellCount = GetColumnSpan( this._currentTableCellBoundaries, new TableCellSpan( _currentTableCellBoundaries[0], cellSpans[0].LeftEdge ) );

						for ( int i = 0; i < len; i++ )
						{
							// A child that is not a TableCellNode is skipped but still uses up its
							// span index.
							TableCellNode cellNode = rowNode.ChildNodes[i] as TableCellNode;
							TableCellSpan cellSpan = cellSpans[i];

							if ( cellNode != null )
							{
								TableCellSettings cellSettings = SerializationUtilities.GetSettingsAllocated( cellNode );

								// Example: span (1440,4320) over boundaries [0,1440,2880,4320]
								// covers two columns. In the made-up case, span (0,4320) over
								// [4320,0] gives 0 - 1 = -1, and the absolute value turns it into
								// 1.
								int columnSpan = GetColumnSpan( this._currentTableCellBoundaries, cellSpan, wasMissingBoundary );

								// A span of zero or less stores no ColumnSpan.
								if ( columnSpan > 0 )
									cellSettings.ColumnSpan = columnSpan;
								else
									cellSettings.ColumnSpan = null;

								// Settings equal to the shared default instance are dropped, so
								// only cells with real values keep a settings object; the same
								// check follows for rows and for the table.
								if ( RichTextObjectEqualityComparer<TableCellSettings>.Instance.Equals( cellNode.Settings, RichTextSingleton<TableCellSettings>.Instance ) )
									cellNode.Settings = null;
							}
						}

						// account for empty cells after any actual cells (since RTF only supports setting the definition of a cell at the end of the cell)
						//
						rowSettings.TrailingEmptyCellCount = GetColumnSpan( this._currentTableCellBoundaries, new TableCellSpan( cellSpans[cellSpans.Count - 1].RightEdge, this._currentTableCellBoundaries[this._currentTableCellBoundaries.Count - 1] ) );

						if ( RichTextObjectEqualityComparer<TableRowSettings>.Instance.Equals( rowNode.Settings, RichTextSingleton<TableRowSettings>.Instance ) )
							rowNode.Settings = null;
					}
				}

				if ( RichTextObjectEqualityComparer<TableSettings>.Instance.Equals( _currentTable.Settings, RichTextSingleton<TableSettings>.Instance) )
					_currentTable.Settings = null;
			}

			// Restore the state that was stored when the table was created.
			//
			if ( _tableInfoStack.Count > 0 )
				_tableInfoStack.Pop().Apply( this );
		}

			#endregion // CloseCurrentTable

			#region CloseCurrentTableCellDefinition

		/// <summary>
		/// Called after each \cellx so the next cell definition starts with no border and no cell
		/// settings.
		/// </summary>
		private void CloseCurrentTableCellDefinition()
		{
			_currentBorder = null;

			_currentTableSettingsInfo.CellSettings = null;
		}

			#endregion // CloseCurrentTableCellDefinition

            #region CreateRunNode

        /// <summary>
        /// Inside an unsupported region the run comes from RichTextObjectHelpers, which is told
        /// whether a run was already made in this region; the flag is set so later runs in the same
        /// region see true. Otherwise a plain run is added to the current run owner.
        /// </summary>
        private RunNode CreateRunNode()
        {
            if (this.IsInUnsupportedContentRegion)
            {
                bool haveCreatedRunNodeInUnsupportedContext = _haveCreatedRunInUnsupportedContentRegion;
                _haveCreatedRunInUnsupportedContentRegion = true;

                return RichTextObjectHelpers.CreateRunNodeForUnsupportedContent(this._associatedDocument, this._currentRunOwner, haveCreatedRunNodeInUnsupportedContext);
            }
            else
            {
                RunNode runNode = new RunNode();
                this._currentRunOwner.ChildNodes.Add(runNode);

                return runNode;
            }
        }

            #endregion // CreateRunNode

            #region GetColumnSpan

		/// <summary>
		/// Returns how many columns lie between the span's edges. Each edge is found with IndexOf,
		/// and an edge that is not in the list gives -1, which ~ turns into 0, so it counts as the
		/// first boundary. With abs the result is never negative.
		/// </summary>
		private static int GetColumnSpan(List<int> cellBoundaries, TableCellSpan span, bool abs = false)
		{
			int leftIndex = cellBoundaries.IndexOf( span.LeftEdge );
			int rightIndex = cellBoundaries.IndexOf( span.RightEdge );

			if ( leftIndex < 0 )
				leftIndex = ~leftIndex;

			if ( rightIndex < 0 )
				rightIndex = ~rightIndex;

			int colSpan = rightIndex - leftIndex;
			if (!abs)
				return colSpan;

			return Math.Abs(colSpan);
		}

			#endregion // GetColumnSpan

			#region GetCurrentCharacterSettingsAllocated

		/// <summary>
		/// With willModify, a run that already holds content is closed first, so the coming change
		/// applies only to later text. Example: for "abc" followed by a bold word, "abc" stays in a
		/// closed run and the bold setting lands on a cloned settings object used by the next run.
		/// </summary>
		private CharacterSettings GetCurrentCharacterSettingsAllocated( bool willModify )
		{
			if ( willModify && _currentRun != null && _currentRun.ChildNodes.Count > 0 )
				this.CloseCurrentRun();

			// force allocation using default settings
			//
			if ( _currentCharacterSettingsInfo.Settings == null )
				this.InitializeCurrentCharacterSettings();

			return _currentCharacterSettingsInfo.Settings;
		}

			#endregion // GetCurrentCharacterSettingsAllocated

			#region GetCurrentParagraphSettingsAllocated

		/// <summary>
		/// Creates default settings only when none are current; later calls return the same object,
		/// which is shared with the open paragraph.
		/// </summary>
		private ParagraphSettings GetCurrentParagraphSettingsAllocated()
		{
			// force allocation using default settings
			//
			if ( _currentParagraphSettingsInfo.Settings == null )
				this.InitializeCurrentParagraphSettings();

			return _currentParagraphSettingsInfo.Settings;
		}

			#endregion // GetCurrentParagraphSettingsAllocated

			#region GetCurrentTableCellSettingsAllocated

		/// <summary>
		/// The three table allocators follow the same pattern: the first use creates defaults, and
		/// later calls in the same definition return the same object until a reset or
		/// CloseCurrentTableCellDefinition clears it.
		/// </summary>
		private TableCellSettings GetCurrentTableCellSettingsAllocated()
		{
			if ( _currentTableSettingsInfo.CellSettings == null )
				this.InitializeCurrentTableCellSettings();

			return _currentTableSettingsInfo.CellSettings;
		}

			#endregion // GetCurrentTableCellSettingsAllocated

			#region GetCurrentTableRowSettingsAllocated

		private TableRowSettings GetCurrentTableRowSettingsAllocated()
		{
			if ( _currentTableSettingsInfo.RowSettings == null )
				this.InitializeCurrentTableRowSettings();

			return _currentTableSettingsInfo.RowSettings;
		}

			#endregion // GetCurrentTableRowSettingsAllocated

			#region GetCurrentTableSettingsAllocated

		private TableSettings GetCurrentTableSettingsAllocated()
		{
			if ( _currentTableSettingsInfo.Settings == null )
				this.InitializeCurrentTableSettings();

			return _currentTableSettingsInfo.Settings;
		}

			#endregion // GetCurrentTableSettingsAllocated

			#region GetLanguage

		/// <summary>
		/// Null ids give null, so the language properties report null when the header did not set
		/// them.
		/// </summary>
		private string GetLanguage( int? languageId )
		{
			if ( languageId == null )
				return null;

			return RtfUtilities.GetLanguageName( languageId.Value );
		}

			#endregion // GetLanguage

			#region GetSubsequentCellSettingsAllocated

		/// <summary>
		/// The cell settings list is created on first \cellx and set back to null by \trowd and by
		/// a new table.
		/// </summary>
		private List<TableCellSettings> GetSubsequentCellSettingsAllocated()
		{
			if ( _subsequentCellSettings == null )
				_subsequentCellSettings = new List<TableCellSettings>();

			return _subsequentCellSettings;
		}

			#endregion // GetSubsequentCellSettingsAllocated

			#region GetSubsequentCellSpansAllocated

		/// <summary>
		/// The cell span list has the same lifetime as the cell settings list, so the entries at
		/// each index describe the same cell.
		/// </summary>
		private List<TableCellSpan> GetSubsequentCellSpansAllocated()
		{
			if ( _subsequentCellSpans == null )
				_subsequentCellSpans = new List<TableCellSpan>();

			return _subsequentCellSpans;
		}

			#endregion // GetSubsequentCellSpansAllocated
  
			#region InitializeCurrentCharacterSettings

		/// <summary>
		/// Default character settings come from InitializeDefaulCharacterSettings with this
		/// interpreter as the source of defaults.
		/// </summary>
		private void InitializeCurrentCharacterSettings()
		{
			_currentCharacterSettingsInfo.Settings = InitializeDefaulCharacterSettings( this, false );
		}

			#endregion // InitializeCurrentCharacterSettings				

			#region InitializeCurrentParagraphSettings

		private void InitializeCurrentParagraphSettings()
		{
			_currentParagraphSettingsInfo.Settings = InitializeDefaultParagraphSettings();
		}

			#endregion // InitializeCurrentParagraphSettings

			#region InitializeCurrentTableCellSettings

		private void InitializeCurrentTableCellSettings()
		{
			_currentTableSettingsInfo.CellSettings = InitializeDefaultTableCellSettings();
		}

			#endregion // InitializeCurrentTableCellSettings				

			#region InitializeCurrentTableRowSettings

		private void InitializeCurrentTableRowSettings()
		{
			_currentTableSettingsInfo.RowSettings = InitializeDefaultTableRowSettings();
		}

			#endregion // InitializeCurrentTableRowSettings				

			#region InitializeCurrentTableSettings

		private void InitializeCurrentTableSettings()
		{
			// The current flow direction is passed in so new table settings take the row direction
			// in effect.
			_currentTableSettingsInfo.Settings = InitializeDefaultTableSettings( _currentTableSettingsInfo.FlowDirection );
		}

			#endregion // InitializeCurrentTableSettings	

			#region InitializeNewTable

		/// <summary>
		/// Starts a table inside the current block owner and saves the enclosing table state on the
		/// stack. For a nested table, VerifyCurrentBlockOwner first creates a row and cell in the
		/// outer table to hold it.
		/// </summary>
		private void InitializeNewTable()
		{
            this.VerifyCurrentBlockOwner();

			// A nesting level of exactly 0 is stored as null.
			var paraNestingLevel = _currentParagraphSettingsInfo.NestingLevel;
			
			if ( paraNestingLevel == 0 )
				_currentParagraphSettingsInfo.NestingLevel = null;

			// push state onto stack
			_tableInfoStack.Push( new TableInfo( this ) );

            // Style links are resolved before a table is created, so a \ts style id can be looked
            // up.
            this.StyleTable.VerifyStyleLinks();

			_currentTable = new TableNode();

			// The table takes the current table settings object, so later table words still change
			// this table's settings.
			_currentTable.Settings = GetCurrentTableSettingsAllocated();
            _currentBlockOwner.ChildNodes.Add( _currentTable );

			// reset state variables used for table processing
			_currentTableRow = null;
			// The new table starts with no row, no cell definitions and no boundaries.
			_isInFirstRowOfTable = true;
			_isCurrentRowLastRow = false;
			_subsequentCellSettings = null;
			_subsequentCellSpans = null;
			_currentTableCellBoundaries = null;

			// A null block owner makes the next paragraph create a row and cell in this table
			// through VerifyCurrentBlockOwner.
			_currentBlockOwner = null;
		}

			#endregion // InitializeNewTable

			#region InsertBreak

		/// <summary>
		/// Line, page and column breaks become BreakNodes in the current run and use any id
		/// gathered from an IGBreakNodeId group. A paragraph break gives the paragraph mark a copy
		/// of the current character settings and closes the paragraph.
		/// </summary>
		private void InsertBreak( RtfVisualBreakKind rtfVisualBreakKind, LineBreakClearMode clearMode = LineBreakClearMode.None)
		{
			switch ( rtfVisualBreakKind )
			{
				case RtfVisualBreakKind.Line:

					// note that we are considering this a break
					_insertedLineBreakLast = true;

					this.VerifyCurrentRun();
					// Only a line break sets the flag; every other break and all text clear it.
					this._currentRun.ChildNodes.Add( new BreakNode { Id = _nextBreakNodeId, BreakType = LineBreakType.Line, BreakClearMode = clearMode } );
					break;
				case RtfVisualBreakKind.Page:
					this.VerifyCurrentRun();
					this._currentRun.ChildNodes.Add( new BreakNode { Id = _nextBreakNodeId, BreakType = LineBreakType.Page } );

					// reset this flag since we just inserted another break
					_insertedLineBreakLast = false;
					break;
				case RtfVisualBreakKind.Paragraph:

					// The paragraph is created if needed, so an empty \par still yields an empty
					// paragraph.
					this.VerifyCurrentParagraph();

					// Clone the current settings to give them to the paragraph mark.
					if ( _currentCharacterSettingsInfo.Settings != null )
						_currentParagraph.MarkSettings = (CharacterSettings)_currentCharacterSettingsInfo.Settings.Clone();

					// A copy is used for the mark settings, so later changes to the current
					// character settings do not reach the mark.
					this.CloseCurrentParagraph();

					// reset this flag since we just inserted another break
					_insertedLineBreakLast = false;
					break;
				case RtfVisualBreakKind.Column:
					this.VerifyCurrentRun();
					this._currentRun.ChildNodes.Add( new BreakNode { Id = _nextBreakNodeId, BreakType = LineBreakType.Column } );

					// reset this flag since we just inserted another break
					_insertedLineBreakLast = false;
					break;
			}

			// The pending id is used by at most one break.
			_nextBreakNodeId = null;
		}

			#endregion // InsertBreak

			#region InsertCellBoundary

		/// <summary>
		/// Keeps the boundary list sorted ascending without duplicates. Example: inserting 1440
		/// into [0,2880] gives BinarySearch ~1, so the list becomes [0,1440,2880]; inserting 1440
		/// again finds it and changes nothing.
		/// </summary>
		private void InsertCellBoundary( int cellBoundary )
		{
			if ( _currentTableCellBoundaries == null )
			{
				this._currentTableCellBoundaries = new List<int> { cellBoundary };
				return;
			}

			// A negative result is the complement of the insertion index, so ~index is where the
			// value goes.
			int index = this._currentTableCellBoundaries.BinarySearch( cellBoundary );

			if ( index < 0 )
				this._currentTableCellBoundaries.Insert( ~index, cellBoundary );
		}

			#endregion // InsertCellBoundary

			#region InsertSpecialChar

		/// <summary>
		/// Each known special character kind is written as a fixed string through
		/// OnTextEncountered, so it joins the current run like typed text; other kinds add nothing.
		/// </summary>
		private void InsertSpecialChar( RtfVisualSpecialCharKind kind )
		{
			switch ( kind )
			{
				case RtfVisualSpecialCharKind.Tabulator:
					this.OnTextEncountered( "\t" );
					break;
				case RtfVisualSpecialCharKind.NonBreakingSpace:
					this.OnTextEncountered( " " );
					break;
				case RtfVisualSpecialCharKind.EmDash:
					this.OnTextEncountered( "—" );
					break;
				case RtfVisualSpecialCharKind.EnDash:
					this.OnTextEncountered( "–" );
					break;
				case RtfVisualSpecialCharKind.EmSpace:
					this.OnTextEncountered( "\u00A0" );
					break;
				case RtfVisualSpecialCharKind.EnSpace:
					this.OnTextEncountered( "\u2003" );
					break;
				case RtfVisualSpecialCharKind.QmSpace:
					this.OnTextEncountered( "\u2002" );
					break;
				case RtfVisualSpecialCharKind.Bullet:
					this.OnTextEncountered( "•" );
					break;
				case RtfVisualSpecialCharKind.LeftSingleQuote:
					this.OnTextEncountered( "‘" );
					break;
				case RtfVisualSpecialCharKind.RightSingleQuote:
					this.OnTextEncountered( "’" );
					break;
				case RtfVisualSpecialCharKind.LeftDoubleQuote:
					this.OnTextEncountered( "“" );
					break;
				case RtfVisualSpecialCharKind.RightDoubleQuote:
					this.OnTextEncountered( "”" );
					break;
				case RtfVisualSpecialCharKind.NonBreakingHyphen:
					this.OnTextEncountered( "-" );
					break;
				default:
					break;
			}

			// Cleared here as well, even for kinds that add nothing.
			this._insertedLineBreakLast = false;
		}

			#endregion // InsertSpecialChar

			#region LoadPictureInfo

		/// <summary>
		/// Builds an ImageNode from a picture group, or returns null. Shape properties can override
		/// crop, flip, rotation and shape type. A metro blob, when present and loadable, wins over
		/// the hex picture data. Size comes from the desired twips size or the image's own size;
		/// crop becomes percentages, and scale stretches the final render size.
		/// </summary>
		private ImageNode LoadPictureInfo( PictureInfo pictureInfo )
		{
			if ( pictureInfo == null )
				return null;

			// A picture whose format was not recognised is reported as unsupported and yields no
			// node.
			if ( pictureInfo.Format == null )
			{
				OnUnsupportedContentDetected();
				return null;
			}

			// Even if a shape had a PICT child that would contain the image data, we should prefer to use
			// that and process the other image properties.
			ShapeType type = ShapeType.PictureFrame /* 0x004B */;
			bool? isFlippedH = null;
			bool? isFlippedV = null;
			// The crop values start from the picture's own crop words and may be replaced by shape
			// properties below.
			double? cropFromLeft = pictureInfo.CropLeftWidth == null ? null : (double?)pictureInfo.CropLeftWidth.GetValueOrDefault();
			double? cropFromTop = pictureInfo.CropTopHeight == null ? null : (double?)pictureInfo.CropTopHeight.GetValueOrDefault();
			double? cropFromRight = pictureInfo.CropRightWidth == null ? null : (double?)pictureInfo.CropRightWidth.GetValueOrDefault();
			double? cropFromBottom = pictureInfo.CropBottomHeight == null ? null : (double?)pictureInfo.CropBottomHeight.GetValueOrDefault();
			byte[] metroBlob = null;
			float? rotation = null;

			foreach ( ShapeProperty prop in pictureInfo.Properties )
			{
				switch ( prop.Name )
				{
					case "cropFromBottom":
						// Shape crop values are fixed-point fractions of the desired size.
						// Example: "16384" gives 0.25, and with a desired width of 2880 twips
						// cropFromLeft becomes 720.
						cropFromBottom = ParseShapePropertyValueFixed( prop.ValueText ) * pictureInfo.DesiredHeight.GetValueOrDefault();
						break;
					case "cropFromLeft":
						cropFromLeft = ParseShapePropertyValueFixed( prop.ValueText ) * pictureInfo.DesiredWidth.GetValueOrDefault();
						break;
					case "cropFromRight":
						cropFromRight = ParseShapePropertyValueFixed( prop.ValueText ) * pictureInfo.DesiredWidth.GetValueOrDefault();
						break;
					case "cropFromTop":
						cropFromTop = ParseShapePropertyValueFixed( prop.ValueText ) * pictureInfo.DesiredHeight.GetValueOrDefault();
						break;
					case "fFlipH":
						// Flip values are parsed as on/off values by ST_OnOff.ParseBool.
						isFlippedH = ST_OnOff.ParseBool( prop.ValueText );
						break;
					case "fFlipV":
						isFlippedV = ST_OnOff.ParseBool( prop.ValueText );
						break;
					case "metroBlob":
						// The metro blob is kept only if the property value is already a byte
						// array.
						metroBlob = prop.Value as byte[];
						break;
					case "rotation":
						// Rotation is fixed-point degrees with the sign flipped: "5898240" gives
						// 90, stored as -90.
						rotation = (float)(ParseShapePropertyValueFixed( prop.ValueText ) * -1);
						break;
					case "shapeType":
						type = (ShapeType)ParseShapePropertyValueInteger( prop.ValueText );
						break;
				}
			}

			#region Unsupported

			// Any shape other than a picture frame is reported as unsupported and yields no node.
			if ( type != ShapeType.PictureFrame )
			{
				this.OnUnsupportedContentDetected();
				return null;
			}

			#endregion // Unsupported

			// there is a metroBlob as well as wmf (or whatever is within the pict group beneath the shppict group)
			// and we should try to use that instead
			if (metroBlob != null)
			{
				// Both the stream and the manager are disposed when this block ends, even when the
				// early return is taken.
				using (MemoryStream ms = new MemoryStream(metroBlob))
				{
					// The document manager uses the existing stream so that the metro blob contents
					// are loaded on demand.
					//
					using (RtfMetroBlobDocumentManager metroBlobMgr = new RtfMetroBlobDocumentManager(this._rootNode, ms, true, this /* IGenericDocumentPropertiesProvider */ ))
					{
                        // The load runs to completion synchronously before ImageNode is read.
                        WorkItemScheduler.Synchronous().Execute(metroBlobMgr.Load());

						if (metroBlobMgr.ImageNode != null)
							return metroBlobMgr.ImageNode;

						// otherwise there was a problem loading the metro blob image, so let's use whatever is 
						// in the pict below it (e.g. wmf)
					}
				}
			}

			// Reached when there is no metro blob or it could not be loaded; the hex data of the
			// pict group is used.
			byte[] imageData = pictureInfo.GetHexData();
			RichTextImage image = new RichTextImage( imageData, pictureInfo.Format.Value );

            // The image's own size is read from its data and used only when a desired size is
            // missing.
            Size? originalSize = ImageDimensionsHelper.GetDimensions(image.GetData());

			double height, width;

			// Desired sizes are in twips and converted to pixels. When neither a desired size nor
			// the image's own size is known, each dimension falls back to 100.
			if ( pictureInfo.DesiredHeight != null )
				height = RtfUtilities.PixelsFromTwips( pictureInfo.DesiredHeight.Value );
			else
			{
                // The size might not be setup so if we can't determine it from the image then use a default.
				//
                if (originalSize != null)
                    height = originalSize.Value.Height;
                else
                    height = 100;

			}

			if ( pictureInfo.DesiredWidth != null )
				width =  RtfUtilities.PixelsFromTwips( pictureInfo.DesiredWidth.Value );
			else
			{
				// The size might not be setup so if we can't determine it from the image then use a default.
				//
				if (originalSize != null)
					width = originalSize.Value.Width;
				else
					width = 100;
			}

			Size size = new Size(width, height);

			// The link, set by OnPictureLoaded for an INCLUDEPICTURE field, is kept next to the
			// embedded image.
			ImageNode imageNode = new ImageNode { Id = pictureInfo.NodeId, Image = image, ImageUri = pictureInfo.Link };

			// A transform is created only when a flip or rotation was given; missing parts default
			// to false or 0.
			if ( isFlippedH != null || isFlippedV != null || rotation != null )
				imageNode.Transform = new RichTextImageTransform { FlipHorizontally = isFlippedH.GetValueOrDefault(), FlipVertically = isFlippedV.GetValueOrDefault(), RotationAngle = rotation.GetValueOrDefault() };

			// Crop becomes a percentage of the desired size. Example: 720 twips cropped from a
			// 2880-twip width gives Left = 25. Sides with a zero crop, or with no desired size in
			// that direction, are left unset.
			RectOffsets cropping = new RectOffsets();
			bool haveCrop = false;
			if ( pictureInfo.DesiredWidth != null )
			{
				if (cropFromLeft.GetValueOrDefault() != 0)
				{
					cropping.Left = 100 * (cropFromLeft.Value / pictureInfo.DesiredWidth.Value);
					haveCrop = true;
				}
				if (cropFromRight.GetValueOrDefault() != 0)
				{
					cropping.Right = 100 * (cropFromRight.Value / pictureInfo.DesiredWidth.Value);
					haveCrop = true;
				}
			}
			if ( pictureInfo.DesiredHeight != null )
			{
				if (cropFromTop.GetValueOrDefault() != 0)
				{
					cropping.Top = 100 * (cropFromTop.Value / pictureInfo.DesiredHeight.Value);
					haveCrop = true;
				}
				if (cropFromBottom.GetValueOrDefault() != 0)
				{
					cropping.Bottom = 100 * (cropFromBottom.Value / pictureInfo.DesiredHeight.Value);
					haveCrop = true;
				}

			}
			if (haveCrop)
				imageNode.Cropping = cropping;

			// The render size is worked out from the base size after crop and transform, and scale
			// is applied to that result.
			Size renderSize = RichTextObjectHelpers.CalculateRenderSize( size, imageNode.Cropping, imageNode.Transform );

			// The ScaleX and ScaleY are applied directly to the render size after the crop and 
			// rotation have been resolved since they are a stretch independent of the rotation.
			//
			renderSize.Height *= pictureInfo.ScaleY / 100d;
			// Scale is in percent: ScaleX 50 halves the width and ScaleY 200 doubles the height.
			renderSize.Width *= pictureInfo.ScaleX / 100d;

			imageNode.RenderSize = (RichTextSize)renderSize;

			// after we set the render size we need to update the stretch size, etc...
			if ( imageNode.Transform != null )
			{
				// The stretch size is refreshed from the node's resolved render size so it matches
				// the scaled size.
				imageNode.Transform.StretchSize = RichTextObjectHelpers.GetImageNodeRenderSizeResolved( imageNode );
			}
			else if ( pictureInfo.ScaleX != 100 || pictureInfo.ScaleY != 100 )
			{
				// With no flip or rotation, a transform is still created when either scale differs
				// from 100, only to hold the stretch size.
				imageNode.Transform = new RichTextImageTransform { StretchSize = imageNode.RenderSize };
			}

			return imageNode;
		}

			#endregion // LoadPictureInfo

			#region LoadUnicodeAlternativeChoices

		private void LoadUnicodeAlternativeChoices( IRtfGroup group )
		{
			IRtfGroup actualCharsGroup = group.SelectChildGroupWithDestination( "ud" );

			if ( actualCharsGroup != null )
				this.VisitChildrenOfGroup( actualCharsGroup, null, null, null, true );
			else
			{
				IRtfGroup unicodeAlternativeChoicesGroup = group.Contents.Count > 2 ? group.Contents[2] as IRtfGroup : null;
				this.VisitChildrenOfGroupIf( unicodeAlternativeChoicesGroup != null, unicodeAlternativeChoicesGroup, null, null, null, true );
			}
		}

			#endregion // LoadUnicodeAlternativeChoices

			#region OnBackgroundLoaded

        /// <summary>
        /// The background colour is stored on the root node's settings, which are created if
        /// needed.
        /// </summary>
        private void OnBackgroundLoaded(ColorInfo backgroundColor)
        {
            SerializationUtilities.GetSettingsAllocated(this._rootNode).Background = backgroundColor;
        }

			#endregion // OnBackgroundLoaded

			#region OnListTextLoaded

		/// <summary>
		/// Runs when a listtext or pntext group ends, so \s words after it change the paragraph
		/// style again.
		/// </summary>
		private void OnListTextLoaded()
		{
			_isInListText = false;
		}

			#endregion // OnListTextLoaded

			#region OnPictureLoaded

		/// <summary>
		/// An INCLUDEPICTURE field being processed supplies the link for the picture, and
		/// LoadPictureInfo stores it as the ImageUri.
		/// </summary>
		private void OnPictureLoaded( PictureInfo pictureInfo )
		{
			if ( this.CurrentIncludePictureField != null )
				pictureInfo.Link = this.CurrentIncludePictureField.PictureLocation;

			ImageNode imageNode = this.LoadPictureInfo( pictureInfo );
			
			// Pictures that LoadPictureInfo rejected add nothing; an accepted one is appended to
			// the current run, which is created if needed.
			if ( imageNode != null )
			{
				VerifyCurrentRun();
				this._currentRun.ChildNodes.Add( imageNode );
				this._insertedLineBreakLast = false;
			}
		}

			#endregion // OnPictureLoaded

			#region OnShapeLoaded

		// The child properties of the shape (e.g. the wmf picture of a wrapper) are preferred when 
		// loading the image; the picture of the shape itself is used if that could not be loaded.
		private void OnShapeLoaded( ShapeInfo shapeInfo )
		{
			// Shape properties are gathered first, and anything other than a picture frame is
			// reported as unsupported before any picture is loaded.
			ShapeType type = ShapeType.PictureFrame /* 0x004B */;
			bool? isFlippedH = null;
			bool? isFlippedV = null;

			PictureInfo wmfPictureInfo = null;
			float? rotation = null;

			foreach ( ShapeProperty prop in shapeInfo.Properties )
			{
				switch ( prop.Name )
				{
					case "fFlipH":
						isFlippedH = ST_OnOff.ParseBool( prop.ValueText );
						break;
					case "fFlipV":
						isFlippedV = ST_OnOff.ParseBool( prop.ValueText );
						break;
					case "pib":
						// The pib property holds the picture nested in the shape, and that picture
						// is tried first.
						wmfPictureInfo = prop.Value as PictureInfo;
						break;
					case "rotation":
						rotation = (float)(ParseShapePropertyValueFixed( prop.ValueText ) * -1);
						break;
					case "shapeType":
						type = (ShapeType)ParseShapePropertyValueInteger( prop.ValueText );
						break;
				}
			}

			if ( type != ShapeType.PictureFrame )
			{
				this.OnUnsupportedContentDetected();
				return;
			}

			// Used only to check that some picture exists; the loading below still tries the
			// nested picture first.
			PictureInfo pictureInfo = wmfPictureInfo != null ? wmfPictureInfo : shapeInfo.PictureInfo;

			if ( pictureInfo != null )
			{
				// If the nested picture cannot be loaded (null, unknown format or not a picture
				// frame), the shape's own picture is tried.
				ImageNode imageNode = this.LoadPictureInfo( wmfPictureInfo ) ?? this.LoadPictureInfo( shapeInfo.PictureInfo );

				if ( imageNode != null )
				{
					if ( isFlippedH != null || isFlippedV != null || rotation != null )
					{
						// Only the flip and rotation values the shape gives replace the image's
						// values; parts it leaves out keep what LoadPictureInfo set.
						RichTextImageTransform transform = imageNode.Transform ?? new RichTextImageTransform();

						if ( isFlippedH != null )
							transform.FlipHorizontally = isFlippedH.Value;
						if ( isFlippedV != null )
							transform.FlipVertically = isFlippedV.Value;
						if ( rotation != null )
							transform.RotationAngle = rotation.Value;

						imageNode.Transform = transform;
					}

					// The image is appended to the current run, which is created if needed.
					this.VerifyCurrentRun();
					this._currentRun.ChildNodes.Add( imageNode );
					this._insertedLineBreakLast = false;
				}
			}
		}

			#endregion // OnShapeLoaded

			#region OnTableCellLoaded

		/// <summary>
		/// Ends a table cell. An empty cell still gets a paragraph, so every \cell yields a cell
		/// node.
		/// </summary>
		private void OnTableCellLoaded()
		{
			// account for the scenario where this is an empty cell (it counts as a table cell)
            //
			this.VerifyCurrentParagraphNestingLevel();

			// A null or empty block owner means this cell has no content yet, so a paragraph is
			// created, which also creates the cell.
			if ( _currentBlockOwner == null || _currentBlockOwner.ChildNodes.Count == 0 )
                this.VerifyCurrentParagraph();

            // Clearing the block owner makes the next paragraph create a new cell in the current
            // row.
            _currentBlockOwner = null;
			CloseCurrentParagraph();
		}

			#endregion // OnTableCellLoaded

			#region OnTableRowLoaded

		/// <summary>
		/// Ends a row: it stores the row's cell spans for CloseCurrentTable, gives the row and its
		/// cells their settings, records table setting exceptions, and closes the table after
		/// \lastrow.
		/// </summary>
		private void OnTableRowLoaded()
		{
			// Nothing is done without an open row and table. Otherwise the row's cell spans are
			// stored before anything else, keyed by the row node.
			if ( this._currentTableRow == null || this._currentTable == null )
				return;

			// remember all of the cell spans
			_cellSpansByRow[_currentTableRow] = GetSubsequentCellSpansAllocated();

			// The row takes the current row settings object, which is created with defaults if
			// \trowd left none.
			_currentTableRow.Settings = GetCurrentTableRowSettingsAllocated();

			// The hidden property is set on the character settings.
			//
			if ( _currentCharacterSettingsInfo.Settings != null )
				_currentTableRow.Settings.Hidden = _currentCharacterSettingsInfo.Settings.Hidden;

			// Cell settings are matched to cells by index, and only as many as both lists allow.
			// Example: three cells with two \cellx definitions give settings to the first two
			// cells only.
			int len = _currentTableRow.ChildNodes.Count;

			// assign the settings only to as many cells as there are settings for
			List<TableCellSettings> subsequentCellSettings = GetSubsequentCellSettingsAllocated();
			if ( subsequentCellSettings.Count < len )
				len = subsequentCellSettings.Count;

			for ( int i = 0; i < len; i++ )
			{
				// A child that is not a TableCellNode makes the method return at once, before the
				// table setting and row close steps below.
				TableCellNode cellNode = _currentTableRow.ChildNodes[i] as TableCellNode;

				// not likely
				if ( cellNode == null )
					return;

				cellNode.Settings = subsequentCellSettings[i];
			}

			// A row whose table settings differ from the table's gets those differences as its own
			// exceptions.
			TableSettings tableSettings = GetCurrentTableSettingsAllocated();

			if ( _currentTable.Settings != tableSettings && !RichTextObjectHelpers.AreTableLevelSettingsEqual( _currentTable.Settings, tableSettings) )
				this._currentTableRow.TableSettingsExceptions = RichTextObjectHelpers.CreateEquivalentTableRowSettingsExceptions( tableSettings );

			// Clearing the row makes the next cell content start a new row.
			_currentTableRow = null;

			// close the current table if appropriate
			//
			if ( this._isCurrentRowLastRow )
				this.CloseCurrentTable();

		}

			#endregion // OnTableRowLoaded

			#region ParseShapePropertyValueFixed

		/// <summary>
		/// Reads a 16.16 fixed-point shape value: the integer is divided by 65536, so "98304" gives
		/// 1.5.
		/// </summary>
		private static double ParseShapePropertyValueFixed( string value )
		{
			return ParseShapePropertyValueInteger( value ) / 65536d;
		}

			#endregion // ParseShapePropertyValueFixed

			#region ParseShapePropertyValueInteger

		/// <summary>
		/// Surrounding whitespace is trimmed, and text that cannot be parsed gives 0.
		/// </summary>
		private static int ParseShapePropertyValueInteger( string value )
		{
			int result;
			int.TryParse( value.Trim(), out result );
			return result;
		}

			#endregion // ParseShapePropertyValueInteger

			#region ResetParagraphSettingsInDocument

		/// <summary>
		/// Handles \pard: clears the paragraph style and the in-table flag, gives the open
		/// paragraph the settings object in effect, resets through ParagraphSettingsHandler, and
		/// starts a fresh default settings object for later paragraphs.
		/// </summary>
		private void ResetParagraphSettingsInDocument()
		{
			_currentParagraphSettingsInfo.StyleId = null;
			this._paragraphIsInTable = false;

			// Done before the reset, so values set since the paragraph began stay with that
			// paragraph even if they were made on a clone after a group push.
			if ( this._currentParagraph != null )
				this._currentParagraph.Settings = this._currentParagraphSettingsInfo.Settings;

			ParagraphSettingsHandler.ResetParagraphSettings( this );

			this.InitializeCurrentParagraphSettings();
		}

			#endregion // ResetParagraphSettingsInDocument
  
			#region ResetTableRowSettingsInDocument

		/// <summary>
		/// Handles \trowd: clears the row's table settings and pending cell definitions, and makes
		/// sure a table exists to receive the row.
		/// </summary>
		private void ResetTableRowSettingsInDocument()
		{
			// remove all previous cell settings (from control words)
            TableSettingsHandler.ResetTableRowSettings( this );

			this._isInFirstRowOfTable = false;
			this._subsequentCellSettings = null;
			this._subsequentCellSpans = null;

			// delay processing of cells in a row until we know how many significant cell boundaries there are
			this.VerifyCurrentTable();
		}

			#endregion // ResetTableRowSettingsInDocument
  
			#region SetCharacterStyleId

		/// <summary>
		/// Style links are resolved before the lookup. The style id is set on the current run,
		/// which is created if needed, and is also kept for runs created later.
		/// </summary>
		private void SetCharacterStyleId( int id )
		{
			this.StyleTable.VerifyStyleLinks();

			string characterStyleId = this.StyleTable.GetStyleId<CharacterStyle>( id );

			this.VerifyCurrentRun();
			_currentRun.StyleId = characterStyleId;
			_currentCharacterSettingsInfo.StyleId = characterStyleId;
		}

			#endregion // SetCharacterStyleId
	
			#region SetListOverrideId

		/// <summary>
		/// The paragraph settings are allocated before the lookup, so they exist even when the list
		/// override id is unknown and the method returns early.
		/// </summary>
		private void SetListOverrideId( int id )
		{
			ParagraphSettings settings = this.GetCurrentParagraphSettingsAllocated();

			ListWrapper listWrapper;

			if ( !this.ListWrappersById.TryGetValue( id, out listWrapper ) )
				return;

			settings.ListId = listWrapper.List.Id;
		}

			#endregion // SetListOverrideId
	
			#region SetParagraphStyleId

		/// <summary>
		/// The id is resolved even inside list text, but only applied outside it.
		/// </summary>
		private void SetParagraphStyleId( int id )
		{
			this.StyleTable.VerifyStyleLinks();

			string paragraphStyleId = this.StyleTable.GetStyleId<ParagraphStyle>( id );

			if ( !this._isInListText )
				_currentParagraphSettingsInfo.StyleId = paragraphStyleId;
		}

			#endregion // SetParagraphStyleId

			#region SetTableCellRightBoundary

		/// <summary>
		/// Records one cell definition: it adds the boundary, stores the cell's settings and its
		/// span from the previous edge, clears the definition state and moves the left edge.
		/// Example: \trleft0 \cellx1440 \cellx2880 gives spans (0,1440) and (1440,2880) and
		/// boundaries [0,1440,2880].
		/// </summary>
		private void SetTableCellRightBoundary( int rightBoundary )
		{
			// The definition may be encountered after the table has been closed.
			//
			if (this._currentTable == null)
				return;

			this.InsertCellBoundary( rightBoundary );
			this.GetSubsequentCellSettingsAllocated().Add( this.GetCurrentTableCellSettingsAllocated() );
			this.GetSubsequentCellSpansAllocated().Add( new TableCellSpan( _currentTableCellLeftBoundary, rightBoundary ) );

			// Cleared after the settings were stored, so the next \cellx starts with no border and
			// no cell settings.
			this.CloseCurrentTableCellDefinition();

			_currentTableCellLeftBoundary = rightBoundary;
		}

			#endregion // SetTableCellRightBoundary

			#region SetTableLeftEdge
		
		/// <summary>
		/// The row's left edge is added to the sorted boundaries and starts the first cell span.
		/// </summary>
		private void SetTableLeftEdge( int leftEdge )
		{
			this.InsertCellBoundary( leftEdge );
			_currentTableCellLeftBoundary = leftEdge;
		}

			#endregion // SetTableLeftEdge

			#region SetTableStyleId

		/// <summary>
		/// Style links are resolved first. The style is set on the current table, which is created
		/// if none is open.
		/// </summary>
		private void SetTableStyleId( int id )
		{
			this.StyleTable.VerifyStyleLinks();

			string tableStyle = this.StyleTable.GetStyleId<TableStyle>( id );

			VerifyCurrentTable();
			this._currentTable.StyleId = tableStyle;
		}

			#endregion // SetTableStyleId

			#region VerifyCurrentBlockOwner

		/// <summary>
		/// Ensures that <see cref="_currentBlockOwner"/> is not <c>null</c>
		/// </summary>
		private void VerifyCurrentBlockOwner()
		{
			// A missing block owner means content is expected in a table, so a new cell is added
			// to the current row, which is created if needed, and becomes the block owner.
			if ( this._currentBlockOwner == null )
			{
				this.VerifyCurrentTableRow();

				// since we need a new block owner, we will need a new table cell node also
				var tableCell = new TableCellNode();
				this._currentTableRow.ChildNodes.Add( tableCell );
				this._currentBlockOwner = tableCell;
			}
		}

			#endregion // VerifyCurrentBlockOwner

			#region VerifyCurrentParagraph

		/// <summary>
		/// Creates the open paragraph if there is none. It first brings the table depth in line
		/// with the nesting level, so the paragraph lands in the right table or back in the body.
		/// </summary>
		private void VerifyCurrentParagraph()
		{
            // Runs even when a paragraph is already open, so a nesting change is acted on as soon
            // as content arrives.
            this.VerifyCurrentParagraphNestingLevel();

			if ( _currentParagraph != null )
				return;

            this.StyleTable.VerifyStyleLinks();

            // Inside a table this may create a row and a cell.
            this.VerifyCurrentBlockOwner();

            _currentParagraph = new ParagraphNode();

			// The paragraph is the run owner unless a hyperlink is carried over below.
			_currentRunOwner = _currentParagraph;
			// The paragraph shares the current settings object; CloseCurrentParagraph clones it so
			// later paragraphs get their own copy.
			_currentParagraph.Settings = GetCurrentParagraphSettingsAllocated();
		    _currentParagraph.StyleId = _currentParagraphSettingsInfo.StyleId;

            _currentBlockOwner.ChildNodes.Add( _currentParagraph );

            // A hyperlink that was open when the previous paragraph closed continues here as a
            // clone and becomes the run owner, so the linked text stays linked.
            if ( _hyperlinkNodeToCloneInNextParagraph != null )
            {
                _currentRunOwner = (HyperlinkNode)_hyperlinkNodeToCloneInNextParagraph.Clone( true, false );
                _currentParagraph.ChildNodes.Add( _currentRunOwner );
                _hyperlinkNodeToCloneInNextParagraph = null;
            }
		}

			#endregion // VerifyCurrentParagraph

			#region VerifyCurrentParagraphNestingLevel

		/// <summary>
		/// Compares the paragraph's nesting level (0 when none) with the number of open tables. An
		/// equal depth changes nothing, a smaller level closes the innermost table only, and a
		/// larger level opens tables until the depths match.
		/// </summary>
		private void VerifyCurrentParagraphNestingLevel()
		{
			int stackSize = _tableInfoStack.Count;
			int newNestingLevel = _currentParagraphSettingsInfo.NestingLevel.GetValueOrDefault( 0 );
			// The in-table flag follows the nesting level whichever branch is taken.
			_paragraphIsInTable = ( newNestingLevel != 0 );

			if ( newNestingLevel == stackSize )
				return;

			// if the nesting level was shallower, then close the table
			if ( newNestingLevel < stackSize )
			{
				this.CloseCurrentTable();
				return;
			}

			// Row settings are reset before new inner tables open, so they do not inherit the
			// outer row's settings.
			TableSettingsHandler.ResetTableRowSettings(this);

			// if we need a new inner table, create it
			for ( ; newNestingLevel != stackSize; stackSize++ )
			{
				// create a new table (saving current state on stack)
				this.InitializeNewTable();
			}
		}

			#endregion // VerifyCurrentParagraphNestingLevel

			#region VerifyCurrentRun

		/// <summary>
		/// Creates the current run only when none is open; the paragraph, and any tables it needs,
		/// are created first.
		/// </summary>
		private void VerifyCurrentRun()
		{
			if ( this._currentRun != null )
				return;

			this.VerifyCurrentParagraph();

            this._currentRun = CreateRunNode();
            // willModify is false because the run is being created, so no run can be closed here.
            this._currentRun.Settings = this.GetCurrentCharacterSettingsAllocated( false );

			this._currentRun.StyleId = _currentCharacterSettingsInfo.StyleId;
		}

			#endregion // VerifyCurrentRun

			#region VerifyCurrentTable

		/// <summary>
		/// Opening a table here saves the enclosing state on the table stack, like any other new
		/// table.
		/// </summary>
		private void VerifyCurrentTable()
		{
			if ( this._currentTable != null )
				return;

			this.InitializeNewTable();
		}

			#endregion // VerifyCurrentTable

			#region VerifyCurrentTableRow

		/// <summary>
		/// A new row is appended to the current table, which is created if none is open.
		/// </summary>
		private void VerifyCurrentTableRow()
		{
			if ( this._currentTableRow != null )
				return;

			this.VerifyCurrentTable();

			this._currentTableRow = new TableRowNode();

			this._currentTable.ChildNodes.Add( _currentTableRow );
		}

			#endregion // VerifyCurrentTableRow

			#region VerifyDocumentSupported

		/// <summary>
		/// Checks the document group before interpretation: it must not be null or empty, and its
		/// first element must be the \rtf control word. A version, when given, must be 1, so \rtf1
		/// and a bare \rtf pass while \rtf2 raises FormatException.
		/// </summary>
		private static void VerifyDocumentSupported( IRtfGroup rtfDocument )
		{
			if ( rtfDocument == null )
				throw new ArgumentNullException( "rtfDocument" );

			if ( rtfDocument.Contents.Count == 0 )
				throw new FormatException( RtfUtilities.GetString( "EmptyDocument" ) );

			IRtfElement firstElement = rtfDocument.Contents[0];

			if ( firstElement.Kind != RtfElementKind.Tag )
				throw new FormatException( RtfUtilities.GetString( "MissingDocumentStartTag" ) );

			IRtfTag firstTag = (IRtfTag)firstElement;

			if ( !"rtf".Equals( firstTag.Name ) )
				throw new FormatException( RtfUtilities.GetString( "InvalidDocumentStartTag", "rtf" ) );

			if ( firstTag.HasValue && firstTag.ValueAsNumber != 1 )
				throw new FormatException( RtfUtilities.GetString( "UnsupportedRtfVersion", firstTag.ValueAsNumber ) );
		}

			#endregion // VerifyDocumentSupported

		#endregion // Methods

		#region Properties

			#region Public Properties

				#region ColorTable

		/// <summary>
		/// Returns the current color table.
		/// </summary>
		public List<ColorInfo> ColorTable
		{
			get
			{
				return _colorTable;
			}
		}

				#endregion // ColorTable

				#region CurrentIncludePictureField
	    
        /// <summary>
        /// Gets/sets the <see cref="IncludePictureField"/> which represents an image that we will display.
        /// </summary>
	    public IncludePictureField CurrentIncludePictureField { get; set; }

				#endregion // CurrentIncludePictureField

				#region DefaultComplexScriptFont

		/// <summary>
		/// Returns the default font for complex script or <c>null</c> if not specified.
		/// </summary>
        /// <returns></returns>
		public RichTextFont DefaultComplexScriptFont
		{
			get
			{
				// Each specific default font id falls back to the \deff id when it was not given.
				return GetFont( _defaultComplexScriptFontId ?? _defaultFontId );
			}
		}

				#endregion // DefaultComplexScriptFont

				#region DefaultFont

		/// <summary>
		/// Returns the default font or <c>null</c> if not specified.
		/// </summary>
        /// <returns></returns>
		public RichTextFont DefaultFont
		{
			get
			{
				return GetFont( _defaultFontId );
			}
		}

				#endregion // DefaultFont

				#region DefaultLanguage

		/// <summary>
		/// Returns the default language or <c>null</c> if not specified.
		/// </summary>
        /// <returns></returns>
		public string DefaultLanguage
		{
			get
			{
				return GetLanguage( _defaultLanguageId );
			}
		}

				#endregion // DefaultLanguage

				#region DefaultLanguageComplexScript

		/// <summary>
		/// Returns the default language for complex script or <c>null</c> if not specified.
		/// </summary>
        /// <returns></returns>
		public string DefaultLanguageComplexScript
		{
			get
			{
				return GetLanguage( _defaultLanguageIdComplexScript );
			}
		}

				#endregion // DefaultLanguageComplexScript

				#region DefaultLanguageEastAsia

		/// <summary>
		/// Returns the default language for east-asian or <c>null</c> if not specified.
		/// </summary>
        /// <returns></returns>
		public string DefaultLanguageEastAsia
		{
			get
			{
				return GetLanguage( _defaultLanguageIdEastAsia );
			}
		}

				#endregion // DefaultLanguageEastAsia

				#region DefaultStyleSheetAsciiFont

		/// <summary>
		/// Returns the default ascii font for use by the stylesheet or <c>null</c> if not specified.
		/// </summary>
		/// <returns></returns>
		public RichTextFont DefaultStyleSheetAsciiFont
		{
			get
			{
				// Same fallback as the other stylesheet default fonts.
				return GetFont( _defaultStyleSheetAsciiFontId ?? _defaultFontId );
			}
		}

				#endregion // DefaultStyleSheetAsciiFont

				#region DefaultStyleSheetComplexScriptFont

		/// <summary>
		/// Returns the default cs character set for use by the stylesheet or <c>null</c> if not specified.
		/// </summary>
        /// <returns></returns>
		public RichTextFont DefaultStyleSheetComplexScriptFont
		{
			get
			{
				return GetFont( _defaultStyleSheetComplexScriptFontId ?? _defaultFontId );
			}
		}

				#endregion // DefaultStyleSheetComplexScriptFont

				#region DefaultStyleSheetEastAsiaFont

		/// <summary>
		/// Returns the default ea character set for use by the stylesheet or <c>null</c> if not specified.
		/// </summary>
        /// <returns></returns>
		public RichTextFont DefaultStyleSheetEastAsiaFont
		{
			get
			{
				return GetFont( _defaultStyleSheetEastAsiaFontId ?? _defaultFontId );
			}
		}

				#endregion // DefaultStyleSheetEastAsiaFont

				#region DefaultStyleSheetHighAnsiFont

		/// <summary>
		/// Returns the default high ansi font for use by the stylesheet or <c>null</c> if not specified.
		/// </summary>
        /// <returns></returns>
		public RichTextFont DefaultStyleSheetHighAnsiFont
		{
			get
			{
				return GetFont( _defaultStyleSheetHighAnsiFontId ?? _defaultFontId );
			}
		}		
		
				#endregion // DefaultStyleSheetHighAnsiFont

				#region FontTable

		/// <summary>
		/// Returns a collection of <see cref="RichTextFont"/> instances by font id.
		/// </summary>
		public Dictionary<int, RichTextFont> FontTable
		{
			get
			{
				return _fontTable;
			}
		}
	
				#endregion // FontTable
			
				#region IsLastParagraphMissingParagraphMark
		
		/// <summary>
		/// Gets a value indicating whether the last paragraph is missing a {\par} group and should therefore not have a paragraph mark.
		/// </summary>
		public bool IsLastParagraphMissingParagraphMark
		{
			get
			{
				return _isLastParagraphMissingParagraphMark;
			}
		}
	
				#endregion // IsLastParagraphMissingParagraphMark

				#region ListOverrideIdsPendingDefinitions

		/// <summary>
		/// Gets collection which contains a mapping of ParagraphStyle to the side-cased listOverrideId which we will need to replace when we import the listoverrides from the listoverridetable.
		/// </summary>
		public Dictionary<ParagraphStyle, int> ListOverrideIdsPendingDefinitions
		{
			get
			{
				return this._listOverrideIdsPendingDefinitions;
			}
		}

				#endregion // ListOverrideIdsPendingDefinitions

				#region ListTemplateWrappersById

        /// <summary>
        /// Gets list templates by id.
        /// </summary>
        public Dictionary<int, ListTemplateWrapper> ListTemplateWrappersById
		{
			get
			{
				return this._listTemplateWrappersById;
			}
		}

				#endregion // ListTemplateWrappersById

				#region ListWrappersById

        /// <summary>
        /// Gets lists by their listId.
        /// </summary>
        public Dictionary<int, ListWrapper> ListWrappersById
		{
			get
			{
				return this._listWrappersById;
			}
		}

				#endregion // ListWrappersById

				#region RootNode

		/// <summary>
		/// Returns the root node associated with the loaded document.
		/// </summary>
		public DocumentRootNode RootNode
		{
			get
			{
				return _rootNode;
			}
		}

				#endregion // RootNode

                #region StyleTable

        /// <summary>
        /// Gets the styles defined in the stylesheet.
        /// </summary>
        public StyleTable StyleTable
        {
            get
            {
                return this._styleTable;
            }
        }

                #endregion // StyleTable

			#endregion // Public Properties

			#region Private Properties

				#region IsInUnsupportedContentRegion

		/// <summary>
		/// True while at least one unsupported region is open; regions nest.
		/// </summary>
		private bool IsInUnsupportedContentRegion
		{
			get
			{
				return this._isInUnsupportedContentRegionCount != 0;
			}
		}

				#endregion // IsInUnsupportedContentRegion

			#endregion // Private Properties

		#endregion // Properties

		#region Internal Methods

		/// <summary>
		/// Called as the enter callback of tc and tcn groups.
		/// </summary>
		public void EnterUnsupportedContentRegion()
		{
			_isInUnsupportedContentRegionCount++;
		}

		/// <summary>
		/// When the last open region ends, the run flag is reset so the next region starts as if no
		/// run had been made in it.
		/// </summary>
		public void ExitUnsupportedContentRegion()
		{
			_isInUnsupportedContentRegionCount--;

			if ( _isInUnsupportedContentRegionCount == 0 )
				_haveCreatedRunInUnsupportedContentRegion = false;
		}
		
		#endregion // Internal Methods

		#region Public Methods

            #region GetColorInfo

        /// <summary>
        /// Gets color info for the specified index.
        /// </summary>
        /// <param name="colorIndex"></param>
        /// <returns></returns>
		public ColorInfo GetColorInfo( int colorIndex )
		{
			// An index at or past the end of the colour table gives null.
			if ( _colorTable == null || _colorTable.Count <= colorIndex)
				return null;

			return _colorTable[colorIndex];
		}

            #endregion // GetColorInfo
	
            #region GetFont

		/// <summary>
		/// Returns the <see cref="RichTextFont"/> with the specified font id.
		/// </summary>
		/// <remarks>
		/// <p class="note">
		/// If there is a problem determining the font information for the <see cref="RichTextFont"/> (e.g. the font table is corrupt) then a <b>Times New Roman</b> font is provided.
		/// </p>
		/// </remarks>
		/// <param name="fontId">The RTF font id.</param>
        /// <returns></returns>
		public RichTextFont GetFont( int fontId )
		{
			RichTextFont rtfFont;
			
			// A font id that is not in the table gives a new font named Times New Roman instead of
			// null.
			if ( _fontTable != null && _fontTable.TryGetValue( fontId, out rtfFont ) )
				return rtfFont;
			else
				return (RichTextFont)"Times New Roman";
		}

			#endregion // GetFont

            #region GetHighlightColor

		/// <summary>
		/// Retrieves the highlight color.
		/// </summary>
		/// <param name="colorIndex">The color index.</param>
        /// <returns></returns>
		public HighlightColor? GetHighlightColor( int colorIndex )
		{
			// The colour table entry is converted by ColorUtilities; an index past the table gives
			// the null ColorInfo to it.
			return ColorUtilities.GetHighlightColor(GetColorInfo(colorIndex));
		}

			#endregion // GetHighlightColor
	
            #region InsertHyperlinkNode

        /// <summary>
        /// Inserts a hyperlink node.
        /// </summary>
        /// <param name="hyperlinkNode">The hyperlink node to be inserted into the document.</param>
        /// <param name="verifyParent">Whether or not to verify the current parent is a hyperlink before inserting</param>
        public void InsertHyperlinkNode(HyperlinkNode hyperlinkNode, bool verifyParent = false)
        {
            // since this is only called from within a group (e.g. field), we need to ensure the
            // current run isn't null
            //
            this.CloseCurrentRun();

            // Closing the run first means the hyperlink starts at a run boundary; then a paragraph
            // is made sure to exist to receive it.
            this.VerifyCurrentParagraph();

            // With verifyParent, the node is not added when the current run owner is already a
            // hyperlink with the same Uri, so that hyperlink simply continues.
            if (verifyParent)
            {
                HyperlinkNode currentHyperlink = this._currentRunOwner as HyperlinkNode;
                if (currentHyperlink != null && currentHyperlink.Uri == hyperlinkNode.Uri)
                    return;
            }

            // The hyperlink becomes the run owner, so runs created until OnHyperlinkEnded are
            // placed inside it.
            this._currentRunOwner.ChildNodes.Add(hyperlinkNode);
            this._currentRunOwner = hyperlinkNode;
        }

            #endregion // InsertHyperlinkNode
      
            #region Interpret

		/// <summary>
		/// Interprets the specified RTF document and returns the resulting root node.
		/// </summary>
		/// <param name="rtfDocument">The RTF document to interpret.</param>
        /// <returns></returns>
		public DocumentRootNode Interpret( IRtfGroup rtfDocument )
		{
			// Raises ArgumentNullException or FormatException before any state is changed.
			VerifyDocumentSupported( rtfDocument );

			// create new document body node
			this._rootNode.ChildNodes.Add( new DocumentBodyNode() );

            // A body node is added and becomes the first block owner, so top-level paragraphs and
            // tables go into the body.
            this._currentBlockOwner = this._rootNode.Body;

			// setup an initial flow direction
			_currentTableSettingsInfo.FlowDirection = FlowDirection.LeftToRight;

			// Visits the whole document; all actions fire from here.
			VisitChildrenOfGroup( rtfDocument, null, null, null, true );

            // Style links are resolved once more, in case styles were defined after the last
            // lookup.
            this.StyleTable.VerifyStyleLinks();

			// we need to trim off an extra break at the end when we get the RTF for a previously cleared RichTextDocumentRichTextBox which had at least
			// on sub-paragraph break inserted ((e.g. a \n))
			//
			_isLastParagraphMissingParagraphMark = CloseCurrentParagraph();
			
			// The same root node is returned on every call.
			return this._rootNode;
		}

            #endregion // Interpret

            #region OnHyperlinkEnded

        /// <summary>
        /// Invoked after a hyperlink has been ended.
        /// </summary>
        public void OnHyperlinkEnded()
        {
            // Ending a hyperlink returns run ownership to its parent and stops it from continuing
            // into the next paragraph.
            if ( this._currentRunOwner is HyperlinkNode )
                this._currentRunOwner = this._currentRunOwner.Parent;

            this._hyperlinkNodeToCloneInNextParagraph = null;
        }

            #endregion // OnHyperlinkEnded

		#endregion // Public Methods

		#region Nested Structs

		#region TableCellSpan struct

		/// <summary>
		/// Left and right edges of one cell in twips, as given by \trleft and \cellx.
		/// </summary>
		private struct TableCellSpan
		{
			public readonly int LeftEdge;
			public readonly int RightEdge;

			public TableCellSpan( int leftEdge, int rightEdge )
			{
				this.LeftEdge = leftEdge;
				this.RightEdge = rightEdge;
			}

			public override string ToString()
			{
				// Written as "left - right" for display.
				return this.LeftEdge + " - " + this.RightEdge;
			}
		}

		#endregion // TableCellSpan struct

		#endregion // Nested Structs

		#region Fields
        
		#region Private Fields

		private readonly RichTextDocument _associatedDocument;
		private readonly Dictionary<TableRowNode, List<TableCellSpan>> _cellSpansByRow;
		private readonly List<ColorInfo> _colorTable;
		/// <summary>
		/// The node that receives new paragraphs and tables: the body at top level, a cell inside a
		/// table, or null when the next paragraph must start a new cell.
		/// </summary>
		private NodeBase _currentBlockOwner;
		/// <summary>
		/// Border being built by the border words; it is shared with TableSettingsHandler through
		/// IBorderInterpreter.
		/// </summary>
		private RichTextBorder _currentBorder;
		private CharacterSettingsInfo _currentCharacterSettingsInfo;
		private ParagraphNode _currentParagraph;
		private ParagraphSettingsInfo _currentParagraphSettingsInfo;
		private RunNode _currentRun;
        /// <summary>
        /// The paragraph, or a hyperlink inside it, to which new runs are added.
        /// </summary>
        private NodeBase _currentRunOwner;
		private TableNode _currentTable;
		/// <summary>
		/// Sorted right edges of the current table's cells plus the row's left edge, used to build
		/// the grid and column spans.
		/// </summary>
		private List<int> _currentTableCellBoundaries;
		/// <summary>
		/// Left edge of the next cell span, advanced by each \cellx.
		/// </summary>
		private int _currentTableCellLeftBoundary;
		private TableSettingsInfo _currentTableSettingsInfo;
		private TableRowNode _currentTableRow;
		private int? _defaultAnsiCodePage;
		private int? _defaultComplexScriptFontId;
		internal int _defaultFontId;
		private int? _defaultLanguageId;
		private int? _defaultLanguageIdComplexScript;
		private int? _defaultLanguageIdEastAsia;
		private int? _defaultStyleSheetAsciiFontId;
		private int? _defaultStyleSheetComplexScriptFontId;
		private int? _defaultStyleSheetEastAsiaFontId;
		private int? _defaultStyleSheetHighAnsiFontId;
		private readonly Dictionary<int, RichTextFont> _fontTable;
		private string _generator;
		private bool _haveCreatedRunInUnsupportedContentRegion;
		private HyperlinkNode _hyperlinkNodeToCloneInNextParagraph;
		/// <summary>
		/// Set by a line break and cleared by any other content.
		/// </summary>
		private bool _insertedLineBreakLast;
		private bool _isCurrentRowLastRow;
		/// <summary>
		/// Set when a table is created and cleared by \trowd.
		/// </summary>
		private bool _isInFirstRowOfTable;
		private bool _isInitialized;
		private bool _isInListText;
		private bool _isLastParagraphMissingParagraphMark;
		/// <summary>
		/// Depth of nested unsupported regions; zero means none is open.
		/// </summary>
		private int _isInUnsupportedContentRegionCount;
		private bool _lastGroupWasPictureWrapper;
		private readonly Dictionary<ParagraphStyle, int> _listOverrideIdsPendingDefinitions;
        private readonly Dictionary<int, ListTemplateWrapper> _listTemplateWrappersById;
        private readonly Dictionary<int, ListWrapper> _listWrappersById;
		/// <summary>
		/// Id gathered from an IGBreakNodeId group, waiting for the next break node.
		/// </summary>
		private string _nextBreakNodeId;
		private bool _paragraphIsInTable; 
		private readonly DocumentRootNode _rootNode;
		private int _rtfVersion;
		private readonly StyleTable _styleTable;
		/// <summary>
		/// Per-row cell definitions in \cellx order, paired by index with _subsequentCellSpans.
		/// </summary>
		private List<TableCellSettings> _subsequentCellSettings;
		private List<TableCellSpan> _subsequentCellSpans;
		/// <summary>
		/// One entry for each open table, holding the state to restore when that table closes; its
		/// size is the current table depth.
		/// </summary>
		private readonly Stack<TableInfo> _tableInfoStack;
		private readonly RtfDocumentPropertyCollection _userProperties;
		private readonly RtfUserPropertyBuilder _userPropertyBuilder;

		#endregion // Private Fields

		#endregion // Fields

		#region DocumentGroupContext

		/// <summary>
		/// Saves the interpreter's formatting state when a group starts and restores it when the
		/// group ends, closing every table opened inside the group.
		/// </summary>
		private class RichTextDocumentGroupContext : GroupContext
		{
			private readonly RichTextBorder _border;
			private readonly CharacterSettingsInfo _characterSettingsInfo;
			private readonly bool _paragraphIsInTable;
			private readonly ParagraphSettingsInfo _paragraphSettingsInfo;
			private readonly TableSettingsInfo _tableSettingsInfo;
			private readonly int _tableStackDepth;

			public RichTextDocumentGroupContext( RichTextDocumentInterpreter interpreter )
				: base( interpreter )
			{
				this._border = interpreter._currentBorder;
				this._characterSettingsInfo = interpreter._currentCharacterSettingsInfo;
				// The character style id on the captured info is cleared.
				this._characterSettingsInfo.StyleId = null;
				this._paragraphIsInTable = interpreter._paragraphIsInTable;
				this._paragraphSettingsInfo = interpreter._currentParagraphSettingsInfo;
				this._tableSettingsInfo = interpreter._currentTableSettingsInfo;
				// The table depth at group start is recorded for Apply.
				this._tableStackDepth = interpreter._tableInfoStack.Count;
			}

			public override void Apply( RichTextDocumentInterpreter interpreter )
			{
				// The base state is restored first, then the formatting state captured at group
				// start.
				base.Apply( interpreter );

				interpreter._currentBorder = this._border;
				interpreter._currentCharacterSettingsInfo = this._characterSettingsInfo;
				interpreter._paragraphIsInTable = this._paragraphIsInTable;
				interpreter._currentParagraphSettingsInfo = this._paragraphSettingsInfo;
				// Tables opened inside the group are closed innermost first until the depth
				// matches, and each close restores its enclosing table's state.
				interpreter._currentTableSettingsInfo = this._tableSettingsInfo;

				// Pop each one from the stack until we get back to the level when we started this group.
				while ( interpreter._tableInfoStack.Count > this._tableStackDepth )
					interpreter.CloseCurrentTable();
			}
		}

		#endregion // DocumentGroupContext

		#region TableInfo

		/// <summary>
		/// Represents the state of processing tables.
		/// </summary>
		private class TableInfo
		{
			/// <summary>
			/// Holds the table processing state of the enclosing level while a nested table is
			/// being built.
			/// </summary>
			private readonly NodeBase _blockOwner;
			private readonly List<int> _cellBoundaries;
			private readonly bool _isCurrentRowLastRow;
			private readonly bool _isInFirstRowOfTable;
			private readonly List<TableCellSettings> _subsequentCellSettings;
			private readonly List<TableCellSpan> _subsequentCellSpans;
			private readonly TableNode _table;
			private readonly TableRowNode _tableRow;
			private readonly TableSettings _tableSettings;

			/// <summary>
			/// Captured by InitializeNewTable before the new table replaces any of these fields.
			/// </summary>
			public TableInfo( RichTextDocumentInterpreter interpreter )
			{
				this._blockOwner = interpreter._currentBlockOwner;
				this._cellBoundaries = interpreter._currentTableCellBoundaries;
				this._isCurrentRowLastRow = interpreter._isCurrentRowLastRow;
				this._isInFirstRowOfTable = interpreter._isInFirstRowOfTable;
				this._subsequentCellSettings = interpreter._subsequentCellSettings;
				this._subsequentCellSpans = interpreter._subsequentCellSpans;

				this._table = interpreter._currentTable;
				this._tableRow = interpreter._currentTableRow;
				this._tableSettings = interpreter._currentTableSettingsInfo.Settings;
			}

			/// <summary>
			/// Called by CloseCurrentTable after the nested table is finished. Only the Settings of
			/// the table settings info are restored; the row and cell settings stay as they are.
			/// </summary>
			public void Apply( RichTextDocumentInterpreter interpreter )
			{
				interpreter._currentBlockOwner = this._blockOwner;
				interpreter._currentTableCellBoundaries = this._cellBoundaries;
				interpreter._isCurrentRowLastRow = this._isCurrentRowLastRow;
				interpreter._isInFirstRowOfTable = this._isInFirstRowOfTable;
				interpreter._subsequentCellSettings = this._subsequentCellSettings;
				interpreter._subsequentCellSpans = this._subsequentCellSpans;

				interpreter._currentTable = this._table;
				interpreter._currentTableRow = this._tableRow;
				interpreter._currentTableSettingsInfo.Settings = this._tableSettings;
			}
		}

		#endregion // TableInfo
	}
}
