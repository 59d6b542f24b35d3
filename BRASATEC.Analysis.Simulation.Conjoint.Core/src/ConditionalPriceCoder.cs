/*
 * Turns conditional price tables into prices for simulated products. The constructor copies each
 * enabled table from the given ConditionalPriceInfo sets into a TupleTable, stored per price
 * attribute. PriceAttributes orders those attributes so that any whose table uses another price
 * attribute comes after it. GetPriceValue codes the other participating values to level numbers,
 * gathers the matching rows' prices and maps the price level through them onto the price
 * attribute's level values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Shared.SpecializedCollections;
using BRASATEC.Extensions.Core;
using BRASATEC.Extensions.Comparers;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.VariableCoding.Core;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	internal class ConditionalPriceCoder
	{
		public bool HasInfo { get { return _priceAttributes.Count > 0; } }

		public IEnumerable<int> PriceAttributes
		{
			get
			{
				// Orders in passes, each taking the attributes whose participating attributes,
				// apart from themselves, are no longer waiting. Example: if 5 uses {2, 5} and 2
				// uses {2, 3}, the first pass takes 2 and the second 5.
				Dictionary<int, int[]> htDependents = new Dictionary<int, int[]>();
				foreach (var iPriceAttribute in _priceAttributes)
				{
					htDependents[iPriceAttribute] = GetParticipatingAttributes(iPriceAttribute);
				}

				var lstUnordered = htDependents.Keys.ToList();
				var lstOrdered = new List<int>();
				var lstToAdd = new List<int>();

				while (lstUnordered.Count > 0)
				{
					lstToAdd.Clear();

					foreach (var priceatt in lstUnordered)
					{
						if (!htDependents[priceatt].Any(x => x != priceatt && lstUnordered.Contains(x)))
						{
							lstToAdd.Add(priceatt);
						}
					}

					// A pass that takes nothing means each remaining attribute waits on another
					// one.
					if (lstToAdd.Count == 0)
					{
						throw new Exception("There is a cycle in the conditional variables.");
					}

					lstOrdered.AddRange(lstToAdd);
					lstUnordered.RemoveAll(v => lstToAdd.Contains(v));
				}

				return lstOrdered.ToArray();
			}
		}

		private readonly IAttributeTable _attributeTable;
		private readonly List<int> _priceAttributes = new List<int>();
        private readonly Dictionary<int, TupleTable<int, int, double>> _tables = new Dictionary<int, TupleTable<int, int, double>>();

		private ConditionalPriceCoder(){ }

		/// <summary>
		/// Null sets and disabled tables are skipped, and a price attribute enabled twice, in one
		/// set or across sets, throws. Only Item2 of each entry is kept.
		/// </summary>
		public ConditionalPriceCoder(IAttributeTable attributeTable, params ConditionalPriceInfo[] conditionalPriceInfos)
		{
			_attributeTable = attributeTable;

			foreach (var conditionalPriceInfo in conditionalPriceInfos)
			{
				if (conditionalPriceInfo == null)
				{
					continue;
				}

				for (int tableIndex = 0; tableIndex < conditionalPriceInfo.Count(); ++tableIndex)
				{
					if (!conditionalPriceInfo[tableIndex].Enabled)
						continue;

					int priceAttribute = conditionalPriceInfo[tableIndex].PriceAttribute;
					int[] participantAttributes = conditionalPriceInfo[tableIndex].ParticipatingAttributes;

					if (_priceAttributes.Contains(priceAttribute))
					{
						throw new Exception(string.Format("A conditional price table for attribute {0} has already been included.", priceAttribute));
					}

					_priceAttributes.Add(priceAttribute);

					TupleTable<int, int, double> conditionalPriceTable = new TupleTable<int, int, double>(participantAttributes);

					foreach (var attributeIndices in conditionalPriceInfo[tableIndex].Tuples)
					{
						conditionalPriceTable[attributeIndices] = conditionalPriceInfo[tableIndex][attributeIndices].Item2;
					}

					_tables[priceAttribute] = conditionalPriceTable;

				}
			}
		}

		public bool IsConditionalPriceAttribute(int att)
		{
			return _priceAttributes.Contains(att);
		}

		public double GetPriceValue(int priceAttribute, IList<double> participatingAttributeValues)
		{
			TupleTable<int, int, double> table = _tables[priceAttribute];

			// The price attribute's position in the sources, participatingAttributeValues and each
			// row key. Example: sources {3, 7, 9} with price 7 gives 1, so values [a, p, c] split
			// into price p and [a, c] for attributes {3, 9}.
			int priceAttributeIndex = table.Sources.IndexOf(i => i == priceAttribute);
			double priceLevel = participatingAttributeValues[priceAttributeIndex];
			// A price level equal to double.Epsilon is returned without reading the table.
			if (priceLevel == double.Epsilon)
				return double.Epsilon;

			int[] attributeIndices = table.Sources.Except(new int[] { priceAttribute }).ToArray();
			double[] attributeValues = participatingAttributeValues.Where((v, i) => i != priceAttributeIndex).ToArray();

			int[] intCodedAttributeValues = new int[attributeValues.Length];
			for (int i = 0; i < attributeValues.Length; i++)
			{
				// Values equal to double.Epsilon stay 0. Others are clamped to 1..Count and
				// rounded in between: with four levels, 0.4 gives 1, 2.6 gives 3, 5.1 gives 4.
				if (attributeValues[i] != double.Epsilon)
				{
					int attributeIndex = attributeIndices[i];
					double code =
						attributeValues[i].ToCode(_attributeTable[attributeIndex].GetLevelValues(false));

					if (code <= 1)
					{
						intCodedAttributeValues[i] = 1;
					}
					else if (code >= _attributeTable[attributeIndex].Count)
					{
						intCodedAttributeValues[i] = _attributeTable[attributeIndex].Count;
					}
					else
					{
						intCodedAttributeValues[i] = Convert.ToInt32(Math.Round(code));
					}
				}
			}

			// Keeps prices of rows for which CompareTo holds against the key without its price
			// position, skipping prices equal to double.Epsilon.
			List<double> lstHasMatched = new List<double>();
			foreach (var rowattributes in table.Keys)
			{
				if (intCodedAttributeValues.CompareTo(
					rowattributes.Where((v, i) => i != priceAttributeIndex)) &&
					table[rowattributes] != double.Epsilon)
				{
					lstHasMatched.Add(table[rowattributes]);
				}
			}

			double coded_value = 0;
			// With one or no match the price level is used unchanged.
			if (lstHasMatched.Count > 1)
			{
				coded_value = priceLevel.ToCode(lstHasMatched);
			}
			else
			{
				coded_value = priceLevel;
			}

			return coded_value.ToValue(_attributeTable[priceAttribute].GetLevelValues(false));
		}

		public int[] GetParticipatingAttributes(int priceattribute)
		{
			return _tables[priceattribute].Sources;
		}
	}
}
