/*
 * Reads one RTF list level group into a ListLevelDefinition and passes it to a callback.
 * LoadListLevel takes the thread's reusable instance, resets its per-load state with the level
 * number, visits the group, then cleans up in a finally block. Tag handlers shared with the
 * border, character and paragraph handlers write into the current border and settings. The
 * listlevel, leveltext and levelnumbers destinations route their content to methods that fill the
 * definition. When the listlevel group ends, the collected settings are attached, and placeholder
 * characters in the level text have already been rewritten as %n markers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
   #region Synetors Source Cleanup (Region)

   #region Using Directives

   #endregion // Using Directives

   #region ListLevelInterpreter class

   internal class ListLevelInterpreter : InterpreterBase<ListLevelInterpreter>, ICharacterSettingsInterpreter, IBorderInterpreter, IParagraphSettingsInterpreter
   {
      #region Member Variables

      /// <summary>
      /// Built once per type and shared by all instances. The actions take the interpreter as a
      /// parameter, so they capture no instance state.
      /// </summary>
      private static readonly Dictionary<string, Action<ListLevelInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
      private static readonly Dictionary<string, Action<ListLevelInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

      /// <summary>
      /// One reusable instance per thread, handed out through GetInstance.
      /// </summary>
      [ThreadStatic]
      private static ListLevelInterpreter _instance;

      private RichTextBorder _currentBorder;
      private CharacterSettingsInfo _currentCharacterSettingsInfo;
      /// <summary>
      /// The character type derived from the latest level text, kept so
      /// SetAssociatedFontForListLevel can restore it. It is cleared when a listlevel group ends.
      /// </summary>
      private CharacterType? _currentLevelDefinitionCharacterFormat;
      private ParagraphSettingsInfo _currentParagraphSettingsInfo;
      private ListLevelDefinition _listLevel;
      /// <summary>
      /// Ensures only the first non-empty levelnumbers text per level takes effect; it is reset by
      /// Initialize and OnListLevelLoaded.
      /// </summary>
      private bool _levelNumbersHaveBeenSet;

      #endregion // Member Variables

      #region Constructor

      public ListLevelInterpreter()
      {
      }

      #endregion // Constructor

      #region Base Class Overrides

      #region IBorderInterpreter Members

      #region GetColorInfo

      ColorInfo IBorderInterpreter.GetColorInfo( int colorIndex )
      {
         return this._owner.GetColorInfo( colorIndex );
      }

      #endregion // GetColorInfo

      #region GetCurrentBorderAllocated

      /// <summary>
      /// Creates the border on first request. A group context may later restore the field to the
      /// value it held when the group started, including null.
      /// </summary>
      RichTextBorder IBorderInterpreter.GetCurrentBorderAllocated()
      {
         if ( this._currentBorder == null )
         {
            this._currentBorder = new RichTextBorder();
         }

         return this._currentBorder;
      }

      #endregion // GetCurrentBorderAllocated

      #region SetCurrentBorder

      void IBorderInterpreter.SetCurrentBorder( RichTextBorder border )
      {
         this._currentBorder = border;
      }

      #endregion // SetCurrentBorder

      #endregion // IBorderInterpreter Members

      #region ICharacterSettingsInterpreter Members

      #region CurrentCharacterType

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
      /// InitializeListLevel sets Settings to an empty CharacterSettings, so the style-sheet
      /// defaults are filled in only after Settings has been reset to null.
      /// </summary>
      CharacterSettings ICharacterSettingsInterpreter.GetCurrentCharacterSettingsAllocated()
      {
         if ( this._currentCharacterSettingsInfo.Settings == null )
         {
            this.InitializeCurrentCharacterSettings();
         }

         return this._currentCharacterSettingsInfo.Settings;
      }

      #endregion // GetCurrentCharacterSettingsAllocated

      #region GetFont

      RichTextFont ICharacterSettingsInterpreter.GetFont( int fontId )
      {
         return this._owner.GetFont( fontId );
      }

      #endregion // GetFont

      #region GetHighlightColor

      HighlightColor? ICharacterSettingsInterpreter.GetHighlightColor( int colorIndex )
      {
         return this._owner.GetHighlightColor( colorIndex );
      }

      #endregion // GetHighlightColor

      #region IsComplexScript

      bool ICharacterSettingsInterpreter.IsComplexScript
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

      #endregion // IsComplexScript

      #endregion // ICharacterSettingsInterpreter Members

      #region IParagraphSettingsInterpreter Members

      #region CurrentParagraphNestingLevel

      int? IParagraphSettingsInterpreter.CurrentParagraphNestingLevel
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

      /// <summary>
      /// As with the character settings, the defaults apply only when Settings is null.
      /// </summary>
      ParagraphSettings IParagraphSettingsInterpreter.GetCurrentParagraphSettingsAllocated()
      {
         if ( this._currentParagraphSettingsInfo.Settings == null )
         {
            this.InitializeCurrentParagraphSettings();
         }

         return this._currentParagraphSettingsInfo.Settings;
      }

      #endregion // GetCurrentParagraphSettingsAllocated

      #region PendingLineSpacing

      int? IParagraphSettingsInterpreter.PendingLineSpacing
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

      #region CreateGroupContext

      /// <summary>
      /// Saves the border and both settings holders along with the text target, so replacements of
      /// these fields made inside a nested group are undone when that group ends.
      /// </summary>
      protected override GroupContext CreateGroupContext()
      {
         return new ListLevelGroupContext( this );
      }

      #endregion // CreateGroupContext

      #region GroupActionMap

      protected override Dictionary<string, Action<ListLevelInterpreter, IRtfGroup>> GroupActionMap
      {
         get
         {
            return _groupActionMap;
         }
      }

      #endregion // GroupActionMap

      #region OnUnsupportedContentDetected

      public override void OnUnsupportedContentDetected()
      {
         this._owner.OnUnsupportedContentDetected();
      }

      #endregion // OnUnsupportedContentDetected

      #region TagActionMap

      protected override Dictionary<string, Action<ListLevelInterpreter, IRtfTag>> TagActionMap
      {
         get
         {
            return _tagActionMap;
         }
      }

      #endregion // TagActionMap

      #endregion // Base Class Overrides

      #region Methods

      #region Public

      #region CreateGroupActionMap

      /// <summary>
      /// The listlevel action visits the children, then attaches the collected settings. The
      /// levelnumbers and leveltext actions route their text, with one trailing semicolon stripped,
      /// to SetLevelNumbers and AppendLevelText.
      /// </summary>
      private static Dictionary<string, Action<ListLevelInterpreter, IRtfGroup>> CreateGroupActionMap()
      {
         Dictionary<string, Action<ListLevelInterpreter, IRtfGroup>> groupActionMap = new Dictionary<string, Action<ListLevelInterpreter, IRtfGroup>>();
         groupActionMap[ "listlevel" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, i.OnListLevelLoaded );
         groupActionMap[ "levelnumbers" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.SetLevelNumbers );
         groupActionMap[ "leveltext" ] = ( i, g ) => i.VisitChildrenOfGroup( g, null, null, i.AppendLevelText );
         return groupActionMap;
      }

      #endregion // CreateGroupActionMap

      #region CreateTagActionMap

      /// <summary>
      /// The shared handlers register first, and each entry added after them replaces any entry
      /// with the same key.
      /// </summary>
      private static Dictionary<string, Action<ListLevelInterpreter, IRtfTag>> CreateTagActionMap()
      {
         Dictionary<string, Action<ListLevelInterpreter, IRtfTag>> tagActionMap = new Dictionary<string, Action<ListLevelInterpreter, IRtfTag>>();
         BorderHandler.RegisterTagActions( tagActionMap );
         CharacterSettingsHandler.RegisterTagActions( tagActionMap );
         ParagraphSettingsHandler.RegisterTagActions( tagActionMap );

         // Both af and f go through SetAssociatedFontForListLevel, so the level-text character
         // type is restored before the font is set.
         tagActionMap[ "af" ] = ( i, t ) => i.SetAssociatedFontForListLevel( t.ValueAsNumber );
         tagActionMap[ "f" ] = ( i, t ) => i.SetAssociatedFontForListLevel( t.ValueAsNumber );
         tagActionMap[ "levelfollow" ] = ( i, t ) => i.GetListLevelAllocated().NumberSuffix = RtfUtilities.GetNumberSuffixPropertyValue( t );
         tagActionMap[ "levelnfc" ] = ( i, t ) => i.GetListLevelAllocated().NumberFormat = RtfUtilities.GetNumberFormatPropertyValue( t );
         tagActionMap[ "levelnfcn" ] = ( i, t ) => i.GetListLevelAllocated().NumberFormat = RtfUtilities.GetNumberFormatPropertyValue( t );
         tagActionMap[ "leveljc" ] = ( i, t ) => i.GetListLevelAllocated().NumberAlignment = RtfUtilities.GetNumberAlignmentPropertyValue( t );
         tagActionMap[ "leveljcn" ] = ( i, t ) => i.GetListLevelAllocated().NumberAlignment = RtfUtilities.GetNumberAlignmentPropertyValue( t );
         tagActionMap[ "levellegal" ] = ( i, t ) => i.GetListLevelAllocated().UseLegalNumberFormat = RtfUtilities.GetTogglePropertyValue( t, true );
         // When the toggle value is true, RestartAtLevel becomes -1; otherwise it is one less than
         // Level, so Level 3 gives 2.
         tagActionMap[ "levelnorestart" ] = ( i, t ) => i.GetListLevelAllocated().RestartAtLevel = RtfUtilities.GetTogglePropertyValue( t, true ) ? -1 : i.GetListLevelAllocated().Level - 1;
         tagActionMap[ "levelstartat" ] = ( i, t ) => i.GetListLevelAllocated().Start = t.ValueAsNumber;
         tagActionMap[ "s" ] = ( i, t ) => i.SetParagraphStyleId( t.ValueAsNumber );
         return tagActionMap;
      }

      #endregion // CreateTagActionMap

      #region LoadListLevel

      /// <summary>
      /// Takes the thread's instance, or a new one if that instance is in use, resets it for the
      /// given level and visits the group. The callback receives the definition only if the visit
      /// completes without throwing. Cleanup in finally clears the owner either way.
      /// </summary>
      public static void LoadListLevel( RichTextDocumentInterpreter owner, IRtfGroup group, int level, Action<ListLevelDefinition> completedCallback )
      {
         ListLevelInterpreter interpreter = GetInstance( ref _instance );
         try
         {
            interpreter.Initialize( owner, level );
            interpreter.VisitGroup( group );
            completedCallback( interpreter._listLevel );
         }
         finally
         {
            interpreter.Cleanup();
         }
      }

      #endregion // LoadListLevel

      #endregion // Public

      #region Private

      #region AppendLevelText

      /// <summary>
      /// Appends, so several text elements in the leveltext group build one string. The first
      /// character of each non-empty piece sets the current character type, which is also
      /// remembered for later font tags. A ComplexScript type sets IsComplexScript. An empty or
      /// null piece only appends.
      /// </summary>
      private void AppendLevelText( string levelText )
      {
         this.GetListLevelAllocated().LevelText += levelText;
         if ( !string.IsNullOrEmpty( levelText ) )
         {
            this._currentCharacterSettingsInfo.CharacterType = SerializationUtilities.GetCharacterType( levelText[ 0 ], this._currentCharacterSettingsInfo.Settings );
            this._currentLevelDefinitionCharacterFormat = this._currentCharacterSettingsInfo.CharacterType;
            this._currentCharacterSettingsInfo.IsComplexScript = this._currentCharacterSettingsInfo.CharacterType == CharacterType.ComplexScript;
         }
      }

      #endregion // AppendLevelText

      #region GetListLevelAllocated

      /// <summary>
      /// If no definition exists, creates one at level 0. This also replaces the current character
      /// and paragraph settings with new empty objects.
      /// </summary>
      private ListLevelDefinition GetListLevelAllocated()
      {
         if ( this._listLevel == null )
         {
            this.InitializeListLevel( 0 );
         }

         return this._listLevel;
      }

      #endregion // GetListLevelAllocated

      #region Initialize

      /// <summary>
      /// Resets every per-load field, because the instance is reused across loads. The definition
      /// starts at the given level with empty settings.
      /// </summary>
      private void Initialize( RichTextDocumentInterpreter owner, int level )
      {
         this._currentBorder = null;
         this._currentCharacterSettingsInfo = new CharacterSettingsInfo();
         this._currentLevelDefinitionCharacterFormat = null;
         this._currentParagraphSettingsInfo = new ParagraphSettingsInfo();
         this._listLevel = null;
         this._levelNumbersHaveBeenSet = false;

         this._owner = owner;
         this.InitializeListLevel( level );
      }

      #endregion // Initialize

      #region InitializeCurrentCharacterSettings

      private void InitializeCurrentCharacterSettings()
      {
         // Passing true selects the style-sheet branch of the font defaults.
         this._currentCharacterSettingsInfo.Settings = InitializeDefaulCharacterSettings( this._owner, true );
      }

      #endregion // InitializeCurrentCharacterSettings

      #region InitializeCurrentCharacterSettingsUnresolved

      private void InitializeCurrentCharacterSettingsUnresolved()
      {
         this._currentCharacterSettingsInfo.Settings = new CharacterSettings();
      }

      #endregion // InitializeCurrentCharacterSettingsUnresolved

      #region InitializeCurrentParagraphSettings

      private void InitializeCurrentParagraphSettings()
      {
         this._currentParagraphSettingsInfo.Settings = InitializeDefaultParagraphSettings();
      }

      #endregion // InitializeCurrentParagraphSettings

      #region InitializeCurrentParagraphSettingsUnresolved

      private void InitializeCurrentParagraphSettingsUnresolved()
      {
         this._currentParagraphSettingsInfo.Settings = new ParagraphSettings();
      }

      #endregion // InitializeCurrentParagraphSettingsUnresolved

      #region InitializeListLevel

      /// <summary>
      /// Starts both settings as empty objects, which OnListLevelLoaded later compares against the
      /// singleton instances.
      /// </summary>
      private void InitializeListLevel( int level )
      {
         this.InitializeCurrentCharacterSettingsUnresolved();
         this.InitializeCurrentParagraphSettingsUnresolved();
         this._listLevel = new ListLevelDefinition
         {
            Level = level
         };
      }

      #endregion // InitializeListLevel

      #region OnListLevelLoaded

      /// <summary>
      /// Attaches the character settings as NumberSettings, and the paragraph settings, only when
      /// they are non-null and differ from the matching RichTextSingleton instance by the equality
      /// comparer. It then clears the remembered character type and the levelnumbers guard for the
      /// next level.
      /// </summary>
      private void OnListLevelLoaded()
      {
         if ( this._listLevel == null )
         {
            return; // Defensive check; nothing to apply without a list level.
         }

         if ( this._currentCharacterSettingsInfo.Settings != null && !RichTextObjectEqualityComparer<CharacterSettings>.Instance.Equals( this._currentCharacterSettingsInfo.Settings, RichTextSingleton<CharacterSettings>.Instance ) )
         {
            this._listLevel.NumberSettings = this._currentCharacterSettingsInfo.Settings;
         }

         if ( this._currentParagraphSettingsInfo.Settings != null && !RichTextObjectEqualityComparer<ParagraphSettings>.Instance.Equals( this._currentParagraphSettingsInfo.Settings, RichTextSingleton<ParagraphSettings>.Instance ) )
         {
            this._listLevel.ParagraphSettings = this._currentParagraphSettingsInfo.Settings;
         }

         this._currentLevelDefinitionCharacterFormat = null;
         this._levelNumbersHaveBeenSet = false;
      }

      #endregion // OnListLevelLoaded

      #region SetAssociatedFontForListLevel

      /// <summary>
      /// Restores the character type derived from the level text when its complex-script status
      /// matches IsComplexScript, so SetAssociatedFont sees that type. For example, a remembered
      /// ComplexScript with IsComplexScript true restores ComplexScript; with IsComplexScript false
      /// the current type is left as it is.
      /// </summary>
      private void SetAssociatedFontForListLevel( int fontId )
      {
         if ( this._currentLevelDefinitionCharacterFormat != null && this._currentLevelDefinitionCharacterFormat.Value.Equals( CharacterType.ComplexScript ) == this._currentCharacterSettingsInfo.IsComplexScript )
         {
            this._currentCharacterSettingsInfo.CharacterType = (CharacterType)this._currentLevelDefinitionCharacterFormat;
         }

         CharacterSettingsHandler.SetAssociatedFont( this, fontId );
      }

      #endregion // SetAssociatedFontForListLevel

      #region SetParagraphStyleId

      private void SetParagraphStyleId( int id )
      {
         this._owner.StyleTable.VerifyStyleLinks(); // This statement must occur before every id lookup in the interpreter.
         // The lookup runs even when no definition exists, but the result is stored only when one
         // does.
         string styleId = this._owner.StyleTable.GetStyleId<ParagraphStyle>( id );
         if ( this._listLevel != null )
         {
            this._listLevel.ParagraphStyleId = styleId;
         }
      }

      #endregion // SetParagraphStyleId

      #region SetLevelNumbers

      /// <summary>
      /// Reads each character of levelNumbers as a number: its code minus one is a zero-based
      /// position in the level text collected so far. Example: level text made of the character
      /// with code 0 followed by a period, with levelNumbers holding the character with code 1,
      /// gives position 0. Code 0 there becomes %1, so LevelText becomes %1 followed by the period.
      /// </summary>
      private void SetLevelNumbers( string levelNumbers )
      {
         if ( levelNumbers.Length == 0 || this._levelNumbersHaveBeenSet )
         {
            return;
         }

         this._levelNumbersHaveBeenSet = true;

         List<int> levelNumberPositionList = new List<int>();
         for ( int i = 0; i < levelNumbers.Length; i++ )
         {
            int levelNumberLevel = levelNumbers[ i ] - 1;
            levelNumberPositionList.Add( levelNumberLevel );
         }

         levelNumberPositionList.Sort();

         ListLevelDefinition listLevel = this.GetListLevelAllocated();
         string levelText = listLevel.LevelText;
         // Each character that is not at a placeholder position sets the current character type,
         // so the last such character decides it.
         for ( int i = 0; i < levelText.Length; i++ )
         {
            if ( !levelNumberPositionList.Contains( i ) )
            {
               this._currentCharacterSettingsInfo.CharacterType = SerializationUtilities.GetCharacterType( levelText[ i ], this._currentCharacterSettingsInfo.Settings );
               this._currentLevelDefinitionCharacterFormat = this._currentCharacterSettingsInfo.CharacterType;
               this._currentCharacterSettingsInfo.IsComplexScript = this._currentCharacterSettingsInfo.CharacterType == CharacterType.ComplexScript;
            }
         }

         StringBuilder sb = new StringBuilder( levelText );
         // Replaces from the highest position down, because each replacement can be longer than
         // one character and would otherwise shift the positions not yet processed. Positions at
         // or beyond the text length are skipped.
         for ( int i = levelNumberPositionList.Count - 1; i >= 0; i-- )
         {
            int position = levelNumberPositionList[ i ];
            if ( levelText.Length > position )
            {
               int levelText_i = levelText[ position ];
               sb.Remove( position, 1 );
               // The marker number is the placeholder character's code plus one, so code 2 gives
               // %3.
               sb.Insert( position, string.Format( "%{0}", levelText_i + 1 ) );
            }
         }

         listLevel.LevelText = sb.ToString();
      }

      #endregion // SetLevelNumbers

      #endregion // Private

      #endregion // Methods

      #region Nested Data Structures

      #region ListLevelGroupContext

      /// <summary>
      /// Extends the base snapshot with the border and both settings holders, which Apply writes
      /// back after the text target.
      /// </summary>
      private class ListLevelGroupContext : GroupContext
      {
         #region Member Variables

         private readonly RichTextBorder _border;
         private readonly CharacterSettingsInfo _characterSettingsInfo;
         private readonly ParagraphSettingsInfo _paragraphSettingsInfo;

         #endregion // Member Variables

         #region Constructor

         public ListLevelGroupContext( ListLevelInterpreter interpreter )
            : base( interpreter )
         {
            this._border = interpreter._currentBorder;
            this._characterSettingsInfo = interpreter._currentCharacterSettingsInfo;
            this._paragraphSettingsInfo = interpreter._currentParagraphSettingsInfo;
         }

         #endregion // Constructor

         #region Base Class Overrides

         #region Apply

         public override void Apply( ListLevelInterpreter interpreter )
         {
            base.Apply( interpreter );
            interpreter._currentBorder = this._border;
            interpreter._currentCharacterSettingsInfo = this._characterSettingsInfo;
            interpreter._currentParagraphSettingsInfo = this._paragraphSettingsInfo;
         }

         #endregion // Apply

         #endregion // Base Class Overrides
      }

      #endregion // ListLevelGroupContext

      #endregion // Nested Data Structures
   }

   #endregion // ListLevelInterpreter class

   #endregion // Synetors Source Cleanup (Region)
}
