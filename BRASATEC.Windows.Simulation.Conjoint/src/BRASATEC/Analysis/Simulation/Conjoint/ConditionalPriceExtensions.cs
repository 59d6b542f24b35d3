/*
 * Static extension methods that let callers read, add, remove and toggle conditional price tables,
 * holdout tasks and pricing tables by list index, handing values back through out and ref arrays
 * and building new entries from parallel arrays. The missing-levels flag is not stored on the
 * table but kept beside it, keyed by the table object. The remaining helpers convert an exercise
 * with ToSimulationInfo before passing the call on to the engine.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// The table calls the simulator makes on the engine's conditional prices (005), holdout
    /// tasks and pricing tables, by table index.
    /// </summary>
    public static class ConditionalPriceExtensions
    {
        /// <summary>
        /// Keyed by object identity, so the flag follows the table itself: removing a table by
        /// index never shifts flags onto its neighbours, and an entry is dropped once its table is
        /// collected.
        /// </summary>
        private static readonly ConditionalWeakTable<ConditionalPriceTable, StrongBox<bool>> missingsincluded =
            new ConditionalWeakTable<ConditionalPriceTable, StrongBox<bool>>();

        public static void GetTable(this IList<ConditionalPriceTable> info, int table, out int priceattribute, out int[] participatingattributes,
            out int[][] tuples, out double[] values, out string[] labels)
        {
            var t = info[table];
            priceattribute = t.PriceAttribute;
            participatingattributes = t.ParticipatingAttributes;
            // The key order fixes the row order; values and labels are read in that same order, so
            // entry i of tuples, values and labels all describe one row.
            tuples = t.Keys.ToArray();
            values = tuples.Select(k => t[k].value).ToArray();
            labels = tuples.Select(k => t[k].label).ToArray();
        }

        /// <summary>
        /// Appends a table; it starts enabled.
        /// </summary>
        public static void AddTable(this IList<ConditionalPriceTable> info, int priceattribute, int[] participatingattributes, int[][] tuples, double[] values, string[] labels)
        {
            // The constructor takes labels before values, the reverse of this method's own
            // parameter order.
            info.Add(new ConditionalPriceTable(priceattribute, participatingattributes, tuples, labels, values) { Enabled = true });
        }

        public static void RemoveTable(this IList<ConditionalPriceTable> info, int table)
        {
            info.RemoveAt(table);
        }

        public static bool IsTableEnabled(this IList<ConditionalPriceTable> info, int table)
        {
            return info[table].Enabled;
        }

        public static void SetTableEnabled(this IList<ConditionalPriceTable> info, int table, bool enabled)
        {
            info[table].Enabled = enabled;
        }

        /// <summary>
        /// Whether the table lists rows for missing (N/A) levels; kept beside the table while
        /// the program runs.
        /// </summary>
        public static bool IsMissingsIncluded(this IList<ConditionalPriceTable> info, int table)
        {
            // A table whose flag was never set has no box and reads as false.
            return missingsincluded.TryGetValue(info[table], out var box) && box.Value;
        }

        public static void SetMissingsIncluded(this IList<ConditionalPriceTable> info, int table, bool included)
        {
            // The first set creates the box; later sets overwrite its value.
            missingsincluded.GetOrCreateValue(info[table]).Value = included;
        }

        /// <summary>
        /// The rows of a table that agree with the partial tuple (-1 matches any level; the
        /// price attribute's position is not compared) and have a price and a label.
        /// </summary>
        public static void GetTupleMatches(this IList<ConditionalPriceTable> info, int table, int[] partialtuple,
            ref int[][] indices, ref double[] values, ref string[] labels)
        {
            var t = info[table];
            // IndexOf gives -1 when the price attribute is not among the participating attributes,
            // and then no position is skipped in the comparison below.
            int priceposition = System.Array.IndexOf(t.ParticipatingAttributes, t.PriceAttribute);
            // Example: with the price attribute at position 2, partial tuple {2,-1,0} matches key
            // {2,5,7}, because position 1 is a wildcard and position 2 is not compared. Matching
            // rows are then dropped when their value equals double.Epsilon or their label is
            // blank.
            var matches = t.Keys.Where(k => partialtuple.Select((level, i) => i == priceposition || level == -1 || level == k[i]).All(x => x))
                .Where(k => t[k].value != double.Epsilon && !string.IsNullOrWhiteSpace(t[k].label)).ToArray();
            // The caller's ref arrays are replaced with new arrays, not filled in, so arrays the
            // caller passed in stay as they were.
            indices = matches;
            values = matches.Select(k => t[k].value).ToArray();
            labels = matches.Select(k => t[k].label).ToArray();
        }

        public static int[] ToConditionalTuple(ScenarioOption option, int priceAttribute, IConjointExerciseInfo exercise, CultureInfo locale)
        {
            return option.ToConditionalTuple(priceAttribute, exercise.ToSimulationInfo(), locale);
        }

        public static void GetTask(this IList<HoldoutTask> tasks, int task, ref string label, ref bool include, ref string[][] concepts, ref double[] shares,
            ref bool includenone, ref double noneshare)
        {
            var t = tasks[task];
            label = t.Label;
            include = t.Include;
            concepts = t.Concepts;
            shares = t.Shares;
            includenone = t.IncludeNone;
            noneshare = t.NoneShare;
        }

        public static void AddTask(this IList<HoldoutTask> tasks, string label, bool include, string[][] concepts, double[] shares, bool includenone, double noneshare)
        {
            tasks.Add(new HoldoutTask { Label = label, Include = include, Concepts = concepts, Shares = shares, IncludeNone = includenone, NoneShare = noneshare });
        }

        public static PricingTable GetTable(this IList<PricingTable> info, int table)
        {
            return info[table];
        }

        /// <summary>
        /// Adds a pricing table over the participating attributes for the price attribute.
        /// </summary>
        public static PricingTable AddTable(this PricingInfo info, string label, int[] participatingattributes, int priceattribute, IAttributeInfo attinfo)
        {
            // The attribute info is converted to an attribute table before the pricing table is
            // built.
            var table = new PricingTable(label, participatingattributes, priceattribute, ExerciseSimulationInfo.ToAttributeTable(attinfo));
            info.Add(table);
            return table;
        }

        /// <summary>
        /// Prices a product at an expected share (the formulas' reserved share value).
        /// </summary>
        public static Dictionary<string, double[]> EvaluatePriceCheck(this IPricingEvaluator evaluator, double[] product, double share, double marketsize,
            IConjointExerciseInfo exercise, CultureInfo locale)
        {
            // The share travels as the single entry of a new dictionary, under the key
            // Reserved_Share_Value.
            return evaluator.EvaluatePriceCheck(product, new Dictionary<string, double> { { "Reserved_Share_Value", share } }, marketsize, exercise.ToSimulationInfo(), locale);
        }
    }
}
