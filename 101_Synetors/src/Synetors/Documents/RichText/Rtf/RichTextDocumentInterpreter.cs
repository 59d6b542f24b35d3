/*
 * Turns a parsed RTF group tree into a rich text document tree. Interpret checks the leading \rtf
 * tag and then visits every element, sending groups and control words through two static maps from
 * destination or tag name to an action. Nodes are created lazily in a chain: text asks for a run,
 * a run for a paragraph, a paragraph for a block owner, and a missing block owner for a new cell,
 * row and table. Character, paragraph and table settings live in "current" infos that each group
 * context snapshots and restores, while a stack of TableInfo snapshots holds the enclosing table's
 * state for nested tables. Closing a run, paragraph or table tidies its settings, and closing a
 * table derives the column grid and per-cell column spans from the recorded \cellx boundaries.
 */
using Synetors.Documents.Core;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText;
using Synetors.Documents.RichText.Rtf;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

using RtfMetroBlobDocumentManager = Synetors.Documents.RichText.Docx.RtfMetroBlobDocumentManager;

namespace Synetors.Documents.RichText.Rtf
{
	#region RichTextDocumentInterpreter Class

	/// <summary>
	/// Holds the parse cursors (current run, paragraph, block owner, table and row) and the tables
	/// loaded from the document header. Interpret does not reset any of them, so each call adds to
	/// the same root node.
	/// </summary>
	internal sealed class RichTextDocumentInterpreter :
		InterpreterBase<RichTextDocumentInterpreter>,
		ICharacterSettingsInterpreter, IParagraphSettingsInterpreter, ITableSettingsInterpreter, IBorderInterpreter
	{
		#region Fields

		/// <summary>
		/// Document handed to the helpers that create or highlight runs for unsupported content; it
		/// stays null when the parameterless constructor is used.
		/// </summary>
		private readonly RichTextDocument _associatedDocument;
		/// <summary>
		/// Cell spans stored when each row ends with \row; CloseCurrentTable reads and removes a
		/// row's entry to compute its column spans and its empty leading and trailing cells.
		/// </summary>
		private readonly Dictionary<TableRowNode, List<TableCellSpan>> _cellSpansByRow;
		private readonly List<ColorInfo> _colorTable;
		/// <summary>
		/// Node that receives new paragraphs and tables: the document body, a table cell, or null,
		/// which makes the next paragraph open a new cell in the current row.
		/// </summary>
		private NodeBase _currentBlockOwner;
		private RichTextBorder _currentBorder;
		private CharacterSettingsInfo _currentCharacterSettingsInfo;
		private ParagraphNode _currentParagraph;
		private ParagraphSettingsInfo _currentParagraphSettingsInfo;
		private RunNode _currentRun;
		/// <summary>
		/// Node that receives new runs: the current paragraph, or a hyperlink inside it while a
		/// hyperlink is open.
		/// </summary>
		private NodeBase _currentRunOwner;
		private TableNode _currentTable;
		/// <summary>
		/// Sorted, duplicate-free horizontal edges gathered from \trleft and \cellx across the
		/// whole current table; each consecutive pair becomes one grid column.
		/// </summary>
		private List<Int32> _currentTableCellBoundaries;
		/// <summary>
		/// Right edge of the previous \cellx, or the \trleft value, used as the left edge of the
		/// next cell span.
		/// </summary>
		private Int32 _currentTableCellLeftBoundary;
		private TableSettingsInfo _currentTableSettingsInfo;
		private TableRowNode _currentTableRow;
		private Int32? _defaultAnsiCodePage;
		private Int32? _defaultComplexScriptFontId;
		/// <summary>
		/// Font number from \deff; it is also the fallback for every default font property whose
		/// own id was never set.
		/// </summary>
		private Int32 _defaultFontId;
		private Int32? _defaultLanguageId;
		private Int32? _defaultLanguageIdComplexScript;
		private Int32? _defaultLanguageIdEastAsia;
		private Int32? _defaultStyleSheetAsciiFontId;
		private Int32? _defaultStyleSheetComplexScriptFontId;
		private Int32? _defaultStyleSheetEastAsiaFontId;
		private Int32? _defaultStyleSheetHighAnsiFontId;
		/// <summary>
		/// Font number to font, filled while the font table group is loaded; GetFont looks fonts up
		/// here.
		/// </summary>
		private readonly Dictionary<Int32, RichTextFont> _fontTable;
		private String _generator;
		/// <summary>
		/// Tells CreateRunNode whether a run has already been made since the unsupported region
		/// count last rose from zero; ExitUnsupportedContentRegion clears it when the count returns
		/// to zero.
		/// </summary>
		private Boolean _haveCreatedRunInUnsupportedContentRegion;
		/// <summary>
		/// Hyperlink that was open when the previous paragraph closed; VerifyCurrentParagraph
		/// clones it into the next paragraph, so a link that spans a paragraph mark continues
		/// there.
		/// </summary>
		private HyperlinkNode _hyperlinkNodeToCloneInNextParagraph;
		/// <summary>
		/// Set after a text-wrapping break so that a second consecutive \line or \lbr adds nothing;
		/// text, special characters, pictures, shapes and other breaks clear it.
		/// </summary>
		private Boolean _insertedLineBreakLast;
		private Boolean _isCurrentRowLastRow;
		private Boolean _isInFirstRowOfTable;
		/// <summary>
		/// False until the first \rtf tag is dispatched; until then only a group with destination
		/// rtf and the rtf tag itself are accepted.
		/// </summary>
		private Boolean _isInitialized;
		private Boolean _isInListText;
		/// <summary>
		/// Result of the final CloseCurrentParagraph in Interpret: true when a paragraph was still
		/// open after the last \par.
		/// </summary>
		private Boolean _isLastParagraphMissingParagraphMark;
		/// <summary>
		/// Nesting depth of tc and tcn groups; while it is non-zero, new runs are made as
		/// unsupported-content runs.
		/// </summary>
		private Int32 _isInUnsupportedContentRegionCount;
		/// <summary>
		/// Set when a shppict group finishes, so that a nonshppict group immediately after it is
		/// skipped; DispatchGroupAction clears it after any other group.
		/// </summary>
		private Boolean _lastGroupWasPictureWrapper;
		/// <summary>
		/// List tables filled while the list and list override groups are loaded; SetListOverrideId
		/// resolves \ls numbers through ListWrappersById.
		/// </summary>
		private readonly Dictionary<ParagraphStyle, Int32> _listOverrideIdsPendingDefinitions;
		private readonly Dictionary<Int32, Serialization.ListTemplateWrapper> _listTemplateWrappersById;
		private readonly Dictionary<Int32, Serialization.ListWrapper> _listWrappersById;
		/// <summary>
		/// Accumulated text of an IGBreakNodeId group; it becomes the id of the next BreakNode and
		/// every InsertBreak call clears it.
		/// </summary>
		private String _nextBreakNodeId;
		/// <summary>
		/// True while the current paragraph's nesting level is non-zero; it is saved and restored
		/// with each group context.
		/// </summary>
		private Boolean _paragraphIsInTable;
		private readonly DocumentRootNode _rootNode;
		private Int32 _rtfVersion;
		/// <summary>
		/// VerifyStyleLinks is called on this table before each style lookup and before new
		/// paragraphs and tables are created.
		/// </summary>
		private readonly StyleTable _styleTable;
		private List<TableCellSettings> _subsequentCellSettings;
		private List<TableCellSpan> _subsequentCellSpans;
		/// <summary>
		/// One TableInfo per open table, holding the state of the enclosing level; its count is the
		/// current table depth that VerifyCurrentParagraphNestingLevel compares with the paragraph
		/// nesting level.
		/// </summary>
		private readonly Stack<TableInfo> _tableInfoStack;
		private readonly RtfDocumentPropertyCollection _userProperties;
		private readonly RtfUserPropertyBuilder _userPropertyBuilder;

		/// <summary>
		/// Both maps are built once and shared by all instances; every action receives the
		/// interpreter as an argument, so the maps hold no per-document state.
		/// </summary>
		private static readonly Dictionary<String, Action<RichTextDocumentInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<String, Action<RichTextDocumentInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Creates an interpreter without an associated document and without allocating the tables,
		/// the root node or the style table.
		/// </summary>
		public RichTextDocumentInterpreter()
		{
		}

		#endregion // Constructor

		#region Constructor (Internal)

		/// <summary>
		/// Allocates the empty tables and the root node that Interpret fills; the user property
		/// builder writes into the same collection that is held here.
		/// </summary>
		public RichTextDocumentInterpreter(RichTextDocument associatedDocument)
		{
			this._associatedDocument = associatedDocument;
			this._cellSpansByRow = new Dictionary<TableRowNode, List<TableCellSpan>>();
			this._colorTable = new List<ColorInfo>();
			this._fontTable = new Dictionary<Int32, RichTextFont>();
			this._listOverrideIdsPendingDefinitions = new Dictionary<ParagraphStyle, Int32>();
			this._listTemplateWrappersById = new Dictionary<Int32, Synetors.Documents.RichText.Serialization.ListTemplateWrapper>();
			this._listWrappersById = new Dictionary<Int32, Synetors.Documents.RichText.Serialization.ListWrapper>();
			this._rootNode = new DocumentRootNode();
			this._styleTable = new StyleTable();
			this._tableInfoStack = new Stack<TableInfo>();
			this._userProperties = new RtfDocumentPropertyCollection();
			this._userPropertyBuilder = new RtfUserPropertyBuilder(this._userProperties);
		}

		#endregion // Constructor (Internal)

		#region Properties

		public List<ColorInfo> ColorTable
		{
			get
			{
				return this._colorTable;
			}
		}

		public IncludePictureField CurrentIncludePictureField { get; set; }

		/// <summary>
		/// Uses the \adeff font when one was given, otherwise the \deff font; GetFont itself falls
		/// back to a named default when the id is not in the font table.
		/// </summary>
		public RichTextFont DefaultComplexScriptFont
		{
			get { return this.GetFont(this._defaultComplexScriptFontId ?? this._defaultFontId); }
		}

		public RichTextFont DefaultFont
		{
			get { return this.GetFont(this._defaultFontId); }
		}

		/// <summary>
		/// Null when \deflang never appeared, because GetLanguage returns null for a missing id;
		/// the two variants below behave the same way for \adeflang and \deflangfe.
		/// </summary>
		public String DefaultLanguage
		{
			get { return this.GetLanguage(this._defaultLanguageId); }
		}

		public String DefaultLanguageComplexScript
		{
			get { return this.GetLanguage(this._defaultLanguageIdComplexScript); }
		}

		public String DefaultLanguageEastAsia
		{
			get { return this.GetLanguage(this._defaultLanguageIdEastAsia); }
		}

		/// <summary>
		/// Each style-sheet default font follows the same rule: its own \stshf id if that tag was
		/// seen, otherwise \deff.
		/// </summary>
		public RichTextFont DefaultStyleSheetAsciiFont
		{
			get { return this.GetFont(this._defaultStyleSheetAsciiFontId ?? this._defaultFontId); }
		}

		public RichTextFont DefaultStyleSheetComplexScriptFont
		{
			get { return this.GetFont(this._defaultStyleSheetComplexScriptFontId ?? this._defaultFontId); }
		}

		public RichTextFont DefaultStyleSheetEastAsiaFont
		{
			get { return this.GetFont(this._defaultStyleSheetEastAsiaFontId ?? this._defaultFontId); }
		}

		public RichTextFont DefaultStyleSheetHighAnsiFont
		{
			get { return this.GetFont(this._defaultStyleSheetHighAnsiFontId ?? this._defaultFontId); }
		}

		public Dictionary<Int32, RichTextFont> FontTable
		{
			get
			{
				return this._fontTable;
			}
		}

		/// <summary>
		/// A counter rather than a flag, so nested unsupported groups keep the region active until
		/// the outermost one exits.
		/// </summary>
		private Boolean IsInUnsupportedContentRegion
		{
			get { return this._isInUnsupportedContentRegionCount != 0; }
		}

		public Boolean IsLastParagraphMissingParagraphMark
		{
			get
			{
				return this._isLastParagraphMissingParagraphMark;
			}
		}

		public Dictionary<ParagraphStyle, Int32> ListOverrideIdsPendingDefinitions
		{
			get
			{
				return this._listOverrideIdsPendingDefinitions;
			}
		}

		public Dictionary<Int32, Serialization.ListTemplateWrapper> ListTemplateWrappersById
		{
			get
			{
				return this._listTemplateWrappersById;
			}
		}

		public Dictionary<Int32, Serialization.ListWrapper> ListWrappersById
		{
			get
			{
				return this._listWrappersById;
			}
		}

		public DocumentRootNode RootNode
		{
			get
			{
				return this._rootNode;
			}
		}

		public StyleTable StyleTable
		{
			get
			{
				return this._styleTable;
			}
		}

		#endregion // Properties

		#region ICharacterSettingsInterpreter Members

		#region CurrentCharacterType

		/// <summary>
		/// These explicit members let code that works through ICharacterSettingsInterpreter read
		/// and replace parts of the private current character settings info.
		/// </summary>
		CharacterType ICharacterSettingsInterpreter.CurrentCharacterType
		{
			get
			{
				return this._currentCharacterSettingsInfo.CharacterType;
			}
			set
			{
				this._currentCharacterSettingsInfo.CharacterType = value;
			}
		}

		#endregion // CurrentCharacterType

		#region CurrentCharacterSettings

		CharacterSettings ICharacterSettingsInterpreter.CurrentCharacterSettings
		{
			get
			{
				return this._currentCharacterSettingsInfo.Settings;
			}
			set
			{
				this._currentCharacterSettingsInfo.Settings = value;
			}
		}

		#endregion // CurrentCharacterSettings

		#region GetCurrentCharacterSettingsAllocated

		/// <summary>
		/// Passes willModify true, so a run that already holds content is closed before the
		/// settings are handed out for change.
		/// </summary>
		CharacterSettings ICharacterSettingsInterpreter.GetCurrentCharacterSettingsAllocated()
		{
			return this.GetCurrentCharacterSettingsAllocated(true);
		}

		#endregion // GetCurrentCharacterSettingsAllocated

		#region IsComplexScript

		Boolean ICharacterSettingsInterpreter.IsComplexScript
		{
			get
			{
				return this._currentCharacterSettingsInfo.IsComplexScript;
			}
			set
			{
				this._currentCharacterSettingsInfo.IsComplexScript = value;
			}
		}

		#endregion //IsComplexScript

		#endregion // ICharacterSettingsInterpreter Members

		#region IParagraphSettingsInterpreter Members

		#region CurrentParagraphNestingLevel

		/// <summary>
		/// The nesting level is stored on the paragraph settings info;
		/// VerifyCurrentParagraphNestingLevel compares it with the table stack depth to open or
		/// close tables.
		/// </summary>
		Int32? IParagraphSettingsInterpreter.CurrentParagraphNestingLevel
		{
			get
			{
				return this._currentParagraphSettingsInfo.NestingLevel;
			}
			set
			{
				this._currentParagraphSettingsInfo.NestingLevel = value;
			}
		}

		#endregion // CurrentParagraphNestingLevel

		#region CurrentParagraphSettings

		ParagraphSettings IParagraphSettingsInterpreter.CurrentParagraphSettings
		{
			get
			{
				return this._currentParagraphSettingsInfo.Settings;
			}
			set
			{
				this._currentParagraphSettingsInfo.Settings = value;
			}
		}

		#endregion // CurrentParagraphSettings

		#region GetCurrentParagraphSettingsAllocated

		ParagraphSettings IParagraphSettingsInterpreter.GetCurrentParagraphSettingsAllocated()
		{
			return this.GetCurrentParagraphSettingsAllocated();
		}

		#endregion // GetCurrentParagraphSettingsAllocated

		#region PendingLineSpacing

		/// <summary>
		/// Pending values are kept on the paragraph settings info, so they are saved and restored
		/// with each group context like the other paragraph state.
		/// </summary>
		Int32? IParagraphSettingsInterpreter.PendingLineSpacing
		{
			get
			{
				return this._currentParagraphSettingsInfo.PendingLineSpacing;
			}
			set
			{
				this._currentParagraphSettingsInfo.PendingLineSpacing = value;
			}
		}

		#endregion // PendingLineSpacing

		#region PendingTabStopAlignment

		TabStopAlignment? IParagraphSettingsInterpreter.PendingTabStopAlignment
		{
			get
			{
				return this._currentParagraphSettingsInfo.PendingTabStopAlignment;
			}
			set
			{
				this._currentParagraphSettingsInfo.PendingTabStopAlignment = value;
			}
		}

		#endregion // PendingTabStopAlignment

		#region PendingTabStopLeader

		TabStopLeader? IParagraphSettingsInterpreter.PendingTabStopLeader
		{
			get
			{
				return this._currentParagraphSettingsInfo.PendingTabStopLeader;
			}
			set
			{
				this._currentParagraphSettingsInfo.PendingTabStopLeader = value;
			}
		}

		#endregion // PendingTabStopLeader

		#endregion // IParagraphSettingsInterpreter Members

		#region ITableSettingsInterpreter Members

		#region CurrentTableCellMarginsUsingRowHalfGap

		/// <summary>
		/// Like every table member below, this reads or writes the current table settings info,
		/// which group contexts also snapshot and restore.
		/// </summary>
		TableCellMarginSide ITableSettingsInterpreter.CurrentTableCellMarginsUsingRowHalfGap {
			get {
				return this._currentTableSettingsInfo.CellMarginsUsingRowHalfGap;
			}
			set {
				this._currentTableSettingsInfo.CellMarginsUsingRowHalfGap = value;
			}
		}

		#endregion // CurrentTableCellMarginsUsingRowHalfGap

		#region CurrentTableCellSettings

		TableCellSettings ITableSettingsInterpreter.CurrentTableCellSettings
		{
			get
			{
				return this._currentTableSettingsInfo.CellSettings;
			}
			set
			{
				this._currentTableSettingsInfo.CellSettings = value;
			}
		}

		#endregion // CurrentTableCellSettings

		#region CurrentTableRowFlowDirection

		FlowDirection ITableSettingsInterpreter.CurrentTableRowFlowDirection
		{
			get
			{
				return this._currentTableSettingsInfo.FlowDirection;
			}
			set
			{
				this._currentTableSettingsInfo.FlowDirection = value;
			}
		}

		#endregion // CurrentTableRowFlowDirection

		#region CurrentTableRowHalfGapExtent

		Extent? ITableSettingsInterpreter.CurrentTableRowHalfGapExtent
		{
			get
			{
				return this._currentTableSettingsInfo.HalfGapExtent;
			}
			set
			{
				this._currentTableSettingsInfo.HalfGapExtent = value;
			}
		}

		#endregion CurrentTableRowHalfGapExtent

		#region CurrentTableRowSettings

		TableRowSettings ITableSettingsInterpreter.CurrentTableRowSettings
		{
			get
			{
				return this._currentTableSettingsInfo.RowSettings;
			}
			set
			{
				this._currentTableSettingsInfo.RowSettings = value;
			}
		}

		#endregion // CurrentTableRowSettings

		#region CurrentTableSettings

		TableSettings ITableSettingsInterpreter.CurrentTableSettings
		{
			get
			{
				return this._currentTableSettingsInfo.Settings;
			}
			set
			{
				this._currentTableSettingsInfo.Settings = value;
			}
		}

		#endregion // CurrentTableSettings

		#region GetCurrentTableCellSettingsAllocated

		/// <summary>
		/// The Allocated methods create a default object on first use, so callers can set single
		/// properties without checking for null.
		/// </summary>
		TableCellSettings ITableSettingsInterpreter.GetCurrentTableCellSettingsAllocated()
		{
			return this.GetCurrentTableCellSettingsAllocated();
		}

		#endregion // GetCurrentTableCellSettingsAllocated

		#region GetCurrentTableRowSettingsAllocated

		TableRowSettings ITableSettingsInterpreter.GetCurrentTableRowSettingsAllocated()
		{
			return this.GetCurrentTableRowSettingsAllocated();
		}

		#endregion // GetCurrentTableRowSettingsAllocated

		#region GetCurrentTableSettingsAllocated

		TableSettings ITableSettingsInterpreter.GetCurrentTableSettingsAllocated()
		{
			return this.GetCurrentTableSettingsAllocated();
		}

		#endregion // GetCurrentTableSettingsAllocated

		#endregion // ITableSettingsInterpreter Members

		#region IBorderInterpreter Members

		#region GetCurrentBorderAllocated

		/// <summary>
		/// Creates the border lazily; CloseCurrentTableCellDefinition sets it back to null after
		/// each \cellx, so the next cell definition starts without one.
		/// </summary>
		RichTextBorder IBorderInterpreter.GetCurrentBorderAllocated()
		{
			if (this._currentBorder == null)
				this._currentBorder = new RichTextBorder();
			return this._currentBorder;
		}

		#endregion // GetCurrentBorderAllocated

		#region SetCurrentBorder

		void IBorderInterpreter.SetCurrentBorder(RichTextBorder border)
		{
			this._currentBorder = border;
		}

		#endregion // SetCurrentBorder

		#endregion // IBorderInterpreter Members

		#region Methods

		#region Methods (Interpreter)

		#region CreateGroupContext

		/// <summary>
		/// Makes each group context also capture this interpreter's border, settings infos and
		/// in-table flag, on top of what the base context saves.
		/// </summary>
		protected override GroupContext CreateGroupContext()
		{
			return new RichTextDocumentGroupContext(this);
		}

		#endregion // CreateGroupContext

		#region DispatchGroupAction

		/// <summary>
		/// Before initialisation only a group whose destination is rtf is accepted: its children
		/// are visited with any bare text rejected by an exception, and any other group throws at
		/// once.
		/// </summary>
		public override void DispatchGroupAction(IRtfGroup group)
		{
			var destination = group.Destination;

			if (!this._isInitialized)
			{
				if ("rtf".Equals(destination))
				{
					this.VisitChildrenOfGroup(
						group,
						null,
						null,
						s => { throw new FormatException(RtfUtilities.GetString("InvalidInitTextState", s)); },
						true);
				}
				else
				{
					throw new FormatException(RtfUtilities.GetString("InvalidInitGroupState", group.Destination));
				}

				return;
			}

			// Base dispatch looks the destination up in GroupActionMap; afterwards the
			// picture-wrapper flag survives only when this group was the shppict wrapper itself.
			base.DispatchGroupAction(group);

			if (this._lastGroupWasPictureWrapper && group.Destination != "shppict")
			{
				this._lastGroupWasPictureWrapper = false;
			}

			// Closing the run after a group makes text that follows it start a new run with the
			// settings restored from the enclosing group. IGRunNodeId is exempt, so the run it has
			// just named stays open for the following text.
			if (destination != "IGRunNodeId")
			{
				CloseCurrentRun();
			}
		}

		#endregion // DispatchGroupAction

		#region DispatchTagAction

		/// <summary>
		/// The first tag must be \rtf, and its number is kept as the version. Every tag, that first
		/// one included, then goes through the base dispatch and TagActionMap, where rtf maps to an
		/// empty action.
		/// </summary>
		public override void DispatchTagAction(IRtfTag tag)
		{
			if (!this._isInitialized)
			{
				if ("rtf".Equals(tag.Name))
				{
					this._isInitialized = true;
					this._rtfVersion = tag.ValueAsNumber;
				}
				else
				{
					throw new FormatException(RtfUtilities.GetString("InvalidInitTagState", tag.ToString()));
				}
			}

			base.DispatchTagAction(tag);
		}

		#endregion // DispatchTagAction

		#region OnTextEncountered

		/// <summary>
		/// The base may consume the text itself and return true; otherwise the text is appended as
		/// a TextNode to the current run, which creates the run, the paragraph and, if needed,
		/// table cells along the way.
		/// </summary>
		protected override Boolean OnTextEncountered(String text)
		{
			if (base.OnTextEncountered(text))
				return true;

			this.VerifyCurrentRun();
			this._currentRun.ChildNodes.Add(new TextNode { Text = text });
			this._insertedLineBreakLast = false;
			return true;
		}

		#endregion // OnTextEncountered

		#region OnUnsupportedContentDetected

		/// <summary>
		/// Only marks the root node; interpretation carries on.
		/// </summary>
		public override void OnUnsupportedContentDetected()
		{
			this._rootNode.HasUnsupportedContent = true;
		}

		#endregion // OnUnsupportedContentDetected

		#region PushGroupContext

		/// <summary>
		/// After the base pushes a context that refers to the current settings objects, both infos
		/// get cloned settings, so changes made inside the group do not reach the objects the
		/// context will restore.
		/// </summary>
		public override void PushGroupContext()
		{
			base.PushGroupContext();
			this._currentCharacterSettingsInfo.CloneSettingsIfPresent();
			this._currentParagraphSettingsInfo.CloneSettingsIfPresent();
		}

		#endregion // PushGroupContext

		#endregion // Methods (Interpreter)

		#region Methods (Public)

		#region EnterUnsupportedContentRegion

		public void EnterUnsupportedContentRegion()
		{
			this._isInUnsupportedContentRegionCount++;
		}

		#endregion // EnterUnsupportedContentRegion

		#region ExitUnsupportedContentRegion

		/// <summary>
		/// Leaving the outermost region resets the run flag, so the next region starts as if no run
		/// had been made in it.
		/// </summary>
		public void ExitUnsupportedContentRegion()
		{
			this._isInUnsupportedContentRegionCount--;

			if (this._isInUnsupportedContentRegionCount == 0)
				this._haveCreatedRunInUnsupportedContentRegion = false;
		}

		#endregion // ExitUnsupportedContentRegion

		#region GetColorInfo

		/// <summary>
		/// Returns null when the table is missing or the index is past its end, for example index 5
		/// in a table of three entries.
		/// </summary>
		public ColorInfo GetColorInfo(Int32 colorIndex)
		{
			if (this._colorTable == null || this._colorTable.Count <= colorIndex)
				return null;

			return this._colorTable[colorIndex];
		}

		#endregion // GetColorInfo

		#region GetFont

		/// <summary>
		/// An id that is not in the font table yields a font converted from a fixed name instead of
		/// null.
		/// </summary>
		public RichTextFont GetFont(Int32 fontId)
		{
			RichTextFont font;

			if (this._fontTable != null && this._fontTable.TryGetValue(fontId, out font))
				return font;

			return (RichTextFont)"Times New Roman";
		}

		#endregion // GetFont

		#region GetHighlightColor

		/// <summary>
		/// Passes the color table entry to ColorUtilities; an index past the end of the table
		/// passes null.
		/// </summary>
		public HighlightColor? GetHighlightColor(Int32 colorIndex)
		{
			return ColorUtilities.GetHighlightColor(this.GetColorInfo(colorIndex));
		}

		#endregion // GetHighlightColor

		#region InsertHyperlinkNode

		/// <summary>
		/// The current run is closed first so that earlier text stays outside the link. The
		/// hyperlink then becomes the run owner, so new runs are created inside it until
		/// OnHyperlinkEnded.
		/// </summary>
		public void InsertHyperlinkNode(HyperlinkNode hyperlinkNode)
		{
			this.CloseCurrentRun();
			this.VerifyCurrentParagraph();
			this._currentRunOwner.ChildNodes.Add(hyperlinkNode);
			this._currentRunOwner = hyperlinkNode;
		}

		#endregion // InsertHyperlinkNode

		#region Interpret

		/// <summary>
		/// Sets the body as the first block owner and left-to-right table flow before the visit,
		/// because paragraphs and tables created during the visit depend on both. After the visit
		/// the style links are verified, and a paragraph still open, meaning text without a final
		/// \par, is closed and reported through IsLastParagraphMissingParagraphMark.
		/// </summary>
		public DocumentRootNode Interpret(IRtfGroup rtfDocument)
		{
			VerifyDocumentSupported(rtfDocument);

			this._rootNode.ChildNodes.Add(new DocumentBodyNode());
			this._currentBlockOwner = this._rootNode.Body;
			this._currentTableSettingsInfo.FlowDirection = FlowDirection.LeftToRight;

			this.VisitChildrenOfGroup(rtfDocument, null, null, null, true);

			this.StyleTable.VerifyStyleLinks();
			this._isLastParagraphMissingParagraphMark = this.CloseCurrentParagraph();

			return this._rootNode;
		}

		#endregion // Interpret

		#region OnHyperlinkEnded

		/// <summary>
		/// Moves the run owner back to the hyperlink's parent and drops any link waiting to be
		/// carried into the next paragraph.
		/// </summary>
		public void OnHyperlinkEnded()
		{
			if (this._currentRunOwner is HyperlinkNode)
				this._currentRunOwner = this._currentRunOwner.Parent;

			this._hyperlinkNodeToCloneInNextParagraph = null;
		}

		#endregion // OnHyperlinkEnded

		#endregion // Methods (Public)

		#region Methods (Interpreter Related)

		#region CreateGroupActionDictionary

		protected override Dictionary<String, Action<RichTextDocumentInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		/// <summary>
		/// Maps a destination to the action run when a group with that destination is dispatched.
		/// Destinations whose action never visits the group's children, such as headers, footers
		/// and footnotes, have their contents skipped entirely.
		/// </summary>
		private static Dictionary<String, Action<RichTextDocumentInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			var map = new Dictionary<String, Action<RichTextDocumentInterpreter, IRtfGroup>>();

			map["background"] =
				(i,g) => BackgroundInterpreter.LoadBackground(i, g, i.OnBackgroundLoaded);
			map["colorschememapping"] =
				(i,g) => ColorSchemeMappingInterpreter.LoadColorScheme(i, g);
			map["colortbl"] =
				(i,g) => ColorTableInterpreter.LoadColorTable(i, g);
			map["field"] =
				(i,g) => FieldInterpreter.LoadField(i, g);
			map["fonttbl"] =
				(i,g) => FontTableInterpreter.LoadFontTable(i, g);
			// Text inside the generator group is appended to the generator string.
			map["generator"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, s => { i._generator += s; }, true);
			map["info"] =
				(i,g) => DocumentInfoInterpreter.LoadInfo(i, g);
			map["listname"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendListName, true);
			// The list text group sets _isInListText when it is entered and clears it when it
			// ends; its text goes to an empty handler, and SetParagraphStyleId ignores paragraph
			// style tags inside it.
			map["listtext"] =
				(i,g) => i.VisitChildrenOfGroup(g, () => i._isInListText = true, i.OnListTextLoaded, s => { }, true);
			map["listoverridetable"] =
				(i,g) => ListOverrideTableInterpreter.LoadListOverrideTable(i, g);
			map["listtable"] =
				(i,g) => ListTableInterpreter.LoadListTable(i, g);
			// Each IG...NodeId group passes its text to a method that appends it to the id of the
			// matching node.
			map["IGBodyNodeId"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGBodyNodeId, false);
			map["IGBreakNodeId"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGBreakNodeId, false);
			map["IGHyperlinkNodeId"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGHyperlinkNodeId, false);
			map["IGParagraphNodeId"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGParagraphNodeId, false);
			map["IGRootNodeId"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGRootNodeId, false);
			map["IGRunNodeId"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGRunNodeId, false);
			map["IGTableCellNodeId"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGTableCellNodeId, false);
			map["IGTableNodeId"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGTableNodeId, false);
			map["IGTableRowNodeId"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGTableRowNodeId, false);
			map["IGTextNodeId"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, i.AppendIGTextNodeId, false);
			map["nesttableprops"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, null, true);
			map["nonesttables"] =
				(i,g) => {};
			map["pict"] =
				(i, g) => PictureInterpreter.LoadPicture(i, g, i.OnPictureLoaded);
			// shppict sets the wrapper flag when it completes, and nonshppict is visited only
			// while that flag is clear, so the alternative picture that follows a shppict group is
			// not loaded as well.
			map["shppict"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, () => i._lastGroupWasPictureWrapper = true, null, true);
			map["nonshppict"] =
				(i,g) => i.VisitChildrenOfGroupIf(!i._lastGroupWasPictureWrapper, g, null, null, null, true);
			map["shp"] =
				(i,g) => ShapeInterpreter.LoadShape(i, g, i.OnShapeLoaded);
			map["stylesheet"] =
				(i,g) => StyleSheetInterpreter.LoadStyleSheet(i, g);
			map["themedata"] =
				(i,g) => ThemeDataInterpreter.LoadThemeData(i, g);
			// Table-of-contents entry groups are visited inside an unsupported content region, so
			// any runs they produce are created as unsupported-content runs.
			map["tc"] = map["tcn"] =
				(i,g) => i.VisitChildrenOfGroup(
					g,
					i.EnterUnsupportedContentRegion,
					i.ExitUnsupportedContentRegion,
					null,
					true);
			map["upr"] =
				(i,g) => i.LoadUnicodeAlternativeChoices(g);
			map["userprops"] =
				(i,g) => i._userPropertyBuilder.VisitGroup(g);
			// These destinations have no handling of their own; their children are visited as
			// ordinary content so the tags inside them take effect.
			map["defchp"] = map["defpap"] = map["ltrch"] = map["lfolevel"] = map["rtlch"] =
				(i,g) => i.VisitChildrenOfGroup(g, null, null, null, true);
			map["header"] = map["headerf"] = map["headerl"] = map["headerr"] =
				map["footer"] = map["footerf"] = map["footerl"] = map["footerr"] = map["footnote"] =
					(i,g) => i.OnUnsupportedContentDetected();

			return map;
		}

