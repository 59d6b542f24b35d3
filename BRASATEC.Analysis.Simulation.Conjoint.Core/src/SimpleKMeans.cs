/*
 * Splits the rows of Data into GroupCount groups with k-means. Centroids start at random points
 * inside each column's min–max range. Each pass assigns rows to the nearest centroid in parallel
 * and then recomputes each centroid as the mean of its rows, until a pass moves no row or 1000
 * passes run. Groups are then renumbered by descending size, and Clusters and Membership hold the
 * result. Instances come only from Create, and Cluster must run before the members that read
 * Membership.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Analysis.Mathematics.Core;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Diagnostics.Core;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class SimpleKMeans : ISimpleClusterAlgorithm
    {
        /// <summary>
        /// Row-to-group map shared by the parallel assignment loop; a lock guards the dictionary,
        /// and IsDirty records whether any row's group changed since the last ResetDirty.
        /// </summary>
        private class MembershipHelper
        {
            private readonly object _lockobj = new object();
            private readonly Dictionary<int, int> _membership = new Dictionary<int, int>();

            public bool IsDirty { get; private set; }

            public int this[int idx]
            {
                get
                {
                    lock (_lockobj)
                    {
                        // A row with no assignment reads as -1.
                        return _membership.ContainsKey(idx) ? _membership[idx] : -1;
                    }
                }
                set
                {
                    lock (_lockobj)
                    {
                        // Writing a row's current group again leaves IsDirty unchanged, and that
                        // is what lets Cluster detect convergence.
                        if (!_membership.ContainsKey(idx) || _membership[idx] != value)
                        {
                            IsDirty = true;
                            _membership[idx] = value;
                        }
                    }
                }
            }

            public void ResetDirty()
            {
                IsDirty = false;
            }

            /// <summary>
            /// Returns the live dictionary, not a copy; Cluster keeps it as Membership.
            /// </summary>
            public Dictionary<int, int> ToDictionary()
            {
                return _membership;
            }
        }

        private Random _rand;
        private ISimulatorConfiguration _simulatorConfiguration;

        private SimpleKMeans() { }

        /// <summary>
        /// The record and variable counts come from the shape of Data; the random source and the
        /// parallelism setting are kept for Cluster.
        /// </summary>
        public static SimpleKMeans Create(double[][] data, int groupcount, Random rand, ISimulatorConfiguration simulatorConfiguration)
        {
            var kmeans = new SimpleKMeans
            {
                Data = data
            };

            kmeans.RecordCount = kmeans.Data.RowCount();
            kmeans.VariableCount = kmeans.Data.ColumnCount();
            kmeans.GroupCount = groupcount;
            kmeans._rand = rand;
            kmeans._simulatorConfiguration = simulatorConfiguration;
            return kmeans;
        }

        public double[][] Data { get; private set; }

        public int RecordCount { get; private set; }

        public int VariableCount { get; private set; }

        public int GroupCount { get; private set; }

        public double[][] Clusters { get; private set; }

        public Dictionary<int, int> Membership { get; private set; }

        /// <summary>
        /// True when fewer distinct group numbers appear in Membership than GroupCount; Membership
        /// must already be set.
        /// </summary>
        public bool HasEmptyGroup
        {
            get
            {
                return Membership.Values.Distinct().Count() != GroupCount;
            }
        }

        public void Cluster()
        {
            using (new TraceTimer("k-means", enabled: false))
            {
                Clusters = null;
                Membership = null;

                // Column minima and maxima start from the first row, so Data needs at least one
                // row.
                double[] mins = Data[0].Copy();
                double[] maxs = Data[0].Copy();
                for (int i = 1; i < RecordCount; i++)
                {
                    for (int j = 0; j < VariableCount; j++)
                    {
                        mins[j] = Math.Min(mins[j], Data[i][j]);
                        maxs[j] = Math.Max(maxs[j], Data[i][j]);
                    }
                }

                double[] createRandomCentroid()
                {
                    double[] centroid = new double[VariableCount];
                    for (int i = 0; i < VariableCount; i++)
                    {
                        // Each coordinate is drawn from [min, max) for its column; for example,
                        // min 2, max 6 and NextDouble 0.25 give 3.
                        centroid[i] = (_rand.NextDouble() * (maxs[i] - mins[i])) + mins[i];
                    }
                    return centroid;
                }

                double[][] centroids = new double[GroupCount][];
                for (int k = 0; k < GroupCount; k++)
                {
                    centroids[k] = createRandomCentroid();
                }

                int maxIteration = 1000;
                var membership = new MembershipHelper();
                for (int iteration = 0; iteration < maxIteration; iteration++)
                {
                    // Cleared on each pass so IsDirty reflects only this pass; on the first pass
                    // every row is new, so that pass always ends dirty.
                    membership.ResetDirty();

                    // Only membership is written in parallel, through the locked indexer, while
                    // centroids are only read here.
                    Parallel.For(0, RecordCount, new ParallelOptions { MaxDegreeOfParallelism = _simulatorConfiguration.MaxDegreeOfParallelism },
                        (r, loopstate) => 
                        {
                            var record = Data[r];
                            var distances = centroids.Select(c => Functions.EuclideanDistance(c, record)).ToArray();
                            var mindistance = distances.Min();
                            membership[r] = distances.IndexOf(d => d == mindistance);
                        });

                    int[] centroidCounts = new int[GroupCount];
                    // The loop below adds sums onto the centroid arrays, so they are reset first;
                    // dividing by the counts afterwards turns the sums into means.
                    centroids.InitializeZero();

                    for (int r = 0; r < RecordCount; r++)
                    {
                        var rec = Data[r];
                        var mem = membership[r];
                        for (int j = 0; j < VariableCount; j++)
                        {
                            centroids[mem][j] += rec[j];
                        }
                        centroidCounts[mem]++;
                    }
                    for (int i = 0; i < GroupCount; i++)
                    {
                        // A group with no rows gets a new random centroid, which gives it a chance
                        // to attract rows on the next pass.
                        if (centroidCounts[i] == 0)
                        {
                            centroids[i] = createRandomCentroid();
                        }
                        else
                        {
                            for (int j = 0; j < VariableCount; j++)
                            {
                                centroids[i][j] /= centroidCounts[i];
                            }
                        }
                    }

                    // Stops once a pass moves no row; after 1000 passes without that, the last
                    // centroids are kept.
                    if (!membership.IsDirty)
                    {
                        Trace.WriteLine(string.Format("k-means converged after {0} iterations", iteration + 1));
                        break;
                    }
                }

                if (membership.IsDirty)
                {
                    Trace.WriteLine("k-means did not converge");
                }
                Clusters = centroids;
                Membership = membership.ToDictionary();
                // Relabel runs only after Clusters and Membership are set, because it reads and
                // rewrites both.
                Relabel();
            }
        }


        /// <summary>
        /// Returns the row indexes of the group in ascending order; a group number with no rows
        /// gives an empty array.
        /// </summary>
        public int[] GetMembersOfGroup(int group)
        {
            return Membership
                .Where(kv => kv.Value == group)
                .Select(kv => kv.Key)
                .OrderBy(k => k)
                .ToArray();
        }

        /// <summary>
        /// Renumbers groups so that group 0 is the largest, with ties broken by the higher first
        /// centroid coordinate. Example: sizes [2, 5, 3] give newgroups [1, 2, 0], so old group 1
        /// becomes 0, old group 2 becomes 1 and old group 0 becomes 2.
        /// </summary>
        private void Relabel()
        {
            int[] counts = new int[GroupCount];
            foreach (var g in Membership.Values)
            {
                counts[g]++;
            }

            var newgroups = counts
                .Select((x, i) => new { Size=x, Index=i })
                .OrderByDescending(x => x.Size)
                .ThenByDescending(x => Clusters[x.Index][0])
                .Select(x => x.Index)
                .ToArray();

            if (newgroups.SequenceEqual(Enumerable.Range(0, GroupCount)))
            {
                return;
            }

            Trace.WriteLine("k-means is performing a relabel " + newgroups.FormatString());
            var centroids = new List<double[]>();
            foreach (var ng in newgroups)
            {
                centroids.Add(Clusters[ng]);
            }
            Clusters = centroids.ToArray();

            // Each row's old group number becomes its position in newgroups, which matches the
            // reordered Clusters.
            Membership = Membership.ToDictionary(k => k.Key, v => Array.IndexOf(newgroups, v.Value));
        }

    }

}
