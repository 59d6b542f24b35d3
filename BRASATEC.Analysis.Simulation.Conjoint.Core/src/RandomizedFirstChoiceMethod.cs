/*
 * Runs a randomized first choice simulation. For each respondent and over many iterations, it adds
 * normal error to the attribute parameters and optional Gumbel error to each product, gives the
 * iteration's win to the highest utility, and averages the wins. Initialize must run first: it
 * sets the iteration count, the per-option error multipliers, the error mask, the
 * duplicate-product groups and the external effects calculator that AdjustShares and
 * FinalProcessing use. AdjustShares seeds its generator from the respondent id, so the same id
 * always gets the same draws. When multistore is active and has info, the first-choice step is
 * skipped and the perturbed utilities are accumulated directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Analysis.Mathematics.Core;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Analysis.Mathematics.StatisticalDistributions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
  internal class RandomizedFirstChoiceMethod : ISimulationMethod
  {
    private readonly IAttributeModel _attributeModel;
    private readonly bool _noneOption;
    /// <summary>
    /// The constructor replaces this default with settings.RFCSettings, and auto-calibration can
    /// write AttributesUsingCorrelatedError back into that shared object.
    /// </summary>
    private readonly RandomizedFirstChoiceSettings _settings = new RandomizedFirstChoiceSettings();
    private readonly ConjointScenarioSettings _scenariosettings;
    private double _exponent = 1.0;

    private double[][] _options;
    private int _optionCount;
    private int _parameterCount;

    private int _iterationsPerResp;
    private double[] _attributeErrorMultipliers;
    /// <summary>
    /// A copy of the coded options with interpolated categorical pairs scaled to unit length and
    /// linear-segment columns set to 1, indexed [option][parameter].
    /// </summary>
    private double[][] _interpolatedErrorMask;

    private IExternalEffectsCalculator _externaleffects;

    /// <summary>
    /// Each entry lists the indices of two or more options whose coded rows compare equal.
    /// </summary>
    private readonly List<int[]> _duplicateoptions = new List<int[]>();

    public RandomizedFirstChoiceMethod(IConjointExerciseSimulationInfo exercise, IAttributeModel model,
      bool estimatenone, ConjointScenarioSettings settings)
    {
      _scenariosettings = settings;
      _settings = settings.RFCSettings;
      _attributeModel = model;
      // The none option, when present, is treated as the last option and the last parameter
      // throughout.
      _noneOption = exercise.NoneParameter && estimatenone;
    }

    public SimulationMethod Type
    {
      get { return SimulationMethod.RandomizedFirstChoice; }
    }

    public void Initialize(double[][] options, double[][] codedoptions, int recordcount, double exponent,
      bool individualresults)
    {
      // The auto iteration formula below divides by recordcount.
      if (recordcount == 0)
      {
        throw new Exception("Record count is zero.");
      }

      _exponent = exponent;
      _options = options;
      _optionCount = codedoptions.RowCount();
      _parameterCount = codedoptions.ColumnCount();

      if (_settings.AutoComputeIterations)
      {
        double optiontarget = 5000000;
        if (_optionCount < 10)
        {
          optiontarget = 250000;
        }
        else if (_optionCount < 25)
        {
          optiontarget = 750000;
        }
        else if (_optionCount < 50)
        {
          optiontarget = 1500000;
        }
        else if (_optionCount < 100)
        {
          optiontarget = 2500000;
        }

        // Rounds up to a multiple of 25 per respondent. For example, 30 options give a target of
        // 1,500,000; with 400 records that is 1,500,000/400/25 = 150, so 3750 iterations.
        double temp = (optiontarget/recordcount/25);
        temp = Math.Ceiling(temp);
        _iterationsPerResp = Convert.ToInt32(temp)*25;

        if (individualresults)
        {
          _iterationsPerResp = Math.Max(_iterationsPerResp, 500);
        }
      }
      else
      {
        _iterationsPerResp = _settings.IterationsPerRespondent;
      }

      // The settings are cloned so that capping the trip count at 3 does not alter the scenario's
      // own settings.
      ExternalEffectsSettings eesettings = _scenariosettings.ExternalEffectsSettings.Clone();
      eesettings.MultiStoreSettings.TripCount = Math.Min(3, eesettings.MultiStoreSettings.TripCount);
      _externaleffects = ExternalEffectsCalculatorFactory.Create(eesettings, _options.Length, _attributeModel,
        _noneOption, Type);

      _interpolatedErrorMask = codedoptions.Copy();

      double d1 = 0;
      double d2 = 0;
      double mag = 0;

      // Inside a categorical attribute, a level value strictly between 0 and 1 marks an
      // interpolated pair. The first such column reads its partner from the next column, and both
      // are divided by their joint magnitude. For example, 0.25 and 0.75 become 0.316 and 0.949,
      // whose squares sum to 1. d1 and d2 carry across attributes and rows until the second column
      // of the pair is seen.
      for (int z = 0; z < _interpolatedErrorMask.RowCount(); z++)
      {
        int column = 0;
        for (int attr = 0; attr < _attributeModel.Count; attr++)
        {
          switch (_attributeModel.AttributeCodingMethods[attr])
          {
            case AttributeCodingMethod.Categorical:
              for (int level = 0; level < _attributeModel[attr].Count; level++)
              {
                if (_interpolatedErrorMask[z][column] > 0 && _interpolatedErrorMask[z][column] < 1.0)
                {
                  if (d1 == 0 && d2 == 0)
                  {
                    d1 = _interpolatedErrorMask[z][column];
                    d2 = _interpolatedErrorMask[z][column + 1];
                    mag = Math.Sqrt(d1*d1 + d2*d2);
                    _interpolatedErrorMask[z][column] = d1/mag;
                  }
                  else
                  {
                    _interpolatedErrorMask[z][column] = d2/mag;
                    d1 = 0;
                    d2 = 0;
                  }
                }

                ++column;
              }
              break;
            case AttributeCodingMethod.LinearSegment3:
            case AttributeCodingMethod.LinearSegment4:
            case AttributeCodingMethod.LinearSegment5:
              _interpolatedErrorMask[z][column++] = 1;
              break;
            default:
              // Other coding methods consume no columns, so column stays where it is for the next
              // attribute.
              continue;
          }
        }
      }

      if (_settings.AutoCalibrateAttributeError)
      {
        AutoCalibrateAttributeMultiplier();
      }
      else
      {
        // double.Epsilon marks an NA value in the options. A single multiplier shared by all
        // options is accepted only when every product has the same number of NAs.
        int[] naperprod = options.Select(o => o.Count(x => x == double.Epsilon)).ToArray();
        if (naperprod.Any(x => x != naperprod.First()))
        {
          throw new
            Exception(
              "Randomized First Choice cannot use custom attribute multipliers when using alternative-specific designs with differing numbers of NA values in each product.");
        }

        _attributeErrorMultipliers = new double[_optionCount];
        _attributeErrorMultipliers.Initialize(_settings.AttributeErrorMultiplier);
      }

      _duplicateoptions.Clear();
      // Builds the groups in a quadratic scan. An index already in a group is skipped as a start,
      // so rows 0, 2 and 5 being equal give the single group {0,2,5}.
      for (int i = 0; i < codedoptions.RowCount() - 1; i++)
      {
        if (!_duplicateoptions.Any(x => x.Contains(i)))
        {
          var all = new List<int> {i};

          for (int j = i + 1; j < codedoptions.RowCount(); j++)
          {
            if (codedoptions[i].CompareTo(codedoptions[j]))
            {
              all.Add(j);
            }
          }

          if (all.Count() >= 2)
          {
            _duplicateoptions.Add(all.ToArray());
          }
        }
      }
    }

    public void AdjustShares(string id, double weight, ref double[] shares, CancellationToken cancellationToken)
    {
      IUniformDistributionSampler rand = new XorShiftUniformGenerator();
      // Folds the id's UTF-8 bytes as acc*10+byte, modulo 1000000, starting from 1, then maps the
      // result to a seed in 1..10000. For example, "A" (byte 65) gives 75 and a seed of 76.
      // Different ids can share a seed.
      ulong seed = Encoding.UTF8.GetBytes(id).Aggregate(1ul, (acc, val) => (acc*10 + (val))%1000000);
      rand.Seed(Convert.ToInt32(seed % 10000) + 1);
      INormalDistributionSampler normal = new BRASATEC.Analysis.Mathematics.StatisticalDistributions.ZigguratGaussianSampler(rand);

      // AdjustShares should not rely on exponent being applied to shares because multistore needs it not to be
      // applied, can then apply exponent at the end
      shares = MathFunctions.Multiply(shares, _exponent);

      double[] accumulatedshare = new double[_optionCount];
      double[] summedprodutility = null;
      // origutilities is the per-iteration working copy. It is reset from the exponent-scaled
      // shares at the start of every iteration.
      double[] origutilities = shares.Copy();
      // The error matrix is indexed [parameter][option], transposed against the mask, so that
      // DiagonalProduct can pair each option's mask row with that option's error column.
      double[][] errormatrix = MatrixExtensions.AllocateMatrix<double>(_parameterCount, _optionCount);

      for (int iteration = 0; iteration < _iterationsPerResp; iteration++)
      {
        if (cancellationToken.IsCancellationRequested) break;

        Array.Copy(shares, origutilities, shares.Length);

        errormatrix.InitializeZero();

        int attribute = 0;
        int column = 0;
        for (; attribute < _attributeModel.Count; attribute++)
        {
          switch (_attributeModel.AttributeCodingMethods[attribute])
          {
            case AttributeCodingMethod.Categorical:
              // With correlated error, one draw per level is shared by all options, each scaled by
              // that option's multiplier. Otherwise every option gets its own draw.
              if (_settings.AttributesUsingCorrelatedError.Contains(attribute))
              {
                for (int level = 0; level < _attributeModel[attribute].Count; level++)
                {
                  double value = normal.DrawNormal();
                  for (int option = 0; option < _optionCount; option++)
                  {
                    errormatrix[column][option] = value*_attributeErrorMultipliers[option];
                  }

                  ++column;
                }
              }
              else
              {
                for (int level = 0; level < _attributeModel[attribute].Count; level++)
                {
                  for (int option = 0; option < _optionCount; option++)
                  {
                    errormatrix[column][option] = normal.DrawNormal()*_attributeErrorMultipliers[option];
                  }
                  ++column;
                }
              }
              break;
            case AttributeCodingMethod.LinearSegment3:
            case AttributeCodingMethod.LinearSegment4:
            case AttributeCodingMethod.LinearSegment5:
              if (_settings.AttributesUsingCorrelatedError.Contains(attribute))
              {
                double value = normal.DrawNormal();
                for (int option = 0; option < _optionCount; option++)
                {
                  errormatrix[column][option] = (value)*_attributeErrorMultipliers[option];
                }
                ++column;
              }
              else
              {
                for (int option = 0; option < _optionCount; option++)
                {
                  errormatrix[column][option] = normal.DrawNormal()*_attributeErrorMultipliers[option];
                }
                ++column;
              }
              break;
            default:
              continue;
          }
        }

        // The none option gets its own error only in the last parameter row and the last option
        // column.
        if (_noneOption)
        {
          errormatrix[_parameterCount - 1][_optionCount - 1] = normal.DrawNormal()*
                                                               _attributeErrorMultipliers[_optionCount - 1];
        }

        // For each option this sums mask times error over all parameters, so only parameters where
        // the option has a nonzero mask value add error to it.
        DiagonalProduct(_interpolatedErrorMask, errormatrix, ref summedprodutility);

        // A Gumbel draw per product, scaled by ProductErrorMultiplier, is added when product error
        // is on and the multiplier is nonzero.
        if (_settings.ApplyProductError && _settings.ProductErrorMultiplier != 0)
        {
          for (int option = 0; option < _optionCount; option++)
          {
            summedprodutility[option] = summedprodutility[option] + GumbelError(rand)*_settings.ProductErrorMultiplier;
          }
        }

        for (int option = 0; option < _optionCount; option++)
        {
          origutilities[option] = origutilities[option] + summedprodutility[option];
        }

        _externaleffects.ApplyIndividualAdjustment(id, ref origutilities, cancellationToken);

        // Duplicate products are set to their mean utility so that they tie and split the win,
        // since their independent error draws would otherwise separate them. Options within 1e-05
        // of the maximum share the win equally. For example, [2.0, 2.000001, 1.0] becomes [0.5,
        // 0.5, 0].
        if (!(_scenariosettings.ExternalEffectsSettings.UseMultistore && _scenariosettings.ExternalEffectsSettings.MultiStoreSettings.HasInfo))
        {
          foreach (var dupes in _duplicateoptions)
          {
            double max = 0;
            foreach (var o in dupes)
            {
              max += origutilities[o];
            }
            max /= dupes.Length;
            foreach (var o in dupes)
            {
              origutilities[o] = max;
            }
          }

          double highest = origutilities.Max();
          int count = origutilities.Count(s => s.AlmostEquals(highest, 1e-05));
          for (int option = 0; option < origutilities.Length; option++)
          {
            origutilities[option] = origutilities[option].AlmostEquals(highest, 1e-05) ? (1.0/(count)) : 0;
          }
        }

        for (int option = 0; option < _optionCount; option++)
        {
          accumulatedshare[option] += origutilities[option];
        }
      }

      // Divides the accumulated wins by the configured iteration count.
      for (int option = 0; option < _optionCount; option++)
      {
        shares[option] = accumulatedshare[option]/_iterationsPerResp;
      }
    }

    /// <summary>
    /// Applies the aggregate external effects adjustment to each bucket, then reports the
    /// multipliers. If every option has the same multiplier, one value is reported; otherwise a
    /// semicolon-separated list with three decimals is reported. Initialize must have set the
    /// multipliers.
    /// </summary>
    public void FinalProcessing(ref SimulationShareInfo[] buckets, ref Dictionary<string, object> summaryinfo)
    {
      for (int i = 0; i < buckets.Length; i++)
      {
        _externaleffects.ApplyAggregateAdjustment(ref buckets[i]);
      }

      summaryinfo["Iterations Per Respondent"] = _iterationsPerResp;
      if (_attributeErrorMultipliers.Distinct().Count() == 1)
      {
        summaryinfo["Attribute Variability Multiplier"] = _attributeErrorMultipliers.First();
      }
      else
      {
        summaryinfo["Attribute Variability Multipliers"] = string.Join("; ",
          _attributeErrorMultipliers.Select(d => d.ToString("F3")));
      }

      if (_settings.ApplyProductError)
      {
        summaryinfo["Product Variability Multiplier"] = _settings.ProductErrorMultiplier;
      }
    }

    /// <summary>
    /// Turns a uniform draw into -ln(-ln U) and then shifts it by a fixed constant.
    /// </summary>
    private double GumbelError(IUniformDistributionSampler rand)
    {
      double epsilon = Math.Log(-Math.Log(rand.NextDouble(1)));
      return -epsilon - 0.57756;
    }

    /// <summary>
    /// If no attributes are listed as correlated, all of them become correlated. Each option's
    /// multiplier is (0.348168·ln P + 0.93487)/√A, where P is the effective product count and A is
    /// that option's active-attribute weight. For example, P=2 and A=4 give 1.1762/2 = 0.5881, and
    /// then ×0.9759 = 0.5739. The small-design factors apply only when P is exactly 2 to 6.
    /// </summary>
    private void AutoCalibrateAttributeMultiplier()
    {
      if (_settings.AttributesUsingCorrelatedError == null)
      {
        _settings.AttributesUsingCorrelatedError = Enumerable.Range(0, _attributeModel.Count).ToArray();
      }

      double[] attributes = CountActiveAttributes();
      double productcount = CountActiveProducts();

      _attributeErrorMultipliers = new double[_optionCount];

      for (int option = 0; option < _optionCount; option++)
      {
        double temp = 0.348168*Math.Log(productcount) + 0.93487;
        double res = temp/Math.Sqrt(attributes[option]);

        //fudge factor to make multiplier better with small designs
        if (productcount == 2)
        {
          res *= 0.9759;
        }
        else if (productcount == 3)
        {
          res *= 0.9619;
        }
        else if (productcount == 4)
        {
          res *= 0.9844;
        }
        else if (productcount == 5)
        {
          res *= 0.9780;
        }
        else if (productcount == 6)
        {
          res *= 0.9915;
        }

        _attributeErrorMultipliers[option] = res;
      }
    }

    /// <summary>
    /// Gives each option a weighted count of its attributes that are neither Excluded nor NA. An
    /// attribute's weight is min(its range across the non-none options, 1), so an attribute that is
    /// constant across products counts 0, and values 0.4 and 0.6 count 0.2. With one or no non-none
    /// options every weight stays 1. The none option always gets 1.
    /// </summary>
    private double[] CountActiveAttributes()
    {
      var res = new double[_optionCount];

      int optionsincluded = _optionCount - (_noneOption ? 1 : 0);

      var attrweight = new double[_attributeModel.Count];
      attrweight.Initialize(1);

      if (optionsincluded > 1)
      {
        var mins = new double[_attributeModel.Count];
        mins.Initialize(int.MaxValue);

        var maxes = new double[_attributeModel.Count];
        maxes.Initialize(int.MinValue);

        for (int optionindex = 0; optionindex < optionsincluded; optionindex++)
        {
          var opt = _options[optionindex];
          for (int attrindex = 0; attrindex < _attributeModel.Count; attrindex++)
          {
            mins[attrindex] = Math.Min(mins[attrindex], opt[attrindex]);
            maxes[attrindex] = Math.Max(maxes[attrindex], opt[attrindex]);
          }
        }

        for (int attrindex = 0; attrindex < _attributeModel.Count; attrindex++)
        {
          double f = (maxes[attrindex] - mins[attrindex]);

          attrweight[attrindex] = Math.Min(f, 1.0);
        }
      }

      for (int optionindex = 0; optionindex < _optionCount; optionindex++)
      {
        if (_noneOption && optionindex == _optionCount - 1)
        {
          res[optionindex] = 1;
        }
        else
        {
          for (int attrindex = 0; attrindex < _attributeModel.Count; attrindex++)
          {
            if (_attributeModel.AttributeCodingMethods[attrindex] != AttributeCodingMethod.Excluded &&
                _options[optionindex][attrindex] != double.Epsilon)
            {
              res[optionindex] += attrweight[attrindex];
            }
          }
        }
      }

      // If every non-none option scores 0, all scores are reset to 1. If only some score 0, an
      // exception is thrown.
      bool notactive = true;
      bool noattactive = false;
      for (int optionindex = 0; optionindex < _optionCount; optionindex++)
      {
        if (_noneOption && optionindex == _optionCount - 1)
        {
          continue;
        }

        if (res[optionindex] == 0)
        {
          noattactive = true;
        }
        else
        {
          notactive = false;
        }
      }

      if (notactive)
      {
        res.Initialize(1);
      }
      else if (noattactive)
      {
        throw new Exception(
          "Randomized First Choice requires each product to have at least one active attribute. This happens when the attributes of a product are either N/A or the same across all products. You may wish to check the products or use Share of Preference.");
      }

      return res;
    }

    /// <summary>
    /// Pairs an option index with its total distance to the others, for sorting.
    /// </summary>
    private class ProductSimilarity
    {
      public int Index { get; set; }
      public double Similarity { get; set; }
    }

    /// <summary>
    /// Estimates an effective number of distinct products. Options are ranked by their summed L1
    /// distance to all others, largest first. The first counts 1, and each later one adds min(1,
    /// its smallest L1 distance to any option ranked above it). The none option adds 1, and the
    /// result is at least 2. For example, [1,1], [1,1] and [2,2] give 1 + 1 + 0 = 2.
    /// </summary>
    private double CountActiveProducts()
    {
      int optionsincluded = _optionCount - (_noneOption ? 1 : 0);

      // Sort by greatest differentiation
      var diff = new double[optionsincluded];
      for (int optionindex = 0; optionindex < optionsincluded; optionindex++)
      {
        double total = 0;
        for (int otherindex = 0; otherindex < optionsincluded; otherindex++)
        {
          if (otherindex != optionindex)
          {
            for (int attr = 0; attr < _attributeModel.Count; attr++)
            {
              total += Math.Abs(_options[optionindex][attr] - _options[otherindex][attr]);
            }
          }
        }

        diff[optionindex] = total;
      }

      var order = diff.Select((d, i) => new ProductSimilarity {Index = i, Similarity = d}).OrderByDescending(p => p.Similarity).ToArray();

      // Calculate effective product count
      double misfit = 0;
      if (_noneOption)
      {
        misfit++;
      }

      misfit++; // First item can't be fit with one
      for (int optionindex = 1; optionindex < optionsincluded; optionindex++)
      {
        double[] option = _options[order[optionindex].Index];
        double curbest = 1;
        for (int fitindex = 0; fitindex < optionindex; fitindex++)
        {
          double[] fitopt = _options[order[fitindex].Index];
          double sum = 0;
          for (int attr = 0; attr < option.Length; attr++)
          {
            sum += Math.Abs(option[attr] - fitopt[attr]);
          }

          curbest = Math.Min(curbest, sum);
        }

        misfit += curbest;
      }

      return Math.Max(misfit, 2);
    }

    /// <summary>
    /// Computes only the diagonal of A·B, out[a] = Σc A[a][c]·B[c][a], without forming the full
    /// product. A's columns must match B's rows and A's rows must match B's columns. The output
    /// array is reused unless it is null or has the wrong length, and it is zeroed on every call.
    /// </summary>
    private static void DiagonalProduct(double[][] mtrxA, double[][] mtrxB, ref double[] mtrxOut)
    {
      if (mtrxA.ColumnCount() != mtrxB.RowCount())
      {
        throw new Exception("The dimensions of the matrices are not compatible");
      }

      if (mtrxA.RowCount() != mtrxB.ColumnCount())
      {
        throw new Exception("The dimensions of the matrices are not compatible");
      }

      int nRow = mtrxA.RowCount();
      int nCol = mtrxA.ColumnCount();

      if (mtrxOut == null || mtrxOut.Length != nRow)
      {
        mtrxOut = new double[nRow];
      }

      mtrxOut.InitializeZero();


      for (int a = 0; a < nRow; a++)
      {
        double[] rowA = mtrxA[a];
        double diagonal = 0;
        for (int c = 0; c < nCol; c++)
        {
          diagonal += rowA[c]*mtrxB[c][a];
        }
        mtrxOut[a] += diagonal;
      }
    }
  }
}