		#endregion // CreateGroupActionDictionary

		#region CreateTagActionDictionary

		protected override Dictionary<String, Action<RichTextDocumentInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		/// <summary>
		/// The four settings handlers register their tags first; the assignments below use the
		/// indexer, so any key they share with a handler replaces the handler's entry.
		/// </summary>
		private static Dictionary<String, Action<RichTextDocumentInterpreter, IRtfTag>> CreateTagActionMap()
		{
			var map = new Dictionary<String, Action<RichTextDocumentInterpreter, IRtfTag>>();

			BorderHandler.RegisterTagActions(map);
			CharacterSettingsHandler.RegisterTagActions(map);
			ParagraphSettingsHandler.RegisterTagActions(map);
			TableSettingsHandler.RegisterTagActions(map);

			map["pard"] =
				(i, t) => i.ResetParagraphSettingsInDocument();
			map["trowd"] =
				(i, t) => i.ResetTableRowSettingsInDocument();
			map["bullet"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.Bullet);
			map["cs"] =
				(i, t) => i.SetCharacterStyleId(t.ValueAsNumber);
			map["column"] =
				(i, t) => i.InsertBreak(RtfVisualBreakKind.Column);
			// defchp and defpap are both groups and tags; as tags they store the settings built so
			// far as the document defaults on the root node.
			map["defchp"] =
				(i, t) => i.RootNode.GetSettingsAllocated().DefaultCharacterSettings = i.GetCurrentCharacterSettingsAllocated(true);
			// The default font and language tags only record ids; the properties above resolve
			// them lazily through GetFont and GetLanguage.
			map["deff"] =
				(i, t) => i._defaultFontId = t.ValueAsNumber;
			map["adeff"] =
				(i, t) => i._defaultComplexScriptFontId = t.ValueAsNumber;
			map["deflang"] =
				(i, t) => i._defaultLanguageId = t.ValueAsNumber;
			map["adeflang"] =
				(i, t) => i._defaultLanguageIdComplexScript = t.ValueAsNumber;
			map["deflangfe"] =
				(i, t) => i._defaultLanguageIdEastAsia = t.ValueAsNumber;
			map["defpap"] =
				(i, t) => i.RootNode.GetSettingsAllocated().DefaultParagraphSettings = i.GetCurrentParagraphSettingsAllocated();
			map["stshfloch"] =
				(i, t) => i._defaultStyleSheetAsciiFontId = t.ValueAsNumber;
			map["stshfbi"] =
				(i, t) => i._defaultStyleSheetComplexScriptFontId = t.ValueAsNumber;
			map["stshfdbch"] =
				(i, t) => i._defaultStyleSheetEastAsiaFontId = t.ValueAsNumber;
			map["stshfhich"] =
				(i, t) => i._defaultStyleSheetHighAnsiFontId = t.ValueAsNumber;
			// \deftab gives twips, so \deftab720 becomes an Extent of 720 twips.
			map["deftab"] =
				(i, t) => i.RootNode.GetSettingsAllocated().DefaultTabStop = new Extent((Double)t.ValueAsNumber, ExtentUnitType.Twips);
			map["emdash"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.EmDash);
			map["emspace"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.EmSpace);
			// The cast to UInt16 keeps only the low 16 bits before the value is stored, so a code
			// page of 1252 stays 1252.
			map["ansicpg"] =
				(i, t) => i._defaultAnsiCodePage = (UInt16)t.ValueAsNumber;
			map["endash"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.EnDash);
			map["enspace"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.EnSpace);
			map["-"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.OptionalHyphen);
			map["ldblquote"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.LeftDoubleQuote);
			map["lquote"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.LeftSingleQuote);
			map["line"] =
				(i, t) => i.InsertBreak(RtfVisualBreakKind.Line);
			// \lbr carries a clear mode number converted by RtfUtilities; \line uses the default
			// clear mode.
			map["lbr"] =
				(i, t) => i.InsertBreak(RtfVisualBreakKind.Line, RtfUtilities.ToLineBreakClearMode(t.ValueAsNumber));
			map["ls"] =
				(i, t) => i.SetListOverrideId(t.ValueAsNumber);
			map["page"] =
				(i, t) => i.InsertBreak(RtfVisualBreakKind.Page);
			map["par"] =
				(i, t) => i.InsertBreak(RtfVisualBreakKind.Paragraph);
			map["s"] =
				(i, t) => i.SetParagraphStyleId(t.ValueAsNumber);
			map["qmspace"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.QmSpace);
			map["rdblquote"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.RightDoubleQuote);
			map["rquote"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.RightSingleQuote);
			// \cell and \nestcell end a cell the same way, as \row and \nestrow do for rows; the
			// depth is tracked by the paragraph nesting level, not by which tag was used.
			map["cell"] = map["nestcell"] =
				(i, t) => i.OnTableCellLoaded();
			// \cellx and \trleft feed the shared boundary list; \lastrow makes the next \row close
			// the table.
			map["cellx"] =
				(i, t) => i.SetTableCellRightBoundary(t.ValueAsNumber);
			map["lastrow"] =
				(i, t) => i._isCurrentRowLastRow = true;
			map["trleft"] =
				(i, t) => i.SetTableLeftEdge(t.ValueAsNumber);
			map["irowband"] =
				(i, t) => { };
			map["row"] = map["nestrow"] =
				(i, t) => i.OnTableRowLoaded();
			map["irow"] =
				(i, t) => {};
			map["ts"] =
				(i, t) => i.SetTableStyleId(t.ValueAsNumber);
			map["tab"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.Tabulator);
			map["themelang"] =
				(i, t) => i.RootNode.GetSettingsAllocated().GetThemeFontLanguageSettingsAllocated().Language = i.GetLanguage(t.ValueAsNumber);
			map["themelangcs"] =
				(i, t) => i.RootNode.GetSettingsAllocated().GetThemeFontLanguageSettingsAllocated().ComplexScript = i.GetLanguage(t.ValueAsNumber);
			map["themelangfe"] =
				(i, t) => i.RootNode.GetSettingsAllocated().GetThemeFontLanguageSettingsAllocated().EastAsia = i.GetLanguage(t.ValueAsNumber);
			map["viewbksp"] =
				(i, t) => { };
			map["~"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.NonBreakingSpace);
			map["_"] =
				(i, t) => i.InsertSpecialChar(RtfVisualSpecialCharKind.NonBreakingHyphen);
			// Tags that are accepted but have no effect.
			map["nocxsptable"] = map["nouicompat"] = map["ansi"] =
				map["fldrslt"] = map["rtf"] = map["yts"] = (i, t) => { };

			return map;
		}

