using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Windows.Threading;
using Synetors.Controls.Editors.Primitives;
using Synetors.Windows.Ime;
using Synetors.Windows.Internal;
using Synetors.Documents;
using Synetors.Documents.Output;
using Synetors.Undo;
using Synetors.Documents.Parsing;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// The editing view of a XamSyntaxEditor. Its caret, selection manager, mouse and keyboard
	/// handlers and IME state are each created on first access and reused after that.
	/// </summary>
	public class EditorDocumentView : DocumentViewBase
	{
		#region Private Members

		private EditorDocumentViewLocation _location;
		private Caret _caret;
		private ViewMouseHandler _mouseHandler;
		private ViewKeyboardHandler _keyboardHandler;
		private ViewSelectionManager _selectionManager;

		private List<MarginBase> _builtInMargins;

		private bool _verifyLineWithCaretIsFullyInViewAfterNextLayout;
		private bool _verifyCaretIsInViewAfterNextLayout;
		private bool _makeCaretPositionPreferredAfterNextLayout;

		private ImeEditorHelperState _imeEditorHelperState;
		#endregion //Private Members	
    
		#region Constructor

		internal EditorDocumentView( XamSyntaxEditor syntaxEditor )
			: base( syntaxEditor )
		{
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnAmbientPropertyChanged
		protected internal override void OnAmbientPropertyChanged()
		{
			base.OnAmbientPropertyChanged();
			this.Caret.OnAmbientPropertyChanged();

		}
		#endregion //OnAmbientPropertyChanged	
    
		#region OnDocumentChanged
		/// <summary>
		/// The caret and selection are reset to fit the new document before the base class is told
		/// of the change.
		/// </summary>
		protected internal override void OnDocumentChanged( Synetors.Documents.TextDocument oldDocument, Synetors.Documents.TextDocument newDocument )
		{
			this.Caret.InitializeLocation();
			this.SelectionManager.UpdateSelectionWithCaretLocation();

			base.OnDocumentChanged( oldDocument, newDocument );
		}
		#endregion //OnDocumentChanged

		#region OnDocumentTextChanged
		protected internal override void OnDocumentTextChanged( object sender, Synetors.Documents.TextChangedEventArgs e )
		{
			base.OnDocumentTextChanged( sender, e );

			// This is set only for a text edit or undo whose current undo item is an indent or
			// outdent unit. It is true when an outdent is being done or an indent is being undone,
			// and false when an indent is done or an outdent is undone.
			bool isLineIndenting = false;

			switch ( e.Source )
			{
				case TextChangeSource.TextEdit:
				case TextChangeSource.Undo:
				{
					UndoHistoryItem undoItem = this.Document.UndoManager.CurrentHistoryItem;
					IndentOutdentUndoUnit indentOutdentUnit = undoItem != null ? undoItem.Unit as IndentOutdentUndoUnit : null;

					if ( indentOutdentUnit != null )
					{
						if ( e.Source == TextChangeSource.TextEdit )
							isLineIndenting = !indentOutdentUnit.IsIndentOperation;
						else
							isLineIndenting = indentOutdentUnit.IsIndentOperation;
					}
				}
					break;
			}

			if ( isLineIndenting )
				this.IsLineIndentingInProgress = true;

			// The finally block clears the flag even if the translation throws, so it never stays
			// set beyond this call.
			try
			{
				this.SelectionManager.TranslateStartEndPointsToCurrentSnapshot();
			}
			finally
			{
				if ( isLineIndenting )
					this.IsLineIndentingInProgress = false;
			}

			// The AdornmentLayer position depends on the locations of the lines so we need to refresh
			// the adornment layers' layout.
			//
			this.RefreshLayersLayout();

			// Selection events are raised last, after the selection points match the new snapshot
			// and the layers have been refreshed.
			this.SelectionManager.RaiseSelectionChangedEvents();
		}
		#endregion //OnDocumentTextChanged

		#region OnDocumentTextChanging
		protected internal override void OnDocumentTextChanging( object sender, Synetors.Documents.TextChangingEventArgs e )
		{
			base.OnDocumentTextChanging( sender, e );
		}
		#endregion //OnDocumentTextChanging

		#region OnDocumentTextLoaded

		/// <summary>
		/// As with a document change, the caret and selection are reset before the base
		/// notification runs.
		/// </summary>
		protected internal override void OnDocumentTextLoaded()
		{
			this.Caret.InitializeLocation();
			this.SelectionManager.UpdateSelectionWithCaretLocation();

			base.OnDocumentTextLoaded();

		}
		#endregion OnDocumentTextLoaded

		#region OnLayoutChanged
		/// <summary>
		/// This handles the one-shot requests set by MakeCaretPositionPreferredAfterNextLayout and
		/// the two Verify methods. Each flag is cleared before it is acted on, so a request applies
		/// to one layout only. The line check takes precedence: when both flags are set, the caret
		/// check waits for a later layout.
		/// </summary>
		protected override void OnLayoutChanged( DocumentViewLayoutChangedEventArgs args )
		{
			base.OnLayoutChanged( args );

			if ( _makeCaretPositionPreferredAfterNextLayout )
			{
				_makeCaretPositionPreferredAfterNextLayout = false;
				// The caret's current character becomes its preferred position once this layout is
				// done.
				this.Caret.PreferredCharacterPosition = this.Caret.TextLocation.Character;
			}

			// verify that the layout operation has put the line containing the caret into view
			TextLocation caretTextLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid( this.CurrentSnapshot, this.Caret.TextLocation );

			// If after the layout changes we need the caret to be in view, do so.
			// 
			if ( _verifyLineWithCaretIsFullyInViewAfterNextLayout )
			{
				_verifyLineWithCaretIsFullyInViewAfterNextLayout = false;

				// Scrolling the line in produces another layout, so the caret's character is
				// checked then rather than now.
				if ( !this.GetIsLineInView( caretTextLocation.Line, true ) )
				{
					this.BringLineIntoView( caretTextLocation.Line, true );
					this.VerifyCaretIsInViewAfterNextLayout();

					// we may need the scrollbar extents updated - this should be processed async
					this.SyntaxEditor.RefreshAllViews();
				}
				else
				{
					DocumentViewLine viewLine = this.ViewLineFromLineIndex( caretTextLocation.Line );

					if ( viewLine != null )
					{
						// The line is fully visible but the caret's character is not.
						// EnsureCharacterInView is left to the next layout.
						if ( !viewLine.IsCharacterInView( caretTextLocation.Character ) )
						{
							VerifyCaretIsInViewAfterNextLayout();

							// we may need the scrollbar extents updated - this should be processed async
							this.SyntaxEditor.RefreshAllViews();
						}
					}
				}
			}
			else if ( _verifyCaretIsInViewAfterNextLayout )
			{
				_verifyCaretIsInViewAfterNextLayout = false;

				DocumentViewLine viewLine = this.ViewLineFromLineIndex( caretTextLocation.Line );

				// If the caret's line has no view line, nothing is done. The flag is already
				// cleared, so there is no retry.
				if ( viewLine != null )
					this.EnsureCharacterInView( viewLine, caretTextLocation.Character, PointTrackingMode.MoveForwardOnInsertAtPoint, true );
			}
		}
		#endregion //OnLayoutChanged

		#region OnUnloaded
		protected internal override void OnUnloaded()
		{
			base.OnUnloaded();

			if ( this.Presenter != null )
				this.Presenter.OnUnloaded();
		}
		#endregion //OnUnloaded
    
		#endregion //Base class overrides	

		#region Properties

		#region Public

		#region IsActive
		/// <summary>
		/// Returns whether the document view is the active document view for the editor.
		/// </summary>
		public bool IsActive
		{
			// This is a reference comparison with the editor's active view.
			get { return this.SyntaxEditor.ActiveDocumentView == this; }
		} 
		#endregion //IsActive	
    
		#region SelectionManager
		/// <summary>
		/// Returns a reference to the ViewSelectionManager that is responsible for managing the selection in the the document view.
		/// </summary>
		public ViewSelectionManager SelectionManager
		{
			get
			{
				if ( _selectionManager == null )
					_selectionManager = new ViewSelectionManager( this );

				return _selectionManager;
			}
		}
		#endregion //SelectionManager	

		#region ViewLocation
		public EditorDocumentViewLocation ViewLocation
		{
			get { return _location; }
			internal set { _location = value; }
		} 
		#endregion //ViewLocation	
    
		#endregion //Public			

		#region Internal

		internal List<MarginBase> BuiltInMargins
		{
			get
			{
				if ( _builtInMargins == null )
				{
					_builtInMargins = new List<MarginBase>(3);
					_builtInMargins.Add( new LineNumberMargin() );
					_builtInMargins.Add( new RulerMargin() );
				}

				return _builtInMargins;
			}
		}

		internal Caret Caret
		{
			get
			{
				if ( _caret == null )
					_caret = new Caret( this );

				return _caret;
			}
		}

		internal ImeEditorHelperState ImeEditorHelperState
		{
			get
			{
				if ( _imeEditorHelperState == null )
					_imeEditorHelperState = new ImeEditorHelperState();

				return _imeEditorHelperState;
			}
		}

		/// <summary>
		/// True only while OnDocumentTextChanged translates the selection during an outdent, or
		/// during the undo of an indent.
		/// </summary>
		internal bool IsLineIndentingInProgress
		{
			get;
			set;
		}

		internal ViewKeyboardHandler KeyboardHandler
		{
			get
			{
				if ( _keyboardHandler == null )
					_keyboardHandler = new ViewKeyboardHandler( this );

				return _keyboardHandler;
			}
		}

		internal ViewMouseHandler MouseHandler
		{
			get
			{
				if ( _mouseHandler == null )
					_mouseHandler = new ViewMouseHandler(this);

				return _mouseHandler;
			}
		}


		#endregion //Internal		
    
		#endregion //Properties	

		#region Methods

		#region Public

		#region Activate
		/// <summary>
		/// Activates the document view.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Making the document view active also affects the <see cref="XamSyntaxEditor"/> to which it belongs. 
		/// The associated editor becomes the current active editor and notifies any attached editors that it is the new active editor.
		/// The document instance displayed by the document view becomes the active document (from the perspective of the editor) and the 
		/// <see cref="XamSyntaxEditor.ActiveDocument"/> property is set accordingly.  Finally, the forcus is given to the associated editor.
		/// </para>
		/// </remarks>
		/// <exception cref="InvalidOperationException">An exception is throw when this is called and this's Document is null or is being closed.</exception>
		/// <seealso cref="XamSyntaxEditor.ActiveDocumentView"/>
		/// <seealso cref="XamSyntaxEditor.ActiveDocument"/>
		/// <seealso cref="XamSyntaxEditor.ActiveEditor"/>
		public void Activate()
		{
			// The assignment is skipped when this view is already the active one.
			if ( this.SyntaxEditor.ActiveDocumentView != this )
				this.SyntaxEditor.ActiveDocumentView = this;
		} 
		#endregion //Activate	
    
		#endregion //Public

		#region Internal

		#region ForceImeCompositionEnd

		internal void ForceImeCompositionEnd()
		{
			if ( this.Presenter != null )
				this.Presenter.ForceImeCompositionEnd();
		}

		#endregion //ForceImeCompositionEnd	
    
		#region MakeCaretPositionPreferredAfterNextLayout
		internal void MakeCaretPositionPreferredAfterNextLayout()
		{
			_makeCaretPositionPreferredAfterNextLayout = true;
		} 
		#endregion //MakeCaretPositionPreferredAfterNextLayout	
    
		#region OnDocumentReadOnlyStatusChange
		internal void OnDocumentReadOnlyStatusChange()
		{
			if ( this.Presenter != null )
				this.Presenter.OnDocumentReadOnlyStatusChange();
		}
		#endregion //OnDocumentReadOnlyStatusChange	

		#region OnImeStateChanged
		internal void OnImeStateChanged()
		{
			if ( this.Presenter != null )
				this.Presenter.OnImeStateChanged();
		}
		#endregion //OnImeStateChanged

		#region VerifyCaretIsInViewAfterNextLayout
		/// <summary>
		/// Insures that the character position of the caret is in view after the next layout operation on the document view
		/// </summary>
		internal void VerifyCaretIsInViewAfterNextLayout()
		{
			_verifyCaretIsInViewAfterNextLayout = true;
		}
		#endregion //VerifyCaretIsInViewAfterNextLayout

		#region VerifyLineWithCaretIsFullyInViewAfterNextLayout
		internal void VerifyLineWithCaretIsFullyInViewAfterNextLayout()
		{
			_verifyLineWithCaretIsFullyInViewAfterNextLayout = true;
		}
		#endregion //VerifyLineWithCaretIsFullyInViewAfterNextLayout

		#endregion //Internal		
    
		#region Protected

		#region OnActivated
		/// <summary>
		/// The editor's caret is switched to this view's caret before Activated is raised, so
		/// handlers already see it.
		/// </summary>
		protected internal virtual void OnActivated()
		{
			this.SyntaxEditor.Caret = this.Caret;

			if ( this.Activated != null )
				this.Activated( this, EventArgs.Empty );
		}
		public event EventHandler<EventArgs> Activated; 
		#endregion //OnActivated	

		#region OnDeactivated
		protected internal virtual void OnDeactivated()
		{
			if ( this.Deactivated != null )
				this.Deactivated( this, EventArgs.Empty );
		}
		public event EventHandler<EventArgs> Deactivated;
		#endregion //OnDeactivated	

		#region OnSelectionChanged

		protected virtual void OnSelectionChanged( SyntaxEditorSelectionChangedEventArgs args )
		{

			if ( this.SelectionChanged != null )
				this.SelectionChanged( this, args );

			// Caret extents are updated after the handlers have run, even when no handler is
			// attached.
			this.Caret.UpdateExtents();
		}

		/// <summary>
		/// This is the internal entry point, so derived overrides of OnSelectionChanged still run.
		/// </summary>
		internal void RaiseSelectionChanged( SyntaxEditorSelectionChangedEventArgs args )
		{
			this.OnSelectionChanged( args );
		}

		public event EventHandler<SyntaxEditorSelectionChangedEventArgs> SelectionChanged;

		#endregion OnSelectionChanged
    
		#endregion //Protected			
    
		#region Private
		#endregion //Private			
    
		#endregion //Methods			

	}
}
