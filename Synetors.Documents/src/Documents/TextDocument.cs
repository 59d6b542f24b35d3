using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Synetors.Documents.Tagging;
using Synetors.SyntaxParsing;
using Synetors.SyntaxParsing.Internal;
using Synetors.Undo;

namespace Synetors.Documents
{
	/// <summary>
	/// Represents a document that can be loaded into an editor.
	/// </summary>
	/// <seealso cref="Synetors.Windows.Editors.XamTextEditor"/>
	public class TextDocument : INotifyPropertyChanged
    {
        #region Enums

        private enum ParseRequestStatus
        {
            Pending,
            Cancelled,
            Processing,
            Completed
        }

        #endregion // Enums

        #region Classes

        #region TextDocumentBackgroundWorker (private class)

        /// <summary>
        /// One static instance of this worker serves every TextDocument, so tokenizing and parsing
        /// for all open documents run one at a time on a single background thread.
        /// </summary>
        private class TextDocumentBackgroundWorker : System.ComponentModel.BackgroundWorker
        {
            #region Constants
            /// <summary>
            /// Milliseconds a parse request must go without being requeued before it is parsed.
            /// Each requeue resets its timestamp, so a steady run of edits keeps pushing the parse
            /// back.
            /// </summary>
            private const int PARSE_REQUEST_DELAY = 500;
            private const int THREAD_INACTIVITY_SLEEP = 300;
            /// <summary>
            /// The thread exits only after this many milliseconds with no new request and with both
            /// queues empty. Otherwise it sleeps THREAD_INACTIVITY_SLEEP between empty passes.
            /// </summary>
            private const int THREAD_INACTIVITY_TIMEOUT = 10000; 
            #endregion // Constants

            #region Member Variables
            private List<ParseRequest> _parseRequests = new List<ParseRequest>();
            private Queue<TextDocument> _tokenizationRequests = new Queue<TextDocument>();
            private ParseRequest _currentParseRequest;
            private DateTime _lastQueueTimestamp;
            #endregion // Memeber Variables   
        
            #region Base Class Overrides
                        
            #region OnDoWork
            protected override void OnDoWork(DoWorkEventArgs e)
            {
                TextDocument tokenizeDocument;
                List<ParseRequest> parseRequestsToCleanUp;
                int i;
                int count;
                ParseRequest parseRequest;
                int j;
                int cleanupCount;

                // The loop ends only through the break in the exit check below. A later queue call
                // starts the worker again because IsBusy is then false.
                while (true)
                {
                    #region Tokenize
                    tokenizeDocument = null;
                    lock (_tokenizationRequests)
                    {
                        if (_tokenizationRequests.Count > 0)
                            tokenizeDocument = _tokenizationRequests.Dequeue();
                    }
                    if (tokenizeDocument != null)
                    {
                        // _tokenBuffer is read again on every pass because a language change or
                        // reload on another thread can replace it or set it to null in the middle
                        // of tokenizing. Tokenizing in chunks of 5000 lines lets that change be
                        // seen between chunks.
                        while (tokenizeDocument._tokenBuffer != null &&
                            !tokenizeDocument._tokenBuffer.IsTokenizationComplete)
                            tokenizeDocument._tokenBuffer.TokenizeNextLines(5000);
                        // Tokenization always has priority over parsing. The loop goes back and
                        // drains every tokenization request before it looks at any parse request.
                        continue;
                    }
                    #endregion // Tokenize

                    #region Parse

                    #region Obtain State To Parse
                    lock (_parseRequests)
                    {
                        this._currentParseRequest = null;
                        parseRequestsToCleanUp = null;
                        count = _parseRequests.Count;

                        // _parseRequests is kept sorted by CompareTo, lowest priority value first
                        // and then oldest timestamp. The first pending request past its delay is
                        // taken. Earlier pending requests still inside their delay are skipped and
                        // stay in the list.
                        for (i = 0; i < count; i++)
                        {
                            parseRequest = _parseRequests[i];
                            switch (parseRequest.Status)
                            {
                                // Cancelled and completed requests are only marked elsewhere. They
                                // are taken out of the list here, under the same lock.
                                case ParseRequestStatus.Cancelled:
                                case ParseRequestStatus.Completed:
                                    // add it to the removal queue
                                    if (parseRequestsToCleanUp == null)
                                        parseRequestsToCleanUp = new List<ParseRequest>();
                                    parseRequestsToCleanUp.Add(parseRequest);
                                    break;
                                case ParseRequestStatus.Pending:
                                    TimeSpan lengthOfTime = DateTime.Now - parseRequest.LastQueueRequestTimestamp;
                                    
                                    // if we've met (or exceeded) out delay requirement
                                    // then we'll parse the document
                                    if (lengthOfTime.TotalMilliseconds > PARSE_REQUEST_DELAY)
                                    {
                                        // The chosen request is removed from the list before it is
                                        // parsed. A QueueParseRequest call for the same document
                                        // during the parse therefore finds nothing to update and
                                        // adds a new pending request.
                                        this._currentParseRequest = parseRequest;
                                        if (parseRequestsToCleanUp == null)
                                            parseRequestsToCleanUp = new List<ParseRequest>();
                                        parseRequestsToCleanUp.Add(parseRequest);
                                    }
                                    break;
                            }
                            if (_currentParseRequest != null)
                                break;
                        }
                        
                        if (parseRequestsToCleanUp != null)
                        {
                            cleanupCount = parseRequestsToCleanUp.Count;
                            for (j = 0; j < cleanupCount;j++ )
                                _parseRequests.Remove(parseRequestsToCleanUp[j]);
                        }
                    }
                    #endregion // Obtain State To Parse

                    // wait if we don't have anything to parse
                    if (_currentParseRequest == null)
                        System.Threading.Thread.Sleep(THREAD_INACTIVITY_SLEEP);
                    else
                    {
                        // otherwise do the parse
                        _currentParseRequest.Status = ParseRequestStatus.Processing;
                        // _syncParseRoot makes this parse and a synchronous Parse() on the same
                        // document run one after the other, never at the same time.
                        lock (_currentParseRequest.Document._syncParseRoot)
                        {
                            SyntaxTree newTree = _currentParseRequest.Document.ProcessParse();
                            // A null tree (for example from a language that does not support
                            // parsing) invokes no callback, so OnParseAsyncCompleted is not called
                            // and _asyncParsePending stays set.
                            if (newTree != null)
                                _currentParseRequest.ReturnState(newTree);
                        }
                        _currentParseRequest.Status = ParseRequestStatus.Completed;
                        _currentParseRequest = null;
                    }
                    #endregion // Parse

                    #region Determine if time to exit
                    // The timeout is measured from the last queue call, not from the last piece of
                    // work. The locks are taken in the order parse list, then tokenization queue.
                    // Any other code that holds both must use the same order.
                    if ((DateTime.Now - this._lastQueueTimestamp).TotalMilliseconds >= THREAD_INACTIVITY_TIMEOUT)
                    {
                        lock (this._parseRequests)
                        {
                            if (this._parseRequests.Count == 0)
                            {
                                lock (this._tokenizationRequests)
                                {
                                    if (this._tokenizationRequests.Count == 0)
                                        break;
                                }
                            }
                        }
                    }
                    #endregion // Determine if time to exit
                }
            } 
            #endregion // OnDoWork

            #endregion  //  Base Class Overrides
            #region Methods

            #region CancelParseRequestForDocument
            /// <summary>
            /// This only marks matching requests. OnDoWork removes them on its next pass. A request
            /// that is already being processed still runs, and its status is then set to Completed.
            /// </summary>
            internal void CancelParseRequestForDocument(TextDocument document)
            {
                lock (_parseRequests)
                {
                    int i;
                    int count;
                    ParseRequest parseRequest;
                    for (i = 0, count = _parseRequests.Count; i < count;i++ )
                    {
                        parseRequest = _parseRequests[i];
                        if (parseRequest.Document == document)
                            parseRequest.Status = ParseRequestStatus.Cancelled;
                    }
                }
            } 
            #endregion // CancelParseRequestForDocument

            #region QueueParseRequest
            /// <summary>
            /// A document never has more than one entry. Requeuing an existing entry sets it back
            /// to Pending, renews its timestamp (which restarts the 500 ms delay) and updates its
            /// priority. The callback passed first is kept.
            /// </summary>
            internal void QueueParseRequest(TextDocument document,
                int priority, SendOrPostCallback callback)
            {
                lock (this._parseRequests)
                {
                    bool parseRequestExisted = false;
                    bool sortRequired = false;
                    ParseRequest parseRequest;
                    for (int i = 0, count = this._parseRequests.Count; i < count; i++)
                    {
                        parseRequest = this._parseRequests[i];
                        if (parseRequest.Document == document)
                        {
                            parseRequest.LastQueueRequestTimestamp = DateTime.Now;
                            parseRequest.Status = ParseRequestStatus.Pending;
                            if (priority != parseRequest.Priority)
                            {
                                parseRequest.Priority = priority;
                                sortRequired = true;
                            }

                            parseRequestExisted = true;
                            break;
                        }
                    }
                    if (!parseRequestExisted)
                    {
                        this._parseRequests.Add(new ParseRequest(document, priority, callback));
                        sortRequired = true;
                    }
                    // Sorting is needed only when the set of entries or a priority changed. A
                    // renewed timestamp alone leaves the order as it is, even though CompareTo
                    // also uses the timestamp.
                    if (sortRequired && this._parseRequests.Count > 1)
                        this._parseRequests.Sort();
                    this._lastQueueTimestamp = DateTime.Now;
                    // This check happens inside the lock, but it can still run while OnDoWork is
                    // past its exit check and about to return. IsBusy is then still true, so no
                    // new run is started.
                    if (!this.IsBusy)
                        this.RunWorkerAsync();
                }
            } 
            #endregion // QueueParseRequest

            #region QueueTokenizationRequest
            /// <summary>
            /// The same document may be queued more than once. Later entries find
            /// IsTokenizationComplete already true and do no work.
            /// </summary>
            internal void QueueTokenizationRequest(TextDocument document)
            {
                lock (this._tokenizationRequests)
                {
                    this._tokenizationRequests.Enqueue(document);
                    this._lastQueueTimestamp = DateTime.Now;
                    if (!this.IsBusy)
                        this.RunWorkerAsync();
                }
            } 
            #endregion // QueueTokenizationRequest

            #endregion // Methods
        }
        #endregion // TextDocumentBackgroundWorker (private class)

        #region ParseRequest (private class)

