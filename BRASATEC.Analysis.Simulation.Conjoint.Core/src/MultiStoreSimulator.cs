/*
 * Replaces one respondent's option utilities with shares averaged over simulated shopping trips,
 * where each trip limits which options can be chosen. Create validates the settings and binds
 * Simulate to one of four routines. Granular settings pick a store on each trip through NextBucket
 * and use that store's availability row. Aggregate settings draw each product independently from
 * its availability probability. Share-of-preference routines return logs of the averaged shares
 * and first-choice routines return the averages themselves; all of them mask options by product
 * awareness and share a per-id call counter that drives the seed.
 */
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Analysis.Mathematics.Core;
using BRASATEC.Analysis.Mathematics.Core.Statistics;
using BRASATEC.Analysis.Mathematics.Statistics;
using BRASATEC.Analysis.Mathematics.StatisticalDistributions;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Diagnostics.Core;
using BRASATEC.Shared.SpecializedCollections;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class MultiStoreSimulator
    {
        /// <summary>
        /// Signature bound to Simulate. optionutilities must have _optioncount entries, none
        /// included, because its indexes address the per-trip availability list one to one.
        /// </summary>
        public delegate double[] StoreSimHandler(string id, double[] optionutilities, CancellationToken cancellationToken);
        private bool _noneoption;
        /// <summary>
        /// Scenario option count plus one when none is modelled; the per-trip arrays and the result
        /// use this length.
        /// </summary>
        private int _optioncount;
        private MultiStoreSimulatorSettings _settings = new MultiStoreSimulatorSettings();
        /// <summary>
        /// Empty when Create receives null, so the ContainsKey checks in the routines simply miss.
        /// </summary>
        private SerializableDictionary<string, bool[]> _productawareness = new SerializableDictionary<string, bool[]>();
        /// <summary>
        /// Filled only for granular settings with respondent probabilities enabled; otherwise every
        /// lookup falls back to StoreHitProbability.
        /// </summary>
        private SerializableDictionary<string, float[]> _resphitprobabilities = new SerializableDictionary<string, float[]>();

        /// <summary>
        /// Counts calls per id starting at 1, so the nth call for an id adds n to its seed; runs
        /// repeat only when each id's calls arrive in the same order.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _iterationhelper = new ConcurrentDictionary<string, int>();//this is for making the seed for a random number generator deteministic
        private MultiStoreSimulator() { }
        /// <summary>
        /// Simulate is bound before the checks run, and a failed check throws, so no simulator is
        /// returned with mismatched store data. Simulate stays null for any method other than share
        /// of preference, share of choice or randomized first choice, and for a Type that is
        /// neither Granular nor Aggregate.
        /// </summary>
        public static MultiStoreSimulator Create(MultiStoreSimulatorSettings settings, int optioncount, IAttributeModel model, bool noneoption, SerializableDictionary<string, bool[]> productawareness, SimulationMethod method)
        {
            var c = new MultiStoreSimulator();
            c._settings = settings;
            c._noneoption = noneoption;
            c._optioncount = optioncount;
            if (noneoption)
            {
                c._optioncount++; //the none option needs to be modeled.  there will be no store availability in the settings to model none, so forcibly say it is "available" so that it is always present; the product awareness settings may remove it later.
            }
            if (settings.Type == MultiStoreSimulatorSettings.DataType.Granular)
            {
                if (method == SimulationMethod.Share_Of_Preference)
                {
                    c.Simulate = c.GranularSOP;
                }
                else if (method == SimulationMethod.ShareOfChoice || method == SimulationMethod.RandomizedFirstChoice)
                {
                    c.Simulate = c.GranularFC;
                }
                // Aggregate settings never read respondent hit probabilities; here they are taken
                // only when the flag is set and the dictionary exists.
                if (c._settings.UseRespondentStoreHitProbabilities && c._settings.RespondentStoreHitProbabilities != null)
                {
                    c._resphitprobabilities = c._settings.RespondentStoreHitProbabilities;
                }
            }
            else if (settings.Type == MultiStoreSimulatorSettings.DataType.Aggregate)
            {
                if (method == SimulationMethod.Share_Of_Preference)
                {
                    c.Simulate = c.MarginalSOP;
                }
                else if (method == SimulationMethod.ShareOfChoice || method == SimulationMethod.RandomizedFirstChoice)
                {
                    c.Simulate = c.MarginalFC;
                }
            }
            if (productawareness != null)
            {
                c._productawareness = productawareness;
            }
            if (settings.Type == MultiStoreSimulatorSettings.DataType.Granular)
            {
                if (settings.StoreAvailability == null || settings.StoreAvailability.Length == 0)
                {
                    throw new Exception("No stores have been defined.");
                }
                // Compared with the optioncount argument, not _optioncount, so rows exclude none;
                // the routines append its slot on each trip.
                if (settings.StoreAvailability.Any(s => s.Length != optioncount))
                {
                    throw new Exception("The number of products in the store settings does not match the number in the scenario.");
                }
            }
            else if (settings.Type == MultiStoreSimulatorSettings.DataType.Aggregate)
            {
                if (settings.MarginalProductAvailability == null || settings.MarginalProductAvailability.Length != optioncount)
                {
                    throw new Exception("The number of products in the settings does not match the number in the scenario.");
                }
            }
            return c;
        }
        /// <summary>
        /// Invoked once per respondent; each call advances that id's entry in _iterationhelper.
        /// </summary>
        public StoreSimHandler Simulate { get; private set; }
        private double[] GranularSOP(string id, double[] optionutilities, CancellationToken cancellationToken)
        {
            var rand = new XorShiftUniformGenerator();
            // Folds the id's UTF-8 bytes as acc = (acc*10 + byte) mod 1,000,000, starting at 1.
            // For id "A" (byte 65) this gives 75, so the first call seeds (75 + 1) mod 10000 = 76
            // and the second seeds 77.
            var seed = System.Text.Encoding.UTF8.GetBytes(id).Aggregate((ulong)1, (acc, val) => ((acc * 10 + val) % 1000000));
            int iteration = 1;
            if (_iterationhelper.ContainsKey(id))
            {
                iteration = _iterationhelper[id];
            }
            rand.Seed(((int)(seed % 10000) + iteration) % 10000);
            // Stored after it is read, so the next call for the same id moves the seed on; seeds
            // cycle within 0 to 9999.
            _iterationhelper[id] = iteration + 1;

            Trace.WriteLine($"Granular Multistore SOP Simulation for respondent {id} (Iteration {iteration}, Seed {((int)(seed % 10000) + iteration) % 10000})");
            Trace.WriteLine("Base sop: " + MatrixDiagnostics.FormatString(optionutilities.Exp().Normalize()));

            var sop = new double[_optioncount];
            Trace.WriteLine("Trip,Hit Probabilities,Store,Store Availability,Shares");
            for (var i = 0; i < _settings.TripCount; i++)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // Respondent-specific hit weights take precedence over the shared
                // StoreHitProbability.
                float[] hitprobabilities = null;
                if (_resphitprobabilities.ContainsKey(id))
                {
                    hitprobabilities = _resphitprobabilities[id];
                }
                else
                {
                    hitprobabilities = _settings.StoreHitProbability;
                }

                // ToList copies the chosen store's row, so the awareness AND below never writes
                // into the settings array. The hit weights must have no more entries than
                // StoreAvailability has rows, or bucket indexes past it.
                var bucket = NextBucket(rand, hitprobabilities);
                var storeavailability = _settings.StoreAvailability[bucket].ToList();
                // Create forces rows to the scenario length, so with none modelled this append
                // always runs and makes none the last slot, available on every trip.
                if (_noneoption && storeavailability.Count == _optioncount - 1)
                {
                    storeavailability.Add(true);
                }

                if (_productawareness.ContainsKey(id))
                {
                    var awareness = _productawareness[id];
                    // Awareness can only narrow availability; positions past the shorter array
                    // keep the store's value.
                    for (var o = 0; o < storeavailability.Count && o < awareness.Length; o++)
                    {
                        storeavailability[o] = storeavailability[o] & awareness[o];
                    }
                }
                // Unavailable options take int.MinValue as their utility so they carry no weight
                // in this trip's shares.
                var so = optionutilities
                    .Select((s, k) => storeavailability[k] ? s : int.MinValue)
                    .ToArray()
                    .Exp()
                    .Normalize();
                for (var j = 0; j < _optioncount; j++)
                {
                    sop[j] += so[j];
                }
                Trace.WriteLine($"{i+1},[{MatrixDiagnostics.FormatString(hitprobabilities)}],{bucket + 1},[{MatrixDiagnostics.FormatString(storeavailability.ToArray())}],[{MatrixDiagnostics.FormatString(so)}]");

            }
            // Averages over TripCount, then takes natural logs. Two trips with shares [0.6,0.4]
            // and [0.5,0.5] average to [0.55,0.45], which returns as about [-0.598,-0.799]; an
            // option that averages 0 becomes negative infinity.
            return sop
                .Select(s => s / _settings.TripCount)
                .Select(s => Math.Log(s))
                .ToArray();
        }

        /// <summary>
        /// Same seeding and trip loop as GranularSOP, but on each trip the whole share goes to the
        /// highest-utility available option, split evenly on ties, and the averages are returned
        /// without logs.
        /// </summary>
        private double[] GranularFC(string id, double[] optionutilities, CancellationToken cancellationToken)
        {
            var rand = new XorShiftUniformGenerator();
            var seed = System.Text.Encoding.UTF8.GetBytes(id).Aggregate((ulong)1, (acc, val) => ((acc * 10 + val) % 1000000));
            int iteration = 1;
            if (_iterationhelper.ContainsKey(id))
            {
                iteration = _iterationhelper[id];
            }
            rand.Seed(((int)(seed % 10000) + iteration) % 10000);
            _iterationhelper[id] = iteration + 1;

            Trace.WriteLine($"Granular Multistore FC Simulation for respondent {id} (Iteration {iteration}, Seed {((int)(seed % 10000) + iteration) % 10000})");
            Trace.WriteLine("Base xbeta: " + MatrixDiagnostics.FormatString(optionutilities));

            var sop = new double[_optioncount];
            Trace.WriteLine("Trip,Hit Probabilities,Store,Store Availability,Shares");
            for (var i = 0; i < _settings.TripCount; i++)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                float[] hitprobabilities = null;
                if (_resphitprobabilities.ContainsKey(id))
                {
                    hitprobabilities = _resphitprobabilities[id];
                }
                else
                {
                    hitprobabilities = _settings.StoreHitProbability;
                }

                var bucket = NextBucket(rand, hitprobabilities);
                var storeavailability = _settings.StoreAvailability[bucket].ToList();
                if (_noneoption && storeavailability.Count == _optioncount - 1)
                {
                    storeavailability.Add(true);
                }
                
                if (_productawareness.ContainsKey(id))
                {
                    var awareness = _productawareness[id];
                    for(var o = 0; o < storeavailability.Count && o < awareness.Length; o++)
                    {
                        storeavailability[o] = storeavailability[o] & awareness[o];
                    }
                }
                var so = optionutilities.Select((s, k) => storeavailability[k] ? s : int.MinValue).ToArray();
                // The max spans every slot, but unavailable slots hold int.MinValue, and only
                // available slots count as ties. Utilities [2,5,5], all available, give max 5,
                // count 2 and shares [0,0.5,0.5]. When nothing is available, no slot passes the
                // availability test, so 1.0/count is never evaluated and the trip adds zeros.
                var max = so.Max();
                var count = so.Where((s, k) => storeavailability[k]).Count(s => s == max);
                so = so.Select((s, k) => s == max && storeavailability[k] ? 1.0/ count : 0).ToArray();
                for (var j = 0; j < _optioncount; j++)
                {
                    sop[j] += so[j];
                }
                Trace.WriteLine($"{i + 1},[{MatrixDiagnostics.FormatString(hitprobabilities)}],{bucket + 1},[{MatrixDiagnostics.FormatString(storeavailability.ToArray())}],[{MatrixDiagnostics.FormatString(so)}]");
            }
            return sop
                .Select(s => s / _settings.TripCount)
                .ToArray();
        }

        /// <summary>
        /// Aggregate counterpart of GranularSOP. Instead of picking a store, each trip stocks every
        /// product independently by its marginal probability; shares are then averaged and returned
        /// as logs.
        /// </summary>
        private double[] MarginalSOP(string id, double[] optionutilities, CancellationToken cancellationToken)
        {
            var rand = new XorShiftUniformGenerator();
            var seed = System.Text.Encoding.UTF8.GetBytes(id).Aggregate((ulong)1, (acc, val) => ((acc * 10 + val) % 1000000));
            int iteration = 1;
            if (_iterationhelper.ContainsKey(id))
            {
                iteration = _iterationhelper[id];
            }
            rand.Seed(((int)(seed % 10000) + iteration) % 10000);
            _iterationhelper[id] = iteration + 1;

            var sop = new double[_optioncount];
            
            var ppa = new List<double>();
            ppa.AddRange(_settings.MarginalProductAvailability.Select(s => (double)s));
            // Validation fixes the vector at the scenario length, so with none modelled this
            // always appends probability 1.0 for it.
            if (_noneoption && _settings.MarginalProductAvailability.Count() == _optioncount - 1)
            {
                ppa.Add(1.0); //none is the last option
            }
            for (var i = 0; i < _settings.TripCount; i++)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
                var prodinstore = new bool[_optioncount];
                // ppa never changes inside the loop, so either every trip is skipped or none is.
                // If every trip is skipped, all averages are 0 and their logs are negative
                // infinity.
                if (ppa.All(p => p <= 0))
                {
                    continue; //no product can be stocked on this trip
                }
                // Redraws until at least one product is stocked; trips where every availability is
                // 0 are skipped above.
                while (prodinstore.All(b => !b)) //redraw while all are false
                {
                    for (var j = 0; j < _optioncount; j++)
                    {
                        // A product is stocked when its draw falls below its probability. With ppa
                        // [0.8,0.3,1.0] and draws 0.5, 0.6 and 0.2, products 0 and 2 are stocked.
                        prodinstore[j] = rand.NextDouble(1) < ppa[j];
                    }
                }
                // Awareness is applied after the redraw, so it can still leave a trip with nothing
                // available.
                if (_productawareness.ContainsKey(id))
                {
                    var awareness = _productawareness[id];
                    for(var o = 0; o < prodinstore.Length && o < awareness.Length; o++)
                    {
                        prodinstore[o] &= awareness[o];
                    }
                }
                var so = optionutilities.Select((s, k) => prodinstore[k] ? s : int.MinValue)
                    .ToArray()
                    .Exp()
                    .Normalize();

                for (var j = 0; j < _optioncount; j++)
                {
                    sop[j] += so[j];
                }
            }
            return sop
                .Select(s => s / _settings.TripCount)
                .Select(s => Math.Log(s))
                .ToArray();
        }
        /// <summary>
        /// First-choice counterpart of MarginalSOP. It uses the same seeding, stocking draws and
        /// awareness masking, then GranularFC's tie-splitting winner rule.
        /// </summary>
        private double[] MarginalFC(string id, double[] optionutilities, CancellationToken cancellationToken)
        {
            var rand = new XorShiftUniformGenerator();
            var seed = System.Text.Encoding.UTF8.GetBytes(id).Aggregate((ulong)1, (acc, val) => ((acc * 10 + val) % 1000000));
            int iteration = 1;
            if (_iterationhelper.ContainsKey(id))
            {
                iteration = _iterationhelper[id];
            }
            rand.Seed(((int)(seed % 10000) + iteration) % 10000);
            _iterationhelper[id] = iteration + 1;

            var sop = new double[_optioncount];

            var ppa = new List<double>();
            ppa.AddRange(_settings.MarginalProductAvailability.Select(s => (double)s));
            if (_noneoption && _settings.MarginalProductAvailability.Count() == _optioncount - 1)
            {
                ppa.Add(1.0); //none is the last option
            }
            for (var i = 0; i < _settings.TripCount; i++)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }
                var prodinstore = new bool[_optioncount];
                if (ppa.All(p => p <= 0))
                {
                    continue; //no product can be stocked on this trip
                }
                while (prodinstore.All(b => !b)) //redraw while all are false
                {
                    for (var j = 0; j < _optioncount; j++)
                    {
                        prodinstore[j] = rand.NextDouble(1) < ppa[j];
                    }
                }
                
                if (_productawareness.ContainsKey(id))
                {
                    var awareness = _productawareness[id];
                    for (var o = 0; o < prodinstore.Length && o < awareness.Length; o++)
                    {
                        prodinstore[o] &= awareness[o];
                    }
                }
                var so = optionutilities.Select((s, k) => prodinstore[k] ? s : int.MinValue).ToArray();
                var max = so.Max();
                var count = so.Where((s, k) => prodinstore[k]).Count(s => s == max);
                so = so.Select((s, k) => s == max && prodinstore[k] ? 1.0 / count : 0).ToArray();
                for (var j = 0; j < _optioncount; j++)
                {
                    sop[j] += so[j];
                }
            }
            // Returned without logs: each entry is the option's winning share averaged over
            // TripCount trips.
            return sop
                .Select(s => s / _settings.TripCount)
                .ToArray();
        }
        /// <summary>
        /// Picks a store index with probability proportional to its weight. The weights are
        /// normalized and summed into a cumulative array, and the first index whose total exceeds
        /// one uniform draw is returned. Weights [0.5,0.3,0.2] give totals [0.5,0.8,1.0], so a draw
        /// of 0.65 selects index 1. An empty weight array fails at cum[0], and a draw that is not
        /// below the last total reaches the throw.
        /// </summary>
        private static int NextBucket(BRASATEC.Analysis.Mathematics.StatisticalDistributions.IUniformDistributionSampler rand, float[] hitprobabilities)
        {
            var ps = hitprobabilities.Select(w => (double)w).ToArray().Normalize();
            var cum = new double[ps.Length];
            cum[0] = ps[0];
            for (var i = 1; i < ps.Length; i++)
            {
                cum[i] = cum[i - 1] + ps[i];

            }
            var next = rand.NextDouble(1);
            for (var i = 0; i < cum.Length; i++)
            {
                if (next < cum[i])
                {
                    return i;
                }
            }
            Trace.WriteLine($"NextBucket: {next} did not find bucket");
            throw new Exception("The random probability was greater than one.");
        }
    }
}
