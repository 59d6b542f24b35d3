/*
 * Builds the initial population of distinct genetic organisms that a genetic search over the
 * scenario's dynamic product fields starts from. CreateSolutionBankForGA fills one set in three
 * stages: user-supplied starting points that pass validation, then targeted organisms made by
 * simulating either individual respondents (one dynamic product) or respondent clusters (several
 * dynamic products), then random variants until the set holds maxcount members. Every candidate
 * passes through ModifyOrganismForAltSpec before it is added. Duplicates are merged by
 * GeneticOrganismComparer, so candidates that are the same under it never raise the count.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using BRASATEC.Analysis.ExcelScript.Core;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Analysis.Mathematics.Core;
using BRASATEC.Analysis.ScenarioScript.Core;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Utilities;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Data.VariableCoding.Core;
using BRASATEC.Diagnostics.Core;
using BRASATEC.Extensions.Comparers;
using BRASATEC.Extensions.Core;
using BRASATEC.Extensions.ParallelAsync;
using BRASATEC.Shared.SpecializedCollections;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core {
    public partial class ScenarioAnalysis {

        /// <summary>
        /// A handler of this shape receives the option set by ref, so it can replace the whole
        /// jagged array as well as edit its rows.
        /// </summary>
        private delegate bool AlternativeSpecificModifierHandler(ref double[][] optionset);
        private delegate Dictionary<string, double[]> ScoringHandler(double[][] optionset, SimulatorOutput result);
        /// <summary>
        /// Runs a simulation on a given option set asynchronously and yields its SimulatorOutput.
        /// </summary>
        private delegate Task<SimulatorOutput> SimulateSensitivityHandler(double[][] options);
        /// <summary>
        /// Like ScoringHandler, but the trailing params array names the product indices to score.
        /// </summary>
        private delegate Dictionary<string, double[]> TargetedScoringHandler(double[][] optionset, SimulatorOutput result, params int[] productstoscore);
        private delegate bool TargetedValidationPostSimCheckHandler(double[][] optionset, SimulatorOutput result, params int[] dynamics);
        private delegate bool TargetedValidationPreSimCheckHandler(double[][] optionset, params int[] dynamics);
        private delegate bool ValidationPostSimCheckHandler(double[][] optionset, SimulatorOutput result);
        private delegate bool ValidationPreSimCheckHandler(double[][] optionset);
        
        /// <summary>
        /// Completes only when the set holds exactly maxcount distinct organisms; otherwise it
        /// throws. rand drives every random choice on the calling thread, and the parallel workers
        /// get only a seed drawn from it.
        /// </summary>
        private async Task<IEnumerable<T>> CreateSolutionBankForGA<T>(int maxcount, SimulationResult simresult, Random rand) where T : GeneticOrganismBase, new() {

            // Using the comparer as the set's equality makes Add a no-op for an organism equal to
            // one already held, which is how every stage below avoids duplicates.
            HashSet<T> solutionbank = new HashSet<T>(new GeneticOrganismComparer());

            #region Users Custom Initial Points

            if (_scenario.Settings.SearchSettings.UseCustomInitialPopulation && _scenario.Settings.SearchSettings.CustomInitialPopulation != null) {

                int notfoundcount = 0;

                foreach (MultiKeyDictionary<int, double> inp in _scenario.Settings.SearchSettings.CustomInitialPopulation) {

                    // An entry must carry exactly one value per dynamic field. Otherwise it is
                    // counted as invalid and skipped.
                    if (inp.Count != _dynamicFields.Count) {
                        notfoundcount++;
                        continue;
                    }

                    T o = new T() {
                        Chromosomes = new double[_dynamicFields.Count]
                    };

                    int gid = 0;

                    // Chromosome positions follow the enumeration order of _dynamicFields.Keys,
                    // with gid as the running position. Any missing key or out-of-range value
                    // discards the whole entry by setting o to null.
                    foreach(int[] k in _dynamicFields.Keys) {
                        if (!inp.ContainsKey(k)) {
                            o = null;
                            break;
                        } else {
                            int productfield = k[0];
                            int attributefield = k[1];
                            double[] rangevalues = _dynamicFields[k].Values.ToArray();
                            // Only the bounds are checked, not membership. With range values {1,
                            // 2, 3}, an input of 2.5 is accepted and 3.5 is rejected.
                            if (inp[k] < rangevalues.Min()) {
                                o = null;
                                break;
                            }
                            if (inp[k] > rangevalues.Max()) {
                                o = null;
                                break;
                            }
                            o.Chromosomes[gid] = inp[k];
                        }
                        gid++;
                    }

                    if (o == null) {
                        notfoundcount++;
                    } else if (solutionbank.Count < maxcount) {
                        ModifyOrganismForAltSpec(ref o);
                        solutionbank.Add(o);
                    }

                }

                // The warning text depends on the count: one invalid entry gets the singular
                // message, two or more get the plural one.
                if (notfoundcount==1) {
                    simresult.AddWarnings("A solution of the custom initial population was not valid and was removed.");
                } else if (notfoundcount>1) {
                    simresult.AddWarnings("Some of the custom initial population solutions were not valid and were removed.");
                }

                Trace.WriteLine($"Organisms from customs: {solutionbank.Count()}");

            }

            #endregion

            #region Targeted Population Approach
            if (_scenario.Settings.SearchSettings.UseTargetedInitialPopulation) { // Use targeted individuals seeding for the initial population

                System.Collections.Concurrent.ConcurrentBag<T> targeted = new System.Collections.Concurrent.ConcurrentBag<T>();

                string[] respondentids = (await _utilityProvider.GetRespondentIdsAsync(_cancellationToken).ConfigureAwait(false)).AsArray();

                // The number of targeted organisms to request is the room left after the custom
                // stage.
                int ntodowell = maxcount - solutionbank.Count();

                Simulator targetsim = new Simulator(_exercise, _utilityProvider, _simulatorConfiguration);

                SimulationMethod selectedsimmethod = _scenario.Settings.SimulationMethod;
                // First-choice simulation is switched to its randomized form only for these
                // targeted simulations.
                if (selectedsimmethod.IsOneOf(SimulationMethod.FirstChoice)) {
                    selectedsimmethod = SimulationMethod.RandomizedFirstChoice;
                }

                // The clone keeps the scenario's own settings untouched while product limits,
                // multistore, awareness and share adjustment are switched off for targeted
                // simulations.
                var scenariosettings = _scenario.Settings.Clone();
                scenariosettings.SoPSettings.UseProductLimit = false;
                scenariosettings.ExternalEffectsSettings.UseMultistore = false;
                scenariosettings.ExternalEffectsSettings.UseProductAwareness = false;
                scenariosettings.ExternalEffectsSettings.UseShareAdjustment = false;

                // Workers receive this single seed instead of the shared Random instance.
                int parallelrandomseed = rand.Next();

                if (_dynamicProducts.Count() == 1) {

                    var varcounts = MaskAlterViableProductCounts<T>(new int[0]);

                    // The Fisher-Yates sequence yields distinct respondent indices in random
                    // order. Take caps it at ntodowell, so fewer respondents than that means fewer
                    // targeted attempts.
                    await ParallelChannelsAsync.ForEachAsync(
                        rand.GenerateFisherYatesRandomSequence(_utilityProvider.RespondentCount).Take(ntodowell),
                        _simulatorConfiguration.MaxDegreeOfParallelism,
                        _cancellationToken,
                        (respondentindex, ct) => ComputeTargetPerson<T>(respondentindex, ct, varcounts, parallelrandomseed, respondentids, targeted, selectedsimmethod, scenariosettings, targetsim)).ConfigureAwait(false);
                } else {

                    // Each respondent's utilities are zero-center rescaled, so the clustering
                    // below compares respondents on a common scale.
                    double[][] zcdiffs = new double[_utilityProvider.RespondentCount][];
                    for (int i = 0; i < _utilityProvider.RespondentCount; i++) {
                        UtilityRecord ur = await _utilityProvider.GetUtilitiesAsync(respondentids[i], _cancellationToken).ConfigureAwait(false);
                        zcdiffs[i] = ConjointUtilityRescaler.Rescale(ConjointUtilityScalingMethod.ZeroCenter, _attributeModel, _utilityProvider.ContainsNoneParameter, ur.Utilities, null);
                    }

                    // The requested cluster count equals the number of dynamic products, so that
                    // clusters can be paired with products below.
                    var clustering = FindOpenClosedForm<T>(zcdiffs, _dynamicProducts.Count(), rand);
                    var clusters = clustering.Clusters;
                    int clustercount = clusters.Count();
                    List<int> tocontrol = _dynamicProducts.ToList();
                    Dictionary<int, int> clustertoproduct = new Dictionary<int, int>();
                    int currentcluster;

                    // Clusters are paired with products greedily in cluster order. Each cluster's
                    // centroid scores every product not yet taken, the highest scorer is assigned
                    // and removed, and the last remaining product goes to whichever cluster is
                    // left.
                    for (currentcluster = 0; currentcluster < clustercount; currentcluster++) {

                        double[] coefs = clusters[currentcluster];

                        if (tocontrol.Count()>1) {
                            Dictionary<int, double> controlproducts = new Dictionary<int, double>();
                            foreach (int l in tocontrol) {
                                double[] option = _baseOptions[l];
                                double utilit = 0;
                                FullDummyParameterIndexHelper nh = new FullDummyParameterIndexHelper(_attributeModel);
                                IEnumerable<int[]> targeteddynamicattributes = from k in _dynamicFields.Keys where k[0] == l select k;
                                // A product's score sums over attributes. For an attribute the
                                // search controls, it takes the best centroid coefficient among
                                // the field's candidate values; otherwise it takes the coefficient
                                // of the base option's fixed value. A value of double.Epsilon
                                // marks an attribute the option does not use, and that attribute
                                // is skipped.
                                for (int a = 0; a < _attributeModel.Count; a++) {
                                    if (targeteddynamicattributes.Any(k => k[1] == a)) {
                                        var bestval = targeteddynamicattributes.First(k => k[1] == a);
                                        var bfe = _dynamicFields[bestval];
                                        List<double> vals = new List<double>();
                                        foreach (double v in bfe.Values) {
                                            double code = ValueCodeMapping.ToCode(v, _attributeModel[a].GetLevelValues(false));
                                            if (!ValueCodeMapping.IsExtrapolatedValue(v, _attributeModel[a].GetLevelValues(false))) {
                                                int index = nh.GetIndex(a, Convert.ToInt32(code) - 1);
                                                if (index != -1) {
                                                    vals.Add(coefs[index]);
                                                }
                                            } else {
                                                // Values below the first level are extrapolated
                                                // linearly from the first two level coefficients.
                                                // With code 0.5, x1 = 1.0 and x2 = 2.0, this gives
                                                // (2 - 1) * (0.5 - 1) + 1 = 0.5.
                                                if (code < 1) {
                                                    var x1 = coefs[nh.GetIndex(a, 0)];
                                                    var x2 = coefs[nh.GetIndex(a, 1)];
                                                    vals.Add((x2 - x1) * (code - 1) + x1);
                                                } else {
                                                    // Values above the last level are extrapolated from
                                                    // the last two coefficients. With 3 levels, code
                                                    // 3.5, x1 = 3.0 and x2 = 2.0, this gives (3 - 2) *
                                                    // (3.5 - 3) + 3 = 3.5.
                                                    int lvlcnt = _attributeModel[a].Count;
                                                    var x1 = coefs[nh.GetIndex(a, lvlcnt - 1)];
                                                    var x2 = coefs[nh.GetIndex(a, lvlcnt - 2)];
                                                    vals.Add((x1 - x2) * (code - lvlcnt) + x1);
                                                }
                                            }
                                        }
                                        utilit += vals.Max();
                                    } else if (option[a] != double.Epsilon) {
                                        var code = ValueCodeMapping.ToCode(option[a], _attributeModel[a].GetLevelValues(false));
                                        if (!ValueCodeMapping.IsExtrapolatedValue(option[a], _attributeModel[a].GetLevelValues(false))) {
                                            int index = nh.GetIndex(a, Convert.ToInt32(code) - 1);
                                            if (index != -1) {
                                                utilit += coefs[index];
                                            }
                                        } else {
                                            if (code < 1) {
                                                var x1 = coefs[nh.GetIndex(a, 0)];
                                                var x2 = coefs[nh.GetIndex(a, 1)];
                                                utilit += (x2 - x1) * (code - 1) + x1;
                                            } else {
                                                int lvlcnt = _attributeModel[a].Count;
                                                var x1 = coefs[nh.GetIndex(a, lvlcnt - 1)];
                                                var x2 = coefs[nh.GetIndex(a, lvlcnt - 2)];
                                                utilit += (x1 - x2) * (code - lvlcnt) + x1;
                                            }
                                        }
                                    }
                                }
                                controlproducts[l] = utilit;
                            }

                            // When several products tie for the best score, the first matching
                            // pair found in the dictionary is taken.
                            double bestutil = controlproducts.Max(x => x.Value);
                            KeyValuePair<int, double> best = controlproducts.First(kv => kv.Value == bestutil);
                            int bestproduct = best.Key;
                            clustertoproduct[currentcluster] = bestproduct;
                            tocontrol.Remove(bestproduct);
                        } else {
                            clustertoproduct[currentcluster] = tocontrol.Single();
                        }
                    }

                    int[][] membersineachgroup = new int[clustercount][];
                    double[][] distancesineachgroup = new double[clustercount][];

                    // Each member's Euclidean distance to its centroid is divided by the group's
                    // largest distance, putting the farthest member at 1. Distances 2 and 4 become
                    // 0.5 and 1. Empty groups get an empty array so they can still be indexed.
                    for (int g = 0; g < clustercount; g++) {
                        membersineachgroup[g] = clustering.GetMembersOfGroup(g);
                        if (membersineachgroup[g].Any()) {
                            distancesineachgroup[g] = membersineachgroup[g].Select(m => Functions.EuclideanDistance(clusters[g], zcdiffs[m])).ToArray();
                            double mdist = distancesineachgroup[g].Max();
                            for (int i = 0; i < membersineachgroup[g].Count(); i++) {
                                distancesineachgroup[g][i] = distancesineachgroup[g][i] / mdist;
                            }
                        } else {
                            distancesineachgroup[g] = new double[0];
                        }
                    }

                    // Each of the ntodowell iterations asks ComputeTargetCluster for one organism,
                    // using the cluster members, their normalized distances and the
                    // cluster-to-product map built above.
                    await ParallelChannelsAsync.ForAsync(0, ntodowell,
                        _simulatorConfiguration.MaxDegreeOfParallelism,
                        _cancellationToken,
                        (i, ct) => ComputeTargetCluster<T>(i, ct, clusters, distancesineachgroup, membersineachgroup, clustertoproduct, clustercount, parallelrandomseed, respondentids, targeted, selectedsimmethod, scenariosettings, targetsim)).ConfigureAwait(false);

                }

                // The concurrent bag has no fixed order, so it is sorted with the same comparer
                // before tracing and insertion.
                List<T> srt = targeted.ToList();
                srt.Sort(new GeneticOrganismComparer());
                Trace.WriteLine($"Organisms from targeted: {srt.Count()}");
                for (int i = 0; i < srt.Count(); i++) {
                    Trace.WriteLine($"{i + 1},{(srt[i].Chromosomes.FormatString())}");
                }
                // Targeted organisms are added without checking maxcount. If they overfill the
                // set, the count check after the random stage fails.
                for (int i = 0; i < srt.Count; i++) {
                    var aa = srt[i];
                    ModifyOrganismForAltSpec(ref aa);
                    solutionbank.Add(aa);
                }
            }
            #endregion

            // The random stage gets 1000 attempts plus one per required organism, since duplicates
            // are rejected and do not count. For example, maxcount 50 allows 1050 draws.
            int itersloops = 1000 + maxcount;

            for (int i = 0; i < itersloops; i++) {
                if (solutionbank.Count >= maxcount) {
                    break;
                }
                T o = GenerateRandomVariant<T>(rand);
                ModifyOrganismForAltSpec(ref o);
                solutionbank.Add(o);
            }

            // This check also catches a set that the targeted stage pushed past maxcount, not only
            // one that stayed short.
            if (solutionbank.Count() != maxcount) {
                throw new Exception($"Could not find enough distinct solutions to create the initial population.");
            }

            // The cached option sets are cleared only on success, after all candidate generation
            // is finished.
            _designConstraintsManager.ClearCachedOptionSets();

            // The set is returned in comparer order, so callers see the same sequence regardless
            // of hash ordering. OrderBy is deferred and sorts when the result is first enumerated.
            return solutionbank.OrderBy(x => x, new GeneticOrganismComparer());
        }
    }
}
