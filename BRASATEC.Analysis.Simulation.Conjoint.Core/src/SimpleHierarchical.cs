/*
 * Groups the rows of Data into GroupCount clusters by repeated merging. Cluster starts with one
 * cluster per row and feeds every row pair's distance from Functions.SquaredDistance into a
 * DistanceMatrix. It then merges the pair reported as closest, rescoring pairs by the largest
 * point-to-point distance between clusters, until GroupCount clusters remain. Finally it stores
 * each cluster's centroid and a row-to-group map, and Relabel renumbers the groups by size.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Core {
  using System;
  using System.Diagnostics;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading.Tasks;
  using BRASATEC.Analysis.Mathematics;
  using BRASATEC.Analysis.Mathematics.Core;
  using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
  using BRASATEC.Extensions.Core;
  using BRASATEC.Diagnostics.Core;

  internal class SimpleHierarchical : ISimpleClusterAlgorithm{
    private ISimulatorConfiguration _simulatorConfiguration;

    /// <summary>
    /// Construction goes through Create, which also derives the row and column counts.
    /// </summary>
    private SimpleHierarchical() {}

    /// <summary>
    /// Data is stored by reference, not copied; Clusters and Membership stay null until Cluster
    /// runs.
    /// </summary>
    public static SimpleHierarchical Create(double[][] data, int groupcount, ISimulatorConfiguration simulatorConfiguration) {
      return new SimpleHierarchical() {
        Data = data,
        RecordCount = data.RowCount(),
        VariableCount = data.ColumnCount(),
        GroupCount = groupcount,
        _simulatorConfiguration = simulatorConfiguration
      };
    }

    public double[][] Data { get; private set; }

    public int RecordCount { get; private set; }

    public int VariableCount { get; private set; }

    public int GroupCount { get; private set; }

    public double[][] Clusters { get; private set; }

    public Dictionary<int, int> Membership { get; private set; }

    public bool HasEmptyGroup {
      // True when fewer distinct group labels occur in Membership than GroupCount; needs Cluster
      // to have run.
      get { return Membership.Values.Distinct().Count()!=GroupCount; }
    }

    public void Cluster() {
      using (new TraceTimer("Hierarchical", false)) {
        // init the clusters
        var clusters = new Dictionary<int, HCluster>();
        for (var i = 0; i < RecordCount; i++) {
          clusters[i] = HCluster.Create(i, Data[i]);
        }
        // make the distance matrix
        var distances = new DistanceMatrix();
        // Only pairs i<j are set; this first pass also registers every row as a living cluster and
        // leaves the overall minimum ready for the first merge.
        for (var i = 0; i < RecordCount - 1; i++) {
          for (var j = i + 1; j < RecordCount; j++) {
            distances.Set(i, j, Functions.SquaredDistance(Data[i], Data[j]));
          }
        }
        // do clustering
        while (clusters.Count()>GroupCount) {
          // Resets the stored minimum, so the following Set calls decide the next merge.
          var mindistance = distances.PopMininumDistance();
          var closestclusters=mindistance.Item1;
          var othercluster = mindistance.Item2;
          var distance = mindistance.Item3;
          Trace.Write(string.Format("Merging {0}  {1}[{2}]+{3}[{4}]  {5}", clusters.Count(), closestclusters,
              MatrixDiagnostics.FormatString(clusters[closestclusters].Members.ToArray()), othercluster,
              MatrixDiagnostics.FormatString(clusters[othercluster].Members.ToArray()), distance));

          // The larger cluster absorbs the smaller one and keeps its ID; on equal sizes the first
          // argument wins.
          var mergeresult = HCluster.Merge(clusters[closestclusters], clusters[othercluster]);
          var mergedcluster = mergeresult.Item1;
          var deadclusterid = mergeresult.Item2;
          // remove the distances of non living clusters
          clusters.Remove(deadclusterid);
          // reset clusters
          clusters[mergedcluster.ID] = mergedcluster;

          // remove outdated distances
          distances.Remove(deadclusterid);
          // compute subsequent distances
          var deltadistances = distances.GetMatchingPairs(mergedcluster.ID).ToArray();
          // The matrix keeps only a running minimum, not the distances, so every living pair is
          // set again after each merge: the merged cluster with each other one, plus all pairs
          // among the others. With 5 living clusters that is 4 + 6 = 10 pairs.
          Parallel.ForEach(deltadistances, new ParallelOptions {MaxDegreeOfParallelism = _simulatorConfiguration.MaxDegreeOfParallelism}, (p, loopstate) => {
            distances.Set(p.Item1, p.Item2, HCluster.ComputeDistanceCompleteLinkage(clusters[p.Item1], clusters[p.Item2]));
          });
          Trace.WriteLine($"  {deltadistances.Count()}");
        }
        // do bookkeeping
        var finalclusters = clusters.Select(c => c.Value).ToArray();
        Clusters = new double[GroupCount][];
        Membership = new Dictionary<int, int>();
        for (var i = 0; i < GroupCount; i++) {
          Clusters[i] = finalclusters[i].Centroid;
          foreach (var m in finalclusters[i].Members) {
            Membership[m] = i;
          }
        }
        Relabel();
      }
    }

    public int[] GetMembersOfGroup(int group) {
      // Row indices in ascending order; an unused group yields an empty array.
      return Membership.Where(kv => kv.Value==@group).Select(kv => kv.Key).OrderBy(k => k).ToArray();
    }

    /// <summary>
    /// newgroups[k] is the old group that becomes group k, ordered by descending size, then
    /// descending first centroid coordinate. Sizes {2, 5, 3} give newgroups {1, 2, 0}: old group 1
    /// becomes 0, old 2 becomes 1 and old 0 becomes 2, through Array.IndexOf.
    /// </summary>
    private void Relabel() {
      var sizes = new int[GroupCount];
      foreach (var group in Membership.Values) {
        sizes[@group]++;
      }
      var newgroups = sizes.Select((x, i) => new {Size = x, Index = i})
          .OrderByDescending(x => x.Size)
          .ThenByDescending(x => Clusters[x.Index][0]).Select(x => x.Index).ToArray();
      if (newgroups.SequenceEqual(Enumerable.Range(0, GroupCount))) return; //trivial
      Trace.WriteLine("hierarchical is performing a relabel " + MatrixDiagnostics.FormatString(newgroups));
      // recompute clusters
      var newclusters = new List<double[]>();
      foreach (var group in newgroups) {
        newclusters.Add(Clusters[group]);
      }
      Clusters = newclusters.ToArray();
      // recompute membership
      Membership = Membership.ToDictionary(k => k.Key, v => Array.IndexOf(newgroups, v.Value));
    }

    /// <summary>
    /// A set of rows keyed by row index; ID is the row it was created from, and Members are those
    /// row indices.
    /// </summary>
    private class HCluster {
      private readonly int _veclength;
      private HCluster(int veclength) {
        _veclength = veclength;
      }

      public static HCluster Create(int id, double[] datapoint) {
        return new HCluster(datapoint.Length){ID = id, _datapoints = {[id] = datapoint}};
      }


      public int ID { get; private set; }

      public IEnumerable<double[]> DataPoints { get { return _datapoints.Values; } }

      public IEnumerable<int> Members { get { return _datapoints.Keys; } }

      public int DataPointCount { get { return _datapoints.Count(); } }

      /// <summary>
      /// Mean of the member points, recomputed on every read.
      /// </summary>
      public double[] Centroid {
        get {
          var centroid = new double[_veclength];
          foreach (var dp in _datapoints.Values) {
            for (var i = 0; i < _veclength; ++i) {
              centroid[i] += dp[i];
            }
          }
          for (var i = 0; i < _veclength; ++i) {
            centroid[i] /= _datapoints.Count();
          }
          return centroid;
        }
      }

      public static (HCluster, int) Merge(HCluster first, HCluster second) {
        // always merge into bigger
        var dominantcluster = first;
        var compliantcluster = second;
        if (second.DataPointCount>first.DataPointCount) {
          dominantcluster = second;
          compliantcluster = first;
        }

        // now merge
        foreach (var v in compliantcluster._datapoints) {
          dominantcluster._datapoints.Add(v.Key, v.Value);
        }
        return (dominantcluster, compliantcluster.ID);
      }

      public static double ComputeDistanceCompleteLinkage(HCluster first, HCluster second) {
        // Starts at Double.MinValue so the first pair's distance always replaces it; the result is
        // the farthest pair of points across the two clusters.
        var maxdistance = Double.MinValue;
        foreach (var p in first.DataPoints) {
          foreach (var q in second.DataPoints) {
            maxdistance = Math.Max(maxdistance, Functions.SquaredDistance(p, q));
          }
        }
        return maxdistance;
      }

      private readonly Dictionary<int, double[]> _datapoints = new Dictionary<int, double[]>();
    }

    /// <summary>
    /// Keeps no table of distances: only the smallest distance set since the last pop and its pair,
    /// plus the sorted set of living cluster IDs.
    /// </summary>
    private class DistanceMatrix {
      private double _mindistance = Double.MaxValue;

      private int _minfirst = -1;

      private int _minsecond = -1;

      /// <summary>
      /// Locked because the merge loop calls it from Parallel.ForEach; the strict &lt; keeps the
      /// first pair set among equal distances.
      /// </summary>
      public void Set(int a, int b, double distance) {
        lock (_lockobj) {
          _livingclusters.Add(a);
          _livingclusters.Add(b);
          if (distance < _mindistance) {
            _mindistance = distance;
            _minfirst = a;
            _minsecond = b;
          }
        }
      }

      public void Remove(int deadcluster) {
        _livingclusters.Remove(deadcluster);
      }

      public (int, int, double) PopMininumDistance() {
        var distance = _mindistance;
        _mindistance = Double.MaxValue;
        return (_minfirst, _minsecond, distance);
      }

      /// <summary>
      /// Pairs come smallest ID first: the given cluster with each other living one, then every
      /// pair among the others, which the SortedSet already yields in ascending order.
      /// </summary>
      public IEnumerable<(int, int)> GetMatchingPairs(int cluster) {
        var others = _livingclusters.Except(new[] {cluster}).ToArray();
        foreach (var o in others) {
          yield return cluster < o ? (cluster, o) : (o, cluster);
        }

        for (var i = 0; i < others.Length - 1; ++i) {
          for (var j = i + 1; j < others.Length; ++j) {
            yield return (others[i], others[j]);
          }
        }
      }

      private readonly object _lockobj = new object();
      private readonly SortedSet<int> _livingclusters = new SortedSet<int>();
    }
  }
}
