/*
 * Three immutable ITextChange records describe an edit as an offset plus the text removed and the
 * text added, with ChangeType telling which kind it is. Insert reports an empty OldText, Delete an
 * empty NewText, and Replace extends Insert to carry both strings.
 */
using System;

namespace Synetors.SyntaxParsing
{
    internal class TextChangeInsert : ITextChange
    {
        #region Members
        string _newText;
        int _offset;
        #endregion //Members
    
        #region Constructor

        internal TextChangeInsert(string newText, int offset)
        {
            this._newText = newText;
            _offset = offset;
        }
        #endregion 

        #region Public Properties


        #region NewText

        public string NewText
        {
            get {
                return this._newText;
            }
        }

        #endregion //NewText

        #region OldText

        /// <summary>
        /// Virtual so that TextChangeReplace can return the text it replaced; a plain insert
        /// removes nothing, so this is String.Empty rather than null.
        /// </summary>
        public virtual string OldText
        {
            get {
                return String.Empty;
            }
        }
        #endregion //OldText

        #region Offset

        public int Offset
        {
            get { return _offset; }
        }
        #endregion //Offset

        #region ChangeType

        public virtual TextChangeType ChangeType
        {
            get {
                return TextChangeType.Insert;
            }
        }
        #endregion //ChangeType
    
        #endregion //Public Properties
    }

    /// <summary>
    /// Because this derives from TextChangeInsert, a type test for TextChangeInsert also matches a
    /// replace, so check ChangeType to tell the two apart.
    /// </summary>
    internal class TextChangeReplace : TextChangeInsert
    {
        #region Members
        string _oldText;
        #endregion

        #region Constructor

        /// <summary>
        /// Arguments are stored unchecked, so a null text or negative offset is kept as passed. For
        /// example, replacing "ab" at offset 4 with "xyz" gives OldText "ab", NewText "xyz" and
        /// Offset 4.
        /// </summary>
        internal TextChangeReplace(string newText, string oldText, int offset)
            : base(newText, offset)
        {
            this._oldText = oldText;
        }
        #endregion //Constructor

        #region Public Properties


        #region OldText
        public override string OldText
        {
            get {
                return this._oldText;
            }
        }
        #endregion //OldText

        #region ChangeType

        public override TextChangeType ChangeType
        {
            get {
                return TextChangeType.Replace;
            }
        }
        #endregion //ChangeType

        #endregion //Public Properties
    }

    /// <summary>
    /// Implements ITextChange directly, so its members are not virtual and cannot be overridden the
    /// way TextChangeInsert's OldText and ChangeType are.
    /// </summary>
    internal class TextChangeDelete : ITextChange
    {
        #region Members
        string _oldText;
        int _offset;
        #endregion

        #region constructor
        internal TextChangeDelete(string oldText, int offset)
        {
            this._oldText = oldText;
            this._offset = offset;
        }
        #endregion

        #region Public Properties


        #region NewText
        public string NewText
        {
            get
            {
                // A deletion adds no text, so this is empty rather than null.
                return String.Empty;
            }
        }
        #endregion //NewText

        #region OldText

        public string OldText
        {
            get {
                return this._oldText;
            }
        }
        #endregion //OldText

        #region Offset

        public int Offset
        {
            get { return this._offset; }
        }
        #endregion //Offset

        #region ChangeType

        public TextChangeType ChangeType
        {
            get {
                return TextChangeType.Delete;
            }
        }
        #endregion //ChangeType

        #endregion //Public Properties
    }
}
