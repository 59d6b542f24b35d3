namespace Synetors.Documents.RichText.Rtf
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
    using Synetors.Documents.Core;

	/// <summary>
	/// Interpreter for RTF content send by a visitor pattern.
	/// Inherit from this and add the applicable actions to <see cref="GroupActionMap"/> and <see cref="TagActionMap"/>.
	/// </summary>
	/// <typeparam name="TInterpreter">The derived type of interpreter</typeparam>
	internal abstract class InterpreterBase<TInterpreter> : Itenso.Rtf.IRtfElementVisitor where TInterpreter : InterpreterBase<TInterpreter>, new()
	{
		#region Member Variables

	    private TextTarget _currentTextTarget;

		private readonly Dictionary<string, Action<TInterpreter, Itenso.Rtf.IRtfGroup>> _groupActionMap;
		/// <summary>
		/// One entry per group whose children are being visited; each entry holds the text target
		/// that was active before that group.
		/// </summary>
		private readonly Stack<GroupContext> _groupContextStack;
        protected RichTextDocumentInterpreter _owner;
		private readonly Dictionary<string, Action<TInterpreter, Itenso.Rtf.IRtfTag>> _tagActionMap;
        #endregion // Member Variables

        #region Constructor

		protected InterpreterBase()
		{
			// The derived maps are read through virtual properties from the base constructor,
			// before the derived constructor body runs, so the overrides must return maps that
			// exist by then, such as static fields.
			_groupActionMap  = this.GroupActionMap;
			_groupContextStack = new Stack<GroupContext>();
			_tagActionMap = this.TagActionMap;
		}

		#endregion // Constructor	

		#region Methods

		#region Public methods

		#region IRtfElementVisitor

        /// <summary>
        /// Visits an RTF group
        /// </summary>
        /// <param name="group"></param>
		public void VisitGroup( Itenso.Rtf.IRtfGroup group )
		{
			// Every group the visitor reaches, nested ones included, goes through the dispatch
			// below, so a handler that returns without visiting children silently drops the
			// group's whole content.
			this.DispatchGroupAction(group);
		}

        /// <summary>
        /// Visits an RTF tag
        /// </summary>
        /// <param name="tag"></param>
		public void VisitTag( Itenso.Rtf.IRtfTag tag )
		{
			this.DispatchTagAction(tag);
		}

        /// <summary>
        /// Visits RTF text
        /// </summary>
        /// <param name="text"></param>
		public void VisitText( Itenso.Rtf.IRtfText text )
		{
			this.OnTextEncountered(text.Text);
		}

		#endregion // IRtfElementVisitor

        /// <summary>
        /// Called when unsupported RTF content is detected
        /// </summary>
		public abstract void OnUnsupportedContentDetected();

		#endregion // Public methods

		#region Protected methods

        /// <summary>
		/// A hook to cleanup after an iteration is completed.
		/// </summary>
		protected virtual void Cleanup()
		{
			_owner			= null;

			this.IsInUse	= false;
		}

        /// <summary>
        /// Create method to be overriden that creates the interpretation context (which has the propertie(s) stored).
        /// </summary>
        /// <returns></returns>
		protected virtual GroupContext CreateGroupContext()
		{
			return new GroupContext( (TInterpreter)this );
		}

		/// <summary>
		/// Handles visitation of a <see cref="IRtfGroup"/>. Extensions are ignored, groups associated with an action are
		/// executed, otherwise, children of the group are visited recursively.
		/// </summary>
		/// <param name="group"></param>
		public virtual void DispatchGroupAction( Itenso.Rtf.IRtfGroup group )
		{
			// A mapped destination takes the group over completely; its handler decides whether
			// children are visited at all.
			if ( this.DispatchGroupAction( group, group.Destination ) )
				return;

            // Extension destinations (marked with \*) that have no handler are skipped unread, so
            // unknown optional content is neither visited nor reported.
            if ( !group.IsExtensionDestination )
                this.VisitChildrenOfGroup( group );
		}

		/// <summary>
		/// Attempts to dispatch to a method in <see cref="_groupActionMap"/> that matches <paramref name="destination"/>.
		/// </summary>
		/// <param name="group">The <see cref="IRtfGroup"/> being visited</param>
		/// <param name="destination"></param>
		/// <returns>True if the destination is found. False otherwise</returns>
		protected virtual bool DispatchGroupAction( Itenso.Rtf.IRtfGroup group, string destination )
		{
			Action<TInterpreter, Itenso.Rtf.IRtfGroup> handler;
			if ( destination != null && _groupActionMap.TryGetValue( destination, out handler ) )
			{
				handler( (TInterpreter)this, group );
				return true;
			}
			return false;
		}

		/// <summary>
		/// Handles visitation of an <see cref="IRtfTag"/>.
		/// </summary>
		/// <param name="tag">The <see cref="IRtfTag"/> being visited.</param>
		public virtual void DispatchTagAction( Itenso.Rtf.IRtfTag tag )
		{
			// The \* marker only flags the enclosing group as optional, so it is neither
			// dispatched nor reported as unsupported.
			if ( tag.Name == "*" )
				return;

			Action<TInterpreter, Itenso.Rtf.IRtfTag> handler;
			if ( _tagActionMap.TryGetValue( tag.Name, out handler ) )
			{
				handler( (TInterpreter)this, tag );
			}
			else if ( !_groupActionMap.ContainsKey( tag.Name ) )
			{
				OnUnsupportedContentDetected();
			}

            // This runs after the tag's own handler for every tag except sl, so any pending line
            // spacing is switched back to an absolute height once a later tag arrives.
            var psi = this as IParagraphSettingsInterpreter;
			if (psi != null)
			{
				// RTF_SPEC: Always based on line height in RTF doc, even if something else was
				// specified
                if (psi.PendingLineSpacing != null && tag.Name != "sl")
					ParagraphSettingsHandler.SetLineSpacingIsPercent(psi, false);
			}
		}

        /// <summary>
        /// Retrieve the byte value of an RTF tag
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
		protected static byte GetByte( Itenso.Rtf.IRtfTag tag )
		{
			// The number is clamped to 0..255 instead of wrapping; for example -5 gives 0 and 300
			// gives 255.
			int value = tag.ValueAsNumber;
			if ( value < 0 )
				return 0;

			if ( value > 255 )
				return 255;

			return (byte)value;
		}

		/// <summary>
		/// Returns a valid instance to iterate on.
		/// </summary>
		/// <param name="singleton"></param>
		/// <returns></returns>
		protected static TInterpreter GetInstance( ref TInterpreter singleton )
		{
			// The singleton is only created here and reused across loads; callers keep one per
			// thread in a thread-static field.
			if ( null == singleton )
			{
				singleton	= new TInterpreter();
			}

			TInterpreter instance;

			// A load started while the singleton is still busy, such as a nested load of the same
			// kind, gets a fresh instance, so the outer load's state is left intact.
			if ( singleton.IsInUse )
				instance = new TInterpreter();
			else
				instance = singleton;

			return instance;
		}
		
		/// <summary>
		/// Hook to signal start of a visit, can setup the instance.
		/// </summary>
		protected virtual void Initialize(RichTextDocumentInterpreter owner)
		{
			_owner = owner;

			this.IsInUse = true;
		}
		
		/// <summary>
		/// Creates a default set of character settings.
		/// </summary>
		/// <param name="interpreter">The interpreter that is creating the settings</param>
		/// <param name="isInStyleSheet">A value that indicates if the settings are being created within a style sheet</param>
		/// <returns>The new set of character settings</returns>
		//
		// RTF_SPEC: The values of the 'defaults' are derived from a character section initialized as
		// notes in the RTF documentation indicate
		//
		protected static CharacterSettings InitializeDefaulCharacterSettings(RichTextDocumentInterpreter interpreter, bool isInStyleSheet)
		{
			CharacterSettings settings = new CharacterSettings()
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
				HighlightColor = HighlightColor.None,
				Italics = false,
				Outline = false,
				RightToLeft = false,
				Shadow = false,
				SmallCaps = false,
				SnapToGrid = true,
				StrikeThrough = false,
				SuppressProofing = false,
				VerticalAlignment = RunVerticalAlignment.Baseline,
				UnderlineType = Documents.RichText.UnderlineType.None,
				UseComplexScriptFormatting = false,
				VerticalOffset = new Extent( 0, ExtentUnitType.HalfPoint ),
				WebHidden = false
			};
            settings.LanguageSettings = new LanguageSettings()
            {
                ComplexScript = interpreter.DefaultLanguageComplexScript,
                EastAsia = interpreter.DefaultLanguageEastAsia,
                Language = interpreter.DefaultLanguage
            };

			// The style-sheet and body branches use different font defaults; only the East Asian
			// font is the same in both.
			if ( isInStyleSheet )
			{
				settings.FontSettings = new FontSettings()
				{
					Ascii = interpreter.DefaultFont,
					ComplexScript = interpreter.DefaultComplexScriptFont,
					EastAsia = interpreter.DefaultStyleSheetEastAsiaFont,
					HighAnsi = interpreter.DefaultFont
				};	
			}
			else
			{
				settings.FontSettings = new FontSettings()
				{
					Ascii = interpreter.DefaultStyleSheetAsciiFont,
					ComplexScript = interpreter.DefaultStyleSheetComplexScriptFont,
					EastAsia = interpreter.DefaultStyleSheetEastAsiaFont,
					HighAnsi = interpreter.DefaultStyleSheetHighAnsiFont
				};
			}

			return settings;
		}

		protected static ParagraphSettings InitializeDefaultParagraphSettings()
		{
			ParagraphSettings paragraphSettings = new ParagraphSettings()
			{
				AdjustRightIndent = false,
				ContextualSpacing = false,
				KeepLinesOnOnePage = false,
				KeepWithNext = false,
				MirrorIndents = false,
				OverflowPunctuation = true,
				ParagraphAlignment = ParagraphAlignment.None,
				RightToLeft = false,
				SnapToGrid = true,
				Spacing = new ParagraphSpacingSettings()
				{
					AfterParagraph = new ParagraphVerticalSpacing( new Extent( 0, ExtentUnitType.PostScriptPoint ) ),
					LineSpacing = new LineSpacing( 1 )
				},
				StartOnNextPage = false,
				SuppressOverlap = false,
				TextAlignment = ParagraphTextAlignment.Top,
				TopLinePunctuation = false,
				WidowControl = true,
				WordWrap = true
			};
			return paragraphSettings;
		}

		protected static TableCellSettings InitializeDefaultTableCellSettings()
		{
			TableCellSettings settings = new TableCellSettings();
			settings.FitText = false;
			settings.HideMark = false;
			settings.VerticalAlignment = TableCellVerticalAlignment.Top;
			settings.Wrap = true;
			return settings;
		}

		protected static TableRowSettings InitializeDefaultTableRowSettings()
		{
			TableRowSettings settings = new TableRowSettings();
			settings.AllowSplit = true;
			return settings;
		}

		protected static TableSettings InitializeDefaultTableSettings(System.Windows.FlowDirection currentTableRowFlowDirection)
		{
			TableSettings settings = new TableSettings();
			settings.AreaUsageFlags = TableAreaSettingsUsageFlags.HeaderAndFooterRowsOnRepeatedPages | TableAreaSettingsUsageFlags.IntermediateRowsOnSplitPages;
			settings.FlowDirection = currentTableRowFlowDirection;
			return settings;
		}

		/// <summary>
		/// Common code that loads a group into an RTF document
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="group"></param>
		protected void LoadGroup( RichTextDocumentInterpreter owner, Itenso.Rtf.IRtfGroup group )
		{
			// Cleanup runs even when visiting throws, so IsInUse is cleared and the singleton can
			// be used again by a later load.
			try
			{
				this.Initialize(owner);

				this.VisitGroup( group );
			}
			finally
			{
				this.Cleanup();
			}
		}

        /// <summary>
        /// Called when RTF text is encountered
        /// </summary>
        /// <param name="text">The text</param>
        /// <returns>true if RTF text handled</returns>
		protected virtual bool OnTextEncountered( string text )
		{
		    // Text outside any group visited with a text callback has no target and is dropped;
		    // the false result lets overrides handle it instead.
		    if ( this._currentTextTarget != null )
		    {
		        this._currentTextTarget.AppendText( text );
		        return true;
		    }

		    return false;
		}

		/// <summary>
		/// Restores the parent context.
		/// </summary>
		public virtual void PopGroupContext()
		{
			// An empty stack is tolerated, so an unbalanced pop does nothing instead of throwing.
			if ( _groupContextStack.Count == 0 )
				return;

			GroupContext context		= _groupContextStack.Pop();

			context.Apply( (TInterpreter)this );
		}

		/// <summary>
		/// Saves current context (in overriden <see cref="CreateGroupContext"/>) so that it can be restored later.
		/// </summary>
		public virtual void PushGroupContext()
		{
			_groupContextStack.Push( this.CreateGroupContext() );
		}

		/// <summary>
		/// Significantly enhanced convenient recursion support.
		/// </summary>
		/// <param name="group">The group whose children are being visited.</param>
		/// <param name="preVisitAction">The visit begins to the children, perform this task before.</param>
		/// <param name="postVisitAction">The visit ends to the children, perform this task after.</param>
		/// <param name="onTextFoundCallback">Text encountered</param>
		/// <param name="textEndsWithSemicolon">if true, IRtfTexts visited in the <paramref name="group"/> will have the ending semicolon removed before passing into <paramref name="onTextFoundCallback"/></param>
		public void VisitChildrenOfGroup( 
			Itenso.Rtf.IRtfGroup group, 
			Action preVisitAction = null, 
			Action postVisitAction = null, 
			Action<string> onTextFoundCallback = null,
			bool textEndsWithSemicolon = true)
		{
            // The push comes before the new text target is set, so the pop in the finally block
            // restores the outer group's target and text never leaks to the parent callback.
            this.PushGroupContext();
			try
			{
				if ( preVisitAction != null )
					preVisitAction();

			    // Without a callback the inherited target stays active, so text in nested groups
			    // still reaches the nearest enclosing callback.
			    if ( onTextFoundCallback != null )
			        this._currentTextTarget = new TextTarget( onTextFoundCallback, textEndsWithSemicolon );

                foreach ( Itenso.Rtf.IRtfElement child in group.Contents )
                    child.Visit( this );

				// The post-visit action runs only when every child was visited without an
				// exception; the context is restored either way.
				if ( postVisitAction != null )
					postVisitAction();

			}
			finally
			{
				this.PopGroupContext();	
			}
		}

		protected void VisitChildrenOfGroupIf( 
			bool condition, 
			Itenso.Rtf.IRtfGroup group, 
			Action preVisitAction = null, 
			Action postVisitAction = null, 
			Action<string> textSetter = null,
			bool textEndsWithSemicolon = true )
		{
			if ( condition )
				this.VisitChildrenOfGroup( group, preVisitAction, postVisitAction, textSetter, textEndsWithSemicolon );
		}

        #endregion // Protected methods

        #endregion // Methods

        #region Properties

        #region Protected properties

        #region GroupActionMap

        /// <summary>
        /// Gets the actions that will be executed when a group destination is found.
        /// </summary>
        protected abstract Dictionary<string, Action<TInterpreter, Itenso.Rtf.IRtfGroup>> GroupActionMap { get; }

        #endregion // GroupActionMap

        #region IsInUse

        /// <summary>
		/// Most likely only need a constant two instances, one being used in the context of another.
		/// </summary>
		protected bool IsInUse { get; private set; }

        #endregion // IsInUse

        #region TagActionMap

        /// <summary>
        /// Gets the actions that will be executed when a tag is found.
        /// </summary>
        protected abstract Dictionary<string, Action<TInterpreter, Itenso.Rtf.IRtfTag>> TagActionMap { get; }

        #endregion // TagActionMap

        #endregion // Protected properties

				#endregion // Properties

        #region Nested classes

        /// <summary>
        /// Nested class that denotes a context containing settings state during recursive calls.
        /// </summary>
        protected class GroupContext
        {
            #region Member Variables

            private readonly TextTarget _textTarget;

            #endregion // Member Variables

            #region Constructor

            public GroupContext(TInterpreter interpreter)
            {
                // Captures the target active before the group starts; Apply puts it back when the
                // group ends.
                _textTarget = interpreter._currentTextTarget;
            }

            #endregion // Constructor

            #region Base Class Overrides

            #region Methods

            #region Internal Methods

            /// <summary>
            /// Restores a context.
            /// </summary>
            /// <param name="interpreter"></param>
            public virtual void Apply( TInterpreter interpreter )
            {
                interpreter._currentTextTarget = this._textTarget;
            }

            #endregion // Internal Methods

            #endregion // Methods

            #endregion // Base Class Overrides
        }

        /// <summary>
        /// Denotes a target for RTF text to be appended to
        /// </summary>
        private class TextTarget
        {
            public readonly Action<string> _onTextFoundCallback;

            public readonly bool _textEndsWithSemicolon;

            public TextTarget( Action<string> onTextFoundCallback, bool textEndsWithSemicolon )
            {
                this._onTextFoundCallback = onTextFoundCallback;
                this._textEndsWithSemicolon = textEndsWithSemicolon;
            }

            public void AppendText(string text)
            {
                // sometimes this is passed back - remove from parsed text
                if (_textEndsWithSemicolon && text.EndsWith(";"))
                    text = text.Substring(0, text.Length - 1);

                _onTextFoundCallback(text);
            }
        }

        #endregion // Nested classes
    }
}
