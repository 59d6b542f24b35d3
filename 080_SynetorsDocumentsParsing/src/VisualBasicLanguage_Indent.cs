/*
 * Decides where Visual Basic code indents and outdents by looking at keyword tokens, matched
 * case-insensitively. DoesTokenBeginIndentBlock and DoesTokenEndIndentBlock sort a terminal token
 * by its lowercased text, and many cases depend on the keyword just before it, which
 * GetPreviousTokenKeyword finds. That is how "End While" closes a block while a bare "While" opens
 * one. IsFirstRelatedStatementAfterSelect walks backward through tokens and calls both block tests
 * to decide whether a Case is the first one in its Select. GetOutdentLevel uses that result to
 * outdent an "End Select" by one or two levels.
 */
using System;

namespace Synetors.Documents.Parsing
{
    public sealed partial class VisualBasicLanguage
    {
        #region VBIndentProvider

        private partial class VBIndentProvider : IndentProvider
        {
            #region Constants

            // Keywords.
            private const string AddHandlerKeyword = "addhandler";
            /// <summary>
            /// The plain keywords are lowercase because the switches compare them against token
            /// text passed through ToLowerInvariant; a mixed-case constant there would never match.
            /// </summary>
            private const string CaseKeyword = "case";
            private const string CatchKeyword = "catch";
            private const string ClassKeyword = "class";
            private const string DoKeyword = "do";
            private const string ElseKeyword = "else";
            private const string ElseIfKeyword = "elseif";
            private const string EndKeyword = "end";
            private const string EnumKeyword = "enum";
            private const string EventKeyword = "event";
            private const string FinallyKeyword = "finally";
            private const string ForKeyword = "for";
            private const string FunctionKeyword = "function";
            private const string GetKeyword = "get";
            /// <summary>
            /// These two keep their mixed case because they are only compared through String.Equals
            /// with a case-insensitive comparison, never in the lowercase switches.
            /// </summary>
            private const string HashEndKeyword = "#End";
            private const string HashRegionKeyword = "#Region";
            private const string IfKeyword = "if";
            private const string InterfaceKeyword = "interface";
            private const string LoopKeyword = "loop";
            private const string ModuleKeyword = "module";
            private const string NamespaceKeyword = "namespace";
            private const string NextKeyword = "next";
            private const string OperatorKeyword = "operator";
            private const string PropertyKeyword = "property";
            private const string RaiseEventKeyword = "raiseevent";
            private const string RemoveHandlerKeyword = "removehandler";
            private const string SelectKeyword = "select";
            private const string SetKeyword = "set";
            private const string StructureKeyword = "structure";
            private const string SubKeyword = "sub";
            private const string SyncLockKeyword = "synclock";
            private const string TryKeyword = "try";
            private const string UsingKeyword = "using";
            private const string WendKeyword = "wend";
            private const string WhileKeyword = "while";
            private const string WithKeyword = "with";

            // Used for comparing case-insensitive keyword matches.
            private const
            StringComparison KeywordComparer = StringComparison.InvariantCultureIgnoreCase;

            #endregion

            #region Overrides
            /// <summary>
            /// Only terminal tokens can open a block; trivia, whitespace and newline tokens fall
            /// through to false.
            /// </summary>
            protected override bool DoesTokenBeginIndentBlock( Token token, SnapshotLineInfo line )
            {
                if ( LanguageElement.Terminal == token.TerminalSymbol.LanguageElement )
                {
                    string tokenText = token.Text;
                    string tokenKeyword = tokenText.ToLowerInvariant( );

                    switch ( tokenKeyword )
                    {
                        // "Select Case x" must not open a Case block of its own, so Case opens one
                        // only when the previous keyword is not Select.
                        case CaseKeyword:
                            return !String.Equals( SelectKeyword, GetPreviousTokenKeyword( token, line ), StringComparison.InvariantCultureIgnoreCase );
                        case CatchKeyword:
                        case DoKeyword:
                        case ElseKeyword:
                        case ElseIfKeyword:
                        case FinallyKeyword:
                        case ForKeyword:
                            return true;
                        // Property returns before the IsEndableKeyword check, so it never opens a
                        // block here; DoesTokenEndIndentBlock mirrors this, so it never closes one
                        // either.
                        case PropertyKeyword:
                            return false;
                        case EventKeyword:
                        case FunctionKeyword:
                        case SubKeyword:
                            // Inside an interface these declarations do not open a block;
                            // elsewhere they break out to the IsEndableKeyword check below.
                            if ( IsInsideInterfaceBlock( token, line ) )
                                return false;
                            break;
                        case WhileKeyword:
                            // A While after Do, End or Loop belongs to "Do While", "End While" or
                            // "Loop While" and does not open a block. For example, "Loop While x"
                            // gives the previous keyword "loop", so the result is false.
                            tokenKeyword = GetPreviousTokenKeyword( token, line ).ToLowerInvariant( );
                            if ( tokenKeyword == DoKeyword || tokenKeyword == EndKeyword || tokenKeyword == LoopKeyword )
                                return false;
                            return true;
                    }

                    // For any other keyword that IsEndableKeyword accepts, the word opens a block
                    // unless End comes just before it, where it closes one instead.
                    if ( IsEndableKeyword( tokenText ) )
                        return !String.Equals( EndKeyword, GetPreviousTokenKeyword( token, line ), StringComparison.InvariantCultureIgnoreCase );
                }

                return false;
            }

