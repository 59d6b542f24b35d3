/*
 * Reads one RTF style definition group (paragraph, character or table style) into a style builder
 * and adds the finished style to the owning document. Tag actions choose the builder kind and id,
 * or set table-area and band values. The tag actions registered by the border, character,
 * paragraph, table and style handlers reach this object through the interfaces it implements,
 * which allocate settings objects on first use. Text content becomes the style name, or the style
 * id inside an IGStyleId group. When an s, cs or ts group closes, OnStyleLoaded adds and finalizes
 * the style. Each thread reuses one instance, so Initialize resets the per-load fields.
 */
namespace Synetors.Documents.RichText.Rtf
{
	using System;
	using System.Collections.Generic;
	using Synetors.Documents.RichText.Serialization;
	using Itenso.Rtf;
	using System.Windows;

	#region StyleInterpreter

	/// <summary>
	/// Every interface is implemented explicitly, so those members are reachable only through an
	/// interface reference and never appear as public members of this class.
	/// </summary>
	internal class StyleInterpreter : InterpreterBase<StyleInterpreter>, 
		IParagraphSettingsInterpreter,
		ICharacterSettingsInterpreter, 
		IStyleInterpreter, 
		ITableSettingsInterpreter,
		IBorderInterpreter
	{

		#region StyleInterpreterGroupContext

		/// <summary>
		/// Holds the border and the three settings-info values that were current when
		/// CreateGroupContext built it. Apply later writes them back, so reassignments of those
		/// fields inside a nested group are reverted. The style builder and the table area are not
		/// captured, so they carry across group boundaries.
		/// </summary>
		private class StyleInterpreterGroupContext : GroupContext
		{

			#region StyleInterpreterGroupContext

			public StyleInterpreterGroupContext( StyleInterpreter interpreter )
				: base( interpreter )
			{
				this._border = interpreter._currentBorder;
				this._characterSettingsInfo = interpreter._currentCharacterSettingsInfo;
				this._paragraphSettingsInfo = interpreter._currentParagraphSettingsInfo;
				this._tableSettingsInfo = interpreter._currentTableSettingsInfo;
			}

			#endregion // StyleInterpreterGroupContext

			#region Base Class Overrides

			#region Apply

			/// <summary>
			/// base.Apply runs first, then the four captured values overwrite the interpreter's
			/// fields. The builder and the table area are left untouched, which is why
			/// OnStyleLoaded clears the builder itself.
			/// </summary>
			public override void Apply( StyleInterpreter interpreter )
			{
				base.Apply( interpreter );

				interpreter._currentBorder = this._border;
				interpreter._currentCharacterSettingsInfo = this._characterSettingsInfo;
				interpreter._currentParagraphSettingsInfo = this._paragraphSettingsInfo;
				interpreter._currentTableSettingsInfo = this._tableSettingsInfo;
			}

			#endregion // Apply

			#endregion // Base Class Overrides

			#region Member Variables

			private readonly RichTextBorder _border;
			private readonly CharacterSettingsInfo _characterSettingsInfo;
			private readonly ParagraphSettingsInfo _paragraphSettingsInfo;
			private readonly TableSettingsInfo _tableSettingsInfo;

			#endregion // Member Variables
		}

		#endregion // StyleInterpreterGroupContext

		#region CreateGroupActionMap (static)

		/// <summary>
		/// Built once into the static _groupActionMap and keyed by RTF destination name. The cs and
		/// ts entries share one delegate. The s entry differs only in resetting paragraph settings
		/// to defaults when its scope is created, so a paragraph style's formatting starts from the
		/// defaults.
		/// </summary>
		private static Dictionary<string, Action<StyleInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<StyleInterpreter, IRtfGroup>> map = new Dictionary<string, Action<StyleInterpreter, IRtfGroup>>();

			// We need to name the style while it is been loaded. Otherwise clients trying to reference the styles are getting null names.
			#region IGStyleId
			map["IGStyleId"] = delegate( StyleInterpreter i, IRtfGroup g )
				{
					// There is no scope-end hook here, so this group never finishes or publishes
					// the current style on its own. Its text only extends the id of the builder
					// that is already current, or of a lazily created paragraph style 0.
					i.VisitChildrenOfGroup( g,
						onAfterScopeCreated: null,
						onBeforeScopeDestroyed: null,
						onContentText: i.AppendIGStyleId,
						isEncounteringContentRegistered: false );
				};
			#endregion IGStyleId

			#region cs & ts
			map["cs"] =
				map["ts"] = delegate( StyleInterpreter i, IRtfGroup g )
				{
					// At scope end OnStyleLoaded publishes whatever builder the cs or ts tag set
					// up. Text inside the group forms the style name.
					i.VisitChildrenOfGroup( g,
						onAfterScopeCreated: null,
						onBeforeScopeDestroyed: i.OnStyleLoaded,
						onContentText: i.AppendCurrentStyleName,
						isEncounteringContentRegistered: true );
				};
			#endregion // cs & ts

			#region s
			map["s"] = delegate( StyleInterpreter i, IRtfGroup g )
				{
					// Same handling as cs and ts, except that paragraph settings are replaced with
					// fresh defaults as soon as the scope exists.
					i.VisitChildrenOfGroup( g,
						onAfterScopeCreated: i.InitializeCurrentParagraphSettings,
						onBeforeScopeDestroyed: i.OnStyleLoaded,
						onContentText: i.AppendCurrentStyleName,
						isEncounteringContentRegistered: true );
				};
			#endregion // s
			return map;
		}

