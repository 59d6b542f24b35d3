using Synetors.SyntaxParsing;
using System;
using System.Linq;

namespace Synetors.Documents
{
    /// <summary>
    /// Indent Provider for vb language.
    /// </summary>
    internal class VBIndentProvider : IndentProvider
    {
        #region Base class overrides

        #region DoesTokenBeginIndentBlock

        /// <summary>
        /// Returns true if the text associated with the specified token begins an indent block.
        /// </summary>
        /// <param name="token">Token to test.</param>
        /// <param name="line">The line the token is contained in.</param>
        /// <returns>True if the token begins an indent block; otherwise, false.</returns>
        /// <remarks>
        /// <para class="body">
        /// This method is used when calculating indent or outdent for a line in the document. The
        /// base implementation of <see cref="DoesTokenBeginIndentBlock"/> returns <b>true</b>
        /// if the token is one of the following.
        /// <ul>
        /// <li>LeftCurlyBrace</li>
        /// <li>LeftParen</li>
        /// <li>LeftBracket</li>
        /// </ul>
        /// </para>
        /// <para class="body">
        /// The following is an illustration of how the token text fits into the VB language.
        /// <code>
        /// Try
        ///     'do some stuff
        /// Finally
        ///     'cleanup
        /// End Try
        /// </code>
        /// In the example above, <b>Try</b> and <b>Finally</b> would return <b>true</b> from
        /// this method while <b>End</b> (and <b>Try</b> for that matter) would return
        /// <b>false</b>.
        /// </para>
        /// </remarks>
        protected override bool DoesTokenBeginIndentBlock(Token token, SnapshotLineInfo line)
        {
            // Only reserved keywords can start a block; identifiers, operators and brackets always
            // fall through to false, so the base brace and parenthesis rules do not apply to VB.
            switch (token.TerminalSymbol.LanguageElement)
            {
                case LanguageElement.ReservedKeyword:

                    // These are reserved keywords in our grammar so we didn't
                    // try to match them as identifiers below
                    switch (token.Text)
                    {
                        // A Case directly after Select is the "Select Case" header, which Select
                        // already indents for; every other Case starts the body of one case
                        // branch.
                        case "Case":
                            return GetPreviousTokenKeyword(token, line) != "Select";

                        // These are always indent block tokens
                        case "For":
                        // For and Do have no "End" form, so nothing before them needs checking.
                        case "Do":

                        // Else, ElseIf, Catch and Finally both end the previous block and begin a
                        // new one, so they also return true from DoesTokenEndIndentBlock.
                        case "Else":
                        case "ElseIf":

                        case "Catch":

                        case "Finally":
                            return true;

                        // While is not always a reserved keyword because it is
                        // an alias for Do
                        case "While":

                            // Exclude Do and the end if statements
                            switch (GetPreviousTokenKeyword(token, line))
                            {
                                // "Loop While", "Do While" and "End While" close or belong to a
                                // block that is already open, so only a While that starts its own
                                // statement indents.
                                case "Loop":
                                case "Do":
                                case "End":
                                    return false;
                            }
                            return true;

                        // Each of these keywords also forms a closing statement ("End If", "End
                        // Sub" and so on), so it opens a block only when the keyword before it is
                        // not End.
                        case "Try":
                        case "Namespace":
                        case "Class":
                        case "Structure":
                        case "If":
                        case "Select":
                        case "SyncLock":
                        case "With":
                        case "Get":
                        case "Set":
                        case "RaiseEvent":
                        case "AddHandler":
                        case "RemoveHandler":
                        case "Using":
                        case "Function":
                        case "Sub":
                        case "Enum":
                        case "Operator":
                        case "Interface":
                        case "Module":
                        case "Event":
                        case "Property":
                            // GetPreviousTokenKeyword returns an empty string at the start of a
                            // statement, so a keyword at the start of a line opens a block.
                            return GetPreviousTokenKeyword(token, line) != "End";
                            
                    }
                    break;
            }

            // Non-keyword tokens and unlisted keywords never begin a block.
            return false;
        }
        #endregion //DoesTokenBeginIndentBlock

        #region DoesTokenEndIndentBlock

