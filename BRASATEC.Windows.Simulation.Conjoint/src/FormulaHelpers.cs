/*
 * Works out formula hints for typed text. It picks the helper signatures whose text starts with
 * what was typed and, when only one matches, splits it into three parts: the text before the
 * current parameter, the parameter itself, and the rest. A view can then highlight the middle
 * part. The current parameter's position comes from
 * ScenarioScriptExpressionEvaluator.ParseSyntaxHighlighting, and the argument separator comes from
 * the culture's list separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal static class FormulaHelpers
    {
        /// <summary>
        /// Each signature starts with '=' and the function name, because matching compares the
        /// whole typed text as a case-insensitive prefix.
        /// </summary>
        public static readonly string[] HelperTexts = { "=RANGE(start, end, [increment], [default])", "=DEFAULTVALUE(value)" };
        public static readonly string NoMatchText = null;

        /// <summary>
        /// Returns three strings: the text before the highlighted parameter (or a newline-joined
        /// list of matches, or nomatchtext), the highlighted parameter, and the text after it. The
        /// last two stay null unless exactly one signature matches and a parameter can be located.
        /// </summary>
        public static string[] GetHelperHighlighting(IEnumerable<string> helpertexts, string typedtext, string nomatchtext, IDictionary<string, double> valuemappings, CultureInfo locale)
        {
            if (string.IsNullOrWhiteSpace(typedtext))
            {
                return new string[] { nomatchtext, null, null }; //No text typed - return the no-match text
            }

            // Only the first character of the culture's list separator is used to end a parameter.
            char argSeparator = locale.TextInfo.ListSeparator[0];
            string preSelection = null;
            string selection = null;
            string nextPreSelection = null;

            if (typedtext == "=")
            {
                preSelection = String.Join("\n", helpertexts);
            }
            else if (typedtext.Contains("("))
            {
                // This branch handles text that ends with its only '('. Text with arguments
                // already typed, or with more than one '(', goes to the parameter branch below.
                if (typedtext.EndsWith("(") && typedtext.Count(c => c == '(') == 1)
                {
                    string[] possibleHelpers = helpertexts.Where(t => t.StartsWith(typedtext, StringComparison.InvariantCultureIgnoreCase)).ToArray();
                    if (possibleHelpers == null || possibleHelpers.Length == 0)
                    {
                        preSelection = nomatchtext;
                    }
                    else if (possibleHelpers.Length > 1)
                    {
                        preSelection = String.Join("\n", possibleHelpers);
                    }
                    else // only one match
                    {
                        string matchtext = possibleHelpers.Single();
                        // Example with a ',' separator: "=RANGE(" matches only the RANGE
                        // signature, afterbraceidx is 7 and the next ',' is at 12. The parts are
                        // "=RANGE(", "start" and ", end, [increment], [default])".
                        int afterbraceidx = typedtext.Length;
                        preSelection = matchtext.Substring(0, afterbraceidx);
                        int endparamidx = matchtext.IndexOfAny(new char[] { argSeparator, ')' }, afterbraceidx);
                        selection = matchtext.Substring(afterbraceidx, endparamidx - afterbraceidx);
                        nextPreSelection = matchtext.Substring(endparamidx);
                    }
                }
                else
                {
                    // Only the text before the first '(' is matched, so arguments already typed
                    // don't change which signature is found.
                    int openbraceindex = typedtext.IndexOf('(');
                    string functionname = typedtext.Substring(0, openbraceindex);
                    int selectedparamindex = ScenarioScriptExpressionEvaluator.ParseSyntaxHighlighting(typedtext, valuemappings, locale);

                    string[] possibleHelpers = helpertexts.Where(t => t.StartsWith(functionname, StringComparison.InvariantCultureIgnoreCase)).ToArray();
                    if (possibleHelpers == null || possibleHelpers.Length == 0)
                    {
                        preSelection = nomatchtext;
                    }
                    else if (possibleHelpers.Length > 1)
                    {
                        preSelection = String.Join("\n", possibleHelpers);
                    }
                    else
                    {
                        string matchtext = possibleHelpers.Single();
                        string[] tokens = matchtext.Tokenize('(', argSeparator, ')').AsArray();

                        // Tokens are read one past the parameter index, so parameter 0 maps to
                        // tokens[1]. An index of -1, or one past the last token, shows the whole
                        // signature with nothing highlighted.
                        if (selectedparamindex == -1 || selectedparamindex + 1 >= tokens.Length)
                        {
                            preSelection = matchtext;
                        }
                        else
                        {
                            selection = tokens[selectedparamindex + 1];
                            // IndexOf finds the first occurrence, so the split falls where the
                            // parameter text first appears in the signature.
                            int selectionindex = matchtext.IndexOf(selection);
                            preSelection = matchtext.Substring(0, selectionindex);
                            nextPreSelection = matchtext.Substring(selectionindex + selection.Length);
                        }
                    }
                }
            }
            else //Not about to type params, so just suggest functions like RANGE
            {
                string[] possibleHelpers = helpertexts.Where(t => t.StartsWith(typedtext, StringComparison.InvariantCultureIgnoreCase)).ToArray();
                if (possibleHelpers != null && possibleHelpers.Length > 0)
                {
                    preSelection = String.Join("\n", possibleHelpers);
                }
                else
                {
                    preSelection = nomatchtext;
                }
            }

            return new string[] { preSelection, selection, nextPreSelection };
        }
    }
}