        /// <summary>
        /// A pending, processing or finished background parse for one document. It remembers the
        /// SynchronizationContext of the thread that created it so the result can be delivered back
        /// on that thread.
        /// </summary>
        private class ParseRequest : IComparable<ParseRequest>
        {
            internal ParseRequest(TextDocument document, int priority, SendOrPostCallback callback)
            {
                this._document = document;
                this._priority = priority;
                this._lastQueueRequestTimestamp = DateTime.Now;
                this._status = ParseRequestStatus.Pending;
                // This is the context of the thread that first queued the document, normally the
                // UI thread. Requeues do not change it.
                this._synchContext = SynchronizationContext.Current;
                this._callback = callback;
            }

            private SynchronizationContext _synchContext;
            private SendOrPostCallback _callback;

            #region Document

            private TextDocument _document;
            internal TextDocument Document
            {
                get { return this._document; }
            }

            #endregion // Document

            #region LastQueueRequestTimestamp

            private DateTime _lastQueueRequestTimestamp;
            internal DateTime LastQueueRequestTimestamp
            {
                get { return this._lastQueueRequestTimestamp; }
                set { this._lastQueueRequestTimestamp = value; }
            }

            #endregion // LastQueueRequestTimestamp

            #region Priority

            private int _priority;
            internal int Priority
            {
                get { return this._priority; }
                set { this._priority = value; }
            }

            #endregion // Priority

            #region ReturnState
            /// <summary>
            /// If the worker thread has the same context it calls the callback directly with Send.
            /// Otherwise it uses Post, which delivers the tree to the owning thread without
            /// blocking the worker thread.
            /// </summary>
            internal void ReturnState(object state)
            {
                if (this._callback != null)
                {
                    // send to the proper sync context
                    if (this._synchContext == null)
                        this._callback(state);
                    else if (this._synchContext == SynchronizationContext.Current)
                        this._synchContext.Send(this._callback, state);
                    else
                        this._synchContext.Post(this._callback, state);
                }
            } 
            #endregion // ReturnState

            #region Status

            private ParseRequestStatus _status;
            internal ParseRequestStatus Status
            {
                get { return this._status; }
                set { this._status = value; }
            }

            #endregion

            #region IComparable<ParseRequest> Members
            /// <summary>
            /// Lower priority values sort first, and among equal priorities the older timestamp
            /// sorts first. For example, (1, 10:00:05) comes before (2, 10:00:00), and (2,
            /// 10:00:00) comes before (2, 10:00:01).
            /// </summary>
            int IComparable<ParseRequest>.CompareTo(ParseRequest other)
            {
                if (other == this)
                    return 0;

                if (other._priority > this._priority)
                    return -1;

                if (other._priority < this._priority)
                    return 1;

                if (other._lastQueueRequestTimestamp > this._lastQueueRequestTimestamp)
                    return -1;

                if (other._lastQueueRequestTimestamp < this._lastQueueRequestTimestamp)
                    return 1;

                return 0;
            }

            #endregion // IComparable<ParseRequest> Members
        } 

        #endregion // ParseRequest (private class)

        #endregion // Classes

        #region Events

        #region Base Class Overrides

        #region TextChanged
        /// <summary>
        /// Called after the document's text has been changed.
        /// </summary>
        /// <param name="args">
        /// An object containing arguments describing the change.
        /// </param>
        /// <seealso cref="OnTextChanging"/>
        /// <seealso cref="TextChanged"/>
        protected virtual void OnTextChanged(TextChangedEventArgs args)
        {
            EventHandler<TextChangedEventArgs> handler;
            handler = this.TextChanged;

            if (null != handler)
                handler(this, args);
        }

        internal void RaiseTextChanged(TextChangedEventArgs args)
        {
            this.OnTextChanged(args);
        } 
        #endregion // TextChanged

        #region TextChanging
        /// <summary>
        /// Called before the document's text is changed.
        /// </summary>
        /// <param name="args">
        /// An object containing arguments describing the change.
        /// </param>
        /// <seealso cref="OnTextChanged"/>
        /// <seealso cref="TextChanging"/>
        protected virtual void OnTextChanging(TextChangingEventArgs args)
        {
            EventHandler<TextChangingEventArgs> handler;
            handler = this.TextChanging;

            if (null != handler)
                handler(this, args);
        }

        internal void RaiseTextChanging(TextChangingEventArgs args)
        {
            this.OnTextChanging(args);
        }
        #endregion // TextChanging

        #region TextLoaded
        /// <summary>
        /// Called after the document's text has been loaded or initialized.
        /// </summary>
        /// <param name="args">
        /// An object containing arguments describing the event.
        /// </param>
        /// <seealso cref="TextLoaded"/>
        protected virtual void OnTextLoaded(EventArgs args)
        {
            EventHandler<EventArgs> handler;
            handler = this.TextLoaded;

            if (null != handler)
                handler(this, args);
        }

        internal void RaiseTextLoaded(EventArgs args)
        {
            this.OnTextLoaded(args);
        } 
        #endregion // TextLoaded

        #endregion // Base Class Overrides

        #region Public Events

        #region TextChanged

        /// <summary>
        /// Occurs after the document's text has been changed.
        /// </summary>
        /// <seealso cref="OnTextChanged"/>
        /// <seealso cref="TextChanging"/>
        public event EventHandler<TextChangedEventArgs> TextChanged;
        #endregion TextChanged

        #region TextChanging

        /// <summary>
        /// Occurs before the document's text is changed.
        /// </summary>
        /// <seealso cref="TextChanged"/>
        /// <seealso cref="OnTextChanging"/>
        public event EventHandler<TextChangingEventArgs> TextChanging;

        #endregion TextChanging

        #region TextLoaded
        /// <summary>
        /// Occurs after the document's text has been loaded or initialized.
        /// </summary>
        /// <seealso cref="OnTextLoaded"/>
        public event EventHandler<EventArgs> TextLoaded;
        #endregion TextLoaded

        #endregion // Public Events

        #endregion // Events

        #region Constants
        //
        // these keys are used for the tagger provider registered with the language
        // we use strange keys to prevent collision because someone might actually use
        // the tagger providers different from the document.
        // if someone registers a provider java language with the key 'Synetors.Documents.Tagging.TokenTaggerProvider' 
        // that we use. this way we are pretty sure that the services we are registering will only be used for document purposes
        //
        private const string SERVICEKEY_TOKEN_TAGGERPROVIDER = "###TokenTaggerProvider";
        private const string SERVICEKEY_CLASSIFICATION_TAGGERPROVIDER = "###ClassificationTaggerProvider";
        #endregion Constants

        #region Member Variables

        private bool _isReadOnly;
        /// <summary>
        /// Set for the length of each edit, load or language change. VerifyNotUpdating rejects
        /// nested calls while it is set. BumpVersion clears it before the TextChanged event is
        /// raised.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Set while an automatic indent or an indent/outdent runs. It stops
        /// OnInsertReplaceCommitted from reacting to its own edits, and it is passed to each
        /// TextDocumentUndoUnit that is created.
        /// </summary>
        private bool _isIndenting;
        /// <summary>
        /// True from ParseAsync until the result callback runs. While it is set, CreateNextSnapshot
        /// keeps snapshots linked to versions so that the pending tree can be checked against them.
        /// </summary>
        private bool _asyncParsePending;
        private TabEntryBehavior _tabEntryBehavior;
        private LanguageBase _language;
        private UndoManager _undoManager;
        private TokenLineBufferInternal _tokenBuffer;
        private SyntaxTree _syntaxTree;
        private TextDocumentSnapshot _currentSnapshot;
        private string _filename;
        private WeakEventHandler<TextDocument, ServicesManager, CoreServiceEventArgs> _coreServicesAddedHandler;
        private WeakEventHandler<TextDocument, ServicesManager, CoreServiceEventArgs> _coreServicesRemovedHandler;
        private WeakEventHandler<TextDocument, ServicesManager, NonCoreServiceEventArgs> _nonCoreServicesAddedHandler;
        private WeakEventHandler<TextDocument, ServicesManager, NonCoreServiceEventArgs> _nonCoreServicesRemovedHandler;
        private NewLineSequence _newlineSequence;

        /// since getting a tagger provider in a language involves looping over the collection of services available
        /// it is expensive to do it too many times
        /// and since we need to do it quite frequently we decided to create a little cache here
        /// which will only be changed when either a language changes or the service collection in the language changes
        private List<ITaggerProvider> _taggerProviderCache;

        #endregion // Member Variables

        #region TextDocument

        /// <summary>
        /// Shared by all documents, see TextDocumentBackgroundWorker.
        /// </summary>
        private static TextDocument.TextDocumentBackgroundWorker _BackgroundWorker
            = new TextDocument.TextDocumentBackgroundWorker(); 
		
        #endregion // TextDocument

        /// <summary>
		/// Initializes a new <see cref="TextDocument"/>
		/// </summary>
		public TextDocument()
		{
        }

        #region Properties

        #region Private
  
        #region TaggerProviderCache

        internal List<ITaggerProvider> TaggerProviderCache
        {
            get
            {
                if (this._taggerProviderCache == null)
                    this._taggerProviderCache = new List<ITaggerProvider>();
                return this._taggerProviderCache;
            }
        } 

        #endregion // TaggerProviderCache

        #endregion // Private

        #region Public
  
        #region CurrentSnapshot
        /// <summary>
        /// Gets a reference to the current version of the document text.
        /// </summary>
        public TextDocumentSnapshot CurrentSnapshot
		{
			// The buffer and snapshot are created lazily under _syncRoot. A document that was
			// never loaded gets an empty buffer of its language on first access. A snapshot built
			// here is passed false, unlike the snapshots that CreateNextSnapshot builds for edits.
			get
			{
				TextDocumentSnapshot result;
				lock (this._syncRoot)
				{
					if (_tokenBuffer == null)
						CreateEmptyTokenBuffer();
					if (_currentSnapshot == null && _tokenBuffer != null)
						_currentSnapshot = new TextDocumentSnapshot(this, this._tokenBuffer, false);
					result = this._currentSnapshot;
				}
				return result;
			}
        } 
        #endregion CurrentSnapshot

        #region FileName
        /// <summary>
        /// Returns the name of the file associated with this document.
        /// </summary>
        public string FileName
		{
			get
			{
				return _filename;
			}
        } 
        #endregion FileName

