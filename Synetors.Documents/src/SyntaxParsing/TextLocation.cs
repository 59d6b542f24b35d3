using System;

namespace Synetors.SyntaxParsing
{
    /// <summary>
    /// Represents a line and character position pair.
    /// </summary>
    public struct TextLocation : IEquatable<TextLocation>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TextLocation"/> structure.
        /// </summary>
        /// <param name="line">Zero-based line number.</param>
        /// <param name="character">Zero-based character position in the line.</param>
        public TextLocation(int line, int character)
        {
            if (line < 0)
            {
                throw new ArgumentOutOfRangeException("line");
            }
            if (character < 0)
            {
                throw new ArgumentOutOfRangeException("character");
            }
            
            this._line = line;
            this._character = character;
        }
        #endregion //Constructor	

        #region Member Variables

        private int _line;
        private int _character;

        #endregion //Member Variables

        #region Properties

        #region Public Properties

        #region Character

        /// <summary>
        /// Gets the zero-based character position in the line.
        /// </summary>
        public int Character { get { return this._character; } }
        #endregion //Character	
        
        #region Line

        /// <summary>
        /// Gets the zero-based line number.
        /// </summary>
        public int Line { get { return this._line; } }
        #endregion //Line	
        #endregion //Public Properties

        #endregion //Properties

        #region Base class overrides

        /// <summary>
        /// Returns the hash code for the instance.
        /// </summary>
        /// <returns>32-bit signed integer hash code</returns>
        public override int GetHashCode()
        {
            // XOR mixing gives swapped pairs the same hash, e.g. (1, 2) and (2, 1), and any
            // location whose line equals its character hashes to 0. Equality still compares both
            // fields.
            return _line.GetHashCode() ^ _character.GetHashCode();
        }

        /// <summary>
        /// Returns whether the specified object is an instance of <see cref="TextLocation"/> and whether 
        /// the current instance is equivalent to the <see cref="TextLocation"/>.
        /// </summary>
        /// <param name="obj">Object to test</param>
        /// <returns>True if the object is a <see cref="TextLocation"/> and the current instance and passed in
        /// object are equivalent.</returns>
        public override bool Equals(object obj)
        {
            // Null and boxed values of other types compare unequal rather than throwing.
            return (obj is TextLocation) && (this == (TextLocation)obj);
        }

        /// <summary>
        /// Returns whether two instances of the <see cref="TextLocation"/> are equal.
        /// </summary>
        /// <param name="location1">First location.</param>
        /// <param name="location2">Second location.</param>
        public static bool operator ==(TextLocation location1, TextLocation location2)
        {
            return location1._line == location2._line
                && location1._character == location2._character;
        }

        /// <summary>
        /// Returns whether two instances of the <see cref="TextLocation"/> are not equal.
        /// </summary>
        /// <param name="location1">First location.</param>
        /// <param name="location2">Second location.</param>
        public static bool operator !=(TextLocation location1, TextLocation location2)
        {
            return ! (location1 == location2);
        }

        /// <summary>
        /// Returns the text representation of the location.
        /// </summary>
        public override string ToString()
        {
            return string.Format("TextLocation Line = {0}; Character = {1}", this.Line, this.Character);
        }

        #endregion //Base class overrides

        #region Explicit Interface Implementation

        bool IEquatable<TextLocation>.Equals(TextLocation other)
        {
            return this == other;
        }
        #endregion //Explicit Interface Implementation
   }
}
