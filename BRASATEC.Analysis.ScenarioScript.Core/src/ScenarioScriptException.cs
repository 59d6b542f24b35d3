/*
 * An error raised while parsing or evaluating a scenario script, carrying start and stop positions
 * for the faulty text. These positions come either from a parse-tree context or from a single
 * column reported by an error listener.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using System;


namespace BRASATEC.Analysis.ScenarioScript.Core
{
  internal class ScenarioScriptException: Exception
  { public static readonly string NotExpressionTypeCheckResultTypeMessage = "A valid expression was expected.";
    public static readonly string NotExpressionListTypeCheckResultTypeMessage = "A valid expression list was expected.";
    public static readonly string TypeCheckResultIsEmptyMessage = "Not able to determine the data type of the expression.";

    public int StartLine { get; }

    public int StartColumn { get; }

    public int StopLine { get; }

    public int StopColumn { get; }

    /// <summary>
    /// The columns are ANTLR character offsets into the whole input, not columns within a line.
    /// Without a rule context, such as a null tree or a terminal node, all four positions are -1.
    /// </summary>
    public ScenarioScriptException(string message, IParseTree tree, Exception ex): base(message, ex)
    { if (tree is ParserRuleContext context)
      { this.StartLine = context.Start.Line;
        this.StartColumn = context.Start.StartIndex;
        this.StopLine = context.Stop.Line;
        this.StopColumn = context.Stop.StopIndex;
      }
      else
      { this.StartLine = -1;
        this.StartColumn = -1;
        this.StopLine = -1;
        this.StopColumn = -1;
      }
    }

    public ScenarioScriptException(string message, IParseTree tree): this(message, tree, null)
    {
    }

    public ScenarioScriptException(string message, int startcolumn): base(message)
    { this.StartLine = 1;
      this.StartColumn = startcolumn;
      this.StopLine = 1;
      this.StopColumn = startcolumn;
    }
  }
}