        #region Language
        /// <summary>
        /// Gets/sets the language associated with this document.
        /// </summary>
        public LanguageBase Language
		{
			get
			{
				// Reading Language on a document with no language selects plain text and hooks its
				// services. This is also how CreateEmptyTokenBuffer gets a language.
				if (null == this._language)
				{
					this._language = PlainTextLanguage.Instance;
					OnNewLanguage(this._language);
				}
				return this._language;
			}
			set
			{
				if (value != this._language)
				{
                    // Setting Language while an edit or load is in progress throws. _isUpdating
                    // then blocks edits until the buffer has been rebuilt under the new language.
                    VerifyNotUpdating();
                    _isUpdating = true;
                    try
                    {
                        // The text must be read before OnLanguageRemoved, because that sets
                        // _tokenBuffer to null. The new language then tokenizes the same text
                        // again.
                        string text = null;
					    if (null != this._language)
					    {
						    // remember the text they had
						    if (null != _tokenBuffer)
							    text = this._tokenBuffer.GetText(0, this._tokenBuffer.Length);
						    OnLanguageRemoved(this._language);
					    }
					    this._language = value;
					    if (null != this._language)
						    OnNewLanguage(this._language);
					    // Empty text leaves no buffer. The next CurrentSnapshot read creates an
					    // empty one for the new language, and TextLoaded is not raised.
					    if (!string.IsNullOrEmpty(text))
						    InitializeTokenBuffer(text);
                    }
                    finally
                    {
                        _isUpdating = false;
                    }
                    this.RaisePropertyChanged("Language");
				}
			}
        } 
        #endregion Language

        #region IsReadOnly
        /// <summary>
        /// Gets/sets whether the document's text can be modified.
        /// </summary>
        /// <seealso cref="Append"/>
        /// <seealso cref="Delete(int,int)"/>
        /// <seealso cref="Insert"/>
        /// <seealso cref="Replace"/>
        public bool IsReadOnly
        {
            get { return this._isReadOnly; }
            set 
            {
                if (value != this._isReadOnly)
                {
                    this._isReadOnly = value;
                    this.RaisePropertyChanged("IsReadOnly");
                }
            }
        }
        #endregion IsReadOnly

        #region NewLineSequence
        /// <summary>
        /// Gets/sets the sequence of characters to use when entering new lines.
        /// </summary>
        /// <remarks>
        /// This property specifies the sequence of characters which will be added to the document when the Enter key is hit, for example.
        /// </remarks>
        public NewLineSequence NewLineSequence
        {
            get
            {
                return this._newlineSequence;
            }
            set
            {
                // Values outside the enum are rejected only when they differ from the current
                // value.
                if (value != this._newlineSequence)
                {
                    if (!Enum.IsDefined(typeof(NewLineSequence), value))
                        throw new ArgumentOutOfRangeException("NewLineSequence");
                    this._newlineSequence = value;
                    this.RaisePropertyChanged("NewLineSequence");
                }
            }
        }
        #endregion NewLineSequence

        #region SyntaxTree
        /// <summary>
        /// Gets the syntax tree associated with this version of the document.
        /// </summary>
        /// <seealso cref="SyntaxTree"/>
        /// <seealso cref="SyntaxTreeNode"/>
        public SyntaxTree SyntaxTree
        {
            get 
            {
                SyntaxTree result;
                lock (this._syncRoot)
                    result = this._syntaxTree;
                return result;
            }
            private set
            {
                lock (this._syncRoot)
                {
                    // The whole swap, including the property change notification, runs under
                    // _syncRoot. Handlers therefore run while the lock is held.
                    if (this._syntaxTree != value)
                    {
                        if (this._syntaxTree != null)
                        {
                            var existingSnapshot = this._syntaxTree.Snapshot;
                            var newSnapshot = value != null ? value.Snapshot : null;
                            // remove references to the snapshots between the existing syntax tree's 
                            // and the one we've just created to avoid memory leaks
                            for (var v = existingSnapshot.Version; v != null && v.Snapshot != newSnapshot; v = v.NextVersion)
                                v.InitializeSnapshot(null);
                        }
                        // whether or not we actually return an updated syntax tree 
                        //the syntax tree property has changed
                        this._syntaxTree = value;
                        RaisePropertyChanged("SyntaxTree");
                    }
                }
            }
        }
        #endregion // SyntaxTree

        #region TabExtent
        /// <summary>
        /// Gets/sets the number of columns used to represent tab characters.
        /// </summary>
        public int TabExtent
		{
			get
			{
				return _tabExtent;
			}
			set
			{
				if (value != _tabExtent)
				{
					// Zero is allowed. Only negative values are rejected.
					if (value < 0)
						throw new ArgumentOutOfRangeException("TabExtent");
					_tabExtent = value;

					// NOTE: TabExtent does not necessitate re-tokenization
					RaisePropertyChanged("TabExtent");
				}
			}
        } 
        #endregion TabExtent

        #region TabEntryBehavior
        /// <summary>
        /// Gets/sets the behavior when the TAB key is hit.
        /// </summary>
        /// <remarks>
        /// 
        /// <para class="body">
        /// TabEntryBehavior enumeration applies only to TAB keys typed in the document by the 
        /// user through UI. It does not apply to TAB keys or characters passed programmatically to this XamTextDocument 
        /// and XamEditor (i. e. If XamEditor.ReplaceSelection is call, and a TAB is passed the text i will be inserted
        /// regardless of the TabEntryBehavior).
        /// </para>
        /// 
        /// </remarks>
        public TabEntryBehavior TabEntryBehavior
		{
			get
			{
				return this._tabEntryBehavior;
			}
			set
			{
				if (value != _tabEntryBehavior)
				{
					// The range check relies on InsertTabCharacter and ReplaceTabsWithSpaces being
					// the lowest and highest members of TabEntryBehavior.
					if (value < TabEntryBehavior.InsertTabCharacter || value > TabEntryBehavior.ReplaceTabsWithSpaces)
						throw new ArgumentOutOfRangeException("TabEntryBehavior");
					_tabEntryBehavior = value;
					this.RaisePropertyChanged("TabEntryBehavior");
				}
			}
        } 
        #endregion TabEntryBehavior

        #region UndoManager
        /// <summary>
        /// Gets/sets the object used to undo edits of the current document.
        /// </summary>
        public UndoManager UndoManager
		{
			get
			{
				if (this._undoManager == null)
					this._undoManager = new UndoManager();
				return this._undoManager;
			}
            set
            {
                if (value != this._undoManager)
                {
                    // Only this document's units are removed from the outgoing manager, because a
                    // manager can be shared. The new manager's history is kept as it is.
                    if (this._undoManager != null)
                        this.ClearUndoRedoHistory();

                    this._undoManager = value;
                    this.RaisePropertyChanged("UndoManager");
                }
            }
        }
        #endregion UndoManager

        #endregion // Public

        #endregion // Properties

        #region Methods

        #region Private
        #region ApplyIndentOutdent
        /// <summary>
        /// Applies one indent or outdent unit and records it as a single snapshot with one
        /// TextChange per changed line. On Change the buffer computes the per-line whitespace
        /// (lineDeltas) and stores it on the unit. Undo and Redo replay those stored deltas.
        /// </summary>
        private bool ApplyIndentOutdent(IndentOutdentUndoUnit undoUnit, TextChangeSource source)
        {
            TextDocumentSnapshot currSnapshot;
            currSnapshot = this.CurrentSnapshot;

            TokenLineBufferInternal currBuffer;
            TokenLineBufferInternal newBuffer;

            currBuffer = currSnapshot.TokenLineBuffer;

            newBuffer = currBuffer;
            string[] lineDeltas;
            switch (source)
            {
                case TextChangeSource.Undo:
                    lineDeltas = undoUnit.LineDeltas;
                    if (undoUnit.IsIndentOperation)
                        newBuffer = currBuffer.UndoRedoIndentLines(true, undoUnit.LineIndex, undoUnit.LineCount, lineDeltas);
                    else
                        newBuffer = currBuffer.UndoRedoOutdentLines(true, undoUnit.LineIndex, undoUnit.LineCount, lineDeltas);
                    break;
                case TextChangeSource.Redo:
                    lineDeltas = undoUnit.LineDeltas;
                    if (undoUnit.IsIndentOperation)
                        newBuffer = currBuffer.UndoRedoIndentLines(false, undoUnit.LineIndex, undoUnit.LineCount, lineDeltas);
                    else
                        newBuffer = currBuffer.UndoRedoOutdentLines(false, undoUnit.LineIndex, undoUnit.LineCount, lineDeltas);
                    break;
                case TextChangeSource.Change:
                default:
                    if (undoUnit.IsIndentOperation)
                        newBuffer = currBuffer.IndentLines(undoUnit.LineIndex, undoUnit.LineCount, _tabExtent, _tabEntryBehavior == TabEntryBehavior.ReplaceTabsWithSpaces, out lineDeltas);
                    else
                        newBuffer = currBuffer.OutdentLines(undoUnit.LineIndex, undoUnit.LineCount, _tabExtent, _tabEntryBehavior == TabEntryBehavior.ReplaceTabsWithSpaces, out lineDeltas);
                    undoUnit.InitailizeLineDeltas(lineDeltas);
                    break;
            }

            // If the buffer found nothing to change, no snapshot, undo unit or event is created,
            // and the call still counts as success.
            if (newBuffer == currBuffer)
                return true;

            List<TextChange> textChanges;
            textChanges = new List<TextChange>(undoUnit.LineCount);
            bool isUndoOperation;
            isUndoOperation = source == TextChangeSource.Undo;
            bool addText;
            // Indenting adds text and outdenting removes it. Undo reverses the direction: undoing
            // an indent removes text and undoing an outdent adds it.
            if (undoUnit.IsIndentOperation)
                addText = !isUndoOperation;
            else
                addText = isUndoOperation;
            int i;
            i = 0;
            int newBufferLen;
            // Running length of the text after each line's change, passed to each TextChange. For
            // example, two lines each given "\t" on a buffer of 100 characters record 100 and then
            // 101.
            newBufferLen = currBuffer.Length;
            // The loop walks the lines of the buffer before the change, so each offset is a
            // position in the original text. lineDeltas is indexed by position in the range, not
            // by absolute line index.
            foreach (LineInfo line in currBuffer.Lines(undoUnit.LineIndex, false))
            {
                string text;
                text = lineDeltas[i];
                if (!string.IsNullOrEmpty(text))
                {
                    int offset;
                    Token firstLineToken;
                    offset = line.OverallOffset;

                    firstLineToken = line.GetTokenAtIndex(0);
                    // When the line already starts with whitespace, the change is placed at the
                    // end of that whitespace. For a removal it is placed that many characters
                    // before the end. For example, a line at overall offset 10 with 8 leading
                    // spaces gets "\t" inserted at 18, or has 4 spaces deleted starting at 10 + 8
                    // - 4 = 14.
                    if (firstLineToken.TerminalSymbol.IsWhitespace)
                    {
                        offset += firstLineToken.Length;
                        if (!addText)
                            offset -= text.Length;
                    }
                    if (addText)
                    {
                        textChanges.Add(new TextChange(new TextChangeInsert(text, offset), newBufferLen, 0));
                        newBufferLen += text.Length;
                    }
                    else
                    {
                        textChanges.Add(new TextChange(new TextChangeDelete(text, offset), newBufferLen, 0));
                        newBufferLen -= text.Length;
                    }
                }
                
                i++;
                if (i >= undoUnit.LineCount)
                    break;
            }
            return this.CreateNextSnapshot(true, source, newBuffer, undoUnit, textChanges);
        } 
        #endregion // ApplyIndentOutdent