		#endregion // CreateTagActionDictionary

		#region ParseShapePropertyValueInteger

		/// <summary>
		/// Returns 0 for text that is not a whole number, because TryParse leaves the result at 0.
		/// </summary>
		private static Int32 ParseShapePropertyValueInteger(String value)
		{
			Int32 result;

			Int32.TryParse(value.Trim(), out result);

			return result;
		}

		#endregion //ParseShapePropertyValueInteger

		#region ParseShapePropertyValueFixed

		/// <summary>
		/// Shape values are 16.16 fixed point: 5898240 / 65536 = 90.0, and 32768 gives 0.5.
		/// </summary>
		private static Double ParseShapePropertyValueFixed(String value)
		{
			Int32 intValue = ParseShapePropertyValueInteger(value);

			return intValue / 65536.0;
		}

		#endregion //ParseShapePropertyValueFixed

		#region VerifyDocumentSupported

		/// <summary>
		/// Throws for a null tree, an empty group, a first element that is not a tag, a first tag
		/// other than rtf, or an rtf tag with a number other than 1; \rtf without a number is
		/// accepted.
		/// </summary>
		private static void VerifyDocumentSupported(IRtfGroup rtfDocument)
		{
			if (rtfDocument == null)
				throw new ArgumentNullException("rtfDocument");

			if (rtfDocument.Contents.Count == 0)
				throw new FormatException(RtfUtilities.GetString("EmptyDocument"));

			var firstElement = rtfDocument.Contents[0];

			if (firstElement.Kind != RtfElementKind.Tag)
				throw new FormatException(RtfUtilities.GetString("MissingDocumentStartTag"));

			var firstTag = (IRtfTag)firstElement;

			if (!"rtf".Equals(firstTag.Name))
				throw new FormatException(RtfUtilities.GetString("InvalidDocumentStartTag", "rtf"));

			if (firstTag.HasValue && firstTag.ValueAsNumber != 1)
				throw new FormatException(RtfUtilities.GetString("UnsupportedRtfVersion", firstTag.ValueAsNumber));
		}

