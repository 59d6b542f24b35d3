/*
 * Walks an RTF element tree parsed by the Itenso library and sends each element to handler
 * delegates that subclasses supply in two string-keyed maps, one for group destinations and one
 * for tag names. A group whose destination is mapped runs its handler. Other groups have their
 * children visited inside a pushed GroupContext, which is popped afterwards so that state set
 * inside the group is restored on exit. Text goes to the current TextTarget callback when one is
 * set. A load runs Initialize, then VisitGroup, then Cleanup in a finally block, and GetInstance
 * reuses a per-subclass singleton whenever it is not in use.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using Itenso.Rtf.Model;

namespace Synetors.Documents.RichText.Rtf
{
   #region Synetors Source Cleanup (Region)

   #region Using Directives

   #endregion // Using Directives

   #region InterpreterBase class

   /// <summary>
   /// Base for interpreters of one kind of RTF group. TInterpreter is the concrete subclass, so
   /// handler delegates receive it typed and GetInstance can build it with new().
   /// </summary>
   internal abstract class InterpreterBase<TInterpreter> : IRtfElementVisitor where TInterpreter : InterpreterBase<TInterpreter>, new()
   {
      #region Member Variables

      /// <summary>
      /// Receiver for text elements; when null, text is dropped. GroupContext saves and restores it
      /// around each visited group, and VisitChildrenOfGroup sets it per text element in an
      /// outermost group.
      /// </summary>
      private TextTarget _currentTextTarget;
      /// <summary>
      /// Copied from the abstract GroupActionMap once, in the constructor. Keys are destination
      /// names, and DispatchTagAction also checks them so that destination keywords are not
      /// reported as unsupported.
      /// </summary>
      private readonly Dictionary<string, Action<TInterpreter, IRtfGroup>> _groupActionMap;
      /// <summary>
      /// Holds one entry per group whose children are being visited. The finally block in
      /// VisitChildrenOfGroup keeps pushes and pops balanced.
      /// </summary>
      private readonly Stack<GroupContext> _groupContextStack;
      protected RichTextDocumentInterpreter _owner;
      private readonly Dictionary<string, Action<TInterpreter, IRtfTag>> _tagActionMap;

      #endregion // Member Variables

      #region Constructor

      /// <summary>
      /// Reads the abstract map properties from the constructor, so a subclass must return its maps
      /// without depending on anything set in its own constructor body, which has not run yet.
      /// </summary>
      protected InterpreterBase()
      {
         this._groupActionMap = GroupActionMap;
         this._groupContextStack = new Stack<GroupContext>();
         this._tagActionMap = TagActionMap;
      }

      #endregion // Constructor

      #region Base Class Overrides

      #region IRtfElementVisitor Members

      #region VisitGroup

      public void VisitGroup( IRtfGroup group )
      {
         this.DispatchGroupAction( group );
      }

      #endregion // VisitGroup

      #region VisitTag

      public void VisitTag( IRtfTag tag )
      {
         this.DispatchTagAction( tag );
      }

      #endregion // VisitTag

      #region VisitText

      public void VisitText( IRtfText text )
      {
         this.OnTextEncountered( text.Text );
      }

      #endregion // VisitText

      #endregion // IRtfElementVisitor Members

      #endregion // Base Class Overrides

      #region Methods

      #region Protected

      #region Cleanup

      /// <summary>
      /// Reverses Initialize: it clears the owner reference and marks the instance free, so
      /// GetInstance can hand it out again.
      /// </summary>
      protected virtual void Cleanup()
      {
         this._owner = null;
         this.IsInUse = false;
      }

      #endregion // Cleanup

      #region CreateGroupContext

      /// <summary>
      /// Captures the state to restore when the group ends. Subclasses override it to capture more
      /// than the text target.
      /// </summary>
      protected virtual GroupContext CreateGroupContext()
      {
         return new GroupContext( (TInterpreter)this );
      }

      #endregion // CreateGroupContext

      #region DispatchGroupAction

      /// <summary>
      /// A group whose destination has a mapped action is handed entirely to that action. Otherwise
      /// an ordinary group has its children visited, while an unmapped group flagged as an
      /// extension destination is skipped along with all of its content.
      /// </summary>
      public virtual void DispatchGroupAction( IRtfGroup group )
      {
         if ( this.DispatchGroupAction( group, group.Destination ) )
         {
            return;
         }

         if ( !group.IsExtensionDestination )
         {
            // NOTE: The Itenso parser doesn't return as groups all of the groups for which there are
            // extension destination groups.
            // This is why I ignore any extension destination groups here and visit their children.
            this.VisitChildrenOfGroup( group );
         }
      }

      #endregion // DispatchGroupAction

      #region DispatchGroupAction( IRtfGroup group, string destination )

      /// <summary>
      /// Returns true only when destination is non-null and found in the group map; by then the
      /// action has already run, so the caller does nothing more.
      /// </summary>
      protected virtual bool DispatchGroupAction( IRtfGroup group, string destination )
      {
         Action<TInterpreter, IRtfGroup> action;
         if ( destination != null && this._groupActionMap.TryGetValue( destination, out action ) )
         {
            action( (TInterpreter)this, group );
            return true;
         }

         return false;
      }

      #endregion // DispatchGroupAction( IRtfGroup group, string destination )

      #region DispatchTagAction

      /// <summary>
      /// The lone asterisk tag is skipped before lookup. A mapped tag runs its action. An unmapped
      /// tag is reported as unsupported unless its name is also a group destination key.
      /// </summary>
      public virtual void DispatchTagAction( IRtfTag tag )
      {
         string tagName = tag.Name;
         if ( tagName.Equals( "*" ) )
         {
            return;
         }

         Action<TInterpreter, IRtfTag> action;
         if ( this._tagActionMap.TryGetValue( tagName, out action ) )
         {
            action( (TInterpreter)this, tag );
         }
         else if ( !this._groupActionMap.ContainsKey( tagName ) )
         {
            this.OnUnsupportedContentDetected();
         }

         // While a line spacing value is pending, any tag other than sl switches that spacing to
         // non-percent. This check runs after the tag's own action. For example, with a value
         // pending, a following b tag triggers the call with false, while another sl tag does not.
         IParagraphSettingsInterpreter paragraphSettingsInterpreter = this as IParagraphSettingsInterpreter;
         if ( paragraphSettingsInterpreter != null )
         {
            if ( paragraphSettingsInterpreter.PendingLineSpacing != null && !tagName.Equals( "sl" ) ) // Line spacing unit
            {
               ParagraphSettingsHandler.SetLineSpacingIsPercent( paragraphSettingsInterpreter, false );
            }
         }
      }

      #endregion // DispatchTagAction

      #region GetByte

      /// <summary>
      /// Clamps the tag's numeric value into the byte range instead of wrapping: -5 gives 0, 300
      /// gives 255 and 42 gives 42.
      /// </summary>
      protected static byte GetByte( IRtfTag tag )
      {
         int value = tag.ValueAsNumber;
         if ( value < 0 )
         {
            return 0;
         }
         else if ( (int)byte.MaxValue < value )
         {
            return byte.MaxValue;
         }

         return (byte)value;
      }

      #endregion // GetByte

      #region GetInstance

      /// <summary>
      /// Creates the per-subclass singleton lazily in the caller's field, then returns it unless
      /// IsInUse is set. In that case a fresh instance is built, so a nested load does not disturb
      /// one already in progress. The fresh instance is never stored back into the field.
      /// </summary>
      protected static TInterpreter GetInstance( ref TInterpreter singleton )
      {
         if ( singleton == null )
         {
            singleton = new TInterpreter();
         }

         TInterpreter instance;
         if ( singleton.IsInUse )
         {
            instance = new TInterpreter();
         }
         else
         {
            instance = singleton;
         }

         return instance;
      }

      #endregion // GetInstance

      #region Initialize

      /// <summary>
      /// Pairs with Cleanup; LoadGroup calls both around the visit.
      /// </summary>
      protected virtual void Initialize( RichTextDocumentInterpreter owner )
      {
         this._owner = owner;
         this.IsInUse = true;
      }

      #endregion // Initialize

      #region InitializeDefaulCharacterSettings

      /// <summary>
      /// Builds fully specified character defaults, taking the three language values from the
      /// owner. isInStyleSheet only chooses which of the owner's default font properties fill the
      /// four font slots. VerticalOffset starts at zero half-points and ExpandPercent at 100.
      /// </summary>
      protected static CharacterSettings InitializeDefaulCharacterSettings( RichTextDocumentInterpreter interpreter, bool isInStyleSheet )
      {
         CharacterSettings characterSettings = new CharacterSettings()
         {
            AllCaps = false,
            Bold = false,
            ComplexScriptBold = false,
            ComplexScriptItalics = false,
            DoubleStrikeThrough = false,
            Emboss = false,
            Emphasis = CharacterEmphasisMark.None,
            Engrave = false,
            ExpandPercent = 100,
            Hidden = false,
            HighlightColor = RichText.HighlightColor.Auto,
            Italics = false,
            Outline = false,
            RightToLeft = false,
            Shadow = false,
            SmallCaps = false,
            SnapToGrid = true,
            StrikeThrough = false,
            SuppressProofing = false,
            VerticalAlignment = RunVerticalAlignment.Baseline,
            UnderlineType = RichText.UnderlineType.Single,
            UseComplexScriptFormatting = false,
            VerticalOffset = new Extent( 0.0, ExtentUnitType.HalfPoint ),
            WebHidden = false
         };

         characterSettings.LanguageSettings = new LanguageSettings()
         {
            ComplexScript = interpreter.DefaultLanguageComplexScript,
            EastAsia = interpreter.DefaultLanguageEastAsia,
            Language = interpreter.DefaultLanguage
         };

         if ( isInStyleSheet )
         {
            characterSettings.FontSettings = new FontSettings()
            {
               Ascii = interpreter.DefaultFont,
               ComplexScript = interpreter.DefaultComplexScriptFont,
               EastAsia = interpreter.DefaultStyleSheetEastAsiaFont,
               HighAnsi = interpreter.DefaultFont
            };
         }
         else
         {
            characterSettings.FontSettings = new FontSettings()
            {
               Ascii = interpreter.DefaultStyleSheetAsciiFont,
               ComplexScript = interpreter.DefaultStyleSheetComplexScriptFont,
               EastAsia = interpreter.DefaultStyleSheetEastAsiaFont,
               HighAnsi = interpreter.DefaultStyleSheetHighAnsiFont
            };
         }

         return characterSettings;
      }

      #endregion // InitializeDefaulCharacterSettings

      #region InitializeDefaultParagraphSettings

      /// <summary>
      /// Returns a new object on each call, so callers may change the result. Spacing is zero
      /// points after the paragraph, with a LineSpacing value of 1.
      /// </summary>
      protected static ParagraphSettings InitializeDefaultParagraphSettings()
      {
         ParagraphSettings settings = new ParagraphSettings()
         {
            AdjustRightIndent = false,
            ContextualSpacing = false,
            KeepLinesOnOnePage = false,
            KeepWithNext = false,
            MirrorIndents = false,
            OverflowPunctuation = true,
            ParagraphAlignment = RichText.ParagraphAlignment.Top,
            RightToLeft = false,
            SnapToGrid = true,
            Spacing = new ParagraphSpacingSettings()
            {
               AfterParagraph = new ParagraphVerticalSpacing( new Extent( 0.0, ExtentUnitType.Point ) ),
               LineSpacing = new LineSpacing( 1f )
            },
            StartOnNextPage = false,
            SuppressOverlap = false,
            TextAlignment = RichText.ParagraphTextAlignment.Left,
            TopLinePunctuation = false,
            WidowControl = true,
            WordWrap = true
         };

         return settings;
      }

      #endregion // InitializeDefaultParagraphSettings

      #region InitializeDefaultTableCellSettings

      protected static TableCellSettings InitializeDefaultTableCellSettings()
      {
         TableCellSettings settings = new TableCellSettings()
         {
            FitText = false,
            HideMark = false,
            VerticalAlignment = TableCellVerticalAlignment.Top,
            Wrap = false
         };

         return settings;
      }

      #endregion // InitializeDefaultTableCellSettings

      #region InitializeDefaultTableRowSettings

      protected static TableRowSettings InitializeDefaultTableRowSettings()
      {
         TableRowSettings settings = new TableRowSettings()
         {
            AllowSplit = true
         };

         return settings;
      }

      #endregion // InitializeDefaultTableRowSettings

      #region InitializeDefaultTableSettings

      /// <summary>
      /// Sets both area usage flags and copies the flow direction of the current table row.
      /// </summary>
      protected static TableSettings InitializeDefaultTableSettings( FlowDirection currentTableRowFlowDirection )
      {
         TableSettings settings = new TableSettings()
         {
            AreaUsageFlags = TableAreaSettingsUsageFlags.RowsInFirstColumn | TableAreaSettingsUsageFlags.ColumnsInFirstRow
         };

         settings.FlowDirection = currentTableRowFlowDirection;
         return settings;
      }

      #endregion // InitializeDefaultTableSettings

      #region LoadGroup

      /// <summary>
      /// Cleanup runs in finally, so the instance is released even if visiting throws.
      /// </summary>
      protected void LoadGroup( RichTextDocumentInterpreter owner, IRtfGroup group )
      {
         try
         {
            this.Initialize( owner );
            this.VisitGroup( group );
         }
         finally
         {
            this.Cleanup();
         }
      }

      #endregion // LoadGroup

      #region OnTextEncountered

      /// <summary>
      /// Returns whether the text was delivered. With no current target, the text is dropped and
      /// false is returned.
      /// </summary>
      protected virtual bool OnTextEncountered( string text )
      {
         if ( this._currentTextTarget != null )
         {
            this._currentTextTarget.AppendText( text );
            return true;
         }

         return false;
      }

      #endregion // OnTextEncountered

      #region PopGroupContext

      /// <summary>
      /// A pop on an empty stack is ignored. Otherwise the state captured by the matching push is
      /// written back.
      /// </summary>
      public virtual void PopGroupContext()
      {
         if ( this._groupContextStack.Count == 0 )
         {
            return;
         }

         this._groupContextStack.Pop().Apply( (TInterpreter)this );
      }

      #endregion // PopGroupContext

      #region PushGroupContext

      public virtual void PushGroupContext()
      {
         this._groupContextStack.Push( this.CreateGroupContext() );
      }

      #endregion // PushGroupContext

      #region VisitChildrenOfGroup

      /// <summary>
      /// Visits a group's children inside a pushed context, so the text target and subclass state
      /// replaced inside are restored on exit, even on exception. With onTextFoundCallback, every
      /// text element goes to that callback, including text in nested groups that set no target of
      /// their own. With no callback and no inherited target, each text element gets a one-off
      /// target from the nearest preceding f or falt tag, routed to the matching default font name
      /// handler.
      /// </summary>
      public void VisitChildrenOfGroup( IRtfGroup group, Action preVisitAction = null, Action postVisitAction = null, Action<string> onTextFoundCallback = null, bool textEndsWithSemicolon = true )
      {
         this.PushGroupContext();
         try
         {
            if ( preVisitAction != null )
            {
               preVisitAction();
            }

            if ( onTextFoundCallback != null )
            {
               this._currentTextTarget = new TextTarget( onTextFoundCallback, textEndsWithSemicolon );
            }

            IRtfElementCollection children = group.Contents;
            // Evaluated once, after the optional callback is installed, so it is true only when no
            // target was inherited and none was passed.
            bool isThisTheOutermostGroup = this._currentTextTarget == null;
            for ( int i = 0; i < children.Count; i++ )
            {
               IRtfElement child = children[ i ];
               if ( isThisTheOutermostGroup && child.Kind == RtfElementKind.Text )
               {
                  // Special case the default font and the default alternate font when these
                  // are encountered on the first text after the group start tag.

                  RtfTag closestFontTag = GetClosestFontTag( children, i );
                  Action<string> setter = closestFontTag == null ? null
                        : closestFontTag.Name.Equals( "f" ) ? this.DefaultFontNameHandler
                        : this.DefaultAlternateFontNameHandler;

                  // A null handler, as the base properties return, leaves the target null, so the
                  // text is dropped.
                  this._currentTextTarget = setter == null ? null : new TextTarget( setter, false );
               }

               child.Visit( this );

               // Special handling required here since we only want to catch the first text string
               // after the point for which the first tag is encountered.

               if ( isThisTheOutermostGroup && child.Kind == RtfElementKind.Text )
               {
                  this._currentTextTarget = null;
               }
            }

            if ( postVisitAction != null )
            {
               postVisitAction();
            }
         }
         finally
         {
            this.PopGroupContext();
         }
      }

      #endregion // VisitChildrenOfGroup

      #region VisitChildrenOfGroupIf

      /// <summary>
      /// Behaves like VisitChildrenOfGroup when condition is true; otherwise the group and all of
      /// its content are skipped.
      /// </summary>
      protected void VisitChildrenOfGroupIf( bool condition, IRtfGroup group, Action preVisitAction = null, Action postVisitAction = null, Action<string> textSetter = null, bool textEndsWithSemicolon = true )
      {
         if ( condition )
         {
            this.VisitChildrenOfGroup( group, preVisitAction, postVisitAction, textSetter, textEndsWithSemicolon );
         }
      }

      #endregion // VisitChildrenOfGroupIf

      #endregion // Protected

      #region Private

      #region GetClosestFontTag

      /// <summary>
      /// Scans backwards from just before index, skipping elements that are not tags, and returns
      /// the first f or falt tag. It returns null if none precedes, which includes index 0. For
      /// children [f, b, text] at index 2 it returns the f tag.
      /// </summary>
      private static RtfTag GetClosestFontTag( IRtfElementCollection collection, int index )
      {
         for ( int i = index - 1; i >= 0; i-- )
         {
            RtfTag tag = collection[ i ] as RtfTag;
            if ( tag == null )
            {
               continue;
            }

            string name = tag.Name;
            if ( name.Equals( "f" ) || name.Equals( "falt" ) )
            {
               return tag;
            }
         }

         return null;
      }

      #endregion // GetClosestFontTag

      #endregion // Private

      #endregion // Methods

      #region Properties

      #region Protected

      #region DefaultAlternateFontNameHandler

      /// <summary>
      /// The base returns null, so outermost text is dropped unless a subclass supplies a handler.
      /// </summary>
      internal virtual Action<string> DefaultAlternateFontNameHandler
      {
         get
         {
            return null;
         }
      }

      #endregion // DefaultAlternateFontNameHandler

      #region DefaultFontNameHandler

      internal virtual Action<string> DefaultFontNameHandler
      {
         get
         {
            return null;
         }
      }

      #endregion // DefaultFontNameHandler

      #region GroupActionMap

      protected abstract Dictionary<string, Action<TInterpreter, IRtfGroup>> GroupActionMap { get; }

      #endregion // GroupActionMap

      #region IsInUse

      /// <summary>
      /// Set by the base Initialize, cleared by Cleanup, and read by GetInstance.
      /// </summary>
      protected bool IsInUse
      {
         get;
         private set;
      }

      #endregion // IsInUse

      #region TagActionMap

      protected abstract Dictionary<string, Action<TInterpreter, IRtfTag>> TagActionMap { get; }

      #endregion // TagActionMap

      #endregion // Protected

      #endregion // Properties

      #region Nested Data Structures

      #region GroupContext

      /// <summary>
      /// Captures the text target at push time and writes it back in Apply. Subclasses extend both
      /// to save more fields.
      /// </summary>
      protected class GroupContext
      {
         #region Member Variables

         private readonly TextTarget _textTarget;

         #endregion // Member Variables

         #region Constructor

         public GroupContext( TInterpreter interpreter )
         {
            this._textTarget = interpreter._currentTextTarget;
         }

         #endregion // Constructor

         #region Methods

         #region Apply

         public virtual void Apply( TInterpreter interpreter )
         {
            interpreter._currentTextTarget = this._textTarget;
         }

         #endregion // Apply

         #endregion // Methods
      }

      #endregion // GroupContext

      #region TextTarget

      private class TextTarget
      {
         #region Member Variables

         public readonly Action<string> _onTextFoundCallback;
         public readonly bool _textEndsWithSemicolon;

         #endregion // Member Variables

         #region Constructor

         public TextTarget( Action<string> onTextFoundCallback, bool textEndsWithSemicolon )
         {
            this._onTextFoundCallback = onTextFoundCallback;
            this._textEndsWithSemicolon = textEndsWithSemicolon;
         }

         #endregion // Constructor

         #region Methods

         #region AppendText

         public void AppendText( string text )
         {
            // Removes only one trailing semicolon: Name; gives Name, and Name;; gives Name;. Text
            // without a trailing semicolon, including an empty string, is passed through
            // unchanged.
            if ( this._textEndsWithSemicolon && text.EndsWith( ";" ) )
            {
               text = text.Substring( 0, text.Length - 1 );
            }

            this._onTextFoundCallback( text );
         }

         #endregion // AppendText

         #endregion // Methods
      }

      #endregion // TextTarget

      #endregion // Nested Data Structures

      #region Methods

      #region Abstract

      #region OnUnsupportedContentDetected

      /// <summary>
      /// Called for tags that have neither a tag action nor a group destination entry.
      /// </summary>
      public abstract void OnUnsupportedContentDetected();

      #endregion // OnUnsupportedContentDetected

      #endregion // Abstract

      #endregion // Methods
   }

   #endregion // InterpreterBase class

   #endregion // Synetors Source Cleanup (Region)
}