        #region ApplyReplaceAll
        /// <summary>
        /// Applies every match of a replace-all unit as one snapshot and one undo step. The matches
        /// are applied in increasing offset order so that each one can be moved by the length
        /// changes of the ones before it.
        /// </summary>
        private bool ApplyReplaceAll(ReplaceAllUndoUnit replaceAllUndoUnit, TextChangeSource source)
        {
            TextDocumentSnapshot currSnapshot;
            currSnapshot = this.CurrentSnapshot;
            TokenLineBufferInternal currBuffer;
            TokenLineBufferInternal newBuffer;

            currBuffer = currSnapshot.TokenLineBuffer;
            newBuffer = currBuffer;
            
            // the text change events need to be ordered by offset in relative terms in the string rather
            // than by replacement time
            var sortedTextChanges = new List<ITextChange>();
            bool replaceOperation;

            // This flag is true for Undo, where the replacement text is put back to the text that
            // was found. For Change and Redo, the found text is replaced with the replacement
            // text.
            replaceOperation = source == TextChangeSource.Undo;

            // before we do the replacement we need to sort the text changes in increasing offset order
            // and adjust the position to the current offset (because they were added at the new relative offset)
            List<ReplaceAllUndoUnit.TextFound> unsortedTextFounds;
            unsortedTextFounds = new List<ReplaceAllUndoUnit.TextFound>(replaceAllUndoUnit.TextFoundCollection);
            unsortedTextFounds.Sort();
            int unsortedTextFoundsCount;
            unsortedTextFoundsCount = unsortedTextFounds.Count;
            int startOffsetDelta;
            startOffsetDelta = 0;
            int i;
            for (i = 0; i < unsortedTextFoundsCount; i++)
            {
                ReplaceAllUndoUnit.TextFound tf;
                tf = unsortedTextFounds[i];
                int tfOffset;
                tfOffset = tf.Offset + startOffsetDelta;
                string oldText;
                string newText;
                if (replaceOperation)
                {
                    oldText = replaceAllUndoUnit.ReplacementText;
                    newText = unsortedTextFounds[i].Text;
                }
                else
                {
                    oldText = unsortedTextFounds[i].Text;
                    newText = replaceAllUndoUnit.ReplacementText;
                }

                newBuffer = newBuffer.RemoveText(tfOffset, oldText.Length);
                newBuffer = newBuffer.InsertText(tfOffset, newText);

                // On Change, later matches move by each earlier length difference. For example,
                // "ab" found at 2 and 10 and replaced with "xyz" is applied at 2 and then at 11.
                if (!replaceOperation)
                    startOffsetDelta += newText.Length - oldText.Length;
                sortedTextChanges.Add(new TextChangeReplace(newText, oldText, tfOffset));
            }

            var changes=new List<TextChange>(sortedTextChanges.Count);
            foreach(var sortedTextChange in sortedTextChanges)
                changes.Add(new TextChange(newBuffer,currBuffer,sortedTextChange));

            return this.CreateNextSnapshot(true, source, newBuffer, replaceAllUndoUnit, changes);
        }
        #endregion // ApplyReplaceAll

        #region BumpVersion
        /// <summary>
        /// This also ends the _isUpdating guard. Code that runs after it, including TextChanged
        /// handlers, can start a new edit.
        /// </summary>
        private void BumpVersion(bool raiseEvent = true)
        {
            this._isUpdating = false;
            this.RaisePropertyChanged("CurrentSnapshot");
        } 
		#endregion // BumpVersion

        #region ClearFileName
        private void ClearFileName()
		{
			if (null != this._filename)
			{
				this._filename = null;
				this.RaisePropertyChanged("FileName");
			}
        } 
        #endregion // ClearFileName

        #region CreateNextSnapshot

        /// <summary>
        /// Sequence: TextChanging may cancel before any state is touched. Then the buffer, the
        /// snapshot and the version link are committed. After that the guard is released, the undo
        /// unit is recorded, and TextChanged fires. A cancelled change returns false and leaves the
        /// document and undo history unchanged.
        /// </summary>
        private bool CreateNextSnapshot(bool fireEvents, TextChangeSource source, TokenLineBufferInternal newBuffer, Undo.UndoUnit undoUnit, IList<TextChange> changes)
        {
            var prevVersion = this._currentSnapshot;
            var newSnapshot = new TextDocumentSnapshot(this, newBuffer, true);
            if (fireEvents)
            {
                var changingArgs = new TextChangingEventArgs(changes, this._currentSnapshot, newSnapshot, source);
                this.RaiseTextChanging(changingArgs);
                // Cancel is honored only when the event arguments allow cancelling.
                if (changingArgs.CanCancel && changingArgs.Cancel)
                    return false;
            }
            this._tokenBuffer = newBuffer;
            this._currentSnapshot = newSnapshot;
            this._currentSnapshot.InitializeVersion(prevVersion, source, changes);
            // With no tree and no pending parse, nothing needs to map an old snapshot through the
            // version chain, so the new version does not keep its snapshot.
            if (null == this._syntaxTree && !this._asyncParsePending)
                this._currentSnapshot.Version.InitializeSnapshot(null);
            this.BumpVersion(false);
            // UndoManager.AddChange runs for Undo and Redo sources as well as for plain edits. The
            // manager decides what to do with the unit in each case.
            this.UndoManager.AddChange(undoUnit);
            if (fireEvents)
            {
                var changedArgs = new TextChangedEventArgs(changes, prevVersion, this.CurrentSnapshot, source);
                RaiseTextChanged(changedArgs);
            }
            // This is raised a second time, after BumpVersion already raised it, so listeners see
            // CurrentSnapshot after TextChanged as well as before it.
            this.RaisePropertyChanged("CurrentSnapshot");
            
            return true;
        }

        #endregion // CreateNextSnapshot

        #region CreateEmptyTokenBuffer
        internal void CreateEmptyTokenBuffer()
		{
			lock (this._syncRoot)
			{
				if (this._tokenBuffer != null)
					Utilities.DebugFail("This method was intended to be called only when nothing has been loaded into the document.");
				this._tokenBuffer = this.Language.CreateTokenLineBuffer(null);
			}
        } 
        #endregion // CreateEmptyTokenBuffer

        #region DeleteHelper
        /// <summary>
        /// The offset must lie inside the text, so any delete on an empty document throws here. The
        /// public Delete overloads return early when the length is 0.
        /// </summary>
        private bool DeleteHelper(int offset, int length, bool fireEvents, TextChangeSource source)
		{
			TextDocumentSnapshot currSnapshot;
			currSnapshot = this.CurrentSnapshot;
			int docLength;
			docLength = currSnapshot.Length;
			if (offset < 0 || offset >= docLength)
				throw new ArgumentOutOfRangeException("offset");
			if (offset + length > docLength)
				throw new ArgumentOutOfRangeException("length");

			string text;
			text = currSnapshot.GetText(offset, length);
			TokenLineBufferInternal newBuffer;
			// An empty result from GetText replaces the document with an empty buffer instead of
			// removing from the current one.
			newBuffer = string.IsNullOrEmpty(text) ? 
				TokenLineBufferInternal.CreateEmpty(this.Language) : 
				currSnapshot.TokenLineBuffer.RemoveText(offset, length);
			TextChangeDelete deleteText;
			deleteText = new TextChangeDelete(text, offset);

			TextChange change;
			change = new TextChange(newBuffer, currSnapshot.TokenLineBuffer, deleteText);
			IList<TextChange> changes;

			#region Create changes list
			changes = new TextChange[]
			{
				change
			};
			#endregion // Create changes list

			return this.CreateNextSnapshot(true, source, newBuffer, new TextDocumentUndoUnit(this, deleteText, this._isIndenting), changes);
        } 
		#endregion // DeleteHelper

        #region FindReplace
        /// <summary>
        /// Replaces only the first match. It calls ReplaceHelper directly because _isUpdating is
        /// already set, which would make Replace throw.
        /// </summary>
        private TextSearchResultInfo FindReplaceHelper(string newText, TextSearchCriteria criteria, TextSpan? span, 
                                        int startOffset, bool wrapIfNotFound)
        {
            this.VerifyModifiable();
            this.VerifyNotUpdating();

            this._isUpdating = true;
            try
            {
                lock (this._syncRoot)
                {
                    var currVersion = this.CurrentSnapshot;
                    TextSearchResultInfo result = currVersion.Find(criteria, startOffset, wrapIfNotFound, span);
                    if (result.Results.Count == 0)
                        return result;

                    SnapshotSpan spanFound = result.Results[0].SpanFound;
                    this.ReplaceHelper((int)spanFound.Start, newText, spanFound.Length, true, TextChangeSource.Change);

                    // If a TextChanging handler cancelled the replace, the snapshot is unchanged
                    // and the search result is returned without a replacement span.
                    if (currVersion != this.CurrentSnapshot)
                    {
                        var spanReplaced = new TextSearchResult(spanFound, new SnapshotSpan(this.CurrentSnapshot, new TextSpan(spanFound.Offset, newText.Length)));
                        result = new TextSearchResultInfo(criteria, new TextSearchResult[] { spanReplaced });
                    }

                    return result;
                }
            }
            finally
            {
                this._isUpdating = false;
            }
        }

        #endregion // FindReplace

        #region InitializeTokenBuffer
        private void InitializeTokenBuffer(string text)
		{
			lock (this._syncRoot)
				this._tokenBuffer = this.Language.CreateTokenLineBuffer(text);

			// Order matters here. Tokenizing is queued for the new buffer first. Then the old tree
			// and its version chain are released. Then the snapshot is cleared so that
			// CurrentSnapshot builds one over the new buffer.
			this.OnBufferCreated();
			this.SyntaxTree = null;

			this._currentSnapshot = null;
			this.BumpVersion(true);
			this.OnTextLoaded(new EventArgs());
        } 
		#endregion // InitializeTokenBuffer

