/*
 * Signals an unexpected token while the highlighting argument position is being tracked.
 */
using System;

namespace BRASATEC.Analysis.ScenarioScript.Core
{
  internal class SyntaxHighlightingException: Exception
  { public SyntaxHighlightingException(string message): base(message)
    {
    }
  }
}
