/*
 * Builds starting organisms for a genetic search by running local searches against a conjoint
 * simulator, and picks parents for mating by weighted random draw. ComputeTargetPerson optimizes a
 * whole product combination for one respondent's utilities. ComputeTargetCluster optimizes each
 * cluster's assigned product on its own and joins the winners into one organism. Both seed their
 * own Random from a shared seed plus an index and score every candidate through RunSimulation.
 * They add their result to a shared concurrent bag only when no equal organism is found there.
 */
#region Using Directives

using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Diagnostics.Core;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.OperationResult;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace BRASATEC.Analysis.Simulation.Conjoint.Core;

public partial class ScenarioAnalysis
{
    #region Private Methods

    /// <summary>
    /// Builds a fresh simulation method on each call and turns the simulator's status into control
    /// flow. A cancelled run throws OperationCanceledException, a failed run throws with the
    /// simulator's error message, and any other status is returned as the output to score.
    /// </summary>
    private async Task<SimulatorOutput> RunSimulation(SimulationMethod selectedsimmethod, double[][] optionset, double[] utils, ConjointScenarioSettings scenariosettings, Simulator targetsim)
    {
        var simmethod = SimulationMethodFactory.Create(selectedsimmethod, this._exercise, this._attributeModel, this._scenario.IncludeNoneOption, scenariosettings);

        var simstatus = await targetsim.SimulateAsync(
        options: optionset,
        utilities: utils,
        hasNoneUtility: this._utilityProvider.ContainsNoneParameter,
        includeNone: this._scenario.IncludeNoneOption,
        exponent: this._exponent,
        method: simmethod,
        netshareinfo: this._nettedShareInfo).ConfigureAwait(false);

        if (simstatus.ResultStatus == OperationResultStatus.Cancelled)
        {
            throw new OperationCanceledException();
        }
        else if (simstatus.ResultStatus == OperationResultStatus.Fail) { throw new Exception(simstatus.ErrorMessage); }
        return simstatus;
    }

    /// <summary>
    /// Runs one coordinate-descent pass for a single respondent. Starting from a random
    /// combination, each variable in shuffled order is set to every level while the others stay at
    /// the best found so far. A level is kept only when its score on the chosen objective beats the
    /// current best.
    /// </summary>
    private async Task ComputeTargetPerson<T>(int respondentindex, CancellationToken cancellationToken, int[] varcounts, int parallelrandomseed, string[] respondentIds, System.Collections.Concurrent.ConcurrentBag<T> targetedpopulation, SimulationMethod selectedsimmethod, ConjointScenarioSettings scenariosettings, Simulator targetsim)
        where T : GeneticOrganismBase, new()
    {
        using var tt = new TraceTimer($"Running targeting algorithm for respondent {respondentindex}", false);
        // Seeding with the shared seed plus the respondent index makes each respondent's run
        // repeatable, whatever the thread or order it runs in.
        var rng = new Random(parallelrandomseed + respondentindex);
        var utilvec = (await this._utilityProvider.GetUtilitiesAsync(respondentIds[respondentindex], cancellationToken).ConfigureAwait(false)).Utilities;
        // One objective is drawn per respondent, so the population spreads across objectives; only
        // that objective's entry under "Total@INTERNAL" is compared.
        var objectiveindex = rng.Next(this._scenario.Settings.SearchSettings.Objectives.Count());
        var objective = this._scenario.Settings.SearchSettings.Objectives[objectiveindex];
        var seedcombo = this.GenerateRandomSeedCombo(rng);
        var optionset = this.ToOptionSet(seedcombo);
        // The seed combination is scored without the modifier and validation checks, and this
        // score is the baseline later candidates must beat.
        var currentscores = this._toScore(optionset, await RunSimulation(selectedsimmethod, optionset, utilvec, scenariosettings, targetsim).ConfigureAwait(false));
        var bestcombo = seedcombo.Copy();

        foreach (var i in rng.GenerateFisherYatesRandomSequence(varcounts.Length))
        {
            var currentcombo = bestcombo.Copy();
            for (var level = 0; level < varcounts[i]; level++)
            {
                currentcombo[i] = level;
                optionset = this.ToOptionSet(currentcombo);
                // Levels rejected by the alternative-specific modifier or the pre-simulation check
                // are skipped without simulating; the modifier may also replace optionset through
                // ref before it is simulated.
                if (!this._alternativeSpecificModifier(ref optionset) || !this._validationPreSimCheck(optionset))
                {
                    continue;
                }

                var output = await RunSimulation(selectedsimmethod, optionset, utilvec, scenariosettings, targetsim).ConfigureAwait(false);
                // Only outputs passing the post-simulation check are scored, so a level failing it
                // cannot become the best.
                if (this._validationPostSimCheck(optionset, output))
                {
                    var currentscorestemp = this._toScore(optionset, output);
                    if (IsObjectiveScoreBetter<T>(currentscorestemp["Total@INTERNAL"][objectiveindex], currentscores["Total@INTERNAL"][objectiveindex], objective))
                    {
                        currentscores = currentscorestemp;
                        bestcombo = currentcombo.Copy();
                    }
                }
            }
        }

        var organism = new T { Chromosomes = new double[this._dynamicFields.Count] };
        var g = 0;
        foreach (var key in this._dynamicFields.Keys)
        {
            var values = this._dynamicFields[key].Values.ToArray();
            // A level index of -1 maps to double.Epsilon; any other index selects from that
            // field's values in dictionary order. For example, index 2 with values {10, 20, 30}
            // gives chromosome 30.
            organism.Chromosomes[g] = bestcombo[g] == -1 ? double.Epsilon : values[bestcombo[g]];
            g++;
        }

        // The organism itself serves as the equality comparer, so a duplicate of an organism
        // already in the bag is dropped. Alternative-specific adjustment is applied only to
        // organisms that are added.
        if (!Enumerable.Contains<GeneticOrganismBase>(targetedpopulation, organism, organism))
        {
            this.ModifyOrganismForAltSpec(ref organism);
            targetedpopulation.Add(organism);
        }
    }

