/*
 * Evaluates a parsed scenario-script tree into a ScenarioScriptVisitorResult. Number literals
 * become single values, while ranges and functions expand into sorted value lists. AggregateResult
 * folds sibling results together by appending their value groups, so a list of expressions yields
 * one group per item in order. The locale controls number parsing. The value mappings supply the
 * known values that ranges fill in between their endpoints and that Deranged samples from. A
 * SolveForShare result may not be combined with any other result.
 */
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using BRASATEC.Extensions.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;


namespace BRASATEC.Analysis.ScenarioScript.Core
{
  internal class ScenarioScriptEvalVisitor: ScenarioScriptBaseVisitor<ScenarioScriptVisitorResult>
  { private readonly CultureInfo _locale = CultureInfo.InvariantCulture;
    /// <summary>
    /// These defaults are always overwritten in the constructor, which takes only the first
    /// character of each locale separator.
    /// </summary>
    private readonly char _listseparator = ',';
    private readonly char _decimalseparator = '.';

    /// <summary>
    /// The constructor copies the caller's dictionary, so later changes to it do not affect
    /// evaluation; a null mapping makes that copy throw ArgumentNullException.
    /// </summary>
    private readonly Dictionary<string, double> _valuemappings = new Dictionary<string, double>();

    public ScenarioScriptEvalVisitor(CultureInfo locale, IDictionary<string, double> valuemappings): base()
    { this._locale = locale;

      this._listseparator = this._locale.TextInfo.ListSeparator[0];
      this._decimalseparator = this._locale.NumberFormat.NumberDecimalSeparator[0];
      
      this._valuemappings = new Dictionary<string, double>(valuemappings);

      // When a locale uses ',' for both separators, the list separator becomes ';' so that text
      // like "1,5" can still be read as a single number.
      if (this._listseparator == ',' && this._decimalseparator == ',')
      { this._listseparator = ';';
      }
    }

    /// <summary>
    /// Represents the not-available token as a single value of double.Epsilon, the smallest
    /// positive double, which is distinct from zero.
    /// </summary>
    public override ScenarioScriptVisitorResult VisitNotAvailable([NotNull] ScenarioScriptParser.NotAvailableContext context)
    {
      return new ScenarioScriptVisitorResult() { Values = new double[][] { new double[] { double.Epsilon } } };
    }

    /// <summary>
    /// Parses the literal text with the visitor's locale; for example, "2.5" under the invariant
    /// culture gives 2.5.
    /// </summary>
    public override ScenarioScriptVisitorResult VisitNumberliteral([NotNull] ScenarioScriptParser.NumberliteralContext context)
    { return new ScenarioScriptVisitorResult() { Values = new double[][] { new double[] { Convert.ToDouble(context.GetText(), this._locale) } } };
    }

    /// <summary>
    /// Children 0 and 2 are the endpoints. Each must evaluate to exactly one value, or Single
    /// throws. Endpoints may come in either order. The result holds both endpoints plus every
    /// mapped value strictly between them, sorted and de-duplicated: 5 and 1 with mappings {2, 3,
    /// 9} gives [1, 2, 3, 5].
    /// </summary>
    public override ScenarioScriptVisitorResult VisitSimpleRangeExpression([NotNull] ScenarioScriptParser.SimpleRangeExpressionContext context)
    { ScenarioScriptVisitorResult start = this.Visit(context.GetChild(0));
      ScenarioScriptVisitorResult end = this.Visit(context.GetChild(2));

      double min = Math.Min(start.Values[0].Single(), end.Values[0].Single());
      double max = Math.Max(start.Values[0].Single(), end.Values[0].Single());

      var values = new SortedSet<double>() { min, max };

      foreach (KeyValuePair<string, double> valuemapping in this._valuemappings)
      { if (valuemapping.Value > min && valuemapping.Value < max)
        { values.Add(valuemapping.Value);
        }
      }

      return new ScenarioScriptVisitorResult() { Values = new double[][] { values.ToArray() } };
    }