		#endregion // CreateGroupActionMap (static)

		#region CreateTagActionMap (static)

		/// <summary>
		/// The shared handlers register first, and the assignments below run after them. For any
		/// key both sides use, the entry set here replaces the handler's entry.
		/// </summary>
		private static Dictionary<string, Action<StyleInterpreter, IRtfTag>> CreateTagActionMap()
		{
			Dictionary<string, Action<StyleInterpreter, IRtfTag>> map = new Dictionary<string, Action<StyleInterpreter, IRtfTag>>();

			BorderHandler.RegisterTagActions( map );
			CharacterSettingsHandler.RegisterTagActions( map );
			ParagraphSettingsHandler.RegisterTagActions( map );
			TableSettingsHandler.RegisterTagActions( map );
			StyleHandler.RegisterTagActions( map );


			#region cs
			map["cs"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					// The tag's number is the style id, e.g. \cs3 passes 3. The new CharacterStyle
					// builder replaces any builder that is already current.
					i._currentStyleConstructionInfo = StyleBuilder.Create<CharacterStyle>( i._owner.StyleTable, t.ValueAsNumber );
				};
			#endregion // cs

			// We need to handle the ls tag the set the list override id on the style
			#region ls
			map["ls"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					// SetListOverrideId may defer the id when the list it names has not been read
					// yet.
					i.SetListOverrideId( t.ValueAsNumber );
				};
			#endregion // ls

			#region s
			map["s"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					// Paragraph style builder for the tag's id, replacing any current builder just
					// as cs does.
					i._currentStyleConstructionInfo = StyleBuilder.Create<ParagraphStyle>( i._owner.StyleTable, t.ValueAsNumber );
				};
			#endregion // s

			#region tscbandverteven
			// Each tsc tag only records which table area the following formatting belongs to.
			// FinalizeCurrentStyle reads that area when the style is finalized, and
			// AppendIGStyleId checks it.
			map["tscbandverteven"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.BandVerticalEven;
				};
			#endregion // tscbandverteven

			#region tscbandhorzeven
			map["tscbandhorzeven"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.BandHorizontalEven;
				};
			#endregion // tscbandhorzeven

			#region tscfirstcol
			map["tscfirstcol"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.FirstColumn;
				};
			#endregion // tscfirstcol

			#region tscfirstrow
			map["tscfirstrow"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.FirstRow;
				};
			#endregion // tscfirstrow

			#region tsclastcol
			map["tsclastcol"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.LastColumn;
				};
			#endregion // tsclastcol

			#region tsclastrow
			map["tsclastrow"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.LastRow;
				};
			#endregion // tsclastrow

			#region tscnecell
			map["tscnecell"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.NorthEastCell;
				};
			#endregion // tscnecell

			#region tscnwcell
			map["tscnwcell"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.NorthWestCell;
				};
			#endregion // tscnwcell

			#region tscbandvertodd
			map["tscbandvertodd"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.BandVerticalOdd;
				};
			#endregion // tscbandvertodd

			#region tscbandhorzodd
			map["tscbandhorzodd"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.BandHorizontalOdd;
				};
			#endregion // tscbandhorzodd

			#region tscsecell
			map["tscsecell"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.SouthEastCell;
				};
			#endregion // tscsecell

			#region tscswcell
			map["tscswcell"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i._currentTableArea = TableArea.SouthWestCell;
				};
			#endregion // tscswcell

			#region ts
			map["ts"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					// Unlike cs and s, this goes through InitializeTableStyle, which also resets
					// the area to its default before the table builder is created.
					i.InitializeTableStyle( t.ValueAsNumber );
				};
			#endregion // ts

			#region tscbandsv
			map["tscbandsv"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					// The band count is kept only when the current style is a TableStyle.
					i.SetTableStyleColumnsInBandCount( t.ValueAsNumber );
				};
			#endregion // tscbandsv

			#region tscbandsh
			map["tscbandsh"] = delegate( StyleInterpreter i, IRtfTag t )
				{
					i.SetTableStyleRowsInBandCount( t.ValueAsNumber );
				};
			#endregion // tscbandsh
			return map;
		}