		#endregion // VerifyDocumentSupported

		#region AppendIGBodyNodeId

		/// <summary>
		/// Creates the body if the root has none, then appends, so an id split over several text
		/// pieces is joined in order.
		/// </summary>
		private void AppendIGBodyNodeId(String id)
		{
			if (this._rootNode.Body == null)
				this._rootNode.ChildNodes.Add(new DocumentBodyNode());

			this._rootNode.Body.Id += id;
		}

		#endregion // AppendIGBodyNodeId

		#region AppendIGBreakNodeId

		private void AppendIGBreakNodeId(String id)
		{
			this._nextBreakNodeId += id;
		}

		#endregion // AppendIGBreakNodeId

		#region AppendIGHyperlinkNodeId

		/// <summary>
		/// Ignored unless a hyperlink is the current run owner.
		/// </summary>
		private void AppendIGHyperlinkNodeId(String id)
		{
			if (!(this._currentRunOwner is HyperlinkNode))
				return;

			this._currentRunOwner.Id += id;
		}

		#endregion // AppendIGHyperlinkNodeId

		#region AppendIGParagraphNodeId

		private void AppendIGParagraphNodeId(String id)
		{
			// Creates the paragraph when none is open, so an id that arrives before any text still
			// has a node to land on.
			this.VerifyCurrentParagraph();
			this._currentParagraph.Id += id;
		}

		#endregion // AppendIGParagraphNodeId

		#region AppendIGRootNodeId

		private void AppendIGRootNodeId(String id)
		{
			this._rootNode.Id += id;
		}

		#endregion // AppendIGRootNodeId

		#region AppendIGRunNodeId

		private void AppendIGRunNodeId(String id)
		{
			this.VerifyCurrentRun();
			this._currentRun.Id += id;
		}

		#endregion // AppendIGRunNodeId

		#region AppendIGTableCellNodeId

		/// <summary>
		/// VerifyCurrentParagraph ensures a block owner, which inside a table is the current cell,
		/// so the id lands on that cell; outside a table it lands on the body.
		/// </summary>
		private void AppendIGTableCellNodeId(String id)
		{
			this.VerifyCurrentParagraph();
			this._currentBlockOwner.Id += id;
		}

		#endregion // AppendIGTableCellNodeId

		#region AppendIGTableNodeId

		/// <summary>
		/// Opens a table when none is open, so the id has a node to land on.
		/// </summary>
		private void AppendIGTableNodeId(String id)
		{
			this.VerifyCurrentTable();
			this._currentTable.Id += id;
		}

		#endregion // AppendIGTableNodeId

		#region AppendIGTableRowNodeId

		/// <summary>
		/// Unlike the table id, a row id never creates a row; without an open row it is dropped.
		/// </summary>
		private void AppendIGTableRowNodeId(String id)
		{
			if (this._currentTableRow == null)
				return;

			this._currentTableRow.Id += id;
		}

		#endregion // AppendIGTableRowNodeId

		#region AppendIGTextNodeId

		/// <summary>
		/// Attaches the id to the most recent text node, and only when that node is the last child
		/// of the current run.
		/// </summary>
		private void AppendIGTextNodeId(String id)
		{
			if (this._currentRun == null || this._currentRun.ChildNodes.Count == 0)
				return;

			var textNode = this._currentRun.ChildNodes.Last() as TextNode;

			if (textNode == null)
				return;

			textNode.Id += id;
		}

		#endregion // AppendIGTextNodeId

		#region AppendListName

		private void AppendListName(String listName)
		{
		}

		#endregion // AppendListName

		#region CloseCurrentParagraph

