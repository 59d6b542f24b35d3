/*
 * Records where a stretch of script lies, as 1-based line and column numbers taken from lexer
 * tokens, and turns them into character offsets in the script text. Every constructor leads to the
 * token-pair constructor, which reads the positions and then rejects a start that comes after the
 * stop. ConvertToRange finds every newline separator in the script, then measures each line and
 * column from the separator that ends the previous line.
 */
using System;
using System.Collections.Generic;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Core
{
    public class ScriptRegion
    {
        public ScriptRegion(IToken start, IToken stop)
        {
            // With no stop token all four positions stay at -1, which is how (null, null) builds
            // an empty region.
            if (stop != null)
            {
                StartLine = start.Line;
                // Token columns count from 0, so the start is shifted to 1-based, and the stop
                // column becomes the 1-based position of the stop token's last character. For
                // example, a token at column 4 with text "abc" gives start column 5 and stop
                // column 7.
                StartColumn = start.Column + 1;
                StopLine = stop.Line;
                StopColumn = stop.Column + stop.Text.Length;
            }
            CheckStartStop();
        }

        public ScriptRegion(IToken token)
            : this(token, token)
        {
        }

        public ScriptRegion(ParserRuleContext context)
            : this(context.Start, context.Stop)
        {
        }

        public int StartLine { get; } = -1;

        public int StartColumn { get; } = -1;

        public int StopLine { get; } = -1;

        public int StopColumn { get; } = -1;

        public ScriptRange ConvertToRange(string script, string newLine)
        {
            var newLineIndexes = AllIndexesOf(script, newLine);
            int start = LineColumnToIndex(newLineIndexes, newLine.Length, StartLine, StartColumn, nameof(StartLine));
            int stop = LineColumnToIndex(newLineIndexes, newLine.Length, StopLine, StopColumn, nameof(StopLine));
            return new ScriptRange(start, stop);
        }

        private void CheckStartStop()
        {
            if ((StartLine > StopLine) || ((StartLine == StopLine) && (StartColumn > StopColumn)))
            {
                throw new IndexOutOfRangeException("Start is after Stop.");
            }
        }

        private List<int> AllIndexesOf(string value, string searchFor)
        {
            var indexes = new List<int>();
            int index = 0;
            int padding = 0;
            while (true)
            {
                index = value.IndexOf(searchFor, index + padding, TokenUtilities.StringComparison);
                padding = searchFor.Length;
                if (index == -1)
                {
                    return indexes;
                }
                indexes.Add(index);
            }
        }

        /// <summary>
        /// With line 3 and matches at 5 and 12 with a two-character separator, the line starts at
        /// 14, giving 14 - 1 + column.
        /// </summary>
        private int LineColumnToIndex(List<int> newLineIndexes, int newLineLength, int line, int column, string complaintProperty)
        {
            if (newLineIndexes.Count < line - 1)
            {
                throw new ArgumentException("The script has fewer lines than " + complaintProperty + ".");
            }
            int indexOfStartOfLine = line > 1 ? newLineIndexes[line - 2] + newLineLength : 0;
            int startOfLineAdjusted = indexOfStartOfLine - 1;
            return startOfLineAdjusted + column;
        }
    }
}