        /// <summary>
        /// Returns true if the text associated with the specified token ends an indent block.
        /// </summary>
        /// <param name="token">Token to test.</param>
        /// <param name="line">The line the token is contained in.</param>
        /// <returns>True if the token ends an indent block; otherwise, false.</returns>
        /// <remarks>
        /// <para class="body">
        /// This method is used when calculating indent or outdent for a line in the document. The
        /// base implementation of <see cref="DoesTokenEndIndentBlock"/> always returns <b>false</b>.
        /// </para>
        /// <para class="body">
        /// The following is an illustration of how the token text fits into the VB language.
        /// <code>
        /// Try
        ///     'do some stuff
        /// Finally
        ///     'cleanup
        /// End Try
        /// </code>
        /// In the example above, <b>Finally</b> and the <b>Try</b> that follows <b>End</b> would
        /// return <b>true</b> from this method while the first <b>Try</b> would return
        /// <b>false</b>.
        /// </para>
        /// </remarks>
        protected override bool DoesTokenEndIndentBlock(Token token, SnapshotLineInfo line)
        {
            // Mirrors DoesTokenBeginIndentBlock: only reserved keywords can close a block.
            switch (token.TerminalSymbol.LanguageElement)
            {
                case LanguageElement.ReservedKeyword:

                    // These are reserved keywords in our grammar so we didn't
                    // try to match them as identifiers below
                    switch (token.Text)
                    {
                        // A Case that is not the "Select Case" header closes the previous case
                        // branch, unless it is the first Case after the header, where no branch is
                        // open yet.
                        case "Case":
                            if (GetPreviousTokenKeyword(token, line) != "Select")
                                return !IsFirstRelatedStatementAfterSelect(token, line);
                            return false;
                        // These are always indent block tokens

                        case "Next":
                        // Next and Loop have no "End" form and always close the For or Do block.
                        case "Loop":

                        case "Else":
                        case "ElseIf":

                        case "Catch":

                        case "Finally":
                            return true;

                        // While is not always a reserved keyword because it is
                        // an alias for Do
                        case "While":
                            // "End While" closes the block; a bare While or "Do While" does not.
                            return GetPreviousTokenKeyword(token, line) == "End";
                        // Wend is the older form of closing a While block.
                        case "Wend":
                            return true;

                        default:
                            // Any keyword that can follow End closes a block only when End is
                            // right before it, so a bare "If" or "Sub" never outdents here.
                            if (IsEndableKeyword(token.Text))
                                return GetPreviousTokenKeyword(token, line) == "End";
                            break;
                    }
                    break;
            }
            return false;
        }
        #endregion //DoesTokenEndIndentBlock

        #region EndRegionTokenText

        /// <summary>
        /// Returns the text for the 'end region' pre-processor directive.
        /// </summary>
        protected override string EndRegionTokenText
        {
            // Compared with directive text in VB's casing, "#Region" / "#End Region".
            get { return "#End"; }
        }
        #endregion //EndRegionTokenText

        #region GetOutdentLevel

        /// <summary>
        /// Returns the outdent level for the text associated with the specified token.
        /// </summary>
        /// <param name="token">Token to test.</param>
        /// <param name="line">The line the token is contained in.</param>
        /// <returns>The outdent level.</returns>
        /// <remarks>
        /// <para class="body">
        /// This method is used when calculating outdent for a line in the document and 
        /// <see cref="DoesTokenEndIndentBlock"/> returns true for the token. The base 
        /// implementation of <see cref="GetOutdentLevel"/> returns <b>1</b>.
        /// </para>
        /// <para class="body">
        /// The token passed to this method will always be the first token on the line.
        /// </para>
        /// <para class="note">
        /// VB examples are referenced in the topics for 
        /// <see cref="DoesTokenBeginIndentBlock"/> and <see cref="DoesTokenEndIndentBlock"/>.
        /// </para>
        /// </remarks>
        protected override int GetOutdentLevel(Token token, SnapshotLineInfo line)
        {
            // The default outdent is one level; only "End Select" can need two.
            switch (token.TerminalSymbol.LanguageElement)
            {
                case LanguageElement.ReservedKeyword:
                    // These are reserved keywords in our grammar so we didn't
                    // try to match them as identifiers below
                    if (token.Text == "Select")
                    {
                        // An "End Select" outdents past both the last case branch body and the
                        // Select body, giving two levels in total.
                        switch (GetPreviousTokenKeyword(token, line))
                        {
                            case "End":
                                {

                                    // Get the index of the select token so we can look before it
                                    int selectTokenIndex = line.IndexOf(token);

                                    // The token before select is 'End' so we should normally just outdent 1 level
                                    // but we need to check to see if the 'Case' statement preceeding the 'End' is
                                    // on the same line
                                    if (selectTokenIndex > 2)
                                    {
                                        // get the token two tokens back i.e. ignore the whitespace token in between
                                        var tokenBeforEnd = line.GetTokenAtIndex(selectTokenIndex - 2);

                                        // if it isn't a case statement then outdent
                                        if (!IsFirstRelatedStatementAfterSelect(tokenBeforEnd, line))
                                            return 2;
                                    }
                                }
                                // When Select is at index 2 or lower, End is the first significant
                                // token on the line and the single outdent applies.
                                break;
                        }
                    }
                    break;
            }

            // Every other closing token outdents by exactly one level.
            return 1;
        }
        #endregion //GetOutdentLevel

        #region PreProcessorPrefix

        /// <summary>
        /// Returns the prefix character to use for pre-processor directives.
        /// </summary>
        protected override char PreProcessorPrefix
        {
            // VB directives begin with '#', for example "#If" and "#Region".
            get { return '#'; }
        }
        #endregion //PreProcessorPrefix

        #region RegionTokenText

        /// <summary>
        /// Returns the text for the 'region' pre-processor directive.
        /// </summary>
        protected override string RegionTokenText
        {
            get { return "#Region"; }
        }
        #endregion //RegionTokenText