		#endregion // CreateTagActionMap (static)

		#region LoadStyle (static)

		public static void LoadStyle( RichTextDocumentInterpreter owner, IRtfGroup group )
		{
			// Runs the whole style group on this thread's instance, using the action maps above.
			GetInstance( ref _instance ).LoadGroup( owner, group );
		}

		#endregion // LoadStyle (static)

		#region LoadParagraphStyleWithId0

		/// <summary>
		/// StyleSheetInterpreter uses this for a stylesheet child that is not a cs, ts or s group.
		/// Such a group has no \s tag to pick a builder, so the builder is preset to paragraph
		/// style 0, and the group is then run through the s group action as if it were one.
		/// </summary>
		public static void LoadParagraphStyleWithId0( RichTextDocumentInterpreter owner, IRtfGroup group )
		{
			StyleInterpreter interpreter = GetInstance( ref _instance );

			try
			{
				// Initialize must run before the builder is set, because it clears
				// _currentStyleConstructionInfo.
				interpreter.Initialize( owner );
				interpreter._currentStyleConstructionInfo = StyleBuilder.Create<ParagraphStyle>( owner.StyleTable, 0 );

				interpreter.DispatchGroupAction( group, "s" );
			}
			finally
			{
				// This runs even when dispatch throws, so the reused per-thread instance is always
				// cleaned up.
				interpreter.Cleanup();
			}
		}

		#endregion // LoadParagraphStyleWithId0

		#region Base Class Overrides

		#region GroupActionMap

		protected override Dictionary<string, Action<StyleInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		#endregion // GroupActionMap

		#region Initialize

		/// <summary>
		/// The instance lives across loads on the same thread, so every per-load field is reset
		/// before the base setup. The settings-info holders are recreated. The border and the
		/// builder go back to null and are allocated on first use.
		/// </summary>
		protected override void Initialize( RichTextDocumentInterpreter owner )
		{
			this._currentBorder = null;
			this._currentCharacterSettingsInfo = new CharacterSettingsInfo();
			this._currentParagraphSettingsInfo = new ParagraphSettingsInfo();
			this._currentStyleConstructionInfo = null;
			this._currentTableArea = default( TableArea );
			this._currentTableSettingsInfo = new TableSettingsInfo();

			base.Initialize( owner );
		}

		#endregion // Initialize

		#region TagActionMap

		protected override Dictionary<string, Action<StyleInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		#endregion // TagActionMap
		#endregion // Base Class Overrides

		#region CreateGroupContext

		/// <summary>
		/// Called through the base class. Returns the nested context, which snapshots the border
		/// and settings fields of this instance.
		/// </summary>
		protected override GroupContext CreateGroupContext()
		{
			return new StyleInterpreterGroupContext( this );
		}