		/// <summary>
		/// Returns false when no paragraph was open and true otherwise. The current run is closed
		/// first, so the paragraph's children are final before it is checked for emptiness.
		/// </summary>
		private Boolean CloseCurrentParagraph()
		{
			CloseCurrentRun();

			if (this._currentParagraph == null)
				return false;

			var isParagraphSkipped = false;

			// A paragraph tagged IG_IsUnsupported loses the tag and, if it has no children, is
			// removed from its parent instead of being padded with an empty run.
			if (this._currentParagraph.HasCustomAttributes)
			{
				var isUnsupportedContentAttribute =
					this._currentParagraph.CustomAttributes.FirstOrDefault(a => a.Name == "IG_IsUnsupported");

				if (isUnsupportedContentAttribute != null)
				{
					isParagraphSkipped = true;
					this._currentParagraph.CustomAttributes.Remove(isUnsupportedContentAttribute);
				}
			}

			// An empty paragraph that is kept gets one empty run so that it still has child
			// content.
			if (this._currentParagraph != null && this._currentParagraph.ChildNodes.Count == 0)
			{
				if (isParagraphSkipped && this._currentParagraph.Parent != null)
					this._currentParagraph.Parent.ChildNodes.Remove(this._currentParagraph);
				else
					this._currentParagraph.ChildNodes.Add(new RunNode());
			}

			// When the resolved settings give the paragraph a list but its own settings set none,
			// an explicit empty ListId is stored on the paragraph.
			if (!String.IsNullOrEmpty(this._currentParagraph.SettingsResolved.ListId) && 
				(this._currentParagraph.Settings == null || this._currentParagraph.Settings.ListId == null)) {
					this._currentParagraph.GetSettingsAllocated().ListId = String.Empty;
			}

			RichTextObjectHelpers.ResetParagraphNodeSettingsResolvedFromStyle(this._currentParagraph);

			// also clear out the run settings if the paragraph mark settings match.
			RichTextObjectHelpers.ResetMatchingProperties<CharacterSettings>(
				this._currentParagraph.RunSettingsResolved, this._currentParagraph.MarkSettings);

			this._currentParagraph.Settings =
				RtfUtilities.CleanupParagraphSettings(this._currentParagraph.Settings);
			this._currentParagraph.MarkSettings =
				RtfUtilities.CleanupCharacterSettings(this._currentParagraph.MarkSettings);
			// Clearing the paragraph makes the next content open a new one; the settings info then
			// gets cloned settings, because the closed paragraph holds the object that
			// VerifyCurrentParagraph assigned to it.
			this._currentParagraph = null;
			this._currentParagraphSettingsInfo.CloneSettingsIfPresent();

			// An open hyperlink is kept for cloning into the next paragraph, and the run owner is
			// cleared because it belonged to the closed paragraph.
			this._hyperlinkNodeToCloneInNextParagraph = this._currentRunOwner as HyperlinkNode;
			this._currentRunOwner = null;

			return true;
		}

		#endregion // CloseCurrentParagraph

		#region CloseCurrentRun

		/// <summary>
		/// An INCLUDEPICTURE field that excludes graphics data is turned into an image node
		/// carrying only the picture location, creating a run for it if none is open; the field is
		/// then cleared so this happens once.
		/// </summary>
		private void CloseCurrentRun()
		{
			if (this.CurrentIncludePictureField != null && this.CurrentIncludePictureField.ExcludeGraphicsData)
			{
				this.VerifyCurrentRun();

				if (this._currentRun.ChildNodes.OfType<ImageNode>().Any() == false)
				{
					this._currentRun.ChildNodes.Add(
						new ImageNode { ImageUri = this.CurrentIncludePictureField.PictureLocation });
				}

				this.CurrentIncludePictureField = null;
			}

			if (this._currentRun == null)
				return;

			RichTextObjectHelpers.ResetRunNodeSettingsResolvedFromStyle(this._currentRun);

			// The HighlightAsUnsupported marker is removed and replaced by the highlight that
			// RichTextObjectHelpers applies for the associated document.
			if (this._currentRun.HasCustomAttributes)
			{
				var highlightAsUnsupported =
					this._currentRun.CustomAttributes.FirstOrDefault(a => a.Name == "HighlightAsUnsupported");

				if (highlightAsUnsupported != null)
				{
					this._currentRun.CustomAttributes.Remove(highlightAsUnsupported);
					RichTextObjectHelpers.ApplyUnsupportedContentHighlight(this._associatedDocument, this._currentRun);
				}
			}

			this._currentRun.Settings = RtfUtilities.CleanupCharacterSettings(this._currentRun.Settings);

			// A run that ended with no children is removed, so tags that close runs repeatedly
			// leave no empty runs behind.
			if (this._currentRun.Parent != null && this._currentRun.HasChildNodes == false)
				this._currentRun.Parent.ChildNodes.Remove(this._currentRun);

			// After the run is dropped, the character settings info gets cloned settings, so later
			// tags do not edit the object now held by the closed run.
			this._currentRun = null;
			this._currentCharacterSettingsInfo.CloneSettingsIfPresent();
		}

		#endregion // CloseCurrentRun

		#region CloseCurrentTable

		/// <summary>
		/// Builds the grid from the boundary list, rewrites each row's cells as column spans, then
		/// pops the enclosing level's state. With boundaries 0, 1440, 2880 and 4320 the grid has
		/// three columns of 1440 twips each.
		/// </summary>
		private void CloseCurrentTable()
		{
			if (this._currentTable != null && this._currentTableCellBoundaries != null && this._currentTableCellBoundaries.Count > 0)
			{
				var columns = Enumerable.Range(0, this._currentTableCellBoundaries.Count - 1)
					.Select(i => new { i, leftEdge = this._currentTableCellBoundaries[i] })
					.Select(a => new { a, rightEdge = this._currentTableCellBoundaries[a.i + 1] })
					.Select(a => new TableColumn {Width = new Extent((Double) (a.rightEdge - a.a.leftEdge), ExtentUnitType.Twips)});

				var grid = new TableGrid();
				foreach (var column in columns)
					grid.Columns.Add(column);
				this._currentTable.Grid = grid;

				foreach (var childNode in this._currentTable.ChildNodes)
				{
					var rowNode = childNode as TableRowNode;

					if (rowNode == null)
						continue;

					List<TableCellSpan> spans;
					if (this._cellSpansByRow.TryGetValue(rowNode, out spans) == false)
						continue;

					// Entries are removed as they are used, so the span map only holds rows of
					// tables not yet closed.
					this._cellSpansByRow.Remove(rowNode);

					// When a row has more cells than recorded spans, or the reverse, cells and
					// spans are paired only up to the shorter count.
					var cellCount = Math.Min(rowNode.ChildNodes.Count, spans.Count);

					var rowSettings = rowNode.GetSettingsAllocated();

					// Leading empty cells count the grid columns between the table's left edge and
					// the row's first cell: with boundaries 0, 1440, 2880 and 4320 and a first
					// cell starting at 1440, that is 1.
					rowSettings.LeadingEmptyCellCount =
						GetColumnSpan(_currentTableCellBoundaries,
							new TableCellSpan(this._currentTableCellBoundaries[0], spans[0].LeftEdge));

					for (var i = 0; i < cellCount; ++i)
					{
						var cellNode = rowNode.ChildNodes[i] as TableCellNode;
						var span = spans[i];

						if (cellNode != null)
						{
							var cellSettings = cellNode.GetSettingsAllocated();
							cellSettings.ColumnSpan = GetColumnSpan(_currentTableCellBoundaries, span);

							// Settings equal to the shared default instance are set to null, so
							// only cells that differ carry settings; rows and the table are
							// treated the same way below.
							if (RichTextObjectEqualityComparer<TableCellSettings>.Instance.Equals(cellNode.Settings,
								RichTextSingleton<TableCellSettings>.Instance))
							{
								cellNode.Settings = null;
							}
						}
					}

					// Trailing empty cells count the columns from the row's last right edge to the
					// table's rightmost boundary.
					rowSettings.TrailingEmptyCellCount =
						GetColumnSpan(
							this._currentTableCellBoundaries,
							new TableCellSpan(
								spans[spans.Count - 1].RightEdge,
								this._currentTableCellBoundaries[this._currentTableCellBoundaries.Count - 1]));

					if (RichTextObjectEqualityComparer<TableRowSettings>.Instance.Equals(rowNode.Settings,
						RichTextSingleton<TableRowSettings>.Instance))
					{
						rowNode.Settings = null;
					}
				}

				if (RichTextObjectEqualityComparer<TableSettings>.Instance.Equals(this._currentTable.Settings, RichTextSingleton<TableSettings>.Instance))
				{
					this._currentTable.Settings = null;
				}
			}

			// When no level is on the stack the cursors are left as they are; otherwise the outer
			// level's block owner, row, boundaries and table settings are restored.
			if (this._tableInfoStack.Count == 0)
				return;

			var tableInfo = this._tableInfoStack.Pop();

			tableInfo.Apply(this);
		}

		#endregion // CloseCurrentTable

		#region CloseCurrentTableCellDefinition

		/// <summary>
		/// Called after each \cellx, so the border and cell settings gathered for that cell do not
		/// carry into the next cell definition.
		/// </summary>
		private void CloseCurrentTableCellDefinition()
		{
			this._currentBorder = null;
			this._currentTableSettingsInfo.CellSettings = null;
		}

		#endregion // CloseCurrentTableCellDefinition

		#region CreateRunNode

		/// <summary>
		/// Inside an unsupported region the helper builds the run and is told whether an earlier
		/// run was already made in the same region; otherwise a plain run is appended to the
		/// current run owner.
		/// </summary>
		private RunNode CreateRunNode()
		{
			if (this.IsInUnsupportedContentRegion)
			{
				var containsUnsupportedContent = this._haveCreatedRunInUnsupportedContentRegion;
				this._haveCreatedRunInUnsupportedContentRegion = true;
				return RichTextObjectHelpers.CreateRunNodeForUnsupportedContent(
					this._associatedDocument, this._currentRunOwner, containsUnsupportedContent);
			}

			var runNode = new RunNode();
			this._currentRunOwner.ChildNodes.Add(runNode);
			return runNode;
		}

		#endregion // CreateRunNode

		#region GetColumnSpan

		/// <summary>
		/// Counts grid columns between two edges by their positions in the boundary list: with
		/// boundaries 0, 1440, 2880 and 4320, a span from 1440 to 4320 gives 3 - 1 = 2. IndexOf
		/// returns -1 for an edge not in the list, and its complement is 0, the first position.
		/// </summary>
		private static Int32 GetColumnSpan(List<Int32> cellBoundaries, TableCellSpan span)
		{
			var left = cellBoundaries.IndexOf(span.LeftEdge);
			var right = cellBoundaries.IndexOf(span.RightEdge);

			if (left < 0)
				left = ~left;
			if (right < 0)
				right = ~right;

			return right - left;
		}

		#endregion // GetColumnSpan

		#region GetCurrentCharacterSettingsAllocated

		/// <summary>
		/// With willModify true and an open run that has content, the run is closed first, so a
		/// formatting change inside a paragraph starts a new run instead of altering text already
		/// added.
		/// </summary>
		private CharacterSettings GetCurrentCharacterSettingsAllocated(Boolean willModify)
		{
			if (willModify && this._currentRun != null && this._currentRun.ChildNodes.Count > 0)
				this.CloseCurrentRun();

			if (this._currentCharacterSettingsInfo.Settings == null)
				this.InitializeCurrentCharacterSettings();
			return this._currentCharacterSettingsInfo.Settings;
		}

		#endregion // GetCurrentCharacterSettingsAllocated

		#region GetCurrentParagraphSettingsAllocated

		private ParagraphSettings GetCurrentParagraphSettingsAllocated()
		{
			if (this._currentParagraphSettingsInfo.Settings == null)
				this.InitializeCurrentParagraphSettings();

			return this._currentParagraphSettingsInfo.Settings;
		}

		#endregion // GetCurrentParagraphSettingsAllocated

		#region GetCurrentTableCellSettingsAllocated

		private TableCellSettings GetCurrentTableCellSettingsAllocated()
		{
			if (this._currentTableSettingsInfo.CellSettings == null)
				this.InitializeCurrentTableCellSettings();
			return this._currentTableSettingsInfo.CellSettings;
		}

		#endregion // GetCurrentTableCellSettingsAllocated

		#region GetCurrentTableRowSettingsAllocated

		private TableRowSettings GetCurrentTableRowSettingsAllocated()
		{
			if (this._currentTableSettingsInfo.RowSettings == null)
				this.InitializeCurrentTableRowSettings();
			return this._currentTableSettingsInfo.RowSettings;
		}

