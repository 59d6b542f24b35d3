/*
 * Measures how much objective space the rank-1 organisms of a population cover. Compute rescales
 * each objective by the minimum and range found on the first call. Those bounds are kept, so later
 * populations are measured on the same scale and may fall outside 0..1. HSOAlgorithm then negates
 * the points and sums slabs recursively, one objective at a time, against a zero reference point.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Core {
  using System.Collections.Generic;
  using System.Linq;
  using BRASATEC.Analysis.Mathematics.Statistics;
  using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
  using BRASATEC.Extensions.Core;

  internal class HyperVolumeCalculator {
    private double[] _mins;
    private double[] _maxes;
    /// <summary>
    /// Column of the cost objective in each score vector, or -1 when there is none.
    /// </summary>
    private readonly int _costidx = -1;

    public HyperVolumeCalculator(IEnumerable<ObjectiveFunction> objectives) {
      _costidx = objectives.IndexOf(o => o ==ObjectiveFunction.Cost);
    }

    public double Compute(List<GeneticMultiObjectiveOrganism> population) {
      var ps = population.Where(o => o.Evaluation!=null && o.Evaluation.Rank == 1).Select(x => x.Evaluation.Scores.Copy()).ToArray();
      if (_costidx>-1){
        for (var i = 0; i<ps.Count(); i++) {
          // Cost is negated on the copies so that every objective counts as larger-is-better.
          ps[i][_costidx]*=-1;
        }
      }
      var objectives = ps.Transpose();

      if (_mins==null) {
        _mins = objectives.Select(a => a.Min()).ToArray();
        // _maxes holds each range, max minus min; values {2, 5} give min 2 and range 3, so 5 maps
        // to 1.
        _maxes = objectives.Select((a, i) => a.Max() - _mins[i]).ToArray();

        for (var i = 0; i < _maxes.Count(); i++) {
          // A constant column would divide by zero; a range of 1 leaves it at 0 instead.
          if (_maxes[i]!=0) continue;
          _maxes[i] = 1;
        }
      }

      return
          HSOAlgorithm.Compute(
              objectives.Select((a, i) => a.Select(v => ((v - _mins[i])/_maxes[i])).ToArray()).ToArray().Transpose()
          );
    }

    public static class HSOAlgorithm {
      public static double Compute(double[][] points) {
        // negate the points, as in the WFG paper
        var shifted =
            points.Select(x => x.Select(y => y*-1).ToArray()).ToArray();
        var refpoint = new double[shifted.ColumnCount()];
        return InternalLoop(shifted, refpoint);
      }

      private static double InternalLoop(double[][] points, double[] refpoint) {
        var k = points.ColumnCount();
        // With one objective left, the result is the reference minus the first point; after
        // negation that is its original value, e.g. 0 - (-0.7) = 0.7.
        var hypervolume = refpoint[0] - points[0][0];
        if (k>1) {
          hypervolume = 0;
          var sorted = SortPoints(points);

          var viewthrupoint = refpoint;

          // Walks from the first coordinate nearest the reference outward. Each slab is as thick
          // as the gap to the previous point (the reference at first) and as large as the
          // hypervolume of the remaining coordinates of rows 0..i. Points (2,1) and (1,2) give 1×2
          // + 1×1 = 3.
          for (var i = sorted.RowCount() - 1; i>=0; --i) {
            var currentpoint = sorted[i];

            var newheight = viewthrupoint[0] - currentpoint[0];

            var newpointslist = ExtractTopRight(sorted, i + 1, k - 1);
            var newpoints = ExtractPareto(newpointslist);

            hypervolume += newheight*InternalLoop(newpoints, TakeLast(refpoint, k - 1));

            viewthrupoint = currentpoint;
          }
        }

        return hypervolume;
      }

      /// <summary>
      /// A point is kept only when no later point is at most it everywhere, so in one dimension the
      /// first survivor is the minimum, which is what the base case reads.
      /// </summary>
      private static double[][] ExtractPareto(double[][] points) {
        var allpareto = new List<double[]>();
        for (var i = 0; i < points.RowCount(); ++i) {
          var ispareto = true;
          for (var j = i + 1; j < points.RowCount(); ++j) {
            // Drops point i if a later point is no worse in every coordinate (dominates it).
            if (IsLessThan(points[j], points[i])) {
              ispareto = false;
              break;
            }
          }

          if (ispareto)
            allpareto.Add(points[i]);
        }

        return allpareto.ToArray();
      }

      private static double[][] SortPoints(double[][] points) {
        return points.OrderBy(x => x[0]).ToArray();
      }

      /// <summary>
      /// Copies the first rows rows and the last columns columns, dropping the leading objective
      /// already used for slicing.
      /// </summary>
      private static double[][] ExtractTopRight(double[][] points, int rows, int columns) {
        var newpoints = MatrixExtensions.AllocateMatrix<double>(rows, columns);

        var realcolumns = points.ColumnCount();
        for (var i = 0; i < rows; ++i) {
          for (int j = 0, jj = realcolumns - columns; j < columns; ++j, ++jj) {
            newpoints[i][j] = points[i][jj];
          }
        }

        return newpoints;
      }

      /// <summary>
      /// Also true for equal points, so of duplicates only the last survives ExtractPareto.
      /// </summary>
      private static bool IsLessThan(double[] x, double[] y) {
        for (var i = 0; i < x.Length; ++i) {
          if (x[i] > y[i])
            return false;
        }

        return true;
      }

      public static double[] TakeLast(double[] vec, int count) {
        var temp = new List<double>();
        for (var i = vec.Count() - count; i < vec.Count(); ++i)
          temp.Add(vec[i]);

        return temp.ToArray();
      }
    }
  }
}