		#endregion // CreateGroupContext

		#region OnUnsupportedContentDetected

		public override void OnUnsupportedContentDetected()
		{
			this._owner.OnUnsupportedContentDetected();
		}

		#endregion // OnUnsupportedContentDetected

		#region AppendCurrentStyleName

		/// <summary>
		/// Because the builder is created lazily, name text that arrives before any s, cs or ts tag
		/// goes to a paragraph style with id 0.
		/// </summary>
		private void AppendCurrentStyleName( string name )
		{
			this.GetCurrentStyleConstructionInfoAllocated().AppendStyleName( name );
		}

		#endregion // AppendCurrentStyleName

		#region AppendIGStyleId

		/// <summary>
		/// Id text inside a table-area section of a table style is dropped, so only the id given
		/// for the table style as a whole is kept. For example, after \tscfirstrow the area is
		/// FirstRow and id text is ignored until a \ts tag resets the area.
		/// </summary>
		private void AppendIGStyleId( string id )
		{
			StyleBuilder styleBuilder = this.GetCurrentStyleConstructionInfoAllocated();

			if ( styleBuilder.Style is TableStyle && this._currentTableArea != default( TableArea ) )
				return;

			styleBuilder.AppendIGStyleId( id );
		}

		#endregion // AppendIGStyleId

		#region GetCurrentParagraphSettingsAllocated

		/// <summary>
		/// Allocates on first use and otherwise returns the settings already held. The table cell,
		/// row and settings accessors below follow the same pattern, each filling only its own null
		/// slot.
		/// </summary>
		private ParagraphSettings GetCurrentParagraphSettingsAllocated()
		{
			if ( this._currentParagraphSettingsInfo.Settings == null )
				this.InitializeCurrentParagraphSettings();

			return this._currentParagraphSettingsInfo.Settings;
		}

		#endregion // GetCurrentParagraphSettingsAllocated

		#region GetCurrentParagraphStyleAllocated

		/// <summary>
		/// When the current builder holds a character or table style, a new standalone
		/// ParagraphStyle is returned instead. That object is not stored on the builder.
		/// </summary>
		private ParagraphStyle GetCurrentParagraphStyleAllocated()
		{
			ParagraphStyle style = this.GetCurrentStyleAllocated() as ParagraphStyle;

			if ( style == null )
				style = new ParagraphStyle();

			return style;
		}

		#endregion // GetCurrentParagraphStyleAllocated

		#region GetCurrentStyleAllocated

		private RichTextStyleBase GetCurrentStyleAllocated()
		{
			return this.GetCurrentStyleConstructionInfoAllocated().Style;
		}

		#endregion // GetCurrentStyleAllocated

		#region GetCurrentStyleConstructionInfoAllocated

		/// <summary>
		/// Falls back to a paragraph style builder with id 0, the same default
		/// LoadParagraphStyleWithId0 sets explicitly. The builder stays current until OnStyleLoaded
		/// clears it or a cs, s or ts tag replaces it.
		/// </summary>
		private StyleBuilder GetCurrentStyleConstructionInfoAllocated()
		{
			if ( this._currentStyleConstructionInfo == null )
				this._currentStyleConstructionInfo = StyleBuilder.Create<ParagraphStyle>( this._owner.StyleTable, 0 );

			return this._currentStyleConstructionInfo;
		}

		#endregion // GetCurrentStyleConstructionInfoAllocated

		#region GetCurrentTableCellSettingsAllocated

		private TableCellSettings GetCurrentTableCellSettingsAllocated()
		{
			if ( this._currentTableSettingsInfo.CellSettings == null )
				this.InitializeCurrentTableCellSettings();

			return this._currentTableSettingsInfo.CellSettings;
		}

		#endregion // GetCurrentTableCellSettingsAllocated

		#region GetCurrentTableRowSettingsAllocated

		private TableRowSettings GetCurrentTableRowSettingsAllocated()
		{
			if ( this._currentTableSettingsInfo.RowSettings == null )
				this.InitializeCurrentTableRowSettings();

			return this._currentTableSettingsInfo.RowSettings;
		}

