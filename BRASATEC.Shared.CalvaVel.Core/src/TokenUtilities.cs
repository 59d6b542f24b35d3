/*
 * Gathers the lexical rules the checker shares: recognizing operator, literal and keyword text;
 * classifying lexer token types by number; converting string, number and boolean literals into
 * .NET values; finding culture-dependent list and decimal separators; and small text clean-ups.
 * All lookup tables are built once in the static constructor and are only read afterwards.
 * Operator, literal and keyword comparisons go through StringComparer, so case never matters for
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Antlr4.Runtime;
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Core
{
    public static class TokenUtilities
    {
        private static readonly HashSet<string> NumberUnaryOperators;

        /// <summary>
        /// Maps operator text to its token. Both "!=" and "&lt;&gt;" map to NotEqual.
        /// </summary>
        private static IReadOnlyDictionary<string, OperatorToken> Operators { get; }
        
        private const string NotOperator = "NOT";
        private const string PlusOperator = "+";
        private const string MinusOperator = "-";
        private const string PowerOperator = "^";
        private const string MultOperator = "*";
        private const string DivisionOperator = "/";
        private const string ModOperator = "MOD";
        private const string ConcatOperator = "&";
        private const string AndOperator = "AND";
        private const string OrOperator = "OR";
        private const string LessThanOperator = "<";
        private const string GreaterThanOperator = ">";
        private const string LessThanEqualOperator = "<=";
        private const string GreaterThanEqualOperator = ">=";
        private const string EqualOperator = "=";
        private const string NotEqualOperator = "!=";
        private const string DiamondOperator = "<>";

        private static readonly HashSet<string> NumberBinaryOperators;
        private static readonly HashSet<string> BooleanBinaryOperators;

        private const string TrueLiteral = "TRUE";
        private const string FalseLiteral = "FALSE";

        private const string ElseKeyword = "else";

        private const string OpeningParenthesis = "(";
        private const string ClosingParenthesis = ")";
        private const string OpeningBrace = "{";
        private const string ClosingBrace = "}";
        private const string OpeningScriptTag = "[%";
        private const string ClosingScriptTag = "%]";

        private const string WindowsNewLine = "\r\n";
        private const string UnixNewLine = "\n";

        private const string EndOfFile = "<EOF>";

        /// <summary>
        /// Uses the invariant culture and ignores case, so "and", "And" and "AND" all match
        /// AndOperator.
        /// </summary>
        public static StringComparer StringComparer { get; } = StringComparer.InvariantCultureIgnoreCase;

        /// <summary>
        /// This has a public setter and is read on each call, so changing it alters every IndexOf
        /// search here, in FindAllOpeningScriptTags and in ScriptRegion's newline search, for all
        /// callers.
        /// </summary>
        public static StringComparison StringComparison { get; set; } = StringComparison.InvariantCultureIgnoreCase;

        private static readonly HashSet <int> PossibleStringContentTokenTypes;

        /// <summary>
        /// Indexed directly by token type. Several types share one name, as with the repeated
        /// keyword and arithmetic operator entries.
        /// </summary>
        private static readonly string[] TokenFriendlyNames;

        private static readonly HashSet<int> KeywordTokenTypes;

        private static readonly HashSet<int> OperatorTokenTypes;

        /// <summary>
        /// In this template, {0} takes the literal text and {1} takes NumberFillin or
        /// BooleanFillin.
        /// </summary>
        internal const string NotSupportedTypeFormat = "{0} is not a supported {1} literal.";
        internal const string NumberFillin = "number";
        internal const string BooleanFillin = "boolean";
        
        private const char VariableSeparator = '.';

        /// <summary>
        /// Static property initializers run before this body, so StringComparer is already set when
        /// the sets and the operator map that ignore case are built from it.
        /// </summary>
        static TokenUtilities()
        {
            NumberUnaryOperators = new HashSet<string>(StringComparer)
            {
                PlusOperator,
                MinusOperator,
            };
            NumberBinaryOperators = new HashSet<string>(StringComparer)
            {
                PowerOperator,
                ModOperator,
                DivisionOperator,
                MultOperator,
                PlusOperator,
                MinusOperator,
            };
            BooleanBinaryOperators = new HashSet<string>(StringComparer)
            {
                AndOperator,
                OrOperator,
            };
            Operators = new Dictionary<string, OperatorToken>(StringComparer)
            {
                { NotOperator, OperatorToken.Not },
                { PlusOperator, OperatorToken.Plus },
                { MinusOperator, OperatorToken.Minus },
                { PowerOperator, OperatorToken.Pow },
                { MultOperator, OperatorToken.Mult },
                { DivisionOperator, OperatorToken.Div },
                { ModOperator, OperatorToken.Mod },
                { ConcatOperator, OperatorToken.Concat },
                { AndOperator, OperatorToken.And },
                { OrOperator, OperatorToken.Or },
                { LessThanOperator, OperatorToken.LessThan },
                { GreaterThanOperator, OperatorToken.GreaterThan },
                { LessThanEqualOperator, OperatorToken.LessThanEqual },
                { GreaterThanEqualOperator, OperatorToken.GreaterThanEqual },
                { EqualOperator, OperatorToken.Equal },
                { NotEqualOperator, OperatorToken.NotEqual },
                { DiamondOperator, OperatorToken.NotEqual }
            };
            // Every type listed in KeywordTokenTypes below also appears in this set.
            PossibleStringContentTokenTypes = new HashSet<int>
            {
                12,
                14,
                13,
                27,
                24,
                25,
                26,
                22,
                33,
                21,
                36
            };
            KeywordTokenTypes = new HashSet<int>
            {
                24,
                25,
                26,
                22,
                33,
                21,
                36,
            };
            OperatorTokenTypes = new HashSet<int>
            {
                1,
                2,
                3,
                4,
                5,
                6,
                7,
                8,
                9,
                10,
                11,
            };
            TokenFriendlyNames = new[]
            {
                "Invalid Token Type",
                "Arithmetic Operator",
                "Arithmetic Operator",
                "Arithmetic Operator",
                "Arithmetic Operator",
                "Arithmetic Operator",
                "Arithmetic Operator",
                "Arithmetic Operator",
                "Arithmetic Operator",
                "Arithmetic Operator",
                "Arithmetic Operator",
                "Arithmetic Operator",
                "Number",
                "Boolean",
                "String",
                "Left Parenthesis",
                "Right Parenthesis",
                "Left Curly Brace",
                "Right Curly Brace",
                "List Separator",
                "Decimal Separator",
                "Keyword",
                "Keyword",
                "End Script Tag",
                "Keyword",
                "Keyword",
                "Keyword",
                "Symbol",
                "Comment",
                "New Line",
                "Whitespace",
                "Error Character",
                "Begin Script Tag",
                "Keyword",
                "Html",
                "Keyword",
                "Whitespace",
                "Perl",
            };
        }

        /// <summary>
        /// Plus and minus count as both binary and unary number operators, and MOD matches in any
        /// case.
        /// </summary>
        public static bool IsBinaryNumberOperator(string operatorText)
        {
            return NumberBinaryOperators.Contains(operatorText);
        }

        public static bool IsBinaryStringOperator(string operatorText)
        {
            return StringComparer.Compare(ConcatOperator, operatorText) == 0;
        }

        public static bool IsBinaryBooleanOperator(string operatorText)
        {
            return BooleanBinaryOperators.Contains(operatorText);
        }

        public static bool IsUnaryNumberOperator(string operatorText)
        {
            return NumberUnaryOperators.Contains(operatorText);
        }

        public static bool IsUnaryBooleanOperator(string operatorText)
        {
            // NOT is the only unary boolean operator, and it matches in any case.
            return StringComparer.Compare(NotOperator, operatorText) == 0;
        }

        public static OperatorToken ConvertToOperatorToken(string operatorText)
        {
            // Text that isn't recognized gives OperatorToken.Unknown instead of an exception.
            // Matching ignores case, so "mod" gives Mod.
            if (Operators.ContainsKey(operatorText))
            {
                return Operators[operatorText];
            }

            return OperatorToken.Unknown;
        }

        public static bool IsTrueLiteral(string booleanLiteral)
        {
            return StringComparer.Compare(TrueLiteral, booleanLiteral) == 0;
        }

        public static bool IsFalseLiteral(string booleanLiteral)
        {
            return StringComparer.Compare(FalseLiteral, booleanLiteral) == 0;
        }

        public static bool IsOnlyValidInIfStatements(string keyword)
        {
            return StringComparer.Compare(ElseKeyword, keyword) == 0;
        }

        public static int IndexOfOpeningParenthesis(string str)
        {
            // Uses the shared StringComparison, so this search follows any value assigned through
            // its setter.
            return str.IndexOf(OpeningParenthesis, StringComparison);
        }

        public static int IndexOfClosingParenthesis(string str)
        {
            return str.IndexOf(ClosingParenthesis, StringComparison);
        }

        public static int IndexOfOpeningBrace(string str)
        {
            return str.IndexOf(OpeningBrace, StringComparison);
        }

        public static bool EndsWithClosingParenthesis(string str)
        {
            // Reads the last character, so the string must not be empty.
            return StringComparer.Compare(str[str.Length - 1].ToString(), ClosingParenthesis) == 0;
        }

        public static bool IsEndOfStatement(IToken token)
        {
            // -1 is ANTLR's end-of-file token type, so running out of input also ends a statement.
            return token.Type == 29 ||
                   token.Type == -1 ||
                   token.Type == 18;
        }

        public static bool IsErrorCharacter(IToken token)
        {
            return token.Type == 31;
        }

        public static bool IsPossibleStringContent(IToken token)
        {
            // A null token is treated as type -1, which is in none of the sets, so the result is
            // false. IsKeyword and IsOperatorToken behave the same way.
            return PossibleStringContentTokenTypes.Contains(token?.Type ?? -1);
        }

        public static string GetTokenFriendlyName(IToken token)
        {
            // A null token maps to index 0, the first entry. End of file (-1) returns "<EOF>"
            // without an array lookup.
            int type = token?.Type ?? 0;
            return type == -1 ? EndOfFile : TokenFriendlyNames[type];
        }

        public static bool IsKeyword(IToken token)
        {
            return KeywordTokenTypes.Contains(token?.Type ?? -1);
        }
        
        public static bool IsOperatorToken(IToken token)
        {
            return OperatorTokenTypes.Contains(token?.Type ?? -1);
        }

        /// <summary>
        /// Trace for the literal "a""b\c", quotes included: stripping gives a""b\c, doubling
        /// backslashes gives a""b\\c, and converting the doubled quote gives a\"b\\c. Backslashes
        /// must be doubled first, or the backslash added before each quote would be doubled too.
        /// The literal must have at least two characters.
        /// </summary>
        public static string ConvertStringLiteralToCSharpString(string stringLiteral)
        {
            stringLiteral = stringLiteral.Remove(0, 1); // remove first "
            stringLiteral = stringLiteral.Remove(stringLiteral.Length - 1, 1); // remove last "
            stringLiteral = stringLiteral.Replace(@"\", @"\\");
            stringLiteral = stringLiteral.Replace(@"""""", @"\"""); // convert "" to \"
            return stringLiteral;
        }

        /// <summary>
        /// The lexer lets only the script locale's decimal separator into a number literal, so any
        /// character that is not a digit is read as the decimal point, whatever the current culture.
        /// </summary>
        public static double ConvertNumberLiteral(string literalText)
        {
            // For example, "3,5" becomes "3.5" and parses as 3.5. "1,2,3" becomes "1.2.3", fails
            // to parse and raises ArgumentException.
            if (double.TryParse(new string(literalText.Select(c => char.IsDigit(c) ? c : '.').ToArray()), NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
            {
                return result;
            }
            throw new ArgumentException(string.Format(NotSupportedTypeFormat, literalText, NumberFillin));
        }

        public static bool ConvertBooleanLiteral(string literalText)
        {
            // Both checks ignore case, so "true" and "False" convert, and any other text throws.
            if (IsTrueLiteral(literalText))
            {
                return true;
            }
            if (IsFalseLiteral(literalText))
            {
                return false;
            }
            throw new ArgumentException(string.Format(NotSupportedTypeFormat, literalText, BooleanFillin));
        }

        public static bool EndsWithListSeparator(string str, CultureInfo cultureInfo)
        {
            // Takes only the last character, so an empty string throws. Which separator counts
            // depends on the culture passed in.
            return IsListSeparator(str[str.Length - 1].ToString(), cultureInfo);
        }

        public static (char, char) GetCultureDependentSeparators(CultureInfo locale)
        {
            // Only the first character of each culture string is used.
            char listSeparator = locale.TextInfo.ListSeparator[0];
            char decimalSeparator = locale.NumberFormat.NumberDecimalSeparator[0];
            // Keeps the two separators distinct: when both are commas, the list separator becomes
            // ';', giving (';', ','). The invariant culture keeps (',', '.').
            if (listSeparator == ',' && decimalSeparator == ',')
            {
                listSeparator = ';';
            }

            return (listSeparator, decimalSeparator);
        }

        public static bool IsListSeparator(string str, CultureInfo cultureInfo)
        {
            // The separators are recomputed on every call, so the comma rule applies here too.
            char listSeparator = GetCultureDependentSeparators(cultureInfo).Item1;
            return StringComparer.Compare(listSeparator.ToString(), str) == 0;
        }

        public static bool IsDecimalSeparator(string str, CultureInfo cultureInfo)
        {
            char decimalSeparator = GetCultureDependentSeparators(cultureInfo).Item2;
            return StringComparer.Compare(decimalSeparator.ToString(), str) == 0;
        }

        public static string[] SplitSymbol(string symbolText)
        {
            // Splits dotted names, so "a.b.c" gives three parts and a name without a dot gives one
            // part.
            return symbolText.Split(VariableSeparator);
        }

        public static string ReplaceSlantedQuotes(string text)
        {
            // Replaces curly double quotes with a straight " and curly single quotes with a
            // straight '.
            return text.Replace("“", "\"").Replace("”", "\"")
                .Replace("‘", "'").Replace("’", "'");
        }

        public static string CleanUnverifiedNewLines(string text)
        {
            // Trimming comes first, then every carriage return is removed, so "\r\n" line ends
            // become "\n" and lone "\r" characters vanish.
            return text.Trim().Replace("\r", "");
        }

        public static IEnumerable<int> FindAllOpeningScriptTags(string text)
        {
            // A lazy iterator: nothing is searched until the caller enumerates. Each search starts
            // just past the previous tag, so "[%a%][%b%]" yields 0 and then 5.
            for (int index = 0;; index = index + OpeningScriptTag.Length)
            {
                index = text.IndexOf(OpeningScriptTag, index, StringComparison);
                if (index == -1)
                {
                    break;
                }
                yield return index;
            }
        }
    }
}
