using System;
using System.Linq;
using System.Text;

namespace Synetors.Windows.Ime
{
    /// <summary>
    /// Describes an IME conversion clause and its display characteristics.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The ImeClauseInfo class contains the text and style of an IME conversion clause. An array
    /// of ImeClauseInfo objects are used to produce an XamEditor adornment that displays an
    /// IME conversion exactly as the configured IME instructs.
    /// </para>
    /// </remarks>
    internal class ImeClauseInfo
    {
        /// <summary>
        /// Offset and Length are stored as given and never checked against ClauseText or each
        /// other, so callers must keep them within the composition string.
        /// </summary>
        private string _clauseText;
        private ImeClauseAdornmentStyle _adornmentStyle;
        private Int32 _offset;
        private Int32 _length;

        /// <summary>
        /// Instantiates a new instance of the ImeClauseInfo class.
        /// </summary>
        /// <param name="clauseText">The text of the clause.</param>
        /// <param name="textStyle">The style used for the clause adornment.</param>
        /// <param name="offset">Index of the first character in the clause relative to the entire composition string.</param>
        /// <param name="length">Number of characters that the clause represents.</param>
        public ImeClauseInfo( string clauseText 
                            , ImeClauseAdornmentStyle textStyle
                            , int offset
                            , int length )
        {
            _clauseText = clauseText;
            _adornmentStyle = textStyle;
            _offset = offset;
            _length = length;
        }

        #region Overrides
        
        /// <summary>
        /// Returns a text representation of the instance's value.
        /// </summary>
        /// <returns>A text representation of the instance's value.</returns>
        public override string ToString()
        {
            // The result only shows the text and style; Offset and Length are left out. For
            // example, text "abc" with a style named Underline gives: Text: 'abc', Style:
            // 'Underline'.
            StringBuilder sb = new StringBuilder();
            sb.Append("Text: '");
            sb.Append( this.ClauseText );
            sb.Append( "', Style: '" );
            // Enum.GetName returns null for a value with no defined name, and appending null adds
            // nothing, so the quotes are left empty.
            sb.Append( Enum.GetName( typeof( ImeClauseAdornmentStyle ), this.AdornmentStyle ) );
            sb.Append( "'" );

            return sb.ToString();
        }

        #endregion // Overrides

        #region Public Properties

        /// <summary>
        /// Returns the adornment style for the clause.
        /// </summary>
        public ImeClauseAdornmentStyle AdornmentStyle
        {
            get { return _adornmentStyle; }
        }

        /// <summary>
        /// Returns the text of the clause to display.
        /// </summary>
        public string ClauseText
        {
            get { return _clauseText; }
        }

        /// <summary>
        /// Returns the length of the clause.
        /// </summary>
        public Int32 Length
        {
            get { return _length; }
        }

        /// <summary>
        /// Returns the offset of the clause.
        /// </summary>
        public Int32 Offset
        {
            get { return _offset; }
        }

        #endregion // Public Properties

        #region Internal Methods

        /// <summary>
        /// Converts an array of ImeClauseInfo's to it's text representation.
        /// </summary>
        /// <param name="clauseInfos"></param>
        /// <returns></returns>
        internal static string ArrayToString( ImeClauseInfo[] clauseInfos )
        {
            // A null array gives an empty string; an empty array also gives an empty string,
            // because the loop never runs.
            if (clauseInfos == null)
                return string.Empty;

            StringBuilder result = new StringBuilder();
            for (Int32 i = 0; i < clauseInfos.Length; i++)
            {
                // A null element would throw here, so every entry in the array must be non-null.
                ImeClauseInfo ci = clauseInfos[i];
                result.Append( "[" );
                result.Append( i );
                result.Append( "] '" );
                result.Append( ci.ToString() );
                result.Append( "'" );

                // The separator goes only between entries. For two clauses the output is "[0]
                // '...', [1] '...'" with no trailing comma.
                if (i < clauseInfos.Length - 1)
                    result.Append( ", " );
            }

            return result.ToString();
        }

        #endregion // Internal Methods
    }
}
