/*
 * Builds autocomplete hints for a formula as it is typed. It picks the helper signatures that
 * match the typed prefix. When exactly one matches, it splits that signature into the text before
 * the current argument, the argument itself and the rest, so a UI can emphasize the argument. The
 * argument position comes from ScenarioScriptExpressionEvaluator.ParseSyntaxHighlighting.
 */
using Antlr4.Runtime;
using BRASATEC.Extensions.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BRASATEC.Analysis.ScenarioScript.Core
{
  public static class ScenarioScriptSyntaxHighlighting
  { public static readonly string[] HelperTexts = new string[] { "=RANGE(start, end, [increment], [default])", "=DEFAULTVALUE(value)", "=SOLVEFORSHARE(value)", "=PERCENTRANGE(value, percent)" };

    public static readonly string NoMatchText = null;

    // returns [text up to the current argument, current argument, text after the current argument]
    public static string[] GetHelperHighlighting(IEnumerable<string> helpertexts, string typedtext, string nomatchtext, IDictionary<string, double> valuemappings, CultureInfo locale)
    { if (string.IsNullOrWhiteSpace(typedtext))
      { return new string[] { nomatchtext, null, null};
      }

      // Only the first character of the locale list separator is used to split the helper texts.
      char listseparator = locale.TextInfo.ListSeparator[0];
      string text = null;
      string currentvalue = null;
      string futurevalue = null;

      // A lone "=" lists every helper, one per line.
      if (typedtext == "=")
      { text = string.Join("\n", helpertexts);
      }
      else if (!typedtext.Contains("("))
      { var textresults = helpertexts.Where(t => t.StartsWith(typedtext, StringComparison.InvariantCultureIgnoreCase));

        if (textresults != null && textresults.Count() > 0)
        { text = string.Join("\n", textresults);
        }
        else
        { text = nomatchtext;
        }
      }
      else
      { if (typedtext.EndsWith("("))
        { if (typedtext.Count(c => c == '(') == 1)
          { var textresults = helpertexts.Where(t => t.StartsWith(typedtext, StringComparison.InvariantCultureIgnoreCase)).ToArray();

            if (textresults == null || textresults.Length == 0)
            { text = nomatchtext;
            }
            else if (textresults.Length > 1)
            { text = string.Join("\n", textresults);
            }
            else
            { string textresult = textresults.Single();

              int currentvaluestart = typedtext.Length;

              text = textresult.Substring(0, currentvaluestart);

              int currentvalueend = textresult.IndexOfAny(new char[] { listseparator, ')' }, currentvaluestart);

              currentvalue = textresult.Substring(currentvaluestart, currentvalueend - currentvaluestart);
              futurevalue = textresult.Substring(currentvalueend);
            }

            return new string[] { text, currentvalue, futurevalue };
          }
        }

        // The function name here includes the leading '=', because it is everything before the
        // first paren.
        int indexoffirstparen = typedtext.IndexOf('(');

        string functionname = typedtext.Substring(0, indexoffirstparen);

        int functionargumentindex = ScenarioScriptExpressionEvaluator.ParseSyntaxHighlighting(typedtext, valuemappings, locale);

        var tokenresults = helpertexts.Where(t => t.StartsWith(functionname, StringComparison.InvariantCultureIgnoreCase)).ToArray();

        if (tokenresults == null || tokenresults.Length == 0)
        { text = nomatchtext;
        }
        else if (tokenresults.Length > 1)
        { text = string.Join("\n", tokenresults);;
        }
        else
        { string tokenresult = tokenresults.Single();
          
          // The pieces are split at '(', separators and ')'. Piece 0 is the function name, so
          // argument n is piece n + 1.
          var tokenresultargs = tokenresult.Tokenize('(', listseparator, ')').AsArray();

          // With no argument position, or one beyond the signature's arguments, the whole
          // signature is shown without a highlight.
          if (functionargumentindex == - 1 || functionargumentindex + 1 >= tokenresultargs.Length)
          { text = tokenresult;
          }
          else
          { currentvalue = tokenresultargs[functionargumentindex + 1];

            int currentvaluestart = tokenresult.IndexOf(currentvalue);

            text = tokenresult.Substring(0, currentvaluestart);
            futurevalue = tokenresult.Substring(currentvaluestart + currentvalue.Length);
          }
        }
      }

      return new string[] { text, currentvalue, futurevalue };
    }
  }
}