    /// <summary>
    /// Runs one attempt over all clusters. Each cluster searches only its mapped product while the
    /// other dynamic products are masked, and the best option row found per cluster is joined into
    /// one organism.
    /// </summary>
    private async Task ComputeTargetCluster<T>(int attempt, CancellationToken cancellationToken, double[][] clusters, double[][] distancesineachgroup, int[][] membersineachgroup, Dictionary<int, int> clustertoproduct, int clustercount, int parallelrandomseed, string[] respondentIds, System.Collections.Concurrent.ConcurrentBag<T> targetedpopulation, SimulationMethod selectedsimmethod, ConjointScenarioSettings scenariosettings, Simulator targetsim)
        where T : GeneticOrganismBase, new()
    {
        using var tt = new TraceTimer($"Running targeting algorithm attempt {attempt}", false);
        // The attempt number offsets the shared seed, so each attempt repeats on rerun yet differs
        // from the other attempts.
        var rng = new Random(parallelrandomseed + attempt);
        var clusteroptions = new double[this._dynamicProducts.Count()][];
        var objectiveindex = rng.Next(this._scenario.Settings.SearchSettings.Objectives.Count());
        var objective = this._scenario.Settings.SearchSettings.Objectives[objectiveindex];

        for (var g = 0; g < clustercount; g++)
        {
            var utilvec = clusters[g];
            // A cluster with no member nearer than its farthest one uses its centroid utilities.
            // Otherwise a member's utilities are used instead.
            if (distancesineachgroup[g].Any(d => d < 1))
            {
                var respondent = -1;
                // Repeats until a member's distance falls below a uniform draw, so closer members
                // are picked more often.
                while (respondent == -1)
                {
                    var probability = rng.NextDouble();
                    // For member distances [0.2, 0.7], a draw of 0.5 yields only the first member
                    // and 0.9 yields both with equal chance. A draw of 0.1 yields none, so the
                    // loop draws again; the enclosing check that some distance is below 1 lets a
                    // later draw exceed it.
                    var candidates = distancesineachgroup[g].IndicesOf(x => x < probability).Select(x => membersineachgroup[g][x]).ToArray();
                    if (candidates.Any())
                    {
                        respondent = candidates[rng.Next(candidates.Count())];
                    }
                }

                utilvec = (await this._utilityProvider.GetUtilitiesAsync(respondentIds[respondent], cancellationToken).ConfigureAwait(false)).Utilities;
            }

            // otherproducts lists every dynamic product except the one mapped to cluster g.
            // Masking them limits the search space, the checks and the scoring to that product.
            var otherproducts = CollektionExtensions.Except(this._dynamicProducts, new[] { clustertoproduct[g] }).ToArray();
            var varcounts = this.MaskAlterViableProductCounts<T>(otherproducts);
            var seedcombo = this.GenerateRandomSeedCombo(rng);
            var optionset = MaskOptionSetProductAttributes<T>(this.ToOptionSet(seedcombo), otherproducts);
            // The targeted scorer and checks receive the non-masked count of the cluster's
            // product, so scores reflect that product alone.
            var currentscores = this._targetedToScore(optionset, await RunSimulation(selectedsimmethod, optionset, utilvec, scenariosettings, targetsim).ConfigureAwait(false), new[] { this.CalculateNonMaskedProductCount<T>(clustertoproduct[g]) });
            var bestcombo = seedcombo.Copy();

            foreach (var i in rng.GenerateFisherYatesRandomSequence(varcounts.Length))
            {
                // A variable with a single viable level has nothing to try, so it is skipped
                // without simulating.
                if (varcounts[i] == 1)
                {
                    continue;
                }

                var currentcombo = bestcombo.Copy();
                for (var level = 0; level < varcounts[i]; level++)
                {
                    currentcombo[i] = level;
                    optionset = MaskOptionSetProductAttributes<T>(this.ToOptionSet(currentcombo), otherproducts);
                    if (!this._alternativeSpecificModifier(ref optionset) || !this._targetedValidationPreSimCheck(optionset, new[] { this.CalculateNonMaskedProductCount<T>(clustertoproduct[g]) }))
                    {
                        continue;
                    }

                    var output = await RunSimulation(selectedsimmethod, optionset, utilvec, scenariosettings, targetsim).ConfigureAwait(false);
                    if (this._targetedValidationPostSimCheck(optionset, output, new[] { this.CalculateNonMaskedProductCount<T>(clustertoproduct[g]) }))
                    {
                        var currentscorestemp = this._targetedToScore(optionset, output, new[] { this.CalculateNonMaskedProductCount<T>(clustertoproduct[g]) });
                        if (IsObjectiveScoreBetter<T>(currentscorestemp["Total@INTERNAL"][objectiveindex], currentscores["Total@INTERNAL"][objectiveindex], objective))
                        {
                            currentscores = currentscorestemp;
                            bestcombo = currentcombo.Copy();
                        }
                    }
                }
            }

            // The best combination is rebuilt without masking, and only the cluster's product row
            // is kept; rows for the other products are discarded.
            optionset = this.ToOptionSet(bestcombo);
            clusteroptions[g] = optionset[clustertoproduct[g]];
        }

        var organism = new T { Chromosomes = new double[this._dynamicFields.Count] };
        var c = 0;
        foreach (var product in this._dynamicProducts)
        {
            // The position of the mapping entry whose value is this product picks which cluster's
            // option row supplies its fields. Chromosomes are filled product by product in
            // _dynamicFields key order, and key[1] indexes the attribute within that row.
            var option = clusteroptions[clustertoproduct.IndexOf(kv => kv.Value == product)];
            foreach (var key in this._dynamicFields.Keys.Where(k => k[0] == product))
            {
                organism.Chromosomes[c] = option[key[1]];
                c++;
            }
        }

        // Duplicates are dropped as in ComputeTargetPerson, but no alternative-specific adjustment
        // is applied here.
        if (!Enumerable.Contains<GeneticOrganismBase>(targetedpopulation, organism, organism))
        {
            targetedpopulation.Add(organism);
        }
    }

