/*
 * The mutable intermediate result passed between visitor methods. Values holds one array per
 * argument or list item, and ExpressionType defaults to range.
 */
using BRASATEC.Extensions.Core;


namespace BRASATEC.Analysis.ScenarioScript.Core
{
  internal class ScenarioScriptVisitorResult
  { public string ExpressionType { get; set; } = ScenarioScriptExpressionResult.RangeExpressionType;

    public double[][] Values { get; set; }
    public double? DefaultValue { get; set; }
    public bool IsInferredDefault { get; set; }
    public double? Increment { get; set; }
  }
}
