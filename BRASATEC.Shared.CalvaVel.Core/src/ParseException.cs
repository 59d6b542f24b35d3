/*
 * Builds the exception raised for a lexer or parser error. The message and the script region both
 * come from the offending token, or from the rule context when there is no token or the token is
 * end of file. CreateMessage chooses between an end-of-script message, an invalid-character
 * message and an unexpected-token message. When the token's text is found within ",.;", it appends
 * the locale's separators.
 */
using System;
using System.Globalization;
using Antlr4.Runtime;
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Core
{
    /// <summary>
    /// A character the lexer does not know, or a token the parser did not expect; the region is the
    /// offending token's.
    /// </summary>
    public class ParseException : CalvaVelException
    {
        internal const string InvalidCharacterFormat = "'{0}' is not a valid character.";
        /// <summary>
        /// The arguments are used in reverse order, so the friendly name comes first: a token named
        /// Identifier with text x reads "Unexpected identifier 'x'."
        /// </summary>
        internal const string UnexpectedTokenFormat = "Unexpected {1} '{0}'.";
        internal const string UnexpectedEndMessage = "The script ended unexpectedly.";
        /// <summary>
        /// Starts with a space because it is only ever appended to one of the messages above.
        /// </summary>
        internal const string SeparatorsFormat = " The list separator is '{0}' and the decimal separator is '{1}'.";

        public ParseException(IToken offendingToken, CultureInfo locale, ParserRuleContext context, Exception innerException)
            : base(CreateMessage(offendingToken, locale, context), innerException)
        {
            // An end-of-file token is treated like a missing one, so the region falls back to the
            // context, matching the end message CreateMessage gives in the same cases.
            if (offendingToken != null && offendingToken.Type != TokenConstants.Eof)
            {
                Region = new ScriptRegion(offendingToken);
            }
            else
            {
                Region = context != null ? new ScriptRegion(context) : new ScriptRegion(null, null);
            }
        }

        private static string CreateMessage(IToken offendingToken, CultureInfo locale, ParserRuleContext context)
        {
            // Same test as the constructor, so message and region always describe the same case.
            if (offendingToken == null || offendingToken.Type == TokenConstants.Eof)
            {
                return UnexpectedEndMessage;
            }

            string message = TokenUtilities.IsErrorCharacter(offendingToken)
                ? string.Format(InvalidCharacterFormat, offendingToken.Text)
                : string.Format(UnexpectedTokenFormat, offendingToken.Text, TokenUtilities.GetTokenFriendlyName(offendingToken).ToLowerInvariant());

            // A separator of another locale is the usual cause, so the script's own ones are named.
            if (",.;".Contains(offendingToken.Text))
            {
                // Item1 fills the list-separator slot and Item2 the decimal-separator slot of
                // SeparatorsFormat.
                var separators = TokenUtilities.GetCultureDependentSeparators(locale);
                message += string.Format(SeparatorsFormat, separators.Item1, separators.Item2);
            }

            return message;
        }
    }
}
