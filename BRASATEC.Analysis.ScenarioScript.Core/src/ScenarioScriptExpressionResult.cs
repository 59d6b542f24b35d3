/*
 * The public result of evaluating a scenario spec. It holds either an error message or the
 * expression type, an optional default and increment, and the values. A single value is exposed as
 * Value; anything else is kept as ValueGroups.
 */
using BRASATEC.Extensions.Core;
using System;
using System.Linq;


namespace BRASATEC.Analysis.ScenarioScript.Core
{
  public class ScenarioScriptExpressionResult
  { public const string RangeExpressionType = "RANGE";
    public const string SolverExpressionType = "SOLVE";

    public string ExpressionType { get; private set; } = ScenarioScriptExpressionResult.RangeExpressionType;

    public double? Default { get; private set; }

    public bool IsInferredDefault { get; private set; }

    public double? Increment { get; private set; }

    public double? Value { get; private set; }

    public double[][] ValueGroups { get; private set; }

    /// <summary>
    /// Flattens all groups into one distinct, ascending array: {{3, 1}, {1, 2}} gives [1, 2, 3]. It
    /// is null when ValueGroups is null.
    /// </summary>
    public double[] Values
    { get { return this.ValueGroups?.SelectMany(v => v).Distinct().OrderBy(x => x).ToArray(); }
    }

    public string Error { get; private set; }

    internal static ScenarioScriptExpressionResult Create(ScenarioScriptVisitorResult visitorresult)
    { var result = new ScenarioScriptExpressionResult() { ExpressionType = visitorresult.ExpressionType };

      if (visitorresult.DefaultValue != null)
      { result.Default = visitorresult.DefaultValue;
        result.IsInferredDefault = visitorresult.IsInferredDefault;
      }

      if (visitorresult.Increment != null)
      { result.Increment = visitorresult.Increment;
      }

      // Exactly one group holding exactly one value goes to Value, which leaves ValueGroups and
      // therefore Values null.
      if (visitorresult.Values != null)
      { if (visitorresult.Values.Count() == 1 && visitorresult.Values[0].Count() == 1)
        { result.Value = visitorresult.Values[0][0];
        }
        else
        { result.ValueGroups = visitorresult.Values;
        }
      }

      return result;
    }

    /// <summary>
    /// An error result keeps the default range type and has no values.
    /// </summary>
    internal static ScenarioScriptExpressionResult Create(string error)
    { return new ScenarioScriptExpressionResult() { Error = error };
    }
  }
}