		#endregion // GetCurrentTableRowSettingsAllocated

		#region GetCurrentTableSettingsAllocated

		private TableSettings GetCurrentTableSettingsAllocated()
		{
			if (this._currentTableSettingsInfo.Settings == null)
				this.InitializeCurrentTableSettings();

			return this._currentTableSettingsInfo.Settings;
		}

		#endregion // GetCurrentTableSettingsAllocated

		#region GetLanguage

		/// <summary>
		/// Null for a missing id; otherwise the name comes from RtfUtilities.GetLanguageName.
		/// </summary>
		private String GetLanguage(Int32? languageId)
		{
			if (languageId.HasValue == false)
				return null;
			return RtfUtilities.GetLanguageName(languageId.Value);
		}

		#endregion // GetLanguage

		#region GetSubsequentCellSettingsAllocated

		/// <summary>
		/// Per-row lists filled in \cellx order; they are set to null at \trowd and when a table
		/// starts.
		/// </summary>
		private List<TableCellSettings> GetSubsequentCellSettingsAllocated()
		{
			if (this._subsequentCellSettings == null)
				this._subsequentCellSettings = new List<TableCellSettings>();
			return this._subsequentCellSettings;
		}

		#endregion // GetSubsequentCellSettingsAllocated

		#region GetSubsequentCellSpansAllocated

		private List<TableCellSpan> GetSubsequentCellSpansAllocated()
		{
			if (this._subsequentCellSpans == null)
				this._subsequentCellSpans = new List<TableCellSpan>();
			return this._subsequentCellSpans;
		}

		#endregion // GetSubsequentCellSpansAllocated

		#region InitializeCurrentCharacterSettings

		private void InitializeCurrentCharacterSettings()
		{
			this._currentCharacterSettingsInfo.Settings = InitializeDefaulCharacterSettings(this, false);
		}

		#endregion // InitializeCurrentCharacterSettings

		#region InitializeCurrentParagraphSettings

		private void InitializeCurrentParagraphSettings()
		{
			this._currentParagraphSettingsInfo.Settings = InitializeDefaultParagraphSettings();
		}

		#endregion // InitializeCurrentParagraphSettings

		#region InitializeCurrentTableCellSettings

		private void InitializeCurrentTableCellSettings()
		{
			this._currentTableSettingsInfo.CellSettings = InitializeDefaultTableCellSettings();
		}

		#endregion // InitializeCurrentTableCellSettings

		#region InitializeCurrentTableRowSettings

		private void InitializeCurrentTableRowSettings()
		{
			this._currentTableSettingsInfo.RowSettings = InitializeDefaultTableRowSettings();
		}

		#endregion // InitializeCurrentTableRowSettings

		#region InitializeCurrentTableSettings

		/// <summary>
		/// Table settings start from the current flow direction, which Interpret sets to
		/// left-to-right before the visit.
		/// </summary>
		private void InitializeCurrentTableSettings()
		{
			this._currentTableSettingsInfo.Settings =
				InitializeDefaultTableSettings(this._currentTableSettingsInfo.FlowDirection);
		}

		#endregion // InitializeCurrentTableSettings

		#region InitializeNewTable

		/// <summary>
		/// Pushes the enclosing level's state before replacing it. At top level the block owner is
		/// the body; in a nested table, VerifyCurrentBlockOwner first makes sure a cell exists in
		/// the outer row to hold the new table. The block owner is then nulled so the first
		/// paragraph in the new table opens a row and a cell.
		/// </summary>
		private void InitializeNewTable()
		{
			this.VerifyCurrentBlockOwner();
			this._tableInfoStack.Push(new TableInfo(this));
			this.StyleTable.VerifyStyleLinks();
			this._currentTable = new TableNode();
			this._currentTable.Settings = this.GetCurrentTableSettingsAllocated();
			this._currentBlockOwner.ChildNodes.Add(this._currentTable);
			this._currentTableRow = null;
			this._isInFirstRowOfTable = true;
			this._isCurrentRowLastRow = false;
			this._subsequentCellSettings = null;
			this._subsequentCellSpans = null;
			this._currentTableCellBoundaries = null;
			this._currentBlockOwner = null;
		}

		#endregion // InitializeNewTable

		#region InsertBreak

		/// <summary>
		/// Each break kind writes into the current run except Paragraph, which closes the
		/// paragraph; the pending break id goes onto the BreakNode that is created and is cleared
		/// even when no node is added.
		/// </summary>
		private void InsertBreak(RtfVisualBreakKind rtfVisualBreakKind, LineBreakClearMode clearMode = default(LineBreakClearMode))
		{
			switch (rtfVisualBreakKind)
			{
				case RtfVisualBreakKind.Line:
					// Two \line tags with nothing between them produce a single text-wrapping
					// break.
					if (this._insertedLineBreakLast == false)
					{
						this._insertedLineBreakLast = true;
						this.VerifyCurrentRun();
						this._currentRun.ChildNodes.Add(
							new BreakNode {Id = this._nextBreakNodeId, BreakType = LineBreakType.TextWrapping, BreakClearMode = clearMode});
					}
					break;
				case RtfVisualBreakKind.Page:
					this.VerifyCurrentRun();
					this._currentRun.ChildNodes.Add(
						new BreakNode { Id = this._nextBreakNodeId, BreakType = LineBreakType.Page });
					this._insertedLineBreakLast = false;
					break;
				case RtfVisualBreakKind.Paragraph:
					this.VerifyCurrentParagraph();
					// The character settings in force at \par become the paragraph mark's
					// settings, cloned so that later changes do not alter them.
					if (this._currentCharacterSettingsInfo.Settings != null)
						this._currentParagraph.MarkSettings = (CharacterSettings)this._currentCharacterSettingsInfo.Settings.Clone();
					this.CloseCurrentParagraph();
					this._insertedLineBreakLast = false;
					break;
				case RtfVisualBreakKind.Column:
					this.VerifyCurrentRun();
					this._currentRun.ChildNodes.Add(
						new BreakNode { Id = this._nextBreakNodeId, BreakType = LineBreakType.Column });
					this._insertedLineBreakLast = false;
					break;
			}

			this._nextBreakNodeId = null;
		}

		#endregion // InsertBreak

		#region InsertCellBoundary

		/// <summary>
		/// Keeps the list sorted without duplicates: inserting 2880 into 0, 1440, 4320 finds
		/// complement index 2 and gives 0, 1440, 2880, 4320, while inserting 1440 again changes
		/// nothing.
		/// </summary>
		private void InsertCellBoundary(Int32 cellBoundary)
		{
			if (this._currentTableCellBoundaries == null)
				this._currentTableCellBoundaries = new List<Int32> { cellBoundary };
			else
			{
				var cellBoundaryIndex = this._currentTableCellBoundaries.BinarySearch(cellBoundary);

				if (cellBoundaryIndex < 0)
					this._currentTableCellBoundaries.Insert(~cellBoundaryIndex, cellBoundary);
			}
		}

		#endregion // InsertCellBoundary

		#region InsertSpecialChar

		/// <summary>
		/// Each kind becomes a short string passed to OnTextEncountered, so it joins the current
		/// run like typed text; kinds with no case, such as OptionalHyphen, add no text but still
		/// clear the line-break flag.
		/// </summary>
		private void InsertSpecialChar(RtfVisualSpecialCharKind kind)
		{
			switch (kind)
			{
				case RtfVisualSpecialCharKind.Tabulator:
					this.OnTextEncountered("\t");
					break;
				case RtfVisualSpecialCharKind.NonBreakingSpace:
					this.OnTextEncountered(" ");
					break;
				case RtfVisualSpecialCharKind.EmDash:
					this.OnTextEncountered("\u2014");
					break;
				case RtfVisualSpecialCharKind.EnDash:
					this.OnTextEncountered("\u2013");
					break;
				case RtfVisualSpecialCharKind.EmSpace:
					this.OnTextEncountered("\u00A0");
					break;
				case RtfVisualSpecialCharKind.EnSpace:
					this.OnTextEncountered("\u2003");
					break;
				case RtfVisualSpecialCharKind.QmSpace:
					this.OnTextEncountered("\u2002");
					break;
				case RtfVisualSpecialCharKind.Bullet:
					this.OnTextEncountered("\u2022");
					break;
				case RtfVisualSpecialCharKind.LeftSingleQuote:
					this.OnTextEncountered("\u2018");
					break;
				case RtfVisualSpecialCharKind.RightSingleQuote:
					this.OnTextEncountered("\u2019");
					break;
				case RtfVisualSpecialCharKind.LeftDoubleQuote:
					this.OnTextEncountered("\u201C");
					break;
				case RtfVisualSpecialCharKind.RightDoubleQuote:
					this.OnTextEncountered("\u201D");
					break;
				case RtfVisualSpecialCharKind.NonBreakingHyphen:
					this.OnTextEncountered("-");
					break;
			}

			this._insertedLineBreakLast = false;
		}

		#endregion // InsertSpecialChar

		#region LoadPictureInfo