            /// <summary>
            /// Catch, Else, ElseIf and Finally return true here and in DoesTokenBeginIndentBlock,
            /// so each one closes the part before it and opens its own body.
            /// </summary>
            protected override bool DoesTokenEndIndentBlock( Token token, SnapshotLineInfo line )
            {
                if ( LanguageElement.Terminal == token.TerminalSymbol.LanguageElement )
                {
                    string tokenText = token.Text;
                    switch ( tokenText.ToLowerInvariant( ) )
                    {
                        // A Case closes the previous Case body unless it is the "Select Case"
                        // header, or the first Case after the Select, where there is no earlier
                        // body to close.
                        case CaseKeyword:
                            return
                                !String.Equals( SelectKeyword,
                                    GetPreviousTokenKeyword( token, line ),
                                    StringComparison.InvariantCultureIgnoreCase )
                                &&
                                !this.IsFirstRelatedStatementAfterSelect( token, line );
                        case CatchKeyword:
                        case ElseKeyword:
                        case ElseIfKeyword:
                        case FinallyKeyword:
                        case LoopKeyword:
                        case NextKeyword:
                        case WendKeyword:
                            return true;
                        case PropertyKeyword:
                            return false;
                        case EventKeyword:
                        case FunctionKeyword:
                        case SubKeyword:
                            if ( IsInsideInterfaceBlock( token, line ) )
                                return false;
                            break;
                        // While closes a block only as "End While"; Wend closes one in every
                        // position.
                        case WhileKeyword:
                            return String.Equals( EndKeyword,
                                GetPreviousTokenKeyword( token, line ),
                                StringComparison.InvariantCultureIgnoreCase );
                    }

                    if ( IsEndableKeyword( tokenText ) )
                        return
                            String.Equals( EndKeyword,
                                GetPreviousTokenKeyword( token, line ),
                                StringComparison.InvariantCultureIgnoreCase );
                }

                return false;
            }

            /// <summary>
            /// Every token outdents one level except an "End Select" whose Select already holds a
            /// Case body. There the Case indentation and the Select indentation both close, so it
            /// returns 2.
            /// </summary>
            protected override int GetOutdentLevel( Token token, SnapshotLineInfo line )
            {
                if ( LanguageElement.Terminal == token.TerminalSymbol.LanguageElement
                     && String.Equals( token.Text,
                            SelectKeyword,
                            StringComparison.InvariantCultureIgnoreCase )
                     && String.Equals( EndKeyword,
                            GetPreviousTokenKeyword( token, line ),
                            StringComparison.InvariantCultureIgnoreCase ) )
                {
                    int lineIndex = line.IndexOf( token );
                    if ( lineIndex >= 2 )
                    {
                        // The token two places before Select on the line is handed to the backward
                        // search. If that search reaches a Case that is the "Select Case" header,
                        // the Select is empty and one level is enough.
                        Token selectToPnt = line.GetTokenAtIndex( lineIndex - 2, true );
                        if ( !IsFirstRelatedStatementAfterSelect( selectToPnt, line ) )
                            return 2;
                    }
                }

                return 1;
            }

            protected override bool IsEndRegionTokenText( string text )
            {
                return String.Equals( text, HashEndKeyword, StringComparison.InvariantCultureIgnoreCase );
            }

            public override bool? IsSignificantForIndent( Token token )
            {
                // Null and false from the base pass through unchanged; only a true result is
                // narrowed, so newline tokens never count toward indentation.
                bool? isSignificant = base.IsSignificantForIndent( token );
                return isSignificant == true ? 
                    token.TerminalSymbol.LanguageElement != LanguageElement.NewLine :
                    isSignificant;
            }

            protected override bool IsRegionTokenText( string text )
            {
                return String.Equals( text, HashRegionKeyword, StringComparison.InvariantCultureIgnoreCase );
            }