    /// <summary>
    /// The name is lower-cased, so function names match case-insensitively. Child 1 is visited, and
    /// the number of value groups it returns is taken as the argument count; null Values counts as
    /// 0. Only the first value of each group is read.
    /// </summary>
    public override ScenarioScriptVisitorResult VisitFunctionExpression([NotNull] ScenarioScriptParser.FunctionExpressionContext context)
    { string functionname = ((ITerminalNode)context.GetChild(0)).Symbol.Text.ToLower();

      ScenarioScriptVisitorResult values = base.Visit(context.GetChild(1));

      int numberoffunctionargs = values.Values?.Count() ?? 0;

      switch (functionname)
      { case "range":
        { if (numberoffunctionargs <= 1)
          { throw new ScenarioScriptException("The Range function requires at least 2 arguments.", context);
          }

          break;
        }
        case "defaultvalue":
        { if (numberoffunctionargs != 1)
          { throw new ScenarioScriptException("The DefaultValue function requires exactly 1 argument.", context);
          }

          // Returns only a default and no values, so it can be merged with a range in an argument
          // list.
          return new ScenarioScriptVisitorResult() { DefaultValue = values.Values[0][0] };
        }
        case "percentrange":
        { if (numberoffunctionargs != 2)
          { throw new ScenarioScriptException("The PercentRange function requires exactly 2 arguments.", context);
          }

          // For a base of 200 and a percent of 10, the delta is 20, giving [180, 200, 220]. The
          // list is not sorted, so a negative percent gives a descending list.
          double basevalue = values.Values[0][0];
          double percentdelta = basevalue * (values.Values[1][0] / 100.0);

          var newvalues = new List<double>() { basevalue - percentdelta, basevalue, basevalue + percentdelta };

          return new ScenarioScriptVisitorResult() { Values = new double[][] { newvalues.ToArray() } };
        }
        case "solveforshare":
        { if (numberoffunctionargs != 1)
          { throw new ScenarioScriptException("The SolveForShare function requires exactly 1 argument.", context);
          }

          // Marks the result as a solver expression; AggregateResult refuses to merge such a
          // result with anything else.
          return new ScenarioScriptVisitorResult() { ExpressionType = ScenarioScriptExpressionResult.SolverExpressionType, Values = new double[][] { new double[] { values.Values[0][0] } } };
        }
        case "deranged":
        { if (numberoffunctionargs != 1)
          { throw new ScenarioScriptException("The Deranged function requires exactly 1 argument.", context);
          }

          // Draws the requested number of mapped values at random, with replacement. The sorted
          // set drops repeats, so the result can hold fewer values than requested. A fractional
          // count draws once for each integer below it: 2.5 gives three draws (i = 0, 1, 2).
          var uniquerandomvalues = new SortedSet<double>();

          var randomizer = new Random();
          var range = this._valuemappings.Values.ToArray();

          for (int i = 0; i < values.Values[0][0]; i ++)
          { uniquerandomvalues.Add(range[randomizer.Next(range.Count())]);
          }

          return new ScenarioScriptVisitorResult() { Values = new double[][] { uniquerandomvalues.ToArray() } };
        }
        default:
        { throw new ScenarioScriptException("The function '" + ((ITerminalNode)context.GetChild(0)).Symbol.Text + "' does not exist.", context);
        }
      }

      // The two-argument form requires start <= end and does not reorder them. It keeps mapped
      // values strictly between the endpoints: Range(1, 5) with mappings {2, 7} gives [1, 2, 5].
      // It marks the default as inferred without setting one.
      if (numberoffunctionargs == 2)
      { double rangestart = values.Values[0][0];
        double rangeend = values.Values[1][0];

        if (rangestart > rangeend)
        { throw new ScenarioScriptException("The Range function requires that the minimum is less than the maximum.", context);
        }

        var newvalues = new SortedSet<double>() { rangestart, rangeend };

        foreach (KeyValuePair<string, double> valuemapping in this._valuemappings)
        { if (valuemapping.Value > rangestart && valuemapping.Value < rangeend)
          { newvalues.Add(valuemapping.Value);
          }
        }

        return new ScenarioScriptVisitorResult() {  Values = new double[][] { newvalues.ToArray() }, IsInferredDefault = true };
      }

      // Unlike the two-argument form, the endpoints are reordered here. With three arguments, the
      // default is the smallest mapped value; Min throws on an empty mapping. Each step is rounded
      // to the largest precision among start, end and increment so that repeated additions do not
      // leave drift.
      if (numberoffunctionargs == 3 || numberoffunctionargs == 4)
      { double rangestart = Math.Min(values.Values[0][0], values.Values[1][0]);
        double rangeend = Math.Max(values.Values[0][0], values.Values[1][0]);

        double increment = values.Values[2][0];
        double defaultvalue = numberoffunctionargs == 3? this._valuemappings.Values.Min(): values.Values[3][0];

        int precision = new[] { rangestart.GetPrecision(), rangeend.GetPrecision(), increment.GetPrecision() }.Max();

        // This check must come before the loop, because a zero or negative step would never reach
        // the end.
        if (increment <= 0.0)
        { throw new ScenarioScriptException($"The Range function requires that the increment ({increment}) be greater than zero.", context);
        }

        // The end is always included even when the step misses it: Range(0, 10, 3) gives [0, 3, 6,
        // 9, 10].
        var newvalues = new SortedSet<double>() { rangestart, rangeend };

        for (double v = rangestart; v <= rangeend; v += increment)
        { newvalues.Add(Math.Round(v, precision));
        }

        return new ScenarioScriptVisitorResult() { Values = new double[][] { newvalues.ToArray() }, Increment = increment, DefaultValue = defaultvalue, IsInferredDefault = numberoffunctionargs == 3 };
      }
      
      // Zero or one argument already threw above, so only counts above four reach this line.
      throw new ScenarioScriptException("The Range function cannot have more than 4 arguments.", context);
    }