        #region InsertHelper
        private bool InsertHelper(int offset, string text, bool fireEvents, TextChangeSource source)
		{
			// Null or empty text is treated as success and creates no snapshot, undo unit or
			// event.
			if (string.IsNullOrEmpty(text))
				return true;

			TextDocumentSnapshot currSnapshot;
			currSnapshot = this.CurrentSnapshot;

			TokenLineBufferInternal newBuffer;
			newBuffer = currSnapshot.TokenLineBuffer.InsertText(offset, text);

			TextChangeInsert insertText;
			insertText = new TextChangeInsert(text, offset);

			TextChange change;
			change = new TextChange(newBuffer, currSnapshot.TokenLineBuffer, insertText);
			IList<TextChange> changes;

			#region Create changes list
			changes = new TextChange[]
			{
				change
			};
			#endregion // Create changes list			

			return this.CreateNextSnapshot(true, source, newBuffer, new TextDocumentUndoUnit(this, insertText, this._isIndenting), changes);
        } 
        #endregion // InsertHelper

        #region LoadStream
        /// <summary>
        /// Pending parses are cancelled and this document's undo history is cleared before the
        /// stream is read. Both happen even if reading then fails.
        /// </summary>
        private bool LoadStream(Stream stream, bool clearFileName)
		{
			if (null == stream)
				throw new ArgumentNullException("stream");
			this.VerifyNotUpdating();
			_BackgroundWorker.CancelParseRequestForDocument(this);
			this.ClearUndoRedoHistory();

			StreamReader reader;
			// StreamReader detects the encoding from a byte order mark and falls back to UTF-8.
			// The reader is not disposed here, so the stream stays open for the caller.
			reader = new StreamReader(stream);

			string text;
			text = null;

			try
			{
				text = reader.ReadToEnd();
				return true;
			}
			finally
			{
				// The finally block resets the buffer even when ReadToEnd throws. In that case
				// text is still null, the buffer is built from null, and TextLoaded is still
				// raised before the exception continues.
				if (clearFileName)
					this.ClearFileName();
				this.InitializeTokenBuffer(text);
			}
        } 
        #endregion // LoadStream

        #region OnBufferCreated
        private void OnBufferCreated()
		{
			// if the buffer hasn't been tokenized fully yet,
			// queue it on the background thread
			if (null != this._tokenBuffer && !this._tokenBuffer.IsTokenizationComplete)
				_BackgroundWorker.QueueTokenizationRequest(this);
        } 
        #endregion // OnBufferCreated

        #region OnLanguageNonCoreServiceAdded


        private void OnLanguageNonCoreServiceAdded(object sender, NonCoreServiceEventArgs e)
        {
            // The run-time type of the service is tested, so any service that implements
            // ITaggerProvider is cached, whatever key it was registered under.
            if (typeof(ITaggerProvider).IsAssignableFrom(e.Service.GetType()))
                this.TaggerProviderCache.Add(e.Service as ITaggerProvider);
        } 
        #endregion // OnLanguageNonCoreServiceAdded

        #region OnLanguageNonCoreServiceRemoved

        private void OnLanguageNonCoreServiceRemoved(object sender, NonCoreServiceEventArgs e)
        {
            if (this.TaggerProviderCache.Contains(e.Service as ITaggerProvider))
                this.TaggerProviderCache.Remove(e.Service as ITaggerProvider);
        } 
        #endregion // OnLanguageNonCoreServiceRemoved

        #region OnLanguageCoreServiceAdded
        private void OnLanguageCoreServiceAdded(object sender, CoreServiceEventArgs e)
        {
            if (typeof(ITaggerProvider).IsAssignableFrom(e.Service.GetType()))
                this.TaggerProviderCache.Add(e.Service as ITaggerProvider);
        } 
        #endregion // OnLanguageCoreServiceAdded

        #region OnLanguageCoreServiceRemoved

        private void OnLanguageCoreServiceRemoved(object sender, CoreServiceEventArgs e)
        {
            if (this.TaggerProviderCache.Contains(e.Service as ITaggerProvider))
                this.TaggerProviderCache.Remove(e.Service as ITaggerProvider);
        } 
        #endregion // OnLanguageCoreServiceRemoved

        #region OnLanguageRemoved
        private void OnLanguageRemoved(LanguageBase language)
		{
            // Undo units refer to the old buffer, and the buffer is discarded below, so the
            // history cannot span a language change.
            ClearUndoRedoHistory();
            // unhook from services manager
            ServicesManager services = language.ServicesManager;
            // The four handlers are always created together in OnNewLanguage, so checking one of
            // them is enough.
            if (this._coreServicesAddedHandler != null)
            {
                this._coreServicesAddedHandler.Detach();
                this._coreServicesRemovedHandler.Detach();
                this._nonCoreServicesAddedHandler.Detach();
                this._nonCoreServicesRemovedHandler.Detach();

                this._coreServicesAddedHandler = null;
                this._coreServicesRemovedHandler = null;
                this._nonCoreServicesAddedHandler = null;
                this._nonCoreServicesRemovedHandler = null;
            }

			this._tokenBuffer = null;
			this._currentSnapshot = null;
			this.SyntaxTree = null;
        } 
        #endregion // OnLanguageRemoved

        #region OnNewLanguage
        /// <summary>
        /// Hooks the language's services through weak handlers so that a long-lived ServicesManager
        /// does not keep this document alive. It then makes sure the tagger, indent and error
        /// providers the document uses are registered.
        /// </summary>
        private void OnNewLanguage(LanguageBase language)
		{
            // clear the tagger provider cache
            if (this._taggerProviderCache != null)
                this._taggerProviderCache.Clear();

            ServicesManager services = language.ServicesManager;


            this._coreServicesAddedHandler = new WeakEventHandler<TextDocument, ServicesManager, CoreServiceEventArgs>(this, services,
                (instance, s, e) => instance.OnLanguageCoreServiceAdded(s, e),
                (weakHandler, eventSource) => eventSource.CoreServiceAdded -= weakHandler.OnEvent);
            // The handlers are subscribed before any provider is registered below. A provider
            // registered here therefore reaches the cache through the added event. A provider that
            // already exists is added to the cache directly.
            services.CoreServiceAdded += this._coreServicesAddedHandler.OnEvent;

            this._coreServicesRemovedHandler = new WeakEventHandler<TextDocument, ServicesManager, CoreServiceEventArgs>(this, services,
                (instance, s, e) => instance.OnLanguageCoreServiceRemoved(s, e),
                (weakHandler, eventSource) => eventSource.CoreServiceRemoved -= weakHandler.OnEvent);
            services.CoreServiceRemoved += this._coreServicesRemovedHandler.OnEvent;

            this._nonCoreServicesAddedHandler = new WeakEventHandler<TextDocument, ServicesManager, NonCoreServiceEventArgs>(this, services,
                (instance, s, e) => instance.OnLanguageNonCoreServiceAdded(s, e),
                (weakHandler, eventSource) => eventSource.NonCoreServiceAdded -= weakHandler.OnEvent);
            services.NonCoreServiceAdded += this._nonCoreServicesAddedHandler.OnEvent;

            this._nonCoreServicesRemovedHandler = new WeakEventHandler<TextDocument, ServicesManager, NonCoreServiceEventArgs>(this, services,
                (instance, s, e) => instance.OnLanguageNonCoreServiceRemoved(s, e),
                (weakHandler, eventSource) => eventSource.NonCoreServiceRemoved -= weakHandler.OnEvent);
            services.NonCoreServiceRemoved += this._nonCoreServicesRemovedHandler.OnEvent;

            // add the tagger provider cache and a token tagger provider
            object temp;
            temp = services.GetService(SERVICEKEY_TOKEN_TAGGERPROVIDER);
            if (null == temp)
                services.RegisterService(SERVICEKEY_TOKEN_TAGGERPROVIDER, new TokenTaggerProvider());
            else
                this.TaggerProviderCache.Add(temp as ITaggerProvider);

            temp = services.GetService(SERVICEKEY_CLASSIFICATION_TAGGERPROVIDER);
            if (null == temp)
                services.RegisterService(SERVICEKEY_CLASSIFICATION_TAGGERPROVIDER, new ClassificationTaggerProvider());
            else
                this.TaggerProviderCache.Add(temp as ITaggerProvider);

            if (language != null)
            {
                IIndentServiceProvider indentProvider;
                indentProvider = services.GetService(CoreServiceTypes.IndentServiceProviderType) as IIndentServiceProvider;
                // A provider that is already registered is kept. Only a missing one is filled in
                // with the default for the language type.
                if (indentProvider == null)
                {
                    if (language is CSharpLanguage)
                        indentProvider = new CSharpIndentProvider();
                    else if (language is VisualBasicLanguage)
                        indentProvider = new VBIndentProvider();
                    else if (language is PlainTextLanguage)
                        indentProvider = new PlainTextIndentProvider();
                    else
                        indentProvider = new IndentProvider();
                    services.RegisterService(CoreServiceTypes.IndentServiceProviderType, indentProvider);
                }
            }

            //Now Register ErrorSquiggles
            temp = services.GetService(CoreServiceTypes.SyntaxErrorTaggerProviderType);
            if (null == temp)
                services.RegisterService(CoreServiceTypes.SyntaxErrorTaggerProviderType, new SyntaxErrorTaggerProvider());
            else
                this.TaggerProviderCache.Add(temp as ITaggerProvider);
        } 
        #endregion // OnNewLanguage

        #region OnParseAsyncCompleted
        /// <summary>
        /// Runs on the context of the thread that queued the parse (see ParseRequest.ReturnState).
        /// The result is dropped if the text has moved past what the tree can be mapped to, or if
        /// it is not newer than the tree already held.
        /// </summary>
        private void OnParseAsyncCompleted(object state)
        {
            // clear this flag
            this._asyncParsePending = false;

            SyntaxTree newTree;
            newTree = state as SyntaxTree;

            var snapshot = this.CurrentSnapshot;

            // if we should apply the new tree...
            if (snapshot != null && newTree != null && snapshot.IsCompatibleWith(newTree.Snapshot))
            {
                // and either we don't have an existing one or
                // this one is newer...
                if (_syntaxTree == null ||
                    _syntaxTree.Snapshot.IsPredecessor(newTree.Snapshot))
                {
                    // use the new one
                    this.SyntaxTree = newTree;
                }
            }
        } 
        #endregion // OnParseAsyncCompleted