            /// <summary>
            /// The base provider uses this prefix to spot directive tokens such as "#Region" and
            /// "#End".
            /// </summary>
            protected override char PreProcessorPrefix
            {
                get { return '#'; }
            }

            #endregion Overrides

            #region Private methods

            /// <summary>
            /// Returns the text of the nearest earlier terminal token, skipping whitespace and
            /// crossing at most one newline. Any other trivia, or the start of the document at
            /// offset zero, gives an empty string.
            /// </summary>
            private static string GetPreviousTokenKeyword( Token token, SnapshotLineInfo line )
            {
                int tokenOverallOffset = token.OverallOffset;
                if ( tokenOverallOffset > 0 )
                {
                    // Iterate backwards over the tokens from the specified token and return the text of the first terminal token
                    // that doesn't represent whitespace. Line continuations should be treated as whitespace.
                    bool isCarriageReturnFound = false;
                    foreach ( var currentToken in line.Snapshot.GetTokens( tokenOverallOffset - 1, null, true, true ) )
                    {
                        switch ( currentToken.TerminalSymbol.LanguageElement )
                        {
                            case LanguageElement.NewLine:
                                if ( isCarriageReturnFound ) return String.Empty; // Flow control.

                                isCarriageReturnFound = true;
                                break;
                            case LanguageElement.Trivia:
                                // Seen backward, a continuation "_" counts only after a newline,
                                // and it resets the flag so one more newline can be crossed. For
                                // "Loop _" followed by "While x" on the next line, the result for
                                // While is "Loop". A "_" with no newline after it, or any other
                                // trivia such as a comment, ends the search with an empty string.
                                if ( ( currentToken.TerminalSymbol as Symbol ).Name == "LineContinuationToken" )
                                {
                                    if ( isCarriageReturnFound ) isCarriageReturnFound = false; // Flow control.
                                    else return String.Empty;
                                }
                                else return String.Empty; // Flow control.
                                break;
                            case LanguageElement.Terminal:
                                return currentToken.Text; // Desired result.
                            case LanguageElement.Whitespace:
                                break;
                            default:
                                return String.Empty; // Flow control.
                        }
                    }
                }

                return String.Empty;
            }

            /// <summary>
            /// Scans backward over terminal tokens only. Reaching Select gives true and reaching
            /// End gives false. A Case gives true only when it is the "Select Case" header. Any
            /// other token that opens or closes a block gives false, as does running out of tokens.
            /// </summary>
            private bool IsFirstRelatedStatementAfterSelect( Token token, SnapshotLineInfo line )
            {
                int tokenOverallOffset = token.OverallOffset;
                if ( tokenOverallOffset > 0 )
                {
                    // '-1' will get us the previous character and include the current one, in case it happens to be
                    // a whitespace one.
                    foreach ( var currentToken in line.Snapshot.GetTokens( tokenOverallOffset - 1, null, true, true ) )
                    {
                        switch ( currentToken.TerminalSymbol.LanguageElement )
                        {
                            case LanguageElement.Terminal:
                                string tokenText = currentToken.Text.ToLowerInvariant( );
                                switch ( tokenText )
                                {
                                    case CaseKeyword:
                                        // The line handed in belongs to the starting token, so the
                                        // line of the found token is looked up before testing it.
                                        var prevLine = line.Snapshot.LineFromOffset( currentToken.OverallOffset + 1 );
                                        return String.Equals( SelectKeyword,
                                                   GetPreviousTokenKeyword( currentToken, prevLine ),
                                                   StringComparison.InvariantCultureIgnoreCase );

                                    case EndKeyword:
                                        return false; // If there is "End" then it belongs to a different block

                                    case SelectKeyword:
                                        return true; // We have reached the "Select"

                                    default:
                                        var currentLine = line.Snapshot.LineFromOffset( currentToken.OverallOffset + 1 );
                                        // Nested blocks such as an If between the Case and the
                                        // Select stop the search. Case is handled above, so this
                                        // call to DoesTokenEndIndentBlock never sends a Case back
                                        // into this method.
                                        if ( this.DoesTokenBeginIndentBlock( currentToken, currentLine ) ||
                                             this.DoesTokenEndIndentBlock( currentToken, currentLine ) )
                                        {
                                            return false; // Some other keyword, indenting or outdenting the code.
                                        }
                                        break;
                                }
                                break;
                            default:
                                // Looking for terminal tokens only.
                                break;
                        }
                    }
                }

                return false;
            }
            #endregion Private methods
        }
        #endregion VBIndentProvider
    }
}
