namespace Synetors.Documents
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Represents a point in time of a <see cref="TextChange">changed</see> document.
    /// </summary>
    /// <remarks>
    /// <p class="body">A text document is considered changed as soon as its text is modified, at which point a <i>new version</i> of
    /// the document gets created that allows you to access the changes that led from one version to the next.</p>
    /// <p class="body">The <see cref="VersionNumber"/> identifies the version and can be used to track different states of the document.</p>
    /// </remarks>
    public class TextDocumentVersion
    {
        #region Private Variables

        private int _versionNumber;
        private int _length;
        private ReadOnlyCollection<TextChange> _changes;
        private TextDocumentVersion _nextVersion;
        private TextDocumentSnapshot _snapshot;
        private TextChangeSource? _changeSource;

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// The length is captured from the snapshot at construction time and does not follow later
        /// changes to that reference.
        /// </summary>
        internal TextDocumentVersion(int versionNumber, TextDocumentSnapshot snapshot)
        {
            _versionNumber = versionNumber;
            _length = snapshot.Length;
            _snapshot = snapshot;
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Gets the text and lines that were added, removed, or replaced to result
        /// in the next version of the document.
        /// </summary>
        /// <value>A read-only collection of <see cref="TextChange">changes</see> that identify what changed to go from this version of the document to the next one.</value>
        public IList<TextChange> Changes
        {
            // Stays null until SetNextVersion is called, so the newest version reports no changes.
            get { return _changes; }
        }

        /// <summary>
        /// Gets an indication of what code changed the document text.
        /// </summary>
        /// <value>
        /// <p class="body">If the value is null then the information is not available.</p>
        /// <p class="body">If the data is available then the value returned is an enumeration which indicates how this change happened.</p>
        /// </value>
        public TextChangeSource? ChangeSource
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "1#")]
            get { return _changeSource; }
        }

        /// <summary>
        /// Gets the number of characters in the document.
        /// </summary>
        /// <value>An integer representing the overall length of the document in characters.</value>
        public int Length
        {
            get { return _length; }
        }

        /// <summary>
        /// Gets the next version in the snapshot chain.
        /// </summary>
        /// <value>An instance of <see cref="TextDocumentVersion"/> or null if there is no next version.</value>
        public TextDocumentVersion NextVersion
        {
            get { return _nextVersion; }
        }

        /// <summary>
        /// Gets the version number.
        /// </summary>
        /// <value>An integer identifying the version.</value>
        public int VersionNumber
        {
            get { return _versionNumber; }
        }

        internal TextDocumentSnapshot Snapshot
        {
            get { return _snapshot; }
        }
        #endregion Properties

        #region Methods

        #region Internal Methods
        internal void InitializeSnapshot(TextDocumentSnapshot snapshot)
        {
            _snapshot = snapshot;
        }

        /// <summary>
        /// Links this version to its successor and records the changes that lead to it. Each change
        /// is applied in list order, and EnumerateTextChanges walks the list backward to undo them.
        /// The list is wrapped, not copied, so later changes to the caller's list show through.
        /// </summary>
        internal void SetNextVersion(TextDocumentVersion nextVersion, TextChangeSource changeSource, IList<TextChange> changes)
        {
            _nextVersion = nextVersion;
            _changes = new ReadOnlyCollection<TextChange>(changes);
            _changeSource = changeSource;
        }
        #endregion Internal Methods

        #endregion Methods
    } // TextDocumentVersion
}