		/// <summary>
		/// Converts picture data to an image node, or returns null after flagging unsupported
		/// content when the format is unknown or the shape type is not a picture frame. Crop values
		/// from the shape properties replace those of the picture info.
		/// </summary>
		private ImageNode LoadPictureInfo(PictureInfo pictureInfo)
		{
			if (pictureInfo == null)
				return null;

			if (pictureInfo.Format == null)
			{
				this.OnUnsupportedContentDetected();
				return null;
			}

			var shapeType = ShapeType.PictureFrame;
			Boolean? flipHorizontally = null, flipVertically = null;
			Double? cropLeft = pictureInfo.CropLeftWidth;
			Double? cropTop = pictureInfo.CropTopHeight;
			Double? cropRight = pictureInfo.CropRightWidth;
			Double? cropBottom = pictureInfo.CropBottomHeight;
			Byte[] blobData = null;
			Single? rotationAngle = null;

			foreach (var shapeProperty in pictureInfo.Properties)
			{
				switch (shapeProperty.Name)
				{
					case "cropFromBottom":
						cropBottom = ParseShapePropertyValueFixed(shapeProperty.ValueText);
						break;
					case "cropFromLeft":
						cropLeft = ParseShapePropertyValueFixed(shapeProperty.ValueText);
						break;
					case "cropFromRight":
						cropRight = ParseShapePropertyValueFixed(shapeProperty.ValueText);
						break;
					case "cropFromTop":
						cropTop = ParseShapePropertyValueFixed(shapeProperty.ValueText);
						break;
					case "fFlipH":
						flipHorizontally = (Boolean)ST_OnOff.Parse(shapeProperty.ValueText);
						break;
					case "fFlipV":
						flipVertically = (Boolean)ST_OnOff.Parse(shapeProperty.ValueText);
						break;
					case "metroBlob":
						blobData = shapeProperty.Value as Byte[];
						break;
					case "rotation":
						// Rotation is stored negated: a property value of 5898240, which is 90,
						// gives -90.
						rotationAngle = ((Single)(-1.0 * ParseShapePropertyValueFixed(shapeProperty.ValueText)));
						break;
					case "shapeType":
						shapeType = (ShapeType)ParseShapePropertyValueInteger(shapeProperty.ValueText);
						break;
				}
			}

			if (shapeType != ShapeType.PictureFrame)
			{
				this.OnUnsupportedContentDetected();
				return null;
			}

			// A metroBlob property is loaded synchronously as an embedded document; if that yields
			// an image node, the node is returned as it is and the RTF picture data is not used.
			if (blobData != null)
			{
				using (var s = new MemoryStream(blobData))
				using (var manager = new RtfMetroBlobDocumentManager(this.RootNode, s, true, this))
				{
					WorkItemScheduler.Synchronous().Execute(manager.Load());
					if (manager.ImageNode != null)
						return manager.ImageNode;
				}
			}

			// Otherwise the image is built from the hex data, and its own dimensions are read from
			// the bytes for use as a size fallback.
			var image = new RichTextImage(pictureInfo.GetHexData(), pictureInfo.Format.Value);
			var imageSize = ImageDimensionsHelper.GetDimensions(image.GetData());

			// Height uses the requested twips converted to pixels, else the image's own height,
			// else 100; width follows the same order.
			var sizeHeight = pictureInfo.DesiredHeight.HasValue
							 ? RtfUtilities.PixelsFromTwips(pictureInfo.DesiredHeight.Value)
							 : imageSize.HasValue
							   ? imageSize.Value.Height
							   : 100;

			var sizeWidth = pictureInfo.DesiredWidth.HasValue
							? RtfUtilities.PixelsFromTwips(pictureInfo.DesiredWidth.Value)
							: imageSize.HasValue
							  ? imageSize.Value.Width
							  : 100;

			var renderSize = new Size(sizeWidth, sizeHeight);

			var image2 = new ImageNode { Id = pictureInfo.NodeId, Image = image, ImageUri = pictureInfo.Link };

			if (flipHorizontally != null || flipVertically != null || rotationAngle != null)
			{
				image2.Transform = new RichTextImageTransform()
				{
					FlipHorizontally = (Boolean)(flipHorizontally ?? false),
					FlipVertically = (Boolean)(flipVertically ?? false),
					RotationAngle = (Single)(rotationAngle != null ? rotationAngle : 0.0)
				};
			}

			var cropping = new RectOffsets();
			var hasCropping = false;

			// Crop offsets become percentages of the requested size: cropping 144 twips from the
			// left of a picture 1440 twips wide gives 10. Without a requested width or height, the
			// matching pair of offsets is not applied.
			if (pictureInfo.DesiredWidth != null)
			{
				// The crop values are all in twips so we need to translate and set them
				//
				if (cropLeft.GetValueOrDefault() != 0.0)
				{
					cropping.Left = 100.0 * (cropLeft.Value / pictureInfo.DesiredWidth.Value);
					hasCropping = true;
				}

				if (cropRight.GetValueOrDefault() != 0.0)
				{
					cropping.Right = 100.0 * (cropRight.Value / pictureInfo.DesiredWidth.Value);
					hasCropping = true;
				}
			}

			if (pictureInfo.DesiredHeight != null)
			{
				if (cropTop.GetValueOrDefault() != 0.0)
				{
					cropping.Top = 100.0 * (cropTop.Value / pictureInfo.DesiredHeight.Value);
					hasCropping = true;
				}

				if (cropBottom.GetValueOrDefault() != 0.0)
				{
					cropping.Bottom = 100.0 * (cropBottom.Value / pictureInfo.DesiredHeight.Value);
					hasCropping = true;
				}
			}

			if (hasCropping)
			{
				image2.Cropping = cropping;
			}

			// Incorporate the image scale...
			//
			var imageRenderSize = RichTextObjectHelpers.CalculateRenderSize(renderSize, image2.Cropping, image2.Transform);
			// Scale factors are percentages: ScaleX 50 on a render width of 200 pixels gives 100.
			imageRenderSize.Height = imageRenderSize.Height * (pictureInfo.ScaleY / 100.0);
			imageRenderSize.Width = imageRenderSize.Width * (pictureInfo.ScaleX / 100.0);
			image2.RenderSize = (RichTextSize)imageRenderSize;

			// When a transform exists, its stretch size comes from the resolved render size; a
			// scaled picture without flip or rotation gets a transform only to carry the stretched
			// size.
			if (image2.Transform != null)
			{
				image2.Transform.StretchSize = RichTextObjectHelpers.GetImageNodeRenderSizeResolved(image2, false);
			}
			else if (pictureInfo.ScaleX != 100 || pictureInfo.ScaleY != 100)
			{
				image2.Transform = new RichTextImageTransform 
				{ 
					StretchSize = image2.RenderSize 
				};
			}

			return image2;
		}

		#endregion // LoadPictureInfo

		#region LoadUnicodeAlternativeChoices

		private void LoadUnicodeAlternativeChoices(IRtfGroup group)
		{
			var subGroup = group.SelectChildGroupWithDestination("ud");
			if (subGroup != null)
			{
				this.VisitChildrenOfGroup(subGroup, null, null, null, true);
				return;
			}

			var requiredGroup =
				group.Contents.Count > 2
					? group.Contents[2] as IRtfGroup
					: null;
			var haveRequiredSubGroup = requiredGroup != null;
			this.VisitChildrenOfGroupIf(haveRequiredSubGroup, requiredGroup, null, null, null, true);
		}

		#endregion // LoadUnicodeAlternativeChoices

		#region OnBackgroundLoaded

		private void OnBackgroundLoaded(ColorInfo backgroundColor)
		{
			this.RootNode.GetSettingsAllocated().Background = backgroundColor;
		}

		#endregion // OnBackgroundLoaded

		#region OnListTextLoaded

		private void OnListTextLoaded()
		{
			this._isInListText = false;
		}

		#endregion // OnListTextLoaded

		#region OnPictureLoaded

		/// <summary>
		/// Inside an INCLUDEPICTURE field the picture's link is set to the field's location before
		/// conversion.
		/// </summary>
		private void OnPictureLoaded(PictureInfo pictureInfo)
		{
			if (this.CurrentIncludePictureField != null)
				pictureInfo.Link = this.CurrentIncludePictureField.PictureLocation;

			var image = this.LoadPictureInfo(pictureInfo);

			if (image != null)
			{
				this.VerifyCurrentRun();
				this._currentRun.ChildNodes.Add(image);
				this._insertedLineBreakLast = false;
			}
		}

		#endregion // OnPictureLoaded

		#region OnShapeLoaded

		/// <summary>
		/// The picture from the pib property is tried first and the shape's own picture info
		/// second; flips and rotation set on the shape then override only the matching parts of the
		/// image's transform.
		/// </summary>
		private void OnShapeLoaded(ShapeInfo shapeInfo)
		{
			var shapeType = ShapeType.PictureFrame;
			Boolean? flipHorizontally = null, flipVertically = null;
			Single? rotationAngle = null;
			PictureInfo pictureInfo = null;

			foreach (var shapeProperty in shapeInfo.Properties)
			{
				switch (shapeProperty.Name)
				{
					case "fFlipH":
						flipHorizontally = (Boolean)ST_OnOff.Parse(shapeProperty.ValueText);
						break;
					case "fFlipV":
						flipVertically = (Boolean)ST_OnOff.Parse(shapeProperty.ValueText);
						break;
					case "pib":
						pictureInfo = shapeProperty.Value as PictureInfo;
						break;
					case "rotation":
						rotationAngle = ((Single)(-1.0 * ParseShapePropertyValueFixed(shapeProperty.ValueText)));
						break;
					case "shapeType":
						shapeType = (ShapeType)ParseShapePropertyValueInteger(shapeProperty.ValueText);
						break;
				}
			}

			if (shapeType != ShapeType.PictureFrame)
			{
				this.OnUnsupportedContentDetected();
				return;
			}

			// A shape with no picture at all is dropped without being flagged as unsupported.
			if (shapeInfo.PictureInfo == null && pictureInfo == null)
				return;

			var image = this.LoadPictureInfo(pictureInfo) ?? this.LoadPictureInfo(shapeInfo.PictureInfo);

			if (image == null)
				return;

			if (flipHorizontally != null || flipVertically != null || rotationAngle != null)
			{
				var transform = image.Transform ?? new RichTextImageTransform();

				if (flipHorizontally != null)
					transform.FlipHorizontally = flipHorizontally.Value;

				if (flipVertically != null)
					transform.FlipVertically = flipVertically.Value;

				if (rotationAngle != null)
					transform.RotationAngle = rotationAngle.Value;

				image.Transform = transform;
			}

			this.VerifyCurrentRun();
			this._currentRun.ChildNodes.Add(image);
			this._insertedLineBreakLast = false;
		}

		#endregion // OnShapeLoaded

		#region OnTableCellLoaded

		/// <summary>
		/// Ends a cell: an empty cell gets an empty paragraph, the block owner is nulled so the
		/// next paragraph opens a new cell, and the open paragraph is closed.
		/// </summary>
		private void OnTableCellLoaded()
		{
			this.VerifyCurrentParagraphNestingLevel();

			if (this._currentBlockOwner == null || this._currentBlockOwner.ChildNodes.Count == 0)
				this.VerifyCurrentParagraph();

			this._currentBlockOwner = null;
			this.CloseCurrentParagraph();
		}

		#endregion // OnTableCellLoaded

		#region OnTableRowLoaded

		/// <summary>
		/// Ends a row: its spans are stored for CloseCurrentTable, the row settings and each cell's
		/// \cellx settings are attached, table settings that differ from the table's are stored as
		/// row exceptions, and the table closes if \lastrow was seen.
		/// </summary>
		private void OnTableRowLoaded()
		{
			if (this._currentTableRow == null || this._currentTable == null)
				return;

			this._cellSpansByRow[this._currentTableRow] = this.GetSubsequentCellSpansAllocated();

			this._currentTableRow.Settings = this.GetCurrentTableRowSettingsAllocated();

			// Only certain rows may have the \hidden code, so set the TableRowSettings.Hidden
			// on the affected table row.
			// 
			if (null != _currentCharacterSettingsInfo.Settings)
				this._currentTableRow.Settings.Hidden = _currentCharacterSettingsInfo.Settings.Hidden;

			var cellNodeCount = this._currentTableRow.ChildNodes.Count;
			var cellSettings = this.GetSubsequentCellSettingsAllocated();

			// Cells and cell definitions are paired by position up to the smaller count; with 3
			// cells and 2 \cellx definitions, the third cell's settings are not set here.
			if (cellSettings.Count < cellNodeCount)
				cellNodeCount = cellSettings.Count;

			for (var i = 0; i < cellNodeCount; ++i)
			{
				var cellNode = this._currentTableRow.ChildNodes[i] as TableCellNode;

				if (cellNode == null)
					return;

				cellNode.Settings = cellSettings[i];
			}

			var tableSettings = this.GetCurrentTableSettingsAllocated();

			// Exceptions are created only when the current table settings are a different object
			// from the table's and their table-level values differ as well.
			if (!Object.ReferenceEquals(tableSettings, this._currentTable.Settings) && false == RichTextObjectHelpers.AreTableLevelSettingsEqual(this._currentTable.Settings, tableSettings))
				this._currentTableRow.TableSettingsExceptions = RichTextObjectHelpers.CreateEquivalentTableRowSettingsExceptions(tableSettings);

			// Clearing the row makes the next cell open a new row.
			this._currentTableRow = null;

			if (this._isCurrentRowLastRow)
				this.CloseCurrentTable();
		}

		#endregion // OnTableRowLoaded

		#region ResetParagraphSettingsInDocument

		/// <summary>
		/// Handles \pard: the open paragraph keeps the current settings object, then the handler
		/// resets state and a new settings object is allocated, so later changes apply only to the
		/// paragraphs that follow.
		/// </summary>
		private void ResetParagraphSettingsInDocument()
		{
			this._currentParagraphSettingsInfo.StyleId = null;
			this._paragraphIsInTable = false;

			if (this._currentParagraph != null)
				this._currentParagraph.Settings = this._currentParagraphSettingsInfo.Settings;
			ParagraphSettingsHandler.ResetParagraphSettings(this);
			this.InitializeCurrentParagraphSettings();
		}

		#endregion // ResetParagraphSettingsInDocument

