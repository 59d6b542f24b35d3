namespace Synetors.SyntaxParsing
{
    using Synetors.SyntaxParsing.Internal;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Utilities class
    /// </summary>
    internal class Utilities
    {

        #region CreateItemContainerTiers

        /// <summary>
        /// Groups source into container nodes, one tier at a time, until a tier has fewer than 2 *
        /// loadFactor nodes, and returns that top tier. depthCreated goes up by one for each tier
        /// built. loadFactor must be at least 2: at 1 each tier is as large as the one before and
        /// the recursion never ends, and at 0 the capacity division throws.
        /// </summary>
        internal static IList<N> CreateItemContainerTiers<N, W>( IThreadSafeArray<N, W> tree, IList<N> source, ref int depthCreated )
            where N : class, IThreadSafeArrayItem<N>
            where W : struct
        {
            int totalItems = source.Count;
            int loadFactor = tree.LoadFactor;

            // Load factor is the max per container node. If the number of items
            // we are passed is less than twice that, no need to go any further.
            //
            if ( totalItems < loadFactor * 2 )
                return source;

            // Keep track of the depth we've created.
            //
            depthCreated++;

            // Upper bound on the number of containers this tier can produce.
            List<N> containerNodes = new List<N>( 1 + totalItems / loadFactor );

            // NOTE: We will create a new list equivalent to the load factor and use it
            // repeatedly to build the container nodes.
            //
            List<N> childrenList = new List<N>( loadFactor );

            // Create a container node for every load factor number of nodes
            // that are passed.
            //
            int i = 0;
            // Example with loadFactor 4 and 10 items: the first container takes 4 items, the 6
            // left are fewer than 8, so the second container takes all 6. Every container holds
            // exactly loadFactor items except the last, which holds from loadFactor up to 2 *
            // loadFactor - 1.
            while ( i < totalItems )
            {
                // The default number of children we can have per container node.
                int cnt;

                // However, if the remainder number of nodes we have to process is less
                // than twice the number above, then we'll adjust this iteration's count
                // so that the next goes into the last container node. Creating a node with
                // a single item should not be necessary, so we want to avoid it!
                //
                if ( totalItems - i < loadFactor * 2 )
                    cnt = totalItems - i;
                else
                    cnt = loadFactor;

                // Clear out our list so it can be reused.
                //
                childrenList.Clear( );

                for ( int n = 0; n < cnt; n++ )
                {
                    childrenList.Add( source[i] );
                    i++;
                }

                // Every pass hands the same childrenList instance to CreateItemContainer, and the
                // next pass clears it.
                N containerNode = tree.CreateItemContainer( childrenList );

                containerNodes.Add( containerNode );
            }

            // Recurse on the new containers so another tier is built while they still number 2 *
            // loadFactor or more.
            return CreateItemContainerTiers<N, W>( tree, containerNodes, ref depthCreated );
        }

        #endregion //CreateItemContainerTiers

        #region GetSourceCode

        /// <summary>
        /// The resource name is scoped by Grammar's namespace, so the lookup is "&lt;Grammar
        /// namespace&gt;.CodeTemplates.&lt;filename&gt;". A missing resource gives a null stream,
        /// and StreamReader then throws ArgumentNullException.
        /// </summary>
        internal static string GetSourceCode( string filename )
        {
            string content = null;
            string name = string.Format( "CodeTemplates.{0}", filename );

            System.Reflection.Assembly assembly = typeof( Grammar ).Module.Assembly;

            using ( Stream stream = assembly.GetManifestResourceStream( typeof( Grammar ), name ) )
            {
                using ( StreamReader reader = new StreamReader( stream ) )
                {
                    content = reader.ReadToEnd( );
                }
            }

            return content;
        }

        #endregion //GetSourceCode

        #region Pad

        internal static string Pad( int num )
        {
            return Pad( num, '\t' );
        }
        /// <summary>
        /// num must be zero or more, because a negative size fails when the array is created. A num
        /// of 0 gives an empty string.
        /// </summary>
        internal static string Pad( int num, char padChar )
        {
            char[] padding = new char[num];
            for ( int i = 0; i < num; i++ )
            {
                padding[i] = padChar;
            }
            return new string( padding );
        }

        #endregion //Pad

        #region SingleQuote

        internal static string SingleQuote( string s )
        {
            return string.Format( "'{0}'", s );
        }

        #endregion //SingleQuote

        #region DoubleQuote

        internal static string DoubleQuote( string s )
        {
            return string.Format( "\"{0}\"", s );
        }

        #endregion //DoubleQuote

        #region Unquote

        /// <summary>
        /// Strips one quote from each end only when both ends carry it, so ("\"", "\"ab\"") gives
        /// ab. A value shorter than two quotes, such as a lone quote, comes back unchanged.
        /// </summary>
        internal static string Unquote( string quote, string value )
        {
            if ( string.IsNullOrEmpty( value ) )
                return value;

            if ( value.Length < ( quote.Length * 2 ) )
                return value;

            if ( !value.StartsWith( quote ) || !value.EndsWith( quote ) )
                return value;

            return value.Substring( quote.Length, value.Length - ( quote.Length * 2 ) );
        }

        #endregion //Unquote

        #region GetLineNumber

        /// <summary>Returns the count of lines represented by the specified input.</summary>
        /// <returns>The number of lines in the specified string.</returns>
        internal static int GetLineNumber( string s, string newLine, out int column )
        {
            // Returns the 1-based line number and the column just past the end of s. For example,
            // "ab\r\ncd" with "\r\n" gives line 2, column 3. Empty input gives line 1, column 1.
            column = 1;
            if ( string.IsNullOrEmpty( s ) )
                return 1;
            if ( string.IsNullOrEmpty( newLine ) )
                newLine = Environment.NewLine;
            int newLength = newLine.Length;
            // newLine is used as a regex pattern, so any regex metacharacters in it are
            // interpreted, not matched literally.
            Regex re = CreateRegexCompiled( newLine );
            Match match = re.Match( s );
            if ( !match.Success )
            {
                column = s.Length + 1;
                return 1;
            }
            int lineNumber = 1;
            Match lastMatch = match;
            while ( match.Success )
            {
                if ( match.Success )
                    lastMatch = match;
                lineNumber++;
                match = match.NextMatch( );
            }
            if ( lineNumber > 1 )
            {
                // s = something\r\n
                // match.Index = length of "something"
                // match.Lenth = 2 of \r\n
                // Length - (Index + Length) = 0
                int lastMatchEnd = lastMatch.Index + lastMatch.Length;
                column = s.Length - lastMatchEnd + 1;
            }

            return lineNumber;
        }

        #endregion //GetLineNumber

        #region GetNewLines
        /// <summary>
        /// Appends the start index of each regex match to list and keeps the entries already there.
        /// A null list or an empty s adds nothing.
        /// </summary>
        internal static void GetNewLines( string s, string newLine, Regex regex, ref List<int> list )
        {
            if ( list == null ||
                string.IsNullOrEmpty( s ) )
                return;
            if ( string.IsNullOrEmpty( newLine ) )
                newLine = Environment.NewLine;
            int newLength = newLine.Length;
            Match match = regex.Match( s );
            if ( !match.Success )
                return;

            while ( match.Success )
            {
                list.Add( match.Index );
                match = match.NextMatch( );
            }
        }
        #endregion //GetNewLines

        #region GetString
        internal static string GetString( string name )
        {
            return GetString( name, null );
        }
        internal static string GetString( string name, params object[] args )
        {
            return SR.GetString( name, args );
        }

        #endregion //GetString

        #region VerifyRegex

        /// <summary>
        /// The \G prefix anchors the pattern at the position where matching starts. The group keeps
        /// that anchor on every alternative, so "a|b" becomes "\G(a|b)" and not "\Ga|b". A value
        /// longer than two characters that already starts with \G is left as it is.
        /// </summary>
        internal static Regex VerifyRegex( string value, string exceptionMessage )
        {
            Regex re = null;
            try
            {
                if ( value.Length > 2 && value[0] == '\\' && value[1] == 'G' )
                {
                }
                else
                {
                    value = string.Format( "\\G({0})", value );
                }

                re = CreateRegexCompiled( value );
            }
            catch ( Exception ex )
            {
                // When exceptionMessage is null or empty, an invalid or null pattern returns null
                // instead of throwing.
                if ( !string.IsNullOrEmpty( exceptionMessage ) )
                    throw new Exception( exceptionMessage, ex );
            }
            return re;
        }

        /// <summary>
        /// Only ExactMatch, CaseInsensitiveMatch and PatternMatch count as a match.
        /// </summary>
        internal static bool ToBoolean( TerminalSymbolParseResult parseResult )
        {
            return parseResult != TerminalSymbolParseResult.NoMatch &&
                parseResult != TerminalSymbolParseResult.MatchWithoutBoundary;
        }

        internal static ParseResult ToParseResult( TerminalSymbolParseResult value )
        {
            switch ( value )
            {
                case TerminalSymbolParseResult.ExactMatch:
                case TerminalSymbolParseResult.CaseInsensitiveMatch:
                case TerminalSymbolParseResult.PatternMatch:
                    return ParseResult.Success;

                case TerminalSymbolParseResult.MatchWithoutBoundary:
                    return ParseResult.NoParseBoundary;

                case TerminalSymbolParseResult.NoMatch:
                    return ParseResult.Invalid;
                // Any value not listed above maps to Success.
                default:
                    return ParseResult.Success;
            }
        }

        #endregion //VerifyRegex

        #region VerifyPropertySet

        internal static void VerifyPropertySet( Grammar grammar, string propertyName )
        {
            // A null grammar passes this check, which throws only while a parse is running.
            if ( null != grammar && grammar.IsInParse )
            {
                throw new Exception( GetString( "Exception_ParseInProgress", propertyName ) );
            }
        }
        #endregion //VerifyPropertySet

        #region IsBalanced
        /// <summary>
        /// The threshold is max(ceil(log base loadFactor of totalItems, plus 1), 3) * 5, so it is
        /// never below 15. Example: 1000 items with loadFactor 10 gives max(4, 3) * 5 = 20, so a
        /// depth of 21 needs rebalancing. With 0 items the log is negative infinity and the floor
        /// of 15 applies. With loadFactor 1 the log is NaN, and the comparison is always false.
        /// </summary>
        internal static bool RequiresRebalancing( int depth, int totalItems, int loadFactor )
        {
            // The sub node count (items list count) would have to be ( 2 * load factor ) or greater for
            // a container node to be created. Container nodes can contain from one to load factor items.
            //
            // We will attempt to determine how many item levels we have to drill down to based on the
            // count of items and the load factor with Log. Based on that, we add a tiering tolerance.
            // This allows for the arbitrary creation of tiered container nodes (required for SourceSnapshots)
            // and noncontiguous additions/deletions after a rebalance.
            //
            return depth > Math.Max( Math.Ceiling( Math.Log( ( double )totalItems, loadFactor ) + 1 ), 3 ) * 5;
        }
        #endregion //IsBalanced

        internal static string Reverse( string s )
        {
            // Null and single-character strings are returned as the same instance.
            if ( s == null || s.Length < 2 )
                return s;
            char[] chars = new char[s.Length];

            for ( int i = 0, length = s.Length; i < length; i++ )
            {
                chars[i] = s[length - i - 1];
            }

            return new string( chars );
        }

        internal static RegexOptions RegexOptionsCompiled
        {
            get
            {
                return RegexOptions.Compiled;
            }
        }

        internal static Regex CreateRegexCompiled( string pattern )
        {
            return CreateRegexCompiled( pattern, RegexOptions.None );
        }

        /// <summary>
        /// Compiled is always added, whatever options the caller passes.
        /// </summary>
        internal static Regex CreateRegexCompiled( string pattern, RegexOptions options )
        {
            options |= RegexOptionsCompiled;
            return new Regex( pattern, options );
        }

        internal static void DebugFail( string message )
        {

        }

        //calling code ensures there are no Newlines in value
        public static string ParseToNextWhitespace( string value )
        {
            if ( string.IsNullOrEmpty( value ) )
            {
                return string.Empty;
            }

            int nEndOfLiteral = value.Length;
            Regex whitespaceRegex = new Regex( @"[ \t]+" );

            Match whitespaceMatch = whitespaceRegex.Match( value );
            while ( whitespaceMatch.Success )
            {
                if ( whitespaceMatch.Index == 0 )
                {
                    whitespaceMatch = whitespaceMatch.NextMatch( );
                    // whitespace at start of literal maps to string.empty
                }
                else
                {
                    nEndOfLiteral = whitespaceMatch.Index;
                    // we found the first whitespace after the start of literal
                    break;
                }
            }
            return value.Substring( 0, nEndOfLiteral );
        }
        /// <summary>
        /// Uses an invariant-culture comparison, and two nulls count as equal.
        /// </summary>
        public static bool EqualsIgnoreCase( string s1, string s2 )
        {
            return string.Equals( s1, s2, StringComparison.InvariantCultureIgnoreCase );
        }

        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise the lengths and every byte must
        /// match.
        /// </summary>
        public static bool Equals( byte[] b1, byte[] b2 )
        {
            if ( null == b1 && null == b2 )
                return true;
            if ( null == b1 || null == b2 )
                return false;

            if ( b1.Length != b2.Length )
                return false;

            for ( int i = 0, count = b1.Length; i < count; i++ )
            {
                if ( b1[i] != b2[i] )
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the specified input starts with the given value, comparing ignoring case.
        /// </summary>
        public static bool StartsWithIgnoreCase( string s, string value )
        {
            // Unlike String.StartsWith, an empty value returns false here.
            if ( string.IsNullOrEmpty( s ) || string.IsNullOrEmpty( value ) )
                return false;

            return s.StartsWith( value, StringComparison.InvariantCultureIgnoreCase );
        }

        #region ParseEnumIgnoreCase
        /// <summary>
        /// Parses the enum ignoring case
        /// </summary>
        public static object ParseEnumIgnoreCase( Type enumType, string value )
        {
            // Returns null for empty, unknown or otherwise unparseable text. Numeric text still
            // parses even when no member has that value.
            if ( string.IsNullOrEmpty( value ) )
                return null;
            try
            {
                return Enum.Parse( enumType, value, true );
            }
            catch
            {
                return null;
            }
        }
        #endregion //ParseEnumIgnoreCase

        #region NewLineSequenceToString
        /// <summary>
        /// Returns a string representation of the newline sequence.
        /// </summary>
        public static string NewLineSequenceToString( NewLineSequence newline )
        {
            // EnvironmentNewLine and CarriageReturnAndLineFeed both fall to the default and return
            // Environment.NewLine.
            switch ( newline )
            {
                case NewLineSequence.CarriageReturn:
                    return CR;
                case NewLineSequence.LineFeed:
                    return LF;
                default:
                    return System.Environment.NewLine;
            }
        }
        static string CR = "\r";
        static string LF = "\n";
        #endregion //NewLineSequenceToString

        #region AddPrunedNode
        public static void AddPrunedNode( ISyntaxNode addTo, ISyntaxNode prunedNode )
        {
            // The list is created on first use and always assigned back, so a newly created list
            // is stored on addTo.
            List<ISyntaxNode> prunedNodes = addTo.PrunedNodes;
            if ( null == prunedNodes )
                prunedNodes = new List<ISyntaxNode>( );
            prunedNodes.Add( prunedNode );
            addTo.PrunedNodes = prunedNodes;
        }
        #endregion //AddPrunedNode

        #region HasOnlyNewlines
        public static bool HasOnlyNewlines( Grammar grammar, string text )
        {
            if ( string.IsNullOrEmpty( text ) )
                return false;
            Regex regex = grammar.RegexNewline;
            Match match = regex.Match( text );
            if ( match.Success )
            {
                // Returns true only when one match starts at 0 and spans the whole text. Whether
                // several newlines in a row qualify depends on grammar.RegexNewline.
                if ( match.Index == 0 &&
                    match.Length == text.Length )
                {
                    return true;
                }
            }

            return false;
        }
        #endregion //HasOnlyNewlines

        #region DoesNameStartWithChar
        /// <summary>
        /// Determines whether the specified symbol has a name starting with the given character
        /// </summary>
        public static bool DoesNameStartWithChar( Symbol symbol, char value )
        {
            if ( null == symbol )
                return false;
            string name = symbol.Name;
            if ( string.IsNullOrEmpty( name ) )
                return false;

            // Compares only the first character, with case taken into account.
            return name[0].Equals( value );
        }
        #endregion //DoesNameStartWithChar



    }
}