		#endregion // GetCurrentTableRowSettingsAllocated

		#region GetCurrentTableSettingsAllocated

		private TableSettings GetCurrentTableSettingsAllocated()
		{
			if ( this._currentTableSettingsInfo.Settings == null )
				this.InitializeCurrentTableSettings();

			return this._currentTableSettingsInfo.Settings;
		}

		#endregion // GetCurrentTableSettingsAllocated

		#region InitializeCurrentCharacterSettings

		private void InitializeCurrentCharacterSettings()
		{
			this._currentCharacterSettingsInfo.Settings = RichTextDocumentInterpreter.InitializeDefaulCharacterSettings( this._owner, true );
		}

		#endregion // InitializeCurrentCharacterSettings

		#region InitializeCurrentParagraphSettings

		/// <summary>
		/// Replaces any existing paragraph settings with defaults, not only null ones. The s group
		/// calls this when its scope is created.
		/// </summary>
		private void InitializeCurrentParagraphSettings()
		{
			this._currentParagraphSettingsInfo.Settings = InitializeDefaultParagraphSettings();
		}

		#endregion // InitializeCurrentParagraphSettings

		#region InitializeCurrentTableSettings

		private void InitializeCurrentTableSettings()
		{
			// The defaults depend on the flow direction recorded so far. A flow direction set
			// after the table settings have been allocated does not rebuild them.
			this._currentTableSettingsInfo.Settings = InitializeDefaultTableSettings( this._currentTableSettingsInfo.FlowDirection );
		}

		#endregion // InitializeCurrentTableSettings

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

		#region InitializeTableStyle

		/// <summary>
		/// TryInitializeFromExisting receives the owner's style table and the tag's id. The area is
		/// reset first, so area tags from an earlier table style do not leak into this one.
		/// </summary>
		private void InitializeTableStyle( int id )
		{
			this._currentTableArea = default( TableArea );
			this._currentStyleConstructionInfo = StyleBuilder.TryInitializeFromExisting<TableStyle>( this._owner.StyleTable, id );
		}

		#endregion // InitializeTableStyle

		#region OnStyleLoaded

		/// <summary>
		/// Does nothing when no builder exists at the end of the group. Otherwise the style is
		/// added to the root node's styles and finalized with the table area in effect at group
		/// end. The builder is then cleared, so later text cannot reach this style.
		/// </summary>
		private void OnStyleLoaded()
		{
			if ( this._currentStyleConstructionInfo == null )
				return;

			this._owner.RootNode.Styles.Add( this._currentStyleConstructionInfo.Style );
			this._currentStyleConstructionInfo.FinalizeCurrentStyle( this, this._currentTableArea );
			this._currentStyleConstructionInfo = null;
		}

		#endregion // OnStyleLoaded

		// We need to handle the ls tag the set the list override id on the style
		#region SetListOverrideId

		private void SetListOverrideId( int id )
		{
			// Paragraph settings are allocated here even when the id ends up deferred below.
			ParagraphSettings currentParagraphSettings = GetCurrentParagraphSettingsAllocated();

			// We need to find the list this is referencing. Since styles can come after content, the list might not be defined yet.
			ListWrapper list;
			if ( ( this._owner.ListWrappersById.TryGetValue( id, out list ) ) == false )
			{
				// Only a paragraph style can record a pending id. For a character or table style
				// the id is dropped. For example, \ls4 before list 4 exists stores style → 4, and
				// a later \ls on the same style overwrites that entry.
				ParagraphStyle currentStyle = this.GetCurrentStyleConstructionInfoAllocated().Style as ParagraphStyle;

				if ( currentStyle != null )
					this._owner.ListOverrideIdsPendingDefinitions[currentStyle] = id;

				return;
			}

			// The settings take the id of the list held by the wrapper, not the number from the
			// tag.
			currentParagraphSettings.ListId = list.List.Id;
		}

		#endregion // SetListOverrideId

		#region SetTableStyleColumnsInBandCount

