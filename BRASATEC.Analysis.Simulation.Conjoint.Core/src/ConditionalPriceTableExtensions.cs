/*
 * Extension methods for conditional price tables and the exercises that hold them. GetTupleMatches
 * filters a table's rows by the exercise's design constraints and an optional partial tuple, and
 * ReorderAttributes builds a copy whose key columns put the price attribute last. The three
 * exercise methods look up enabled price tables, checking ReadOnlyConditionalPriceInfo before
 * ConditionalPriceInfo.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Extensions.Core;
using System;
using System.Collections.Generic;
using BRASATEC.Extensions.Comparers;
using System.Linq;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	public static class ConditionalPriceTableExtensions
	{
		public static Dictionary<int[], (string, double)> GetTupleMatches(
			this ConditionalPriceTable table,
			IConjointExerciseSimulationInfo exercise,
			IList<int> partialtuple)
		{
			// Keys are the table's own arrays; with the default comparer an int[] key is found
			// only by that same instance.
			Dictionary<int[], (string, double)> m = new Dictionary<int[], (string, double)>();
			CPDesignConstraintsManager constraintsManager = CPDesignConstraintsManager.Create(exercise, table.ParticipatingAttributes);
			int priceAttIndex = table.ParticipatingAttributes.IndexOf(i => i == table.PriceAttribute);
			foreach (var attvalues in table.Keys)
			{
				if (constraintsManager.HideRow(attvalues))
				{
					continue;
				}
				// A null partial tuple matches every row. Otherwise -1 entries and the price
				// position act as wildcards and the rest must equal the row's level. Example:
				// price at index 2, partial [1, -1, 5] matches row [1, 3, 2].
				if (partialtuple != null)
				{
					bool found = true;
					for (int i = 0; i < partialtuple.Count && found; i++)
					{
						if (i != priceAttIndex && partialtuple[i] != -1 && partialtuple[i] != attvalues[i])
						{
							found = false;
						}
					}
					if (!found)
					{
						continue;
					}
				}
				// Rows whose price equals double.Epsilon or whose label is blank are left out.
				if (table[attvalues].Item2 != double.Epsilon &&
					!string.IsNullOrWhiteSpace(table[attvalues].Item1))
				{
					m[attvalues] = table[attvalues];
				}
			}
			return m;
		}

		public static ConditionalPriceTable ReorderAttributes(this ConditionalPriceTable table)
		{
			var attOrder   = table.ParticipatingAttributes;

			// Example: participating {9, 4, 7} with price 4 gives {7, 9, 4}, and row [1, 2, 3]
			// maps through {9:1, 4:2, 7:3} to [3, 1, 2].
			var attOrderLU = table.ParticipatingAttributes
				.Except(new int[] { table.PriceAttribute })
				.OrderBy(x => x)    // this is supposed to give us the original order
				.Concat(new int[] { table.PriceAttribute })   // price attribute should be last
				.ToArray();

			var rows = new List<KeyValuePair<int[], (string, double)>>();
			foreach (var row in table)
			{
				// Lookup from attribute to its level in this row, keyed by the old column order.
				Dictionary<int, int> dict = new Dictionary<int, int>();
				for (int i = 0; i < row.Key.Length; i++)
				{
					dict[attOrder[i]] = row.Key[i];
				}
				var newRow = new List<int>();
				foreach (var att in attOrderLU)
				{
					newRow.Add(dict[att]);
				}
				rows.Add(new KeyValuePair<int[], (string, double)>(
					newRow.ToArray(),
					row.Value));
			}

			var t = new ConditionalPriceTable()
			{
				Enabled             = table.Enabled,
				PriceAttribute      = table.PriceAttribute,
				ParticipatingAttributes = attOrderLU,
			};
			// Rows go into the new table in the order Int32ArrayComparer gives their new keys.
			var iac = new Int32ArrayComparer();
			foreach (var row in rows.OrderBy(kv => kv.Key, iac))
			{
				t[row.Key] = row.Value;
			}

			return t;
		}

        public static ConditionalPriceTable GetConditionalPriceTable(this IConjointExerciseSimulationInfo exercise, int attribute)
        {
            ConditionalPriceInfo conditionalPriceInfo = null;

            // The read-only set wins when both sets have the attribute enabled.
            if (exercise.ReadOnlyConditionalPriceInfo != null && 
                exercise.ReadOnlyConditionalPriceInfo.EnabledPriceAttributes.Contains(attribute))
            {
                conditionalPriceInfo = exercise.ReadOnlyConditionalPriceInfo;
            }
            else if (exercise.ConditionalPriceInfo != null &&
                exercise.ConditionalPriceInfo.EnabledPriceAttributes.Contains(attribute))
            {
                conditionalPriceInfo = exercise.ConditionalPriceInfo;
            }

            if (conditionalPriceInfo != null)
            {
                // The list can also hold disabled tables for the attribute, so the enabled one is
                // looked up.
                int tableIndex = conditionalPriceInfo.IndexOf(t => t.Enabled && t.PriceAttribute == attribute);
                return conditionalPriceInfo[tableIndex];
            }

            // Neither set has the attribute enabled.
            return null;
        }

		public static bool IsConditionalPriceAttribute(this IConjointExerciseSimulationInfo exercise, int attribute)
		{
			{
				// True when either set lists the attribute among its enabled price attributes.
				if (exercise.ReadOnlyConditionalPriceInfo != null && 
					exercise.ReadOnlyConditionalPriceInfo.EnabledPriceAttributes.Contains(attribute))
				{
					return true;
				}
				else if (exercise.ConditionalPriceInfo != null && 
					exercise.ConditionalPriceInfo.EnabledPriceAttributes.Contains(attribute))
				{
					return true;
				}

				return false;
			}
		}

        public static bool HasConditionalPriceTables(this IConjointExerciseSimulationInfo exercise)
        {
            // True as soon as either set has any enabled price attribute.
            if (exercise.ReadOnlyConditionalPriceInfo != null &&
                exercise.ReadOnlyConditionalPriceInfo.EnabledPriceAttributes.Any())
            {
                return true;
            }

            if (exercise.ConditionalPriceInfo != null &&
                exercise.ConditionalPriceInfo.EnabledPriceAttributes.Any())
            {
                return true;
            }

            return false;
        }
	}
}
