/*
 * Public entry point that turns a scenario spec string into a ScenarioScriptExpressionResult.
 * Evaluate first replaces label names with numbers, then parses with ANTLR under the custom error
 * listeners, and then evaluates with ScenarioScriptEvalVisitor. Any exception is turned into an
 * error result, and some known ANTLR messages are rewritten into plainer ones.
 * ParseSyntaxHighlighting only lexes: it walks a small state machine over the tokens to find which
 * Range or DefaultValue argument is being typed, for ScenarioScriptSyntaxHighlighting.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using BRASATEC.Extensions.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;


namespace BRASATEC.Analysis.ScenarioScript.Core
{
  public static class ScenarioScriptExpressionEvaluator
  { private static IParseTree Parse(string spec, IDictionary<string, double> valuemappings, CultureInfo locale)
    { if (valuemappings != null)
      { var gids = new Dictionary<string, string>();
        var gidvalues = new Dictionary<string, double>();

        foreach (string key in valuemappings.Keys)
        { string gid = Guid.NewGuid().ToString();
          
          gids[key] = gid;
          gidvalues[gid] = valuemappings[key];
        }

        foreach (string key in gids.Keys.OrderByDescending(k => k.Count()))
        { spec = spec.ReplaceWord(key, gids[key], locale, '=', '-', '(', ')');
        }

        spec = spec.Replace("\"", "");

        foreach (string key in gidvalues.Keys)
        { spec = spec.ReplaceWord(key, gidvalues[key].ToString(locale), locale, '=', '-', '(', ')');
        }
      }

      var lexer = new ScenarioScriptLexer(new AntlrInputStream(spec), locale);

      var parser = new ScenarioScriptParser(new CommonTokenStream(lexer));

      // Removing the default listeners sends parser errors only to errorlistener. The lexer
      // listener is added on top of the lexer's defaults and throws at once, which aborts spec().
      parser.RemoveErrorListeners();

      var errorlistener = new ScenarioScriptErrorListener();
      parser.AddErrorListener(errorlistener);

      var lexerrorlistener = new ScenarioScriptLexerErrorListener();
      lexer.AddErrorListener(lexerrorlistener);

      var parsertreeroot = parser.spec();

      // ANTLR recovers and keeps parsing after an error, so this check runs after spec() finishes
      // and reports only the last error recorded.
      if (errorlistener.DidParseError)
      { throw new ScenarioScriptException(errorlistener.ErrorMessage, errorlistener.ErrorCharacterIndex);
      }

      return parsertreeroot;
    }

    /// <summary>
    /// Never throws: any failure from parsing, the visitor or the constructor is returned as a
    /// result with Error set.
    /// </summary>
    public static ScenarioScriptExpressionResult Evaluate(string spec, IDictionary<string, double> valuemappings, CultureInfo locale)
    { try
      { var tree = ScenarioScriptExpressionEvaluator.Parse(spec, valuemappings, locale);

        return ScenarioScriptExpressionResult.Create(new ScenarioScriptEvalVisitor(locale, valuemappings).Visit(tree));
      }
      catch (Exception ex)
      { string error = ex.Message;

        if (error == "missing {IntegerLiteral, FloatingPointLiteral} at ')'")
        { error = $"The formula '{spec}' has a blank value as an argument.";
        }

        // Chooses a message by how the spec begins. A function name without a leading '=' gets one
        // message; a spec with '=' but an unusable argument gets another. Comma or dash problems
        // suggest a complex range that lacks '='.
        if (error.StartsWith("extraneous input") || error.StartsWith("mismatched input") || error.StartsWith("no viable"))
        { if ((spec.ToLower().StartsWith("range") || spec.ToLower().StartsWith("defaultvalue")))
          { error = $"'{spec}' could not be recognized.  Function names must be preceded by '='.";
          }
          else if (spec.ToLower().StartsWith("=range") || spec.ToLower().StartsWith("=defaultvalue"))
          { error = $"The formula '{spec}' has an invalid value as an argument.";
          }
          else if (error.StartsWith("mismatched input ','") || error.StartsWith("extraneous input '-' expecting {<EOF>, ListSeparator}"))
          { error = "'" + spec + "' could not be recognized.  Complex search ranges must be preceded by '='.";
          }
          else
          { error = "'" + spec + "' could not be recognized as a label, value or function.  Function names must be preceded by '='.";
          }
        }
        
        if (error == "missing ')' at '<EOF>'")
        { error = $"The formula '{spec}' has a missing closing paren.";
        }
        
        return ScenarioScriptExpressionResult.Create(error);
      }
    }

    /// <summary>
    /// Returns the zero-based index of the argument being typed inside =Range(...) or
    /// =DefaultValue(...). For any other input it returns -1, including outside a call, after the
    /// closing paren, or on an unexpected token. Under the invariant culture, "=range(1,2" yields
    /// tokens =, range, (, 1, ",", 2 and returns 1.
    /// </summary>
    public static int ParseSyntaxHighlighting(string spec, IDictionary<string, double> valuemappings, CultureInfo locale)
    { if (valuemappings != null)
      { foreach (string key in valuemappings.Keys)
        { spec = spec.ReplaceWord(key, valuemappings[key].ToString(locale), locale, '=', '-', '(', ')');
        }

        spec = spec.Replace("\"", "");
      }

      string listseparator = locale.TextInfo.ListSeparator;
      string decimalseparator = locale.NumberFormat.NumberDecimalSeparator;

      // The same ',' to ';' swap as the visitor, so the separator token compares correctly.
      if (listseparator == "," && decimalseparator == ",")
      { listseparator = ";";
      }

      var tokenstream = new CommonTokenStream(new ScenarioScriptLexer(new AntlrInputStream(spec), locale));

      tokenstream.Fill();

      var tokens = new List<string>();

      // Tokens are lower-cased, which makes function names case-insensitive and turns the
      // end-of-file token text into "<eof>".
      for (int i = 0; i < tokenstream.Size; i ++)
      { tokens.Add(tokenstream.Get(i).Text.ToLower());
      }

      int functionargumentindex = -1;

      string state = "notinfunction";

      try
      { for (int t = 0; t < tokens.Count(); t ++)
        { string token = tokens[t].Trim();

          if (string.IsNullOrWhiteSpace(token))
          { continue;
          }

          if (state == "notinfunction" && token == "=")
          { state = "functionstart";
          }
          else if (state == "functionstart" && token == "range")
          { state = "rangefunctionstart";
          }
          else if (state == "rangefunctionstart" && token == "(")
          { state = "rangefunctionstartparen";
            // The first '(' moves the index from -1 to 0, the first argument.
            functionargumentindex ++;
          }
          else if (state == "rangefunctionstartparen" && token.IsNumber(locale, false))
          { state = "rangefunctionargument";
          }
          else if (state == "rangefunctionargument" && token == listseparator)
          { state = "rangefunctionargumentseparator";
            functionargumentindex ++;
          }
          else if (state == "rangefunctionargumentseparator" && token.IsNumber(locale, false))
          { state = "rangefunctionargument";
          }
          else if (state == "rangefunctionargument" && token == ")")
          { state = "rangefunctionend";
            functionargumentindex = -1;
          }
          else if (state == "rangefunctionend")
          { state = "notinfunction";
          }
          else if (state == "functionstart" && token == "defaultvalue")
          { state = "defaultvaluefunctionstart";
          }
          else if (state == "defaultvaluefunctionstart" && token == "(")
          { state = "defaultvaluefunctionstartparen";
            functionargumentindex ++;
          }
          else if (state == "defaultvaluefunctionstartparen" && token.IsNumber(locale, false))
          { state = "defaultvaluefunctionargument";
          }
          else if (state == "defaultvaluefunctionargument" && token == ")")
          { state = "defaultvaluefunctionend";
            functionargumentindex = -1;
          }
          else if (state == "defaultvaluefunctionend")
          { state = "notinfunction";
          }
          else if (token != "<eof>")
          { throw new SyntaxHighlightingException("invalid input");
          }
        }
      }
      catch(Exception ex)
      { System.Diagnostics.Trace.WriteLine(ex.Message);

        functionargumentindex = -1;
      }

      return functionargumentindex;
    }
  }
}
