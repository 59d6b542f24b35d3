/*
 * Reads one RTF style definition group and turns it into a style object in the owning document's
 * root styles. A static entry point takes this thread's instance. The base class dispatches each
 * group destination through the group map and each control word through the tag map. Border,
 * character, paragraph and table handlers write into the current settings fields through the
 * interfaces implemented here. Words "s", "cs" and "ts" pick a style builder, and tsc words pick
 * the conditional table part being described. The finalize callback OnStyleLoaded then adds the
 * builder's style to the root and finalizes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;

namespace Synetors.Documents.RichText.Rtf
{
	#region StyleInterpreter

	/// <summary>
	/// Keeps the partly built style and its settings in instance fields between dispatch calls, so
	/// one instance handles one style group at a time; Initialize clears those fields.
	/// </summary>
	internal class StyleInterpreter : InterpreterBase<StyleInterpreter>,
		IParagraphSettingsInterpreter,
		IBorderInterpreter,
		ICharacterSettingsInterpreter,
		IStyleInterpreter,
		ITableSettingsInterpreter
	{
		#region Member Variables

			/// <summary>
			/// Each thread gets its own reusable interpreter, so loads on separate threads do not
			/// share the current-style fields.
			/// </summary>
			[ThreadStatic()]
			private static StyleInterpreter _instance;
			/// <summary>
			/// Both maps are built once for the type and shared by every instance; their lambdas
			/// receive the instance as a parameter instead of capturing it.
			/// </summary>
			private static readonly Dictionary<string, Action<StyleInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
			private static readonly Dictionary<string, Action<StyleInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

			/// <summary>
			/// The border and the three settings infos are captured by the group context, so field
			/// values reassigned inside a nested group are put back when that context is applied.
			/// </summary>
			private RichTextBorder _currentBorder;
			private CharacterSettingsInfo _currentCharacterSettingsInfo;
			private ParagraphSettingsInfo _currentParagraphSettingsInfo;
			/// <summary>
			/// Builder for the style being read. It is null between styles and is created lazily as
			/// paragraph style 0 when a tag needs a style before any "s", "cs" or "ts" tag.
			/// </summary>
			private StyleBuilder _currentStyleConstructionInfo;
			/// <summary>
			/// Conditional table part named by the last tsc word. It is passed to
			/// FinalizeCurrentStyle and checked by AppendIGStyleId, and only Initialize and each
			/// "ts" tag reset it to None.
			/// </summary>
			private TableArea _currentTableArea;
			private TableSettingsInfo _currentTableSettingsInfo;

		#endregion // Member Variables

		#region Constructor

		public StyleInterpreter()
		{
		}

		#endregion // Constructor

		#region Methods

			#region Public Static Methods

				/// <summary>
				/// Entry point for each "s", "cs" and "ts" group of the style sheet; the same
				/// per-thread instance is reused for every style.
				/// </summary>
				public static void LoadStyle( RichTextDocumentInterpreter owner, IRtfGroup group )
				{
					StyleInterpreter interpreter = GetInstance( ref _instance );
					interpreter.LoadGroup( owner, group );
				}

                // Word does not always default the paragraph style with index 0 as the spec describes, so a
                // style group without a recognized destination is loaded as the paragraph style with id 0
                // using the default values.
                //
                public static void LoadParagraphStyleWithId0(RichTextDocumentInterpreter owner, IRtfGroup group)
                {
                    StyleInterpreter interpreter = GetInstance(ref _instance);

                    try
                    {
                        // Initialize must run before the builder is chosen because it sets
                        // _currentStyleConstructionInfo back to null.
                        interpreter.Initialize(owner);
                        // Preselects paragraph style 0 so content without an "s" tag still has a
                        // target; an "s" tag inside the group replaces this builder.
                        interpreter._currentStyleConstructionInfo = StyleBuilder.Create<ParagraphStyle>(owner.StyleTable, 0);

                        // Runs the group as if its destination were "s", so paragraph settings
                        // start from defaults and OnStyleLoaded stores the style at the end.
                        interpreter.DispatchGroupAction(group, "s");
                    }
                    finally
                    {
                        // The finally block calls Cleanup even when dispatching throws.
                        interpreter.Cleanup();
                    }
                }

			#endregion  // Public Static Methods

			#region Public/Protected Instance Methods

				#region CreateGroupContext

				/// <summary>
				/// Supplies the base class with a context that snapshots the four settings fields
				/// at the moment it is created.
				/// </summary>
				protected override GroupContext CreateGroupContext()
				{
					return new StyleInterpreterGroupContext( this );
				}

				#endregion  // CreateGroupContext

				#region OnUnsupportedContentDetected

				/// <summary>
				/// Unsupported-content notices are reported through the owning document
				/// interpreter.
				/// </summary>
				public override void OnUnsupportedContentDetected()
				{
					this._owner.OnUnsupportedContentDetected();
				}

				#endregion  // OnUnsupportedContentDetected

			#endregion  // Public/Protected Instance Methods

			#region Private Static Methods

				#region CreateGroupActionMap

				private static Dictionary<string, Action<StyleInterpreter, IRtfGroup>> CreateGroupActionMap()
				{
					Dictionary<string, Action<StyleInterpreter, IRtfGroup>> map = new Dictionary<string, Action<StyleInterpreter, IRtfGroup>>();

					// Paragraph style groups start from default paragraph settings, while "cs" and
					// "ts" groups have no init step. All three collect their name text and finish
					// with OnStyleLoaded.
					map[ "s"        ] = ( i, g ) => i.VisitChildrenOfGroup( g, i.InitializeCurrentParagraphSettings, i.OnStyleLoaded, i.AppendCurrentStyleName, true );
					map[ "cs"       ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, i.OnStyleLoaded, i.AppendCurrentStyleName, true );
					map[ "ts"       ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, i.OnStyleLoaded, i.AppendCurrentStyleName, true );
					// An IGStyleId group only feeds its text to AppendIGStyleId and has no
					// finalizer, so it adds to the current builder without ending the style.
					map[ "IGStyleId"] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null,            i.AppendIGStyleId,      false );

					return map;
				}

				#endregion  // CreateGroupActionMap

				#region CreateTagActionMap

				private static Dictionary<string, Action<StyleInterpreter, IRtfTag>> CreateTagActionMap()
				{
					Dictionary<string, Action<StyleInterpreter, IRtfTag>> map = new Dictionary<string, Action<StyleInterpreter, IRtfTag>>();

					// Handlers register their words first. The entries below are set through the
					// indexer, so any key a handler also registered is overwritten here.
					BorderHandler.RegisterTagActions( map );
                    CharacterSettingsHandler.RegisterTagActions(map);
                    ParagraphSettingsHandler.RegisterTagActions(map);
                    TableSettingsHandler.RegisterTagActions(map);
                    StyleHandler.RegisterTagActions(map);
                    
					// Each "s" or "cs" tag starts a new builder for its number; for example, \s3
					// creates a paragraph style builder for id 3 in the owner's style table.
					map[ "s"  ] = ( i, t ) => i._currentStyleConstructionInfo = StyleBuilder.Create<ParagraphStyle>( i._owner.StyleTable, t.ValueAsNumber );
					map[ "cs" ] = ( i, t ) => i._currentStyleConstructionInfo = StyleBuilder.Create<CharacterStyle>( i._owner.StyleTable, t.ValueAsNumber );
					// Table styles go through InitializeTableStyle, which also resets the
					// conditional area.
					map[ "ts" ] = ( i, t ) => i.InitializeTableStyle( t.ValueAsNumber );
					map[ "ls" ] = ( i, t ) => i.SetListOverrideId( t.ValueAsNumber );

					// Band sizes only take effect when the current builder holds a TableStyle.
					map[ "tscbandsv"    ] = ( i, t ) => i.SetTableStyleColumnsInBandCount( t.ValueAsNumber );
					map[ "tscbandsh"    ] = ( i, t ) => i.SetTableStyleRowsInBandCount( t.ValueAsNumber );

					// Each tsc word selects the table part that the following tags describe. It
					// stays selected until the next tsc word, the next "ts" tag or Initialize.
					map[ "tscbandverteven" ] = ( i, t ) => i._currentTableArea = TableArea.EvenColumns;
					map[ "tscbandhorzeven" ] = ( i, t ) => i._currentTableArea = TableArea.EvenRows;
					map[ "tscfirstcol"     ] = ( i, t ) => i._currentTableArea = TableArea.FirstColumn;
					map[ "tscfirstrow"     ] = ( i, t ) => i._currentTableArea = TableArea.FirstRow;
					map[ "tsclastcol"      ] = ( i, t ) => i._currentTableArea = TableArea.LastColumn;
					map[ "tsclastrow"      ] = ( i, t ) => i._currentTableArea = TableArea.LastRow;
					map[ "tscnecell"       ] = ( i, t ) => i._currentTableArea = TableArea.NortheastCell;
					map[ "tscnwcell"       ] = ( i, t ) => i._currentTableArea = TableArea.NorthwestCell;
					map[ "tscbandvertodd"  ] = ( i, t ) => i._currentTableArea = TableArea.OddColumns;
					map[ "tscbandhorzodd"  ] = ( i, t ) => i._currentTableArea = TableArea.OddRows;
					map[ "tscsecell"       ] = ( i, t ) => i._currentTableArea = TableArea.SoutheastCell;
					map[ "tscswcell"       ] = ( i, t ) => i._currentTableArea = TableArea.SouthwestCell;

					return map;
				}

				#endregion  // CreateTagActionMap

			#endregion  // Private Static Methods

			#region Private Instance Methods

				#region AppendCurrentStyleName

				/// <summary>
				/// Style name text is appended to the builder, creating paragraph style 0's builder
				/// if no style tag has been seen yet.
				/// </summary>
				private void AppendCurrentStyleName( string name )
				{
					StyleBuilder styleConstructionInfo = this.GetCurrentStyleConstructionInfoAllocated();
                    styleConstructionInfo.AppendStyleName(name);
				}

				#endregion  // AppendCurrentStyleName

                #region AppendIGStyleId

                /// <summary>
                /// Receives the text of an IGStyleId group and allocates a builder in the same way
                /// as style names.
                /// </summary>
                private void AppendIGStyleId(string id)
                {
                    StyleBuilder styleConstructionInfo = this.GetCurrentStyleConstructionInfoAllocated();

                    // don't store the data on a row style since we won't be distinquishing between row
                    // styles and first row styles (while either could descend directly from the TableStyle)
                    if (styleConstructionInfo.Style is TableStyle && _currentTableArea != TableArea.None)
                        return;

                    styleConstructionInfo.AppendIGStyleId(id);
                }

                #endregion // AppendIGStyleId

                #region GetCurrentParagraphSettingsAllocated

                /// <summary>
                /// Creates default paragraph settings on first use, so handlers can write into them
                /// without checking for null.
                /// </summary>
                private ParagraphSettings GetCurrentParagraphSettingsAllocated()
				{
					if ( null == _currentParagraphSettingsInfo.Settings )
						this.InitializeCurrentParagraphSettings();

					return _currentParagraphSettingsInfo.Settings;
				}

				#endregion  // GetCurrentParagraphSettingsAllocated

				#region GetCurrentParagraphStyleAllocated

				/// <summary>
				/// Returns the builder's style when it is a ParagraphStyle; otherwise it returns a
				/// new ParagraphStyle that belongs to no builder.
				/// </summary>
				private ParagraphStyle GetCurrentParagraphStyleAllocated()
				{
					ParagraphStyle paragraphStyle = this.GetCurrentStyleAllocated() as ParagraphStyle;
					if ( null == paragraphStyle )
						paragraphStyle = new ParagraphStyle();

					return paragraphStyle;
				}

				#endregion  // GetCurrentParagraphStyleAllocated

				#region GetCurrentStyleAllocated

				/// <summary>
				/// Goes through the lazy builder accessor, so asking for the style before any style
				/// tag creates paragraph style 0's builder as a side effect.
				/// </summary>
				private RichTextStyleBase GetCurrentStyleAllocated()
				{
					StyleBuilder styleConstructionInfo = this.GetCurrentStyleConstructionInfoAllocated();
					RichTextStyleBase style = styleConstructionInfo.Style;
					return style;
				}

				#endregion  // GetCurrentStyleAllocated

				#region GetCurrentStyleConstructionInfoAllocated

				/// <summary>
				/// This is the single lazy point for the builder. When no style tag has arrived or
				/// OnStyleLoaded has cleared the builder, a builder for paragraph style 0 is
				/// created.
				/// </summary>
				private StyleBuilder GetCurrentStyleConstructionInfoAllocated()
				{
					if ( null == _currentStyleConstructionInfo )
                        _currentStyleConstructionInfo = StyleBuilder.Create<ParagraphStyle>(this._owner.StyleTable, 0);

					return _currentStyleConstructionInfo;
				}

				#endregion  // GetCurrentStyleConstructionInfoAllocated

				#region GetCurrentTableCellSettingsAllocated

				/// <summary>
				/// Table cell settings are filled with the base class defaults the first time they
				/// are requested.
				/// </summary>
				private TableCellSettings GetCurrentTableCellSettingsAllocated()
				{
					if ( null == _currentTableSettingsInfo.CellSettings )
						this.InitializeCurrentTableCellSettings();

					return _currentTableSettingsInfo.CellSettings;
				}

				#endregion  // GetCurrentTableCellSettingsAllocated

				#region GetCurrentTableRowSettingsAllocated

				/// <summary>
				/// Row settings are allocated lazily in the same way.
				/// </summary>
				private TableRowSettings GetCurrentTableRowSettingsAllocated()
				{
					if ( null == _currentTableSettingsInfo.RowSettings )
						this.InitializeCurrentTableRowSettings();

					return _currentTableSettingsInfo.RowSettings;
				}

				#endregion  // GetCurrentTableRowSettingsAllocated

				#region GetCurrentTableSettingsAllocated

				/// <summary>
				/// Table settings are allocated lazily in the same way.
				/// </summary>
				private TableSettings GetCurrentTableSettingsAllocated()
				{
					if ( null == _currentTableSettingsInfo.Settings )
						this.InitializeCurrentTableSettings();

					return _currentTableSettingsInfo.Settings;
				}

				#endregion  // GetCurrentTableSettingsAllocated

				#region InitializeCurrentCharacterSettings

				private void InitializeCurrentCharacterSettings()
				{
					// Character defaults come from the document interpreter's static helper,
					// called with this interpreter's owner.
					_currentCharacterSettingsInfo.Settings = InterpreterBase<RichTextDocumentInterpreter>.InitializeDefaulCharacterSettings( this._owner, true );
				}

				#endregion  // InitializeCurrentCharacterSettings

				#region InitializeCurrentParagraphSettings

				private void InitializeCurrentParagraphSettings()
				{
					// Also serves as the init callback of "s" groups, so each paragraph style
					// starts from fresh default settings.
					_currentParagraphSettingsInfo.Settings = InitializeDefaultParagraphSettings();
				}

				#endregion  // InitializeCurrentParagraphSettings

				#region InitializeCurrentTableCellSettings

				private void InitializeCurrentTableCellSettings()
				{
					_currentTableSettingsInfo.CellSettings = InitializeDefaultTableCellSettings();
				}

				#endregion  // InitializeCurrentTableCellSettings

				#region InitializeCurrentTableRowSettings

				private void InitializeCurrentTableRowSettings()
				{
					_currentTableSettingsInfo.RowSettings = InitializeDefaultTableRowSettings();
				}

				#endregion  // InitializeCurrentTableRowSettings

				#region InitializeCurrentTableSettings

				private void InitializeCurrentTableSettings()
				{
					// Reads the flow direction stored at allocation time, so a flow direction set
					// after the table settings exist is not applied here.
					_currentTableSettingsInfo.Settings = InitializeDefaultTableSettings( this._currentTableSettingsInfo.FlowDirection );
				}

				#endregion  // InitializeCurrentTableSettings

				#region InitializeTableStyle

				private void InitializeTableStyle( int id )
				{
					// Clearing the area first means tags after \ts describe the table as a whole
					// until a tsc word appears.
					_currentTableArea = TableArea.None;
					// The builder comes from TryInitializeFromExisting, so a table style number
					// met again returns to the style already in the table.
					_currentStyleConstructionInfo = StyleBuilder.TryInitializeFromExisting<TableStyle>( _owner.StyleTable, id );
				}

				#endregion  // InitializeTableStyle

				#region OnStyleLoaded

				private void OnStyleLoaded()
				{
					// Finalizer for style groups; it does nothing when no builder exists.
					if ( null == _currentStyleConstructionInfo )
						return;

					// A table style is written once per conditional area under the same number, and
					// its builder then reuses the style already in the root, so it is added only once.
					if ( !_owner.RootNode.Styles.Contains( _currentStyleConstructionInfo.Style ) )
						_owner.RootNode.Styles.Add( _currentStyleConstructionInfo.Style );
					// Finalizes with the area chosen by the last tsc word, or None. Clearing the
					// builder afterwards makes later tags fall back to paragraph style 0 unless a
					// new style tag arrives.
					_currentStyleConstructionInfo.FinalizeCurrentStyle( this, _currentTableArea );
					
					// clear the currently loaded one
					_currentStyleConstructionInfo = null;
				}

				#endregion  // OnStyleLoaded

				#region SetListOverrideId

				private void SetListOverrideId( int id )
				{
					// Paragraph settings are allocated before the lookup, so they exist even when
					// the list is not known yet.
					ParagraphSettings pgh = this.GetCurrentParagraphSettingsAllocated();
                    ListWrapper list;

					// if the list is not known yet, remember the id for the paragraph style
					//  so that it can be applied once the list definition is available
                    if ( !_owner.ListWrappersById.TryGetValue( id, out list ) )
                    {
                        // Only paragraph styles can wait for a list definition; for other styles
                        // the id is dropped. A second pending id for the same style replaces the
                        // first.
                        ParagraphStyle src = this.GetCurrentStyleConstructionInfoAllocated().Style as ParagraphStyle;

                        if ( null != src )
                            _owner.ListOverrideIdsPendingDefinitions[src] = id;

                        return;
                    }

					// The override id found in ListWrappersById maps to a wrapper, and that
					// wrapper's List.Id is what the paragraph settings keep.
					pgh.ListId = list.List.Id;
				}

				#endregion  // SetListOverrideId

				#region SetTableStyleColumnsInBand

				private void SetTableStyleColumnsInBandCount( int columnsInBandCount )
				{
					// Ignored unless the builder holds a TableStyle; for example, \tscbandsv2 sets
					// ColumnsInBand to 2.
					TableStyle currentTableStyle = this.GetCurrentStyleAllocated() as TableStyle;
					if ( null != currentTableStyle )
						currentTableStyle.ColumnsInBand = columnsInBandCount;
				}

				#endregion  // SetTableStyleColumnsInBandCount

				#region SetTableStyleRowsInBand

				private void SetTableStyleRowsInBandCount( int rowsInBandCount )
				{
					// Same rule for rows; for example, \tscbandsh3 sets RowsInBand to 3.
					TableStyle currentTableStyle = this.GetCurrentStyleAllocated() as TableStyle;
					if ( null != currentTableStyle )
						currentTableStyle.RowsInBand = rowsInBandCount;
				}

				#endregion  // SetTableStyleRowsInBandCount

			#endregion  // Private Instance Methods

		#endregion  // Methods

		#region Properties

			#region Public/Protected Instance Properties

				#region GroupActionMap

				/// <summary>
				/// Both properties hand the base class the shared static maps, so every instance
				/// dispatches the same words.
				/// </summary>
				protected override Dictionary<string, Action<StyleInterpreter, IRtfGroup>> GroupActionMap
				{
					get { return _groupActionMap; }
				}

				#endregion // GroupActionMap

				#region TagActionMap

				protected override Dictionary<string, Action<StyleInterpreter, IRtfTag>> TagActionMap
				{
					get { return _tagActionMap; }
				}

				#endregion // TagActionMap

			#endregion  // Public/Protected Instance Properties

		#endregion  // Properties

        #region GroupContext nested class

			/// <summary>
			/// Snapshot of the border and the three settings infos. The style builder and table
			/// area are not part of it, so they persist across group boundaries.
			/// </summary>
			private class StyleInterpreterGroupContext : GroupContext
			{
				private readonly RichTextBorder _border;
				private readonly CharacterSettingsInfo _characterSettingsInfo;
				private readonly ParagraphSettingsInfo _paragraphSettingsInfo;
				private readonly TableSettingsInfo _tableSettingsInfo;

				public StyleInterpreterGroupContext(StyleInterpreter interpreter) : base(interpreter)
				{
					_border = interpreter._currentBorder;
					_characterSettingsInfo = interpreter._currentCharacterSettingsInfo;
					_paragraphSettingsInfo = interpreter._currentParagraphSettingsInfo;
					_tableSettingsInfo = interpreter._currentTableSettingsInfo;
				}

				public override void Apply(StyleInterpreter interpreter)
				{
					// The base state is reapplied first, then the captured field values are
					// written back.
					base.Apply(interpreter);

					interpreter._currentBorder = _border;
					interpreter._currentCharacterSettingsInfo = _characterSettingsInfo;
					interpreter._currentParagraphSettingsInfo = _paragraphSettingsInfo;
					interpreter._currentTableSettingsInfo = _tableSettingsInfo;
				}
			}
			#endregion  // GroupContext nested class

		#region IBorderInterpreter Members

			RichTextBorder IBorderInterpreter.GetCurrentBorderAllocated()
			{
				// Creates a border on first request; after SetCurrentBorder(null), the next
				// request creates a fresh one.
				if ( null == _currentBorder )
				{
					_currentBorder = new RichTextBorder();
				}

				return _currentBorder;
			}

			void IBorderInterpreter.SetCurrentBorder(RichTextBorder border)
			{
				_currentBorder = border;
			}

		#endregion  // IBorderInterpreter Members

		#region ICharacterSettingsInterpreter

			CharacterType ICharacterSettingsInterpreter.CurrentCharacterType
			{
				get { return _currentCharacterSettingsInfo.CharacterType; }
				set { _currentCharacterSettingsInfo.CharacterType = value; }
			}

			CharacterSettings ICharacterSettingsInterpreter.CurrentCharacterSettings
			{
				get { return _currentCharacterSettingsInfo.Settings; }
				set { _currentCharacterSettingsInfo.Settings = value; }
			}

			CharacterSettings ICharacterSettingsInterpreter.GetCurrentCharacterSettingsAllocated()
			{
				// Character settings are allocated lazily with the owner-based defaults.
				if ( null == _currentCharacterSettingsInfo.Settings )
					this.InitializeCurrentCharacterSettings();

				return _currentCharacterSettingsInfo.Settings;
			}

			RichTextFont ICharacterSettingsInterpreter.GetFont( int fontId )
			{
				// Font and highlight lookups go to the owner's document-level tables.
				return _owner.GetFont( fontId );
			}

			HighlightColor? ICharacterSettingsInterpreter.GetHighlightColor( int colorIndex )
			{
				return _owner.GetHighlightColor( colorIndex );
			}

			bool ICharacterSettingsInterpreter.IsComplexScript
			{
				get { return _currentCharacterSettingsInfo.IsComplexScript; }
				set { _currentCharacterSettingsInfo.IsComplexScript = value; }
			}

		#endregion // ICharacterSettingsInterpreter

		#region IParagraphSettingsInterpreter

			ColorInfo IBorderInterpreter.GetColorInfo( int colorIndex )
			{
				// Color indices resolve through the owner's color lookup.
				return _owner.GetColorInfo( colorIndex );
			}

			int? IParagraphSettingsInterpreter.CurrentParagraphNestingLevel
			{
				get { return _currentParagraphSettingsInfo.NestingLevel; }
				set { _currentParagraphSettingsInfo.NestingLevel = value; }
			}

			ParagraphSettings IParagraphSettingsInterpreter.CurrentParagraphSettings
			{
				get { return _currentParagraphSettingsInfo.Settings; }
				set { _currentParagraphSettingsInfo.Settings = value; }
			}

			ParagraphSettings IParagraphSettingsInterpreter.GetCurrentParagraphSettingsAllocated()
			{
				return this.GetCurrentParagraphSettingsAllocated();
			}

			int? IParagraphSettingsInterpreter.PendingLineSpacing
			{
				// Pending line spacing and tab-stop values are kept in the paragraph settings
				// info, not in the settings object.
				get { return _currentParagraphSettingsInfo.PendingLineSpacing; }
				set { _currentParagraphSettingsInfo.PendingLineSpacing = value; }
			}

			TabStopAlignment? IParagraphSettingsInterpreter.PendingTabStopAlignment
			{
				get { return _currentParagraphSettingsInfo.PendingTabStopAlignment; }
				set { _currentParagraphSettingsInfo.PendingTabStopAlignment = value; }
			}

			TabStopLeader? IParagraphSettingsInterpreter.PendingTabStopLeader
			{
				get { return _currentParagraphSettingsInfo.PendingTabStopLeader; }
				set { _currentParagraphSettingsInfo.PendingTabStopLeader = value; }
			}

		#endregion  // IParagraphSettingsInterpreter Members

		#region IStyleInterpreter
		
			RichTextStyleBase IStyleInterpreter.GetCurrentStyleAllocated()
			{
				// Style handlers reach the builder's style and the owner's style table through
				// these two members.
				return this.GetCurrentStyleAllocated();
			}

			StyleTable IStyleInterpreter.StyleTable
			{
				get { return this._owner.StyleTable; }
			}

		#endregion // IStyleInterpreter

		#region ITableSettingsInterpreter Members

			TableCellMarginSide ITableSettingsInterpreter.CurrentTableCellMarginsUsingRowHalfGap
			{
				get { return _currentTableSettingsInfo.CellMarginsUsingRowHalfGap; }
				set { _currentTableSettingsInfo.CellMarginsUsingRowHalfGap = value; }
			}

			TableCellSettings ITableSettingsInterpreter.CurrentTableCellSettings
			{
				get { return _currentTableSettingsInfo.CellSettings; }
				set { _currentTableSettingsInfo.CellSettings = value; }
			}

			System.Windows.FlowDirection ITableSettingsInterpreter.CurrentTableRowFlowDirection
			{
				// Flow direction, half gap and margin state all live in the one table info field
				// that group contexts capture.
				get { return _currentTableSettingsInfo.FlowDirection; }
				set { _currentTableSettingsInfo.FlowDirection = value; }
			}

			Extent? ITableSettingsInterpreter.CurrentTableRowHalfGapExtent
			{
				get { return _currentTableSettingsInfo.HalfGapExtent; }
				set { _currentTableSettingsInfo.HalfGapExtent = value; }
			}

			TableRowSettings ITableSettingsInterpreter.CurrentTableRowSettings
			{
				get { return _currentTableSettingsInfo.RowSettings; }
				set { _currentTableSettingsInfo.RowSettings = value; }
			}

			TableSettings ITableSettingsInterpreter.CurrentTableSettings
			{
				get	{ return _currentTableSettingsInfo.Settings; }
				set { _currentTableSettingsInfo.Settings = value; }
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

		#endregion  // ITableSettingsInterpreter Members

		#region Initialize

			protected override void Initialize(RichTextDocumentInterpreter owner)
			{
				// Every per-load field is reset before base initialization because the per-thread
				// instance is reused for each style.
				_currentBorder = null;
				_currentCharacterSettingsInfo = new CharacterSettingsInfo();
				_currentParagraphSettingsInfo = new ParagraphSettingsInfo();
				_currentStyleConstructionInfo = null;
				_currentTableArea = TableArea.None;
				_currentTableSettingsInfo = new TableSettingsInfo();
				
				base.Initialize(owner);
			}

		#endregion  // Initialize
	}

	#endregion // StyleInterpreter
}