    /// <summary>
    /// Roulette-wheel selection: each organism's weight is its evaluation minus minevaluation, or
    /// the reciprocal of that when iscost. A uniform draw scaled by matingprobabilitysum is used up
    /// weight by weight until it reaches zero.
    /// </summary>
    private static GeneticSingleObjectiveOrganism GetMatingOrganism(Random rand, double matingprobabilitysum, GeneticSingleObjectiveOrganism[] evaluatedorganisms, int organismcount, double minevaluation, bool iscost)
    {
        var randomnumber = rand.NextDouble() * matingprobabilitysum;
        for (var i = 0; i < organismcount; i++)
        {
            var organismprob = evaluatedorganisms[i].Evaluation.Value - minevaluation;

            if (iscost)
            {
                // A difference of zero gives an infinite weight, so the minimum-evaluation
                // organism is returned as soon as the loop reaches it.
                randomnumber -= 1d / organismprob;
            }
            else
            {
                // Evaluations 3, 5, 8 with minimum 3 give weights 0, 2, 5. With a sum of 7, a draw
                // of 0.5 becomes 3.5, falls to 1.5 after the second organism and below zero at the
                // third, which is returned. The minimum organism has weight 0 here, so it is
                // picked only if the draw is exactly 0.
                randomnumber -= organismprob;
            }

            if (randomnumber <= 0)
            {
                return evaluatedorganisms[i];
            }
        }

        // Reached only if the draw is never used up within organismcount organisms, in which case
        // the last array element is returned.
        return evaluatedorganisms.Last();
    }

    #endregion
}