    /// <summary>
    /// Folds child results from left to right, and a null on either side returns the other. Value
    /// groups are concatenated in order. A later DefaultValue (with its IsInferredDefault flag) or
    /// Increment replaces an earlier one. A solver result throws when combined with any other
    /// non-null result, and no tree is passed, so the exception's positions are -1.
    /// </summary>
    protected override ScenarioScriptVisitorResult AggregateResult(ScenarioScriptVisitorResult aggregate, ScenarioScriptVisitorResult nextResult)
    { if (aggregate == null)
      { return nextResult;
      }

      if (nextResult == null)
      { return aggregate;
      }

      if (aggregate.ExpressionType == ScenarioScriptExpressionResult.SolverExpressionType || nextResult.ExpressionType == ScenarioScriptExpressionResult.SolverExpressionType)
      { throw new ScenarioScriptException("The SolveForShare function cannot be used with any other functions.", null);
      }

      var result = new ScenarioScriptVisitorResult();

      if (aggregate.Values != null)
      { result.Values = aggregate.Values.Copy();
      }

      if (aggregate.DefaultValue != null)
      { result.DefaultValue = aggregate.DefaultValue;
        result.IsInferredDefault = aggregate.IsInferredDefault;
      }

      if (aggregate.Increment != null)
      { result.Increment = aggregate.Increment;
      }

      if (nextResult.Values != null)
      { if (result.Values == null)
        { result.Values = nextResult.Values.Copy();
        }
        else
        { var newvalues = new List<double[]>();

          newvalues.AddRange(result.Values);
          newvalues.AddRange(nextResult.Values);

          result.Values = newvalues.ToArray();
        }
      }

      if (nextResult.DefaultValue != null)
      { result.DefaultValue = nextResult.DefaultValue;
        result.IsInferredDefault = nextResult.IsInferredDefault;
      }

      if (nextResult.Increment != null)
      { result.Increment = nextResult.Increment;
      }

      return result;
    }
  }
}