        #region ProcessParse

        /// <summary>
        /// Returns the current tree unchanged when it was already built from the current snapshot.
        /// Otherwise the previous tree is passed to the parser together with the new snapshot.
        /// </summary>
        private SyntaxTree ProcessParse()
        {
            if (!this.Language.SupportsParsing)
                return null;

            var snapshot = this.CurrentSnapshot;

            if (null != _syntaxTree)
            {
                TextDocumentSnapshot existingSnapshot;
                existingSnapshot = _syntaxTree.Snapshot;

                // if the previous syntax tree covers the current
                // snapshot, then bail out
                if (existingSnapshot == snapshot)
                    return this._syntaxTree;
            }

            return this.Language.Parser.Parse(snapshot, _syntaxTree);
        } 
        #endregion // ProcessParse

        #region RaisePropertyChanged
        private void RaisePropertyChanged(string propname)
		{
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propname));
        } 
        #endregion // RaisePropertyChanged

        #region ReplaceHelper
        /// <summary>
        /// Null or empty text with a length below 1 does nothing and returns true. Null or empty
        /// text with a positive length becomes a plain delete.
        /// </summary>
        private bool ReplaceHelper(int offset, string text, int lengthOfTextToReplace, bool fireEvents, TextChangeSource source)
		{
			if (string.IsNullOrEmpty(text))
			{
				if (lengthOfTextToReplace < 1)
					return true;
				return this.DeleteHelper(offset, lengthOfTextToReplace, fireEvents, source);
			}

			TextDocumentSnapshot currSnapshot;
			currSnapshot = this.CurrentSnapshot;

			TokenLineBufferInternal newBuffer;
			newBuffer = currSnapshot.TokenLineBuffer;

			string oldText;
			oldText = null;

			// Removing first and then inserting at the same offset gives the replaced text. For
			// example, replacing 3 characters at 5 with "ab" removes 5..7 and inserts "ab" at 5.
			if (lengthOfTextToReplace > 0)
			{
				oldText = currSnapshot.GetText(offset, lengthOfTextToReplace);
				newBuffer = newBuffer.RemoveText(offset, lengthOfTextToReplace);
			}

			if (!string.IsNullOrEmpty(text))
				newBuffer = newBuffer.InsertText(offset, text);

			ITextChange changeObj;
			if (lengthOfTextToReplace > 0)
			{
				if (string.IsNullOrEmpty(text))
					changeObj = new TextChangeDelete(oldText, offset);
				else
					changeObj = new TextChangeReplace(text, oldText, offset);
			}
			else
				changeObj = new TextChangeInsert(text, offset);

			TextChange change;
			change = new TextChange(newBuffer, currSnapshot.TokenLineBuffer, changeObj);
			IList<TextChange> changes;

			#region Create changes list
			changes = new TextChange[]
			{
				change
			};
			#endregion // Create changes list			

			return this.CreateNextSnapshot(fireEvents, source, newBuffer, new TextDocumentUndoUnit(this, changeObj, this._isIndenting), changes);
        } 
        #endregion // ReplaceHelper

        #region VerifyModifiable
        private void VerifyModifiable()
		{
			if (this._isReadOnly)
				throw new InvalidOperationException(Utilities.GetString("DocumentIsReadOnly"));
        } 
        #endregion // VerifyModifiable

        #region VerifyNotUpdating
        private void VerifyNotUpdating()
		{
			if (this._isUpdating)
				throw new InvalidOperationException(Utilities.GetString("DocumentIsBeingUpdated"));
        } 
        #endregion // VerifyNotUpdating
        #endregion // Private

        #region Public

        #region Append
        /// <summary>
        /// Adds text to the end of the document.
        /// </summary>
        /// <param name="text">Text to add to the end of the document.</param>
        /// <returns>True if the text was added; otherwise, false.</returns>
        /// <remarks>
        /// This operation is equivalent to calling <see cref="Insert"/> with the offset set to the length of the document.
        /// </remarks>
        /// <seealso cref="Delete(int,int)"/>
        /// <seealso cref="Insert"/>
        /// <seealso cref="Replace"/>
        public bool Append(string text)
		{
			this.VerifyModifiable();
			this.VerifyNotUpdating();
            // Append checks the guards and sets _isUpdating but does not take _syncRoot, unlike
            // Insert.
            this._isUpdating = true;
            try
            {
                return this.InsertHelper(this.CurrentSnapshot.Length, text, true, TextChangeSource.Change);
            }
            finally { _isUpdating = false; }
        } 
        #endregion Append

        #region ClearUndoRedoHistory

        /// <summary>
        /// Clears the undo/redo history for the document.
        /// </summary>
        /// <param name="includeRootTransaction">true if the root transactions should also be cleared; otherwise false.</param>
        public void ClearUndoRedoHistory(bool includeRootTransaction= true)
        {
            if (this._undoManager != null)
                this._undoManager.RemoveAll(unit => unit.Target == this, includeRootTransaction);
        } 

		#endregion // ClearUndoRedoHistory

        #region CreateTagAggregator

        /// <summary>
        /// Returns an object which can be used to get tags from the current document.
        /// </summary>
        /// <typeparam name="T">The type of ITag for which to get tags.</typeparam>
        /// <returns>A tag aggregator which can be used to get tags from the current document.</returns>
        /// <remarks><para class="note">Note: Using the DocumentTagAggregator.Dispose method to dispose the tag aggregator releases all resources and allows it to be garbage collected.</para></remarks>
        public DocumentTagAggregator<T> CreateTagAggregator<T>() where T:ITag
        {
            return new DocumentTagAggregator<T>(this);
        } 

        #endregion // CreateTagAggregator

        #region Delete
        /// <summary>
        /// Removes all text in the document.
        /// </summary>
        /// <returns>True if text in the document was removed; otherwise, false.</returns>
        /// <seealso cref="Append"/>
        /// <seealso cref="Insert"/>
        /// <seealso cref="Replace"/>
        public bool Delete()
		{
			int docLength;
			docLength = this.CurrentSnapshot.Length;
			// On an empty document this is Delete(0, 0), which returns true without changing
			// anything.
			return this.Delete(0, docLength);
        }

        /// <summary>
        /// Removes all text after the document at the specified offset.
        /// </summary>
        /// <param name="startOffset">The offset where deletion starts.</param>
        /// <returns>True if text in the document was removed; otherwise, false.</returns>
        /// <seealso cref="Append"/>
        /// <seealso cref="Insert"/>
        /// <seealso cref="Replace"/>
        public bool Delete(int startOffset)
		{
			int docLength;
			docLength = this.CurrentSnapshot.Length;
			// The length is worked out from the current text. For example, a start of 7 in a
			// 10-character document deletes 3 characters.
			return this.Delete(startOffset, docLength - startOffset);
		}

		/// <summary>
		/// Removes a specified section of text in the document
		/// </summary>
		/// <param name="span">Span representing the section of text to remove.</param>
		/// <returns>True if text in the document was removed; otherwise, false.</returns>
		/// <seealso cref="Append"/>
		/// <seealso cref="Insert"/>
		/// <seealso cref="Replace"/>
		public bool Delete(TextSpan span)
		{
			return this.Delete(span.Offset, span.Length);
        }

        /// <summary>
        /// Removes a specified section of text in the document
        /// </summary>
        /// <param name="startOffset">Starting offset.</param>
        /// <param name="length">Length to remove</param>
        /// <returns>True if text in the document was removed; otherwise, false.</returns>
        /// <seealso cref="Append"/>
        /// <seealso cref="Insert"/>
        /// <seealso cref="Replace"/>
        public bool Delete(int startOffset, int length)
		{
			return this.Delete(startOffset, length, TextChangeSource.Change, false);
		}
		internal bool Delete(int startOffset, int length, TextChangeSource source, bool isAutoIndent = false)
        {
            // A zero length returns before the read-only check, so it succeeds even on a read-only
            // document.
            if (0 == length)
                return true;
            this.VerifyModifiable();
            this.VerifyNotUpdating();
            lock (this._syncRoot)
            {
                this._isUpdating = true;
                // _isIndenting is set only when the caller asks for it, so a delete made by
                // ordinary editing can still trigger auto-indent.
                if (isAutoIndent)
                    this._isIndenting = true;
                try
                {
                    return this.DeleteHelper(startOffset, length, true, source);
                }
                finally
                {
                    if (isAutoIndent)
                        this._isIndenting = false;
                    this._isUpdating = false;
                }
            }
        }
        #endregion Delete

        #region FindReplace
        /// <summary>
        /// Searches for text in the document and replaces it with the specified text.
        /// </summary>
        /// <param name="criteria">Text to find</param>
        /// <param name="newText">Text to use when replacing the first occurrence of the found text.</param>
        /// <param name="startOffset">The offset to search from</param>
        /// <param name="wrapIfNotFound">True if the search should begin from the beginning once the end of the document is reached; otherwise, false.</param>
        /// <returns>An object containing information about the find-replace operation.</returns>
        public TextSearchResultInfo FindReplace(string newText, TextSearchCriteria criteria, int startOffset, 
                    bool wrapIfNotFound = false)
        {
            return FindReplaceHelper(newText, criteria, null, startOffset, wrapIfNotFound);
        }

        /// <summary>
        /// Finds and replaces text within a specified span of text.
        /// </summary>
        /// <param name="criteria">Text to find</param>
        /// <param name="newText">Text to use when replacing the found text.</param>
        /// <param name="spanToSearch">Span within which to search.</param>
        /// <param name="startOffset">Offset from which to begin the search.</param>
        /// <param name="wrapIfNotFound">Whether to wrap the search if the text is not found by the end of the span.</param>
        /// <returns>An object containing information about the find-replace operation.</returns>
        public TextSearchResultInfo FindReplace(string newText, TextSearchCriteria criteria, TextSpan spanToSearch, 
                    int startOffset, bool wrapIfNotFound = false)
        {
            return FindReplaceHelper(newText, criteria, spanToSearch, startOffset, wrapIfNotFound);
        }

        /// <summary>
        /// Locates all instances specified of the text in the document and replaces them.
        /// </summary>
        /// <param name="criteria">Object that describes the text to search for.</param>
        /// <param name="replacementText">Value to use when replacing found text.</param>
        /// <param name="spanToSearch">Optional span of text to search within (defaults to the entire document).</param>
        /// <returns>An object containing information about the find-replace operation.</returns>
        public TextSearchResultInfo FindReplaceAll(TextSearchCriteria criteria, string replacementText, TextSpan? spanToSearch = null)
        {
            this.VerifyModifiable();
            this.VerifyNotUpdating();

            // _isUpdating is set before the lock is taken. A second caller on another thread fails
            // in VerifyNotUpdating instead of waiting for the lock.
            this._isUpdating = true;
            try
            {
                lock (this._syncRoot)
                {
                    var currVersion = this.CurrentSnapshot;

                    var results = currVersion.FindAll(criteria, spanToSearch);

                    if (results.Results.Count == 0)
                        return results;

                    ReplaceAllUndoUnit replaceAllUndoUnit;

                    // The unit takes all the matches at once, so the whole replace-all is one undo
                    // step.
                    replaceAllUndoUnit = new ReplaceAllUndoUnit(this, results, replacementText);
                    this.ApplyReplaceAll(replaceAllUndoUnit, TextChangeSource.Change);

                    // see if the replace all actually changed anything
                    var newVersion = this.CurrentSnapshot;

                    // if nothing appears to have actually changed we can
                    // return the existing results
                    if (currVersion == newVersion)
                        return results;

                    // otherwise update their spot found
                    Dictionary<int, int> originalOffsetToNewOffsetMap;
                    originalOffsetToNewOffsetMap = new Dictionary<int, int>();
                    // sort the TextFound objects in increasing offset order
                    // so the length deltas accumulate in order
                    List<ReplaceAllUndoUnit.TextFound> textFounds;
                    textFounds = new List<ReplaceAllUndoUnit.TextFound>(replaceAllUndoUnit.TextFoundCollection);
                    textFounds.Sort();
                    int i;
                    i = 0;
                    // Maps each original match offset to its offset after the replacement. For
                    // example, "ab" at 2 and 10 replaced with "xyz" gives 2→2 and 10→11. Two
                    // matches with the same original offset would make Add throw.
                    foreach (ReplaceAllUndoUnit.TextFound tf in textFounds)
                    {
                        int tfOffs;
                        tfOffs = tf.Offset + i;
                        originalOffsetToNewOffsetMap.Add(tf.Offset, tfOffs);
                        i += (replacementText.Length - tf.Text.Length);
                    }

                    var updatedResults = new List<TextSearchResult>();
                    for (int k = 0, count = results.Results.Count; k < count; k++)
                    {
                        var result=results.Results[k];
                        var spanFound = result.SpanFound;
						updatedResults.Add(new TextSearchResult(spanFound, new SnapshotSpan(this._currentSnapshot, new TextSpan(originalOffsetToNewOffsetMap[spanFound.Offset], replacementText.Length))));
                    }

                    return new TextSearchResultInfo(criteria, updatedResults);
                }
            }
            finally
            {
                this._isUpdating = false;
            }
        }
        #endregion // FindReplace

		#region InitializeText
		/// <summary>
		/// Initializes the text in the document
		/// </summary>
		/// <param name="text"></param>
		public void InitializeText(string text)
		{
			this.VerifyNotUpdating();
			// Cancels pending parses, clears the undo history and drops the file name before the
			// new text replaces the buffer.
			_BackgroundWorker.CancelParseRequestForDocument(this);

            // clear-out the undo/redo history
            this.ClearUndoRedoHistory();

			this.ClearFileName();
			this.InitializeTokenBuffer(text);
        } 
		#endregion // InitializeText

        #region IndentLines
        /// <summary>
        /// Indents the lines in the document.
        /// </summary>
        /// <param name="lineIndex">Index of the first line to be indented.</param>
        /// <param name="lineCount">Number of lines to be indented.</param>
        /// <returns>True if the lines in the document were indented; otherwise, false.</returns>
        public bool IndentLines(int lineIndex, int lineCount)
		{
			return this.IndentOutdentLines(true, lineIndex, lineCount);
        }
        #endregion IndentLines

        #region Insert
        /// <summary>
        /// Inserts text into the document at a specific location.
        /// </summary>
        /// <param name="offset">Offset into the document to insert the text</param>
        /// <param name="text">Text to insert at the specified offset.</param>
        /// <returns>True if the text was inserted; otherwise, false.</returns>
        /// <seealso cref="Append"/>
        /// <seealso cref="Delete(int,int)"/>
        /// <seealso cref="Replace"/>
        public bool Insert(int offset, string text)
		{
			return this.Insert(offset, text, TextChangeSource.Change, false);
		}
		/// <summary>
		/// Unlike the public overload, this one lets the caller give the change source and the
		/// auto-indent flag. isAutoIndent marks the resulting undo unit as indenting and keeps
		/// OnInsertReplaceCommitted from reacting to its own insert.
		/// </summary>
		internal bool Insert(int offset, string text, TextChangeSource source, bool isAutoIndent = false)
        {
            this.VerifyModifiable();
            this.VerifyNotUpdating();
            lock (this._syncRoot)
            {
                this._isUpdating = true;
                if (isAutoIndent)
                    this._isIndenting = true;
                try
                {
                    return this.InsertHelper(offset, text, true, source);
                }
                finally
                {
                    if (isAutoIndent)
                        this._isIndenting = false;
                    this._isUpdating = false;
                }
            }
        }
        #endregion Insert

        #region IndentOutdent
        /// <summary>
        /// Used to replay an existing indent or outdent unit. For an Undo or Redo source it applies
        /// the deltas stored on the unit.
        /// </summary>
        internal bool IndentOutdent(IndentOutdentUndoUnit undoUnit, TextChangeSource source)
        {
            this.VerifyModifiable();
            this.VerifyNotUpdating();
            lock (this._syncRoot)
            {
                this._isUpdating = true;
                try
                {
                    return this.ApplyIndentOutdent(undoUnit, source);
                }
                finally
                {
                    this._isUpdating = false;
                }
            }
        }
        #endregion // IndentOutdent 


        #region IndentOutdentLines
        internal bool IndentOutdentLines(bool isIndentOperation, int lineIndex, int lineCount)
        {
            this.VerifyModifiable();
            this.VerifyNotUpdating();
            lock (this._syncRoot)
            {
                this._isUpdating = true;
                // Always set here, so the unit's per-line changes are never treated as user typing
                // that needs re-indenting.
                this._isIndenting = true;
                try
                {
                    IndentOutdentUndoUnit undoUnit;
                    undoUnit = new IndentOutdentUndoUnit(this, lineIndex, lineCount, isIndentOperation);
                    return this.ApplyIndentOutdent(undoUnit, TextChangeSource.Change);
                }
                finally
                {
                    this._isUpdating = false;
                    this._isIndenting = false;
                }
            }
        }
        #endregion // IndentOutdentLines

        #region OnInsertReplaceCommitted
        /// <summary>
        /// Reacts to a committed insert or replace by re-indenting. A new line indents the next
        /// line. A token that ends its line, such as a closing brace, re-indents its own line.
        /// Indenting edits and empty text are ignored.
        /// </summary>
        internal void OnInsertReplaceCommitted(string newText, int offset, int lengthReplaced)
        {
            if (this._isIndenting || string.IsNullOrEmpty(newText))
                return;

            IIndentServiceProvider indentProvider;
            indentProvider = this.Language.ServicesManager.GetService(CoreServiceTypes.IndentServiceProviderType) as IIndentServiceProvider;
            if (indentProvider == null)
                return;

            // SetLineIndent calls Replace, which leads back here. The flag ends that recursion
            // after one level.
            this._isIndenting = true;
            try
            {
                TextDocumentSnapshot snapshot;
                snapshot = this.CurrentSnapshot;
                int lineIndex;
                lineIndex = snapshot.LineIndexFromOffset(offset);
                Token token;
                token = snapshot.TokenFromOffset(offset);

                // a new line was entered so indent the next line
                if (newText.Length == token.Length && token.TerminalSymbol.IsNewLine)
                {
                    this.SetLineIndent(lineIndex + 1, indentProvider);
                    return;
                }

                SnapshotLineInfo line;
                line = this.CurrentSnapshot.LineFromIndex(lineIndex);
                Token? lastToken;
                lastToken = line.GetLastNonWhitespaceToken();
                if (lastToken.HasValue && token == lastToken.Value)
                    this.SetLineIndent(lineIndex, indentProvider, line);
            }
            finally
            {
                this._isIndenting = false;
            }
        }
        #endregion // OnInsertReplaceCommitted

        #region UndoRedoReplaceAll
        internal bool UndoRedoReplaceAll(ReplaceAllUndoUnit replaceAllUndoUnit, TextChangeSource source)
        {
            this.VerifyModifiable();
            this.VerifyNotUpdating();
            lock (this._syncRoot)
            {
                this._isUpdating = true;
                try
                {
                    return this.ApplyReplaceAll(replaceAllUndoUnit, source);
                }
                finally
                {
                    this._isUpdating = false;
                }
            }
        }
        #endregion // UndoRedoReplaceAll

        #region Load
        /// <summary>
        /// Loads the document from a file.
        /// </summary>
        /// <param name="filename">Path to the file to be loaded.</param>
        /// <returns>True if the file was loaded; otherwise, false.</returns>
        public bool Load(string filename)
		{
			if ((null == filename) || (0 == filename.Length))
				throw new ArgumentNullException("filename");
			// If the constructor fails it throws, so the null check that follows never returns
			// false. The stream is closed only after a successful load, and the file name is
			// recorded after the buffer has been rebuilt.
			FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.SequentialScan);

			if (null == stream)
				return false;

			bool result = this.LoadStream( stream, false );

			stream.Close();

			if (this._filename != filename)
			{
				this._filename = filename;
				this.RaisePropertyChanged("FileName");
			}
			
			return result;
        } 
        #endregion Load

        #region Load (2)
        /// <summary>
        /// Loads the document from a stream.
        /// </summary>
        /// <param name="stream">Stream from which to load the document.</param>
        /// <returns>True if the file was loaded; otherwise, false.</returns>
        public bool Load(Stream stream)
		{
			return this.LoadStream(stream, true);
        }
        #endregion Load (2)

        #region OutdentLines
        /// <summary>
        /// Outdents the lines in the document.
        /// </summary>
        /// <param name="lineIndex">Index of the first line to be outdented.</param>
        /// <param name="lineCount">Number of lines to be outdented.</param>
        /// <returns>True if the lines in the document were outdented; otherwise, false.</returns>
        public bool OutdentLines(int lineIndex, int lineCount)
		{
			return this.IndentOutdentLines(false, lineIndex, lineCount);
        }
        #endregion OutdentLines

        #region Parse
        /// <summary>
        /// Updates the syntax tree associated with the document.
        /// </summary>
        public void Parse()
		{
			// Parses synchronously on the calling thread. It still shares _syncParseRoot with the
			// background worker, so it waits for any background parse of this document to finish.
			lock (this._syncParseRoot)
			{
				this.SyntaxTree = this.ProcessParse();
			}
        }
        #endregion // Parse

        #region ParseAsync
        /// <summary>
        /// Queues a request to update the syntax tree associated with the document.
        /// </summary>
        public void ParseAsync()
		{
			if (null != this._tokenBuffer)
			{
                // The current version keeps its snapshot so that the tree returned later can be
                // checked against it in OnParseAsyncCompleted.
                this.CurrentSnapshot.Version.InitializeSnapshot(this.CurrentSnapshot);
                // No request is queued when the tree is already up to date with the current
                // snapshot.
                if (null == this._syntaxTree || this._syntaxTree.Snapshot != this._currentSnapshot)
				{
					// since this may take a while (or a long while) we'll do
					// it on a background thread
					this._asyncParsePending = true;

					// Every request from this method uses priority 2. A lower value passed to
					// QueueParseRequest would be parsed first.
					_BackgroundWorker.QueueParseRequest(this, 2, this.OnParseAsyncCompleted);				
				}
			}
        }
        #endregion // ParseAsync

        #region Replace
        /// <summary>
        /// Replaces the contents of a specified span of text with other text.
        /// </summary>
        /// <param name="newText">Text to insert in place of the span specified</param>
        /// <param name="spanToReplace">Span of text to replace.</param>
        /// <returns>True if the text was replaced; otherwise, false.</returns>
        /// <seealso cref="Append"/>
        /// <seealso cref="Delete(int,int)"/>
        /// <seealso cref="Insert"/>
        public bool Replace(string newText, TextSpan spanToReplace)
		{
			return this.Replace(newText, spanToReplace.Offset, spanToReplace.Length);
		}

        /// <summary>
        /// Replaces the contents of a specified amount of text with other text starting at a specific offset.
        /// </summary>
        /// <param name="newText">Text to insert at the specified offset.</param>
        /// <param name="startOffset">Offset into the document to start the replacement.</param>
        /// <param name="lengthOfTextToReplace">The length of the text to replace.</param>
        /// <returns>True if the text was replaced; otherwise, false.</returns>
        public bool Replace(string newText, int startOffset, int lengthOfTextToReplace)
		{
			return this.Replace(newText, startOffset, lengthOfTextToReplace, TextChangeSource.Change, false);
		}
		internal bool Replace(string newText, int startOffset, int lengthOfTextToReplace, TextChangeSource source, bool isAutoIndent = false)
        {
            this.VerifyModifiable();
            this.VerifyNotUpdating();
            // Unlike Insert and Delete, _isUpdating is set here before _syncRoot is taken.
            this._isUpdating = true;
            try
            {
                lock (this._syncRoot)
                {
                    if (isAutoIndent)
                        this._isIndenting = true;
                    try
                    {
                        return this.ReplaceHelper(startOffset, newText, lengthOfTextToReplace, true, source);
                    }
                    finally
                    {
                        if (isAutoIndent)
                            this._isIndenting = false;
                    }
                }
            }
            finally
            {
                this._isUpdating = false;
            }
        }
        #endregion Replace

        #region Save

        /// <summary>
        /// Saves the document to the file from which it was loaded.
        /// </summary>
        /// <returns>True if the document was saved; otherwise, false.</returns>
        /// <seealso cref="Save(string)"/>
        /// <seealso cref="Save(Stream)"/>
        public bool Save()
		{
			// With no file name (a document loaded from a stream or initialized from text), this
			// throws ArgumentNullException.
			return this.Save(this._filename, this._newlineSequence);
        }

        /// <summary>
        /// Saves the document to the file from which it was loaded with the specified types of new line characters.
        /// </summary>
        /// <param name="newLineSequence">The character sequence to use when separating lines.</param>
        /// <returns>True if the document was saved; otherwise, false.</returns>
        public bool Save(NewLineSequence newLineSequence)
        {
            return this.Save(this._filename, newLineSequence);
        }

        /// <summary>
        /// Saves the document to the specified file.
        /// </summary>
        /// <param name="filename">Path to the file in which to save the document.</param>
        /// <returns>True if the document was saved; otherwise, false.</returns>
        /// <seealso cref="Save()"/>
        /// <seealso cref="Save(Stream)"/>
        public bool Save(string filename)
		{
            return this.Save(filename, this._newlineSequence);
        }

        /// <summary>
        /// Saves the document to the specified file with the specified types of new line characters.
        /// </summary>
        /// <param name="filename">Path to the file in which to save the document.</param>
        /// <param name="newLineSequence">The character sequence to use when separating lines.</param>
        /// <returns>True if the document was saved; otherwise, false.</returns>
        public bool Save(string filename, NewLineSequence newLineSequence)
        {
            if ((null == filename) || (0 == filename.Length))
                throw new ArgumentNullException("filename");

            // FileMode.Create truncates an existing file before anything is written. An empty
            // document then leaves an empty file, and Save returns false.
            FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write);

            if (null == stream)
                return false;

            bool result = this.Save( stream, newLineSequence);

            stream.Close();

			if (this._filename != filename)
			{
				this._filename = filename;
				this.RaisePropertyChanged("FileName");
			}

            return result;
        }

        /// <summary>
        /// Saves the document to the specified stream.
        /// </summary>
        /// <param name="stream">Stream in which to save the document.</param>
        /// <returns>True if the document was saved; otherwise, false.</returns>
        /// <seealso cref="Save()"/>
        /// <seealso cref="Save(string)"/>
        public bool Save(Stream stream)
		{
			return this.Save(stream, this._newlineSequence);
        }

        /// <summary>
        /// Saves the document to the specified stream with teh specified type of new line characters.
        /// </summary>
        /// <param name="stream">Stream in which to save the document.</param>
        /// <param name="newLineSequence">The character sequence to use when separating lines.</param>
        /// <returns>True if the document was saved; otherwise, false.</returns>
        public bool Save(Stream stream, NewLineSequence newLineSequence)
        {
            if (null == stream)
                throw new ArgumentNullException("stream");

            this.VerifyNotUpdating();

            // An empty or never-loaded document writes nothing and returns false.
            if (null == this._tokenBuffer || this._tokenBuffer.Length == 0)
                return false;

            // StreamWriter writes UTF-8 without a byte order mark. It is flushed but not disposed,
            // so the caller's stream stays open.
            StreamWriter writer = new StreamWriter(stream);
            // Get new line characters for the NewLineSequence property.
            string nl = TextDocumentUtilities.GetNewLineChars(newLineSequence);

            string lineText;
            bool firstLine = true;
            foreach (LineInfo line in this._tokenBuffer.Lines(0, false))
            {
                // The separator goes between lines only, so the saved text never ends with an
                // added line break. For example, lines "a" and "b" with a line feed as separator
                // are written as "a\nb".
                if (firstLine)
                {
                    firstLine = false;
                }
                else
                    writer.Write(nl);

                lineText = line.GetText(false);
                if (!string.IsNullOrEmpty(lineText))
                    writer.Write(lineText);
            }

            writer.Flush();

            return true;
        } 
        #endregion Save
        #endregion Public
        #endregion Methods

        #region Events

        #region Private
        #region SetLineIndent
        private void SetLineIndent(int lineIndex, IIndentServiceProvider indentProvider)
        {
            if (lineIndex < 0)
                return;
            this.SetLineIndent(lineIndex, indentProvider, this.CurrentSnapshot.LineFromIndex(lineIndex));
        }
        /// <summary>
        /// Builds the indent from tab stops and then pads with spaces. For example, with a
        /// TabExtent of 4 an indent of 10 becomes two tabs and two spaces, or ten spaces under
        /// ReplaceTabsWithSpaces.
        /// </summary>
        private void SetLineIndent(int lineIndex, IIndentServiceProvider indentProvider, SnapshotLineInfo line)
        {
            int indent;
            indent = indentProvider.CalculateLineIndent(this, lineIndex);
            int currentIndent;
            currentIndent = line.GetIndent();
            if (currentIndent == indent)
                return;

            StringBuilder sb;
            sb = new StringBuilder();
            int indentWidth;
            indentWidth = indent;
            while (indentWidth > 0)
            {
                // Fewer columns are left than one tab covers, so spaces fill the rest to reach the
                // exact column.
                if (indentWidth < this._tabExtent || this._tabExtent == 0)
                {
                    // pad the remainder with spaces to keep the same spacing relationship
                    // between the indent and the other text
                    sb.Append(' ');
                    indentWidth--;

                }
                else
                {
                    if (this._tabEntryBehavior == TabEntryBehavior.ReplaceTabsWithSpaces)
                        sb.Append(' ', this._tabExtent);
                    else
                        sb.Append('\t');
                    indentWidth -= this._tabExtent;
                }
            }

            int currIndentDescr;
            // The existing leading whitespace is replaced by its character length, not its column
            // width, so a mix of tabs and spaces is swapped out as a whole.
            currIndentDescr = line.GetLeadingWhitespaceLength();

            this.Replace(sb.ToString(), line.OverallOffset, currIndentDescr);
        } 
        #endregion // SetLineIndent

        #endregion // Private
        #region Public
        #region PropertyChanged
        /// <summary>
		/// Raised when the value of a specific property has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
        #endregion PropertyChanged
        #region RegisterResources
		/// <summary>
		/// Registers a string resource with the static Synetors SR class
		/// </summary>
		/// <param name="name"></param>
		/// <param name="assembly"></param>
		public static void RegisterResources( string name, Assembly assembly )
		{
			global::SR.AddResource(name, assembly);
		} 
		#endregion // RegisterResources

		#region UnregisterResources
		/// <summary>
		/// Removes a string resource from the static Synetors SR class
		/// </summary>
		/// <param name="name"></param>
		public static void UnregisterResources(string name)
		{
			global::SR.RemoveResource(name);
        } 
		#endregion // UnregisterResources
        #endregion // Public

        #endregion // Events

        #region Member Variables

        private int _tabExtent = 4;
		/// <summary>
		/// _syncRoot guards the buffer, snapshot and tree fields. _syncParseRoot only makes parses
		/// of this document run one at a time, so a long parse does not block edits.
		/// </summary>
		private object _syncRoot = new object();
		private object _syncParseRoot = new object();

        #endregion
    }
}