		private void SetTableStyleColumnsInBandCount( int columnsInBandCount )
		{
			// GetCurrentStyleAllocated creates a paragraph builder with id 0 if none exists. In
			// that case the cast yields null and the value is ignored.
			TableStyle tableStyle = this.GetCurrentStyleAllocated() as TableStyle;

			if ( tableStyle != null )
				tableStyle.ColumnsInBand = columnsInBandCount;
		}

		#endregion // SetTableStyleColumnsInBandCount

		#region SetTableStyleRowsInBandCount

		private void SetTableStyleRowsInBandCount( int rowsInBandCount )
		{
			TableStyle tableStyle = this.GetCurrentStyleAllocated() as TableStyle;

			if ( tableStyle != null )
				tableStyle.RowsInBand = rowsInBandCount;
		}

		#endregion // SetTableStyleRowsInBandCount

		#region Member Variables

		/// <summary>
		/// Holds the instance GetInstance hands out on this thread. Loads running on different
		/// threads therefore never share per-load fields, while the static action maps below are
		/// shared by all threads.
		/// </summary>
		[ThreadStatic]
		private static StyleInterpreter _instance;

		private RichTextBorder _currentBorder;
		private CharacterSettingsInfo _currentCharacterSettingsInfo;
		private ParagraphSettingsInfo _currentParagraphSettingsInfo;
		/// <summary>
		/// The builder for the style being read. It is not part of the group context, so it
		/// persists across nested groups until OnStyleLoaded clears it or a new s, cs or ts tag
		/// replaces it.
		/// </summary>
		private StyleBuilder _currentStyleConstructionInfo;
		/// <summary>
		/// Set by the tsc tags and reset by \ts. Like the builder, it survives the end of nested
		/// groups.
		/// </summary>
		private TableArea _currentTableArea;
		private TableSettingsInfo _currentTableSettingsInfo;

		#endregion // Member Variables

		#region Shared/Static Variables

		/// <summary>
		/// Built once when the type is initialized and only read afterwards.
		/// </summary>
		private static readonly Dictionary<string, Action<StyleInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<StyleInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		#endregion // Shared/Static Variables

		#region IBorderInterpreter Members

		/// <summary>
		/// Allocated on first use, so border tags can set properties before any border object
		/// exists.
		/// </summary>
		RichTextBorder IBorderInterpreter.GetCurrentBorderAllocated()
		{
			if ( this._currentBorder == null )
				this._currentBorder = new RichTextBorder();

			return this._currentBorder;
		}

		/// <summary>
		/// Replaces the border outright. A null makes the next GetCurrentBorderAllocated start a
		/// new one.
		/// </summary>
		void IBorderInterpreter.SetCurrentBorder( RichTextBorder border )
		{
			this._currentBorder = border;
		}

		#endregion

		#region ICharacterSettingsInterpreter Members

		CharacterType ICharacterSettingsInterpreter.CurrentCharacterType
		{
			get { return this._currentCharacterSettingsInfo.CharacterType; }
			set { this._currentCharacterSettingsInfo.CharacterType = value; }
		}

		CharacterSettings ICharacterSettingsInterpreter.CurrentCharacterSettings
		{
			// Returns the raw value, which may be null. Unlike
			// GetCurrentCharacterSettingsAllocated, this does not allocate.
			get { return this._currentCharacterSettingsInfo.Settings; }
			set { this._currentCharacterSettingsInfo.Settings = value; }
		}

		CharacterSettings ICharacterSettingsInterpreter.GetCurrentCharacterSettingsAllocated()
		{
			if ( this._currentCharacterSettingsInfo.Settings == null )
				this.InitializeCurrentCharacterSettings();

			return this._currentCharacterSettingsInfo.Settings;
		}

		RichTextFont ICharacterSettingsInterpreter.GetFont( int fontId )
		{
			// Fonts and colours are resolved by the owning document interpreter rather than stored
			// here.
			return this._owner.GetFont( fontId );
		}

		HighlightColor? ICharacterSettingsInterpreter.GetHighlightColor( int colorIndex )
		{
			return this._owner.GetHighlightColor( colorIndex );
		}

