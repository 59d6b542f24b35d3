/*
 * Supports a genetic search over product option sets, where each organism's chromosomes hold the
 * values of the dynamic (product, attribute) cells. GenerateRandomVariant fills every dynamic cell
 * of a copy of the base options and then reads them out into chromosomes. It shares the key order
 * of _dynamicFields with MaskAlterViableProductCounts, so chromosome positions and per-field
 * counts line up. Other helpers trim the population, compare objective scores, drop masked option
 * rows and cluster data with a k-means-then-hierarchical fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	public partial class ScenarioAnalysis
	{
		/// <summary>
		/// Drops organisms with no evaluation, sorts the rest best first and keeps at most
		/// maxpopulationsize of them, replacing the caller's list through ref. If fewer qualify,
		/// all of them are kept.
		/// </summary>
		void CullPopulationMultipleObjectives(ref List<GeneticMultiObjectiveOrganism> population, int maxpopulationsize)
		{
			population = population.Where(o => o.Evaluation != null)
                                    .OrderByDescending(o => o.Evaluation)
                                    .Take(maxpopulationsize)
                                    .AsList();
		}

		double _exponent = 1.0;

		/// <summary>
		/// Describes the acceptable ranges for the estimator's computation results.
		/// </summary>
		readonly Dictionary<ObjectiveFunction, double> _perUnitMinimums = new Dictionary<ObjectiveFunction, double>();
		readonly Dictionary<ObjectiveFunction, double> _perUnitMaximums = new Dictionary<ObjectiveFunction, double>();
		readonly Dictionary<ObjectiveFunction, double> _totalMinimums = new Dictionary<ObjectiveFunction, double>();
		readonly Dictionary<ObjectiveFunction, double> _totalMaximums = new Dictionary<ObjectiveFunction, double>();

        /// <summary>
        /// For OutcomeCosts a lower score wins; for every other objective a higher one does. Ties
        /// return false, so with costs 3 versus 5 the result is true, but 5 versus 5 is false.
        /// </summary>
        internal static bool IsObjectiveScoreBetter<T>(double score1, double score2, ObjectiveFunction objective) where T : GeneticOrganismBase, new()
        {
            return (objective == ObjectiveFunction.OutcomeCosts) ? (score1 < score2) : (score1 > score2);
        }

        /// <summary>
        /// Keeps the rows whose index is not in mask, in their original order, and adds the row
        /// arrays themselves rather than copies. For example, four rows with mask {1,3} yield rows
        /// 0 and 2.
        /// </summary>
        internal static double[][] MaskOptionSetProductAttributes<T>(double[][] optionset, int[] mask) where T : GeneticOrganismBase, new()
        {            
            var results = new List<double[]>();
            for ( var i = 0; i < optionset.RowCount(); i++ )
            {
                if (!mask.Contains(i))
                {
                    results.Add(optionset[i]);
                }
            }
            return results.ToArray();            
        }

        /// <summary>
        /// Generates the product index modifier to the design space size
        /// </summary>
        int[] MaskAlterViableProductCounts<T>(int[] maskedproducts) where T : GeneticOrganismBase, new()
        {
            var ps = new List<int>();
            // Yields one entry per dynamic field, in key order: 1 when the field's product (k[0])
            // is masked, otherwise its number of candidate values. A masked product therefore adds
            // no choices to the design space.
            foreach (var k in _dynamicFields.Keys)
            {
                if (maskedproducts.Contains(k[0]))
                {
                    ps.Add( 1 );
                }
                else
                {
                    ps.Add(_dynamicFields[k].Values.Count());
                }                
            }            
            return ps.ToArray();
        }

        /// <param name="notmasked">the number of products in the option set not masked</param>
        int CalculateNonMaskedProductCount<T>(int notmasked) where T : GeneticOrganismBase, new()
        {
            var count = 0;
            // Counts the indices 0..notmasked-1 that are not in _dynamicProducts. For example,
            // notmasked 4 with _dynamicProducts {1} gives 3, and notmasked 0 gives 0.
            for ( var p = 0; p < notmasked; p++ )
            {
                if (!_dynamicProducts.Contains(p))
                {
                    count++;
                }
            }
            return count;
        }

		T GenerateRandomVariant<T>(System.Random rand) where T : GeneticOrganismBase, new()
		{
			var opts = _baseOptions.Copy();
			
            foreach ( var k in _dynamicFields.Keys )
            {
                var i = k[0];
                var j = k[1];
                var value = _dynamicFields[k];
                if (_continuousAttributes.Contains(j))
                {
                    //  continuous
                    if ( value.Increment.HasValue )
                    {
                        var values = value.Values;
                        opts[i][j] = values[rand.Next(values.Count())];
                    }
                    else
                    {
                        //  range
                        var v = rand.NextDouble(); //in [0,1]
                        var count = rand.Next(value.ValueGroups.Count());
                        var vg = value.ValueGroups[count];
                        //  handle boundaries
                        if (v < 0.05D)
                        {
                            opts[i][j] = vg.Min();
                        }
                        else
                            if (v >= 0.95D)
                            {
                                opts[i][j] = vg.Max();
                            }
                            else
                            {
                                var range = (vg.Max() - vg.Min());
                                var dv = (v * range) + vg.Min();
                                opts[i][j] = dv;
                            }
                    }
                }
                else
                {
                    // Attributes that are not continuous get a uniform pick from their listed
                    // values.
                    var vs = value.Values;
                    opts[i][j] = vs[rand.Next(vs.Length)];
                }
            }

            // The modifier runs after every dynamic cell is set and before the cells are read out,
            // so any change it makes to a dynamic cell reaches the chromosomes.
            this._alternativeSpecificModifier(ref opts); //call closure
            
			var variant = new T() { Chromosomes = new double[_dynamicFields.Count] };
		    var ctr = 0;
            // Iterates the keys in the same order as the fill loop, so chromosome ctr always maps
            // to the same (product, attribute) cell.
            foreach (var k in _dynamicFields.Keys)
            {
                var i = k[0];
                var j = k[1];
                variant.Chromosomes[ctr] = opts[i][j];
                ctr++;
            }
            return variant;
        }

        /// <summary>
        /// Runs k-means once and then up to ten more Cluster calls on the same instance until no
        /// group is empty. Failing that, it clusters the same data hierarchically and throws only
        /// if that also leaves an empty group.
        /// </summary>
        ISimpleClusterAlgorithm FindOpenClosedForm<T>(double[][] zcdiffs, int groupcount, System.Random rand) where T : GeneticOrganismBase, new()
        {
            var kmeans = SimpleKMeans.Create(zcdiffs, groupcount, rand, this._simulatorConfiguration);
            kmeans.Cluster();
            if (!kmeans.HasEmptyGroup)
            {
                return kmeans;
            }
			//try several times with kmeans before giving up
            for (int retryageain = 0; retryageain < 10; ++retryageain)
            {
                kmeans.Cluster();
                if (!kmeans.HasEmptyGroup)
                {
                    return kmeans;
                }
            }
            var hierarchical = SimpleHierarchical.Create(zcdiffs, groupcount, this._simulatorConfiguration);
            hierarchical.Cluster();
            
            if ( hierarchical.HasEmptyGroup )
            {                
                throw new Exception( "Hierarchical has an empty cluster. Inconceivable." );                
            }
            return hierarchical;
        }
    }
}
