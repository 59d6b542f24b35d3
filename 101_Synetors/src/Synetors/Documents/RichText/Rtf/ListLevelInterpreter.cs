/*
 * Builds one ListLevelDefinition from an RTF list-level group and hands it to a caller's callback.
 * It walks the group's control words and child groups through two static action tables. Formatting
 * words go to the shared border, character and paragraph handlers, which work on this
 * interpreter's current settings through the interface members, while group contexts snapshot
 * those settings and write them back in Apply. The leveltext group builds the raw level text,
 * levelnumbers rewrites its placeholder characters into "%n" references, and OnListLevelLoaded
 * moves non-default settings onto the definition. One instance per thread is reused, so Initialize
 * resets every field before each load.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;

namespace Synetors.Documents.RichText.Rtf
{
	internal class ListLevelInterpreter :
		InterpreterBase<ListLevelInterpreter>,
		ICharacterSettingsInterpreter,
		IParagraphSettingsInterpreter,
		IBorderInterpreter
	{
		#region Members

		/// <summary>
		/// LoadListLevel reuses this single instance on each thread, so the fields below hold state
		/// for one load at a time.
		/// </summary>
		[ThreadStatic]
		private static ListLevelInterpreter _instance;

		/// <summary>
		/// Built once and shared by every instance, keyed by RTF control word.
		/// </summary>
		private static readonly Dictionary<string, Action<ListLevelInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<ListLevelInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		private RichTextBorder _currentBorder;
		private CharacterSettingsInfo _currentCharacterSettingsInfo;
		/// <summary>
		/// Character type taken from the level text. SetAssociatedFontForListLevel uses it to
		/// restore that type when a font word arrives, and OnListLevelLoaded clears it.
		/// </summary>
		private CharacterType? _currentLevelDefinitionCharacterFormat;
		private ParagraphSettingsInfo _currentParagraphSettingsInfo;
		private ListLevelDefinition _listLevel;
		/// <summary>
		/// Lets only the first non-empty levelnumbers text take effect for a level. Initialize and
		/// OnListLevelLoaded reset it.
		/// </summary>
		private bool _levelNumbersHaveBeenSet;

		#endregion // Members

		#region Methods

		#region LoadListLevel

		/// <summary>
		/// Resets the thread's instance, walks the group, and passes the collected definition to
		/// the callback. Cleanup runs in the finally block even when visiting or the callback
		/// throws.
		/// </summary>
		public static void LoadListLevel(RichTextDocumentInterpreter owner, IRtfGroup group, int level, Action<ListLevelDefinition> completedCallback)
		{
			ListLevelInterpreter i = GetInstance( ref _instance );

			try
			{
				i.Initialize(owner, level);

				i.VisitGroup(group);

				completedCallback(i._listLevel);
			}
			finally
			{
				i.Cleanup();
			}
		}

		#endregion // LoadListLevel

		/// <summary>
		/// Called with each text chunk of the leveltext group, so chunks accumulate, and a null
		/// starting LevelText concatenates as empty. The first character of each non-empty chunk
		/// sets the current character type and is remembered for the associated-font word, so the
		/// last chunk wins.
		/// </summary>
		private void AppendLevelText(string levelText)
		{
			ListLevelDefinition li = this.GetListLevelAllocated();
			li.LevelText = li.LevelText + levelText;

			if ( string.IsNullOrEmpty(levelText) == false )
			{
				_currentCharacterSettingsInfo.CharacterType = SerializationUtilities.GetCharacterType( levelText[0], _currentCharacterSettingsInfo.Settings );
				_currentLevelDefinitionCharacterFormat = _currentCharacterSettingsInfo.CharacterType;
				_currentCharacterSettingsInfo.IsComplexScript = _currentCharacterSettingsInfo.CharacterType == CharacterType.ComplexScript;
			}
		}

		RichTextBorder IBorderInterpreter.GetCurrentBorderAllocated()
		{
			if ( _currentBorder == null )
				_currentBorder = new RichTextBorder();

			return _currentBorder;
		}

		ColorInfo IBorderInterpreter.GetColorInfo(int colorIndex)
		{
			return _owner.GetColorInfo( colorIndex );
		}

		void IBorderInterpreter.SetCurrentBorder(RichTextBorder border)
		{
			_currentBorder = border;
		}

		/// <summary>
		/// InitializeListLevel already supplies an empty CharacterSettings, so owner defaults are
		/// filled in here only after the settings have been set to null, for example through
		/// CurrentCharacterSettings.
		/// </summary>
		CharacterSettings ICharacterSettingsInterpreter.GetCurrentCharacterSettingsAllocated()
		{
			if ( _currentCharacterSettingsInfo.Settings == null )
				this.InitializeCurrentCharacterSettings();

			return _currentCharacterSettingsInfo.Settings;
		}

		RichTextFont ICharacterSettingsInterpreter.GetFont(int fontId)
		{
			return _owner.GetFont( fontId );
		}

		HighlightColor? ICharacterSettingsInterpreter.GetHighlightColor(int colorIndex)
		{
			return _owner.GetHighlightColor( colorIndex );
		}

		/// <summary>
		/// Same lazy rule as the character settings, but filled from the default paragraph
		/// settings.
		/// </summary>
		ParagraphSettings IParagraphSettingsInterpreter.GetCurrentParagraphSettingsAllocated()
		{
			if ( _currentParagraphSettingsInfo.Settings == null )
				this.InitializeCurrentParagraphSettings();

			return _currentParagraphSettingsInfo.Settings;
		}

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

		bool ICharacterSettingsInterpreter.IsComplexScript
		{
			get { return _currentCharacterSettingsInfo.IsComplexScript; }
			set { _currentCharacterSettingsInfo.IsComplexScript = value; }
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

		int? IParagraphSettingsInterpreter.PendingLineSpacing
		{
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

		/// <summary>
		/// Each group gets a context that captures the current border and settings info, so Apply
		/// can hand them back to the interpreter.
		/// </summary>
		protected override GroupContext CreateGroupContext()
		{
			return new ListLevelGroupContext(this);
		}

		/// <summary>
		/// A missing definition is created as level 0. InitializeListLevel also replaces the
		/// current character and paragraph settings with empty ones, which drops any formatting
		/// gathered so far.
		/// </summary>
		private ListLevelDefinition GetListLevelAllocated()
		{
			if ( _listLevel == null )
				this.InitializeListLevel(0);

			return _listLevel;
		}

		protected override Dictionary<string, Action<ListLevelInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		/// <summary>
		/// The listlevel entry gives OnListLevelLoaded as the visitor's no-argument callback. The
		/// levelnumbers and leveltext entries pass their text content to SetLevelNumbers and
		/// AppendLevelText.
		/// </summary>
		private static Dictionary<string, Action<ListLevelInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			return new Dictionary<string, Action<ListLevelInterpreter, IRtfGroup>>()
			{
				{ "listlevel",
					(interpreter, group) =>
					{
						interpreter.VisitChildrenOfGroup(
							group,
							null,
							interpreter.OnListLevelLoaded,
							null,
							true);
					}
				},
				{ "levelnumbers",
					(interpreter, group) =>
					{
						interpreter.VisitChildrenOfGroup(
							group,
							null,
							null,
							interpreter.SetLevelNumbers,
							true);
					}
				},
				{ "leveltext",
					(interpreter, group) =>
					{
						interpreter.VisitChildrenOfGroup(
							group,
							null,
							null,
							interpreter.AppendLevelText,
							true);
					}
				}
			};
		}

		protected override Dictionary<string, Action<ListLevelInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		private static Dictionary<string, Action<ListLevelInterpreter, IRtfTag>> CreateTagActionMap()
		{
			Dictionary<string, Action<ListLevelInterpreter, IRtfTag>> map =
				new Dictionary<string, Action<ListLevelInterpreter, IRtfTag>>();

			// The shared handlers register first, so the indexer assignments below replace any
			// entry they added under the same key.
			BorderHandler.RegisterTagActions<ListLevelInterpreter>( map );
			CharacterSettingsHandler.RegisterTagActions<ListLevelInterpreter>( map );
			ParagraphSettingsHandler.RegisterTagActions<ListLevelInterpreter>( map );

			// Both font words go through SetAssociatedFontForListLevel, so the level text's
			// character type can be restored before the font is applied.
			map["af"] =
				(interpreter, tag) =>
				{
					interpreter.SetAssociatedFontForListLevel((int)tag.ValueAsNumber);
				};

			map["f"] =
				(interpreter, tag) =>
				{
					interpreter.SetAssociatedFontForListLevel((int)tag.ValueAsNumber);
				};

			map["levelfollow"] =
				(interpreter, tag) =>
				{
					interpreter.GetListLevelAllocated().NumberSuffix =
						RtfUtilities.GetNumberSuffixPropertyValue(tag);
				};

			map["levelnfc"] =
				(interpreter, tag) =>
				{
					interpreter.GetListLevelAllocated().NumberFormat = 
						RtfUtilities.GetNumberFormatPropertyValue(tag);
				};

			// The n-suffixed words set the same properties as their base forms. The same holds for
			// leveljcn below.
			map["levelnfcn"] =
				(interpreter, tag) =>
				{
					interpreter.GetListLevelAllocated().NumberFormat =
						RtfUtilities.GetNumberFormatPropertyValue(tag);
				};

			map["leveljc"] =
				(interpreter, tag) =>
				{
					interpreter.GetListLevelAllocated().NumberAlignment =
						RtfUtilities.GetNumberAlignmentPropertyValue(tag);
				};

			map["leveljcn"] =
				(interpreter, tag) =>
				{
					interpreter.GetListLevelAllocated().NumberAlignment =
						RtfUtilities.GetNumberAlignmentPropertyValue(tag);
				};

			map["levellegal"] =
				(interpreter, tag) =>
				{
					interpreter.GetListLevelAllocated().UseLegalNumberFormat =
						RtfUtilities.GetTogglePropertyValue(tag, true);
				};

			// A true toggle stores -1. Otherwise the value is the previous level index, so Level 2
			// gives 1, while level 0 also gives -1.
			map["levelnorestart"] =
				(interpreter, tag) =>
				{
					interpreter.GetListLevelAllocated().RestartAtLevel =
						(RtfUtilities.GetTogglePropertyValue(tag, true) == true) ?
						-1 : interpreter.GetListLevelAllocated().Level - 1;
				};

			map["levelstartat"] =
				(interpreter, tag) =>
				{
					interpreter.GetListLevelAllocated().Start = (int)tag.ValueAsNumber;
				};

			// Paragraph style numbers are resolved through the owner's style table in
			// SetParagraphStyleId.
			map["s"] =
				(interpreter, tag) =>
				{
					interpreter.SetParagraphStyleId((int)tag.ValueAsNumber);
				};

			return map;
		}

		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		}

		/// <summary>
		/// Every field is reset because the thread's single instance is reused across loads. The
		/// owner is stored so later lazy default settings and font, color and style lookups can
		/// reach it.
		/// </summary>
		private void Initialize(RichTextDocumentInterpreter owner, int level)
		{
			_currentBorder = null;
			_currentCharacterSettingsInfo = new CharacterSettingsInfo();
			_currentLevelDefinitionCharacterFormat = null;
			_currentParagraphSettingsInfo = new ParagraphSettingsInfo();
			_listLevel = null;
			_levelNumbersHaveBeenSet = false;
			_owner = owner;
			this.InitializeListLevel(level);
		}

		private void InitializeCurrentCharacterSettings()
		{
			_currentCharacterSettingsInfo.Settings = InitializeDefaulCharacterSettings( _owner, true );
		}

		private void InitializeCurrentCharacterSettingsUnresolved()
		{
			_currentCharacterSettingsInfo.Settings = new CharacterSettings();
		}

		private void InitializeCurrentParagraphSettings()
		{
			_currentParagraphSettingsInfo.Settings = InitializeDefaultParagraphSettings();
		}

		private void InitializeCurrentParagraphSettingsUnresolved()
		{
			_currentParagraphSettingsInfo.Settings = new ParagraphSettings();
		}

		/// <summary>
		/// Starts the level with empty, unresolved settings rather than the owner's defaults.
		/// </summary>
		private void InitializeListLevel(int level)
		{
			this.InitializeCurrentCharacterSettingsUnresolved();
			this.InitializeCurrentParagraphSettingsUnresolved();

			_listLevel = new ListLevelDefinition();
			_listLevel.Level = level;
		}

		/// <summary>
		/// Settings are assigned to the definition only when the rich-text equality comparer finds
		/// them different from the shared singleton instance. Null settings are skipped as well.
		/// </summary>
		private void OnListLevelLoaded()
		{
			if ( _listLevel == null )
				return;

			if ( _currentCharacterSettingsInfo.Settings != null &&
				RichTextObjectEqualityComparer<CharacterSettings>.Instance.Equals(
					_currentCharacterSettingsInfo.Settings,
					RichTextSingleton<CharacterSettings>.Instance ) == false )
			{
				_listLevel.NumberSettings = _currentCharacterSettingsInfo.Settings;
			}

			if ( _currentParagraphSettingsInfo.Settings != null &&
				RichTextObjectEqualityComparer<ParagraphSettings>.Instance.Equals(
					_currentParagraphSettingsInfo.Settings,
					RichTextSingleton<ParagraphSettings>.Instance ) == false )
			{
				_listLevel.ParagraphSettings = _currentParagraphSettingsInfo.Settings;
			}

			// Clearing these lets a following level start over with its own level-text type and
			// levelnumbers.
			_currentLevelDefinitionCharacterFormat = null;
			_levelNumbersHaveBeenSet = false;
		}

		private void SetAssociatedFontForListLevel(int fontId)
		{
			// The associated font directive comes after the other character formatting meant for the level text,
			// so here we can set the character type to the type stored for the level text.
			if ( _currentLevelDefinitionCharacterFormat != null )
			{
				// There could have been a disagreement about the complex script attribute between the characters in the level text.
				bool isComplexScript = _currentLevelDefinitionCharacterFormat.Value == CharacterType.ComplexScript;
				if ( isComplexScript == _currentCharacterSettingsInfo.IsComplexScript )
				{
					_currentCharacterSettingsInfo.CharacterType = _currentLevelDefinitionCharacterFormat.Value;
				}
			}

			// The shared character handler applies the font after the character type has been
			// adjusted above.
			CharacterSettingsHandler.SetAssociatedFont( this, fontId );
		}

		private void SetParagraphStyleId(int id)
		{
			// Style links are verified before the numeric id is mapped to a style id, and the id
			// is stored only when a definition exists.
			_owner.StyleTable.VerifyStyleLinks();

			string styleId = _owner.StyleTable.GetStyleId<ParagraphStyle>(id);

			if ( _listLevel != null )
				_listLevel.ParagraphStyleId = styleId;
		}

		/// <summary>
		/// Each character of levelNumbers has a code equal to the 1-based position of a placeholder
		/// in the level text; for example, code 1 marks the first character.
		/// </summary>
		private void SetLevelNumbers(string levelNumbers)
		{
			// Empty text is ignored, and so is any later levelnumbers group for the same level
			// once one has been applied.
			if ( levelNumbers.Length == 0 || _levelNumbersHaveBeenSet )
				return;

			_levelNumbersHaveBeenSet = true;

			// Convert the 1-based indexes to 0-based indexes and then sort them
			List<int> callbackIndexes = new List<int>();
			for ( int i = 0; i < levelNumbers.Length; i++ )
			{
				int levelNumber = levelNumbers[i] - 1;
				callbackIndexes.Add(levelNumber);
			}

			callbackIndexes.Sort();

			// Since we need to know which characters will be a callback for the number/bullet, we set the character type
			// from the characters that are not callbacks.
			ListLevelDefinition levelDef = GetListLevelAllocated();
			string levelText = levelDef.LevelText;
			// Only non-placeholder characters decide the type, and the last such character wins.
			for ( int i = 0; i < levelText.Length; i++ )
			{
				if ( callbackIndexes.Contains( i ) == false )
				{
					_currentCharacterSettingsInfo.CharacterType = SerializationUtilities.GetCharacterType( levelText[i], _currentCharacterSettingsInfo.Settings );
					_currentLevelDefinitionCharacterFormat = _currentCharacterSettingsInfo.CharacterType;
					_currentCharacterSettingsInfo.IsComplexScript = _currentCharacterSettingsInfo.CharacterType == CharacterType.ComplexScript;
				}
			}

			// Now we will change the special characters to their corect value to use as a callback.  We will start at the end
			// of the string so that we don't need to worry about the string changing lengths as we move the callback
			// characters over
			StringBuilder sb = new StringBuilder(levelText);
			for ( int i = callbackIndexes.Count - 1; i >= 0; i-- )
			{
				int levelIndex = callbackIndexes[i];
				// Indexes that lie past the end of the level text are skipped.
				if ( levelText.Length > levelIndex )
				{
					// The placeholder's own character code is a zero-based level, read from the
					// unchanged original string, so code 0 is written as "%1".
					int levelCharacter = (int)levelText[levelIndex];

					sb.Remove(levelIndex, 1);
					sb.Insert(levelIndex,
						// The callback indexes are 1-based
						string.Format( "%{0}", levelCharacter + 1 ) );
				}
			}

			levelDef.LevelText = sb.ToString();
		}

		#endregion // Methods

		#region ListLevelGroupContext class

		/// <summary>
		/// Holds the border and settings info as they were when the group context was created.
		/// Apply runs the base logic first and then writes these three values back to the
		/// interpreter.
		/// </summary>
		private class ListLevelGroupContext : GroupContext
		{
			#region Member Variables

			private readonly RichTextBorder _border;
			private readonly CharacterSettingsInfo _characterSettingsInfo;
			private readonly ParagraphSettingsInfo _paragraphSettingsInfo;

			#endregion  // Member Variables

			#region Constructor

			public ListLevelGroupContext( ListLevelInterpreter interpreter )
				: base( interpreter )
			{
				_border = interpreter._currentBorder;
				_characterSettingsInfo = interpreter._currentCharacterSettingsInfo;
				_paragraphSettingsInfo = interpreter._currentParagraphSettingsInfo;
			}

			#endregion  // Constructor

			#region Base Class Overrides

			#region Apply

			public override void Apply( ListLevelInterpreter interpreter )
			{
				base.Apply( interpreter );

				interpreter._currentBorder = _border;
				interpreter._currentCharacterSettingsInfo = _characterSettingsInfo;
				interpreter._currentParagraphSettingsInfo = _paragraphSettingsInfo;
			}

			#endregion  // Apply

			#endregion  // Base Class Overrides
		}

		#endregion  // ListLevelGroupContext class
	}
}