		bool ICharacterSettingsInterpreter.IsComplexScript
		{
			get { return this._currentCharacterSettingsInfo.IsComplexScript; }
			set { this._currentCharacterSettingsInfo.IsComplexScript = value; }
		}

		#endregion

		#region ColorInfo

		ColorInfo IBorderInterpreter.GetColorInfo( int colorIndex )
		{
			return this._owner.GetColorInfo( colorIndex );
		}

		#endregion

		#region IParagraphSettingsInterpreter Members

		int? IParagraphSettingsInterpreter.CurrentParagraphNestingLevel
		{
			get { return this._currentParagraphSettingsInfo.NestingLevel; }
			set { this._currentParagraphSettingsInfo.NestingLevel = value; }
		}

		ParagraphSettings IParagraphSettingsInterpreter.CurrentParagraphSettings
		{
			// Returns the raw value, which may be null. The s group replaces it with defaults when
			// its scope starts.
			get { return this._currentParagraphSettingsInfo.Settings; }
			set { this._currentParagraphSettingsInfo.Settings = value; }
		}

		ParagraphSettings IParagraphSettingsInterpreter.GetCurrentParagraphSettingsAllocated()
		{
			return this.GetCurrentParagraphSettingsAllocated();
		}

		int? IParagraphSettingsInterpreter.PendingLineSpacing
		{
			get { return this._currentParagraphSettingsInfo.PendingLineSpacing; }
			set { this._currentParagraphSettingsInfo.PendingLineSpacing = value; }
		}

		TabStopAlignment? IParagraphSettingsInterpreter.PendingTabStopAlignment
		{
			get { return this._currentParagraphSettingsInfo.PendingTabStopAlignment; }
			set { this._currentParagraphSettingsInfo.PendingTabStopAlignment = value; }
		}

		TabStopLeader? IParagraphSettingsInterpreter.PendingTabStopLeader
		{
			get { return this._currentParagraphSettingsInfo.PendingTabStopLeader; }
			set { this._currentParagraphSettingsInfo.PendingTabStopLeader = value; }
		}

		#endregion

		#region IStyleInterpreter Members

		RichTextStyleBase IStyleInterpreter.GetCurrentStyleAllocated()
		{
			return this.GetCurrentStyleAllocated();
		}

		StyleTable IStyleInterpreter.StyleTable
		{
			// The same table that StyleBuilder.Create and TryInitializeFromExisting receive in
			// this class.
			get { return this._owner.StyleTable; }
		}

		#endregion

		#region ITableSettingsInterpreter Members

		TableCellMarginSide ITableSettingsInterpreter.CurrentTableCellMarginsUsingRowHalfGap
		{
			get { return this._currentTableSettingsInfo.CellMarginsUsingRowHalfGap; }
			set { this._currentTableSettingsInfo.CellMarginsUsingRowHalfGap = value; }
		}

		TableCellSettings ITableSettingsInterpreter.CurrentTableCellSettings
		{
			get { return this._currentTableSettingsInfo.CellSettings; }
			set { this._currentTableSettingsInfo.CellSettings = value; }
		}

		FlowDirection ITableSettingsInterpreter.CurrentTableRowFlowDirection
		{
			// InitializeCurrentTableSettings uses this direction as the default for new table
			// settings.
			get { return this._currentTableSettingsInfo.FlowDirection; }
			set { this._currentTableSettingsInfo.FlowDirection = value; }
		}

		Extent? ITableSettingsInterpreter.CurrentTableRowHalfGapExtent
		{
			get { return this._currentTableSettingsInfo.HalfGapExtent; }
			set { this._currentTableSettingsInfo.HalfGapExtent = value; }
		}

		TableRowSettings ITableSettingsInterpreter.CurrentTableRowSettings
		{
			get { return this._currentTableSettingsInfo.RowSettings; }
			set { this._currentTableSettingsInfo.RowSettings = value; }
		}

		TableSettings ITableSettingsInterpreter.CurrentTableSettings
		{
			get { return this._currentTableSettingsInfo.Settings; }
			set { this._currentTableSettingsInfo.Settings = value; }
		}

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

		#endregion
	}

	#endregion // StyleInterpreter
}