		#region ResetTableRowSettingsInDocument

		/// <summary>
		/// Handles \trowd: starts a fresh row definition, dropping the previous cell settings and
		/// spans, and opens a table if none is open so that the \cellx tags have one to apply to.
		/// </summary>
		private void ResetTableRowSettingsInDocument()
		{
			TableSettingsHandler.ResetTableRowSettings(this);
			this._isInFirstRowOfTable = false;
			this._subsequentCellSettings = null;
			this._subsequentCellSpans = null;
			this.VerifyCurrentTable();
		}

		#endregion // ResetTableRowSettingsInDocument

		#region SetCharacterStyleId

		/// <summary>
		/// Sets the style on the current run, creating it if needed, and on the settings info so
		/// that later runs in the same group inherit it.
		/// </summary>
		private void SetCharacterStyleId(Int32 id)
		{
			this.StyleTable.VerifyStyleLinks();

			String styleId = this.StyleTable.GetStyleId<CharacterStyle>(id);

			VerifyCurrentRun();
			this._currentRun.StyleId = styleId;
			this._currentCharacterSettingsInfo.StyleId = styleId;
		}

		#endregion // SetCharacterStyleId

		#region SetListOverrideId

		/// <summary>
		/// Allocates paragraph settings even when the \ls number is unknown; only a known list sets
		/// ListId, to that list's id.
		/// </summary>
		private void SetListOverrideId(Int32 id)
		{
			ParagraphSettings paragraphSettings = this.GetCurrentParagraphSettingsAllocated();

			Serialization.ListWrapper listWrapper;

			if (this.ListWrappersById.TryGetValue(id, out listWrapper) == false)
				return;

			paragraphSettings.ListId = listWrapper.List.Id;
		}

		#endregion // SetListOverrideId

		#region SetParagraphStyleId

		private void SetParagraphStyleId(Int32 id)
		{
			this.StyleTable.VerifyStyleLinks();
			String styleId = this.StyleTable.GetStyleId<ParagraphStyle>(id);

			// Ignore the paragraph styles when in the list text.
			if (this._isInListText == false)
				this._currentParagraphSettingsInfo.StyleId = styleId;
		}

		#endregion // SetParagraphStyleId

		#region SetTableCellRightBoundary

		/// <summary>
		/// Ignored when no table is open. Records the edge, takes the cell definition gathered so
		/// far and records the span from the previous edge: \trleft-108 \cellx1440 \cellx2880 gives
		/// spans -108 to 1440 and 1440 to 2880.
		/// </summary>
		private void SetTableCellRightBoundary(Int32 rightBoundary)
		{
			if (this._currentTable == null)
				return;

			this.InsertCellBoundary(rightBoundary);
			this.GetSubsequentCellSettingsAllocated().Add(this.GetCurrentTableCellSettingsAllocated());
			this.GetSubsequentCellSpansAllocated().Add(new TableCellSpan(this._currentTableCellLeftBoundary, rightBoundary));
			this.CloseCurrentTableCellDefinition();

			this._currentTableCellLeftBoundary = rightBoundary;
		}

		#endregion // SetTableCellRightBoundary

		#region SetTableLeftEdge

		private void SetTableLeftEdge(Int32 leftEdge)
		{
			this.InsertCellBoundary(leftEdge);

			this._currentTableCellLeftBoundary = leftEdge;
		}

		#endregion // SetTableLeftEdge

		#region SetTableStyleId

		/// <summary>
		/// Opens a table when none is open, so the style has a node to land on.
		/// </summary>
		private void SetTableStyleId(Int32 id)
		{
			this.StyleTable.VerifyStyleLinks();
			String styleId = this.StyleTable.GetStyleId<TableStyle>(id);

			VerifyCurrentTable();
			this._currentTable.StyleId = styleId;
		}

		#endregion // SetTableStyleId

		#region VerifyCurrentBlockOwner

		/// <summary>
		/// A null block owner means content is due in a new cell: a row, and a table if needed, is
		/// created and a fresh cell is appended to the row.
		/// </summary>
		private void VerifyCurrentBlockOwner()
		{
			if (this._currentBlockOwner == null)
			{
				this.VerifyCurrentTableRow();
				var cellNode = new TableCellNode();
				this._currentTableRow.ChildNodes.Add(cellNode);
				this._currentBlockOwner = cellNode;
			}
		}

		#endregion // VerifyCurrentBlockOwner

		#region VerifyCurrentParagraph

		/// <summary>
		/// Checks the nesting level first, which may open or close tables, then creates a paragraph
		/// only if none is open. The paragraph gets the current settings object and style, and a
		/// hyperlink carried over from the previous paragraph is cloned into it as the new run
		/// owner.
		/// </summary>
		private void VerifyCurrentParagraph()
		{
			VerifyCurrentParagraphNestingLevel();

			if (this._currentParagraph != null)
				return;

			this.StyleTable.VerifyStyleLinks();
			this.VerifyCurrentBlockOwner();
			this._currentParagraph = new ParagraphNode();
			this._currentRunOwner = this._currentParagraph;
			this._currentParagraph.Settings = this.GetCurrentParagraphSettingsAllocated();
			this._currentParagraph.StyleId = this._currentParagraphSettingsInfo.StyleId;
			this._currentBlockOwner.ChildNodes.Add(this._currentParagraph);

			if (this._hyperlinkNodeToCloneInNextParagraph != null)
			{
				this._currentRunOwner = (HyperlinkNode)this._hyperlinkNodeToCloneInNextParagraph.Clone(true, false);
				this._currentParagraph.ChildNodes.Add(this._currentRunOwner);
				this._hyperlinkNodeToCloneInNextParagraph = null;
			}
		}

		#endregion // VerifyCurrentParagraph

		#region VerifyCurrentParagraphNestingLevel

		/// <summary>
		/// Matches the table stack depth to the paragraph's nesting level. A lower level closes the
		/// innermost table once per call; a higher level resets the row settings and opens tables
		/// until the depths match, so level 2 at depth 0 opens two tables.
		/// </summary>
		private void VerifyCurrentParagraphNestingLevel()
		{
			var currentTableLevel = this._tableInfoStack.Count;
			var paragraphLevel = this._currentParagraphSettingsInfo.NestingLevel ?? 0;

			// Special case for nested tables. It looks like when there is a nested table in the second
			// row of the table there may have both a \itap1 in the first row and \intbl in the second.
			//
			this._paragraphIsInTable = (paragraphLevel != 0);

			if (currentTableLevel == paragraphLevel)
				return;

			if (paragraphLevel < currentTableLevel)
				this.CloseCurrentTable();
			else
			{
				TableSettingsHandler.ResetTableRowSettings(this);

				while (paragraphLevel != currentTableLevel)
				{
					InitializeNewTable();

					++currentTableLevel;
				}
			}
		}

		#endregion //VerifyCurrentParagraphNestingLevel

		#region VerifyCurrentRun

		/// <summary>
		/// Creates a run only when none is open, after making sure a paragraph exists; willModify
		/// false keeps this from closing anything.
		/// </summary>
		private void VerifyCurrentRun()
		{
			if (this._currentRun != null)
				return;

			this.VerifyCurrentParagraph();

			this._currentRun = this.CreateRunNode();
			this._currentRun.Settings = this.GetCurrentCharacterSettingsAllocated(false);
			this._currentRun.StyleId = this._currentCharacterSettingsInfo.StyleId;
		}

		#endregion // VerifyCurrentRun

		#region VerifyCurrentTable

		private void VerifyCurrentTable()
		{
			if (this._currentTable != null)
				return;

			this.InitializeNewTable();
		}

		#endregion // VerifyCurrentTable

		#region VerifyCurrentTableRow

		/// <summary>
		/// Creates a row in the current table, opening a table first if none is open.
		/// </summary>
		private void VerifyCurrentTableRow()
		{
			if (this._currentTableRow != null)
				return;

			this.VerifyCurrentTable();
			this._currentTableRow = new TableRowNode();
			this._currentTable.ChildNodes.Add(this._currentTableRow);
		}

		#endregion // VerifyCurrentTableRow

		#endregion // Methods (Interpreter Related)

		#endregion // Methods

		#region RichTextDocumentGroupContext

		/// <summary>
		/// Snapshot of the interpreter's border, settings infos and in-table flag, taken when the
		/// context is created for a group.
		/// </summary>
		private class RichTextDocumentGroupContext : GroupContext
		{
			#region Constructor

			public RichTextDocumentGroupContext(RichTextDocumentInterpreter interpreter)
				: base(interpreter)
			{
				this._border = interpreter._currentBorder;
				// The character style id is kept in both the copy and the live settings info, so a
				// nested group inherits it and closing the group restores the enclosing style.
				this._characterSettingsInfo = interpreter._currentCharacterSettingsInfo;
				this._paragraphIsInTable = interpreter._paragraphIsInTable;
				this._paragraphSettingsInfo = interpreter._currentParagraphSettingsInfo;
				this._tableSettingsInfo = interpreter._currentTableSettingsInfo;
			}

			#endregion // Constructor

			#region Fields

			private readonly CharacterSettingsInfo _characterSettingsInfo;
			private readonly ParagraphSettingsInfo _paragraphSettingsInfo;
			private readonly TableSettingsInfo _tableSettingsInfo;
			private readonly RichTextBorder _border;
			private readonly Boolean _paragraphIsInTable;

			#endregion // Fields

			#region Methods

			#region Apply

			/// <summary>
			/// Writes the snapshot back on top of whatever the base context restores.
			/// </summary>
			public override void Apply(RichTextDocumentInterpreter interpreter)
			{
				base.Apply(interpreter);
				interpreter._currentBorder = this._border;
				interpreter._currentCharacterSettingsInfo = this._characterSettingsInfo;
				interpreter._paragraphIsInTable = this._paragraphIsInTable;
				interpreter._currentParagraphSettingsInfo = this._paragraphSettingsInfo;
				interpreter._currentTableSettingsInfo = this._tableSettingsInfo;
			}

			#endregion // Apply

			#endregion // Methods
		}

		#endregion // RichTextDocumentGroupContext

		#region TableCellSpan struct

		/// <summary>
		/// Left and right edges of one cell definition, in the same units as the \trleft and \cellx
		/// values.
		/// </summary>
		private struct TableCellSpan
		{
			public readonly Int32 LeftEdge;
			public readonly Int32 RightEdge;

			public TableCellSpan(Int32 leftEdge, Int32 rightEdge)
			{
				LeftEdge = leftEdge;
				RightEdge = rightEdge;
			}

			public override String ToString()
			{
				return this.LeftEdge + " - " + this.RightEdge;
			}
		}

		#endregion // TableCellSpan struct

		#region TableInfo Class

		/// <summary>
		/// State of an enclosing table level, pushed by InitializeNewTable and restored by
		/// CloseCurrentTable.
		/// </summary>
		private class TableInfo
		{
			private readonly NodeBase _blockOwner;
			private readonly List<Int32> _cellBoundaries;
			private readonly Boolean _isCurrentRowLastRow;
			private readonly Boolean _isInFirstRowOfTable;
			private readonly List<TableCellSettings> _subsequentCellSettings;
			private readonly List<TableCellSpan> _subsequentCellSpans;
			private readonly TableNode _table;
			private readonly TableRowNode _tableRow;
			private readonly TableSettings _tableSettings;

			/// <summary>
			/// At the outermost level the saved table and row are null and the block owner is the
			/// body, so restoring them sends content back to the body.
			/// </summary>
			public TableInfo(RichTextDocumentInterpreter interpreter)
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

			public void Apply(RichTextDocumentInterpreter interpreter)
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

		#endregion // TableInfo Class
	}

	#endregion // RichTextDocumentInterpreter Class
}