        #endregion // Base class overrides

        #region Private methods

        #region GetPreviousTokenKeyword

        // Changed method to use line continuation, whitespace tokens as well as just whitespace.
        //
        private static string GetPreviousTokenKeyword(Token token, SnapshotLineInfo line)
        {
            // At offset 0 there is no earlier text, so the method returns an empty string without
            // scanning.
            int tokenStartOffset = token.OverallOffset;
            if (tokenStartOffset > 0)
            {
                // Set after one NewLine is passed. A second NewLine, or a NewLine that follows no
                // continuation, means the previous statement is on another logical line.
                bool firstCR = false;
                // Scans backwards through the whole snapshot from the character just before the
                // token, so the search can cross into earlier lines.
                foreach (var t in line.Snapshot.GetTokens(tokenStartOffset - 1, null, true))
                {
                    switch (t.TerminalSymbol.LanguageElement)
                    {
                        case LanguageElement.NewLine:
                            // Two line breaks with no continuation between them: the token starts
                            // its statement.
                            if (firstCR)
                                return string.Empty;
                            firstCR = true;
                            break;

                        // Scanning backwards, a continuation comes right after the NewLine it
                        // joins, so it clears the flag. A continuation found with no NewLine first
                        // is not a line join, and the method gives up.
                        case LanguageElement.LineContinuation:
                            if (firstCR)
                                firstCR = false;
                            else
                                return string.Empty;
                            break;

                        case LanguageElement.Whitespace:
                            // Whitespace between keywords, as in "End   If", is skipped.
                            break;

                        // Only a keyword counts. Any identifier, literal or punctuation in between
                        // means the token is not directly preceded by a keyword.
                        case LanguageElement.ReservedKeyword:
                            return firstCR ? string.Empty : t.Text;

                        default:
                            return string.Empty;
                    }
                }
            }
            return string.Empty;
        }
        #endregion //GetPreviousTokenKeyword 

        #region IsFirstRelatedStatementAfterSelect

        /// <summary>
        /// Walks backwards to see whether this Case is the first branch of its Select. Nested
        /// blocks found first mean the Case follows other statements, so it is not the first.
        /// </summary>
        private bool IsFirstRelatedStatementAfterSelect(Token token, SnapshotLineInfo line)
        {
            var tokenStartOffset = token.OverallOffset;
            if (tokenStartOffset > 0)
            {
                foreach (var t in line.Snapshot.GetTokens(tokenStartOffset - 1, null, true))
                {
                    // All we need to check for is a previous select,
                    // end select, etc. Since we don't know the syntax
                    // we need to go fairly naive in our implementation
                    switch (t.TerminalSymbol.LanguageElement)
                    {
                        case LanguageElement.ReservedKeyword:

                            switch (t.Text)
                            {
                                case "Case":
                                    // An earlier Case is the first branch only when it is itself
                                    // the "Select Case" header; any real branch before this token
                                    // makes the result false. The line is looked up by offset + 1
                                    // so it is the line that holds that Case.
                                    return "Select" == GetPreviousTokenKeyword(t, line.Snapshot.LineFromOffset(t.OverallOffset + 1));

                                case "Select":
                                    // Reached the Select without an earlier Case in between, so
                                    // this Case is the first branch.
                                    return true;

                                case "End":
                                    // An End (for example from "End Select" of a nested block)
                                    // ends the search with false.
                                    return false;
                            }

                            // The presence of either of these indicates
                            // the 'Case' should not be outdented
                            var lineSpan = line.Snapshot.LineFromOffset(t.OverallOffset + 1);
                            // A keyword that opens or closes another block sits between the Select
                            // and this Case, so the Case is not the first branch after the header.
                            if (DoesTokenBeginIndentBlock(t, lineSpan) ||
                                DoesTokenEndIndentBlock(t, lineSpan))
                                return false;

                            break;
                    }
                }
            }
            // Reaching the start of the document without a Select also gives false, so such a Case
            // is treated as closing a branch.
            return false;
        }
        #endregion //IsFirstRelatedStatementAfterSelect        
        
        #region IsEndableKeyword

        /// <summary>
        /// The keywords that can follow End to close a block. This list must match the End check in
        /// DoesTokenBeginIndentBlock, or an "End X" will outdent without a matching indent.
        /// </summary>
        private static bool IsEndableKeyword(string keyword)
        {
            switch (keyword)
            {
                case "Event":
                case "RaiseEvent":
                case "AddHandler":
                case "RemoveHandler":
                case "Enum":
                case "Interface":
                case "Namespace":
                case "If":
                case "Module":
                case "Class":
                case "Structure":
                case "Sub":
                case "Function":
                case "Property":
                case "Operator":
                case "Get":
                case "Set":
                case "Select":
                case "Using":
                case "SyncLock":
                case "Try":
                case "While":
                case "With":
                    return true;
                default:
                    return false;
            }
        }
        #endregion //IsEndableKeyword

        #endregion // Private methods
    }

}
