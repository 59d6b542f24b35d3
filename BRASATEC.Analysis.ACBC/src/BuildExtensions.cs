/*
 * Turns one respondent's conjoint data into a BuildRespondent whose tasks are rows of coded design
 * parameters. ToBuildResp stores the attribute model and options in static fields and computes the
 * full row width. It then sends each task to the standard, build-your-own or screener coder. When
 * the respondent has no build-your-own tasks, or the exclusion list is as long as the count of
 * attributes that could take part, it adds boundary tasks built only from the included-level
 * flags. The concept coders all lay out a row in the same column order: attribute main effects,
 * interaction products, one column per attribute needing an extra build-your-own parameter, then
 * the screener column if enabled. The private helpers read the static fields, so ToBuildResp must
 * set them first, and each call replaces the previous respondent's state and warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
namespace BRASATEC.Analysis.ACBC
{
	public static class BuildExtensions
	{
		/// <summary>
		/// The fields below are assigned at the start of ToBuildResp and read by the private
		/// helpers, which take none of them as arguments.
		/// </summary>
		private static IAttributeModel AttributeModel = null;
		/// <summary>
		/// Indexed by attribute number in RequiresExtraBYOParameter, so it needs at least
		/// AttributeCount entries.
		/// </summary>
		private static List<OmittedLevelOption> lstOmissions = new List<OmittedLevelOption>();
		private static VariableCodingMethod enumVarCoding = VariableCodingMethod.Indicator;
		/// <summary>
		/// -1 means no summed attribute. For this attribute the coders pass real values rather than
		/// 1-based level numbers, and in build-your-own tasks its value is a base plus the chosen
		/// level's incremental value.
		/// </summary>
		private static int iSummedAttribute = -1;
		private static List<int> lstBYOExcludedAttributes = new List<int>();
		/// <summary>
		/// Y weight given to the boundary alternative when it is paired with a level the respondent
		/// excluded.
		/// </summary>
		private static double dBYOExcludedLevelTaskWeight = 1.0;
		private static bool bIncludeScreener = false;
		private static EstimationMethod enumEstMethod = EstimationMethod.HB;
		/// <summary>
		/// Full row width, including the extra build-your-own and screener columns.
		/// CodeScreenerTasks sizes its screener row from it.
		/// </summary>
		private static int iParameterCount = 0;
		private static Respondent oRespondent = null;
		/// <summary>
		/// Extrapolation warnings for the current respondent only; cleared on each call and joined
		/// into the warnings argument.
		/// </summary>
		private static List<string> lstWarnings = new List<string>();
		/// <summary>
		/// Throws if the respondent has no included-level flags, if a standard task has more than
		/// one response equal to 1, or if an attribute uses a coding the helpers reject, such as
		/// Ordered.
		/// </summary>
		public static BuildRespondent ToBuildResp(this Respondent resp, IAttributeModel modelinfo, IEnumerable<OmittedLevelOption> omissions, VariableCodingMethod coding, int summedattribute, IEnumerable<int> byoexcludedattributes, double byoexcludedleveltaskweight, bool includescreenerparameter, EstimationMethod estimationmethod, ref string warnings)
		{
			AttributeModel = modelinfo;
			lstOmissions = omissions.ToList<OmittedLevelOption>();
			enumVarCoding = coding;
			iSummedAttribute = summedattribute;
			if (byoexcludedattributes != null)
			{
				lstBYOExcludedAttributes = byoexcludedattributes.ToList<int>();
			}
			else
			{
				lstBYOExcludedAttributes.Clear();
			}
			dBYOExcludedLevelTaskWeight = byoexcludedleveltaskweight;
			bIncludeScreener = includescreenerparameter;
			enumEstMethod = estimationmethod;
			// Example: a coded count of 12, two attributes with ascending rank order and worst
			// levels omitted, and the screener on give 12 + 2 + 1 = 15 columns.
			int parameterCount = AttributeModel.GetCodedParameterCount(enumVarCoding, false, false);
			for (int i = 0; i < AttributeModel.AttributeCount; i++)
			{
				if (BuildExtensions.RequiresExtraBYOParameter(i))
				{
					parameterCount++;
				}
			}
			if (bIncludeScreener)
			{
				parameterCount++;
			}
			iParameterCount = parameterCount;
			lstWarnings.Clear();
			// The helpers read the respondent's raw IncludedLevels through this field, and that
			// array still holds the levels of summed attributes.
			oRespondent = resp;
            BuildRespondent result = new BuildRespondent
			{
				ID = StringExtensions.Copy(resp.ID),
				Weight = resp.Weight
			};
			if (resp.Demographics != null)
			{
				// Cloned so the result does not share the demographics array with the input
				// respondent.
				result.Demographics = (double[])resp.Demographics.Clone();
			}
			if (resp.IncludedLevels == null)
			{
				throw new Exception("The included levels are null");
			}
			// Builds the included-level flags without the levels of summed attributes. The source
			// array still holds those levels, so levelOffset skips over them to stay aligned.
			List<bool> includedLevels = new List<bool>();
			int j = 0;
			int levelOffset = 0;
			while (j < AttributeModel.AttributeCount)
			{
				if (AttributeModel.GetAttributeCodingMethod(j) != AttributeCodingMethod.Summed)
				{
					for (int k = 0; k < AttributeModel.GetAttributeLevelCount(j); k++)
					{
						includedLevels.Add(resp.IncludedLevels[levelOffset]);
						levelOffset++;
					}
				}
				else
				{
					levelOffset += AttributeModel.GetAttributeLevelCount(j);
				}
				j++;
			}
			result.IncludedLevels = includedLevels.ToArray();
			// Each prior row may yield several constraints, all coded with the same model, coding
			// method and summed attribute as the tasks.
			if (resp.Priors != null)
			{
				List<Constraint> constraints = new List<Constraint>();
				for (int l = 0; l < resp.Priors.RowCount<double>(); l++)
				{
					constraints.AddRange(Constraint.Code(resp.Priors[l], modelinfo, coding, summedattribute));
				}
				result.Constraints = constraints.ToArray();
			}
			List<BuildRespondent.Task> tasks = new List<BuildRespondent.Task>();
			// Task types other than these three add nothing to the result.
			foreach (Task task in resp.Tasks)
			{
				switch (task.Type)
				{
				case TaskType.Standard:
					tasks.AddRange(BuildExtensions.CodeStandardTasks(task));
					break;
				case TaskType.BYO:
					tasks.AddRange(BuildExtensions.CodeBYOTasks(task, resp.IncrementalLevelValues));
					break;
				case TaskType.Screener:
					// Screener tasks need the screener parameter, so without it they are left out.
					if (bIncludeScreener)
					{
						tasks.AddRange(BuildExtensions.CodeScreenerTasks(task));
					}
					break;
				}
			}
			// Example: five attributes with a summed attribute at index 4 give 4, so an exclusion
			// list of four entries, or a respondent with no BYO task, brings in the missing-level
			// tasks.
			int byoAttributeCount = modelinfo.AttributeCount;
			if (iSummedAttribute != -1)
			{
				byoAttributeCount--;
			}
            if (resp.Tasks.Count(f => f.Type == TaskType.BYO) == 0 || lstBYOExcludedAttributes.Count == byoAttributeCount)
            {
				tasks.AddRange(BuildExtensions.CodeMissingLevelTasks());
			}
			// Null entries are dropped before the array is stored.
			result.Tasks = (from t in tasks
			where t != null
			select t).ToArray<BuildRespondent.Task>();
			// Newline-separated; an empty string means no warnings were raised.
			warnings = string.Join("\n", lstWarnings.ToArray());
			return result;
		}
		/// <summary>
		/// Returns true for a Summed-coded attribute or when none of its levels is flagged in the
		/// respondent's raw IncludedLevels. The offset adds the level counts of every earlier
		/// attribute, summed ones included, because the raw array keeps their levels; an earlier
		/// Ordered attribute throws.
		/// </summary>
		private static bool MissingAllLevels(int att)
		{
			int levelOffset = 0;
			for (int i = 0; i < att; i++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(i))
				{
				case AttributeCodingMethod.Categorical:
				case AttributeCodingMethod.Linear:
				case AttributeCodingMethod.LogLinear:
				case AttributeCodingMethod.Piecewise:
				case AttributeCodingMethod.Summed:
					levelOffset += AttributeModel.GetAttributeLevelCount(i);
					break;
				case AttributeCodingMethod.Ordered:
					throw new Exception("This feature is not available.");
				}
			}
			if (AttributeModel.GetAttributeCodingMethod(att) == AttributeCodingMethod.Summed)
			{
				return true;
			}
			for (int j = 0; j < AttributeModel.GetAttributeLevelCount(att); j++)
			{
				if (oRespondent.IncludedLevels[levelOffset + j])
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Codes a linear value, with 0 coding as 0. For ordinary attributes the level is a 1-based
		/// level number mapped to its stored value; for the summed attribute it is already the
		/// value. Values outside the stored range warn but are still coded. Monotone regression
		/// scales to 0..8; otherwise only the summed attribute is rescaled, to -1..1. Example:
		/// values 10, 20 and 30 with level 2 give 20, and monotone scaling gives 8 * 10 / 20 = 4; a
		/// summed value of 25 gives 2 * 15 / 20 - 1 = 0.5.
		/// </summary>
		private static double CodeLinearLevel(int att, double level)
		{
			if (level == 0.0)
			{
				return 0.0;
			}
			double value = level;
			if (att != iSummedAttribute)
			{
				// Convert.ToInt32 rounds to nearest with ties to even, so the added 0.1 pushes a
				// value such as 2.5 to 3. Subtracting 1 then gives the 0-based index.
				value = AttributeModel.GetAttributeLevelValue(att, Convert.ToInt32(level + 0.1) - 1, false);
			}
			int attributeLevelCount = AttributeModel.GetAttributeLevelCount(att);
			double minValue = AttributeModel.GetAttributeLevelValues(att, false).Min<double>();
			double maxValue = AttributeModel.GetAttributeLevelValues(att, false).Max<double>();
			if (value < minValue || value > maxValue)
			{
				lstWarnings.Add(string.Format("Warning: Respondent '{0}' has an extrapolated value of {1:F2} for attribute {2}.", oRespondent.ID, value, att + 1));
			}
			if (enumEstMethod == EstimationMethod.MonotoneRegression)
			{
				value = 8.0 * (value - minValue) / (maxValue - minValue);
			}
			else
			{
				if (att == iSummedAttribute)
				{
					value = 2.0 * (value - minValue) / (maxValue - minValue) - 1.0;
				}
			}
			return value;
		}
		/// <summary>
		/// Same flow as CodeLinearLevel but on the natural log scale, and the value and both ends
		/// of the stored range must be positive or it throws. Outside monotone regression every
		/// log-linear attribute is centred on the mean of the two log ends. Example: range 1 to 100
		/// and value 10 give ln 10 - (ln 100 + ln 1) / 2 = 0, while 100 gives about 2.30; monotone
		/// scaling maps 10 to 4.
		/// </summary>
		private static double CodeLogLinearLevel(int att, double level)
		{
			if (level == 0.0)
			{
				return 0.0;
			}
			double value = level;
			if (att != iSummedAttribute)
			{
				value = AttributeModel.GetAttributeLevelValue(att, Convert.ToInt32(level + 0.1) - 1, false);
			}
			AttributeModel.GetAttributeLevelCount(att);
			double minValue = AttributeModel.GetAttributeLevelValues(att, false).Min<double>();
			double maxValue = AttributeModel.GetAttributeLevelValues(att, false).Max<double>();
			if (value <= 0.0 || minValue <= 0.0 || maxValue <= 0.0)
			{
				throw new Exception("A value specified for a log-linear attribute is less than or equal to zero, which cannot be evaluated.");
			}
			if (value < minValue || value > maxValue)
			{
				lstWarnings.Add(string.Format("Warning: Respondent '{0}' has an extrapolated value of {1:F2} for attribute {2}.", oRespondent.ID, value, att + 1));
			}
			if (enumEstMethod == EstimationMethod.MonotoneRegression)
			{
				value = 8.0 * (Math.Log(value) - Math.Log(minValue)) / (Math.Log(maxValue) - Math.Log(minValue));
			}
			else
			{
				value = Math.Log(value) - (Math.Log(maxValue) + Math.Log(minValue)) / 2.0;
			}
			return value;
		}
		/// <summary>
		/// Maps the stored value range onto -S..S, where S is the level count minus 1. Example:
		/// levels 0, 5 and 10 give S = 2, so 0, 5 and 10 map to -2, 0 and 2.
		/// </summary>
		private static double RescalePiecewiseTerm(int att, double value)
		{
			double segmentCount = AttributeModel.GetAttributeLevelCount(att) - 1.0;
			double minValue = AttributeModel.GetAttributeLevelValues(att, false).Min<double>();
			double maxValue = AttributeModel.GetAttributeLevelValues(att, false).Max<double>();
			return 2.0 * (value - minValue) * segmentCount / (maxValue - minValue) - segmentCount;
		}
		/// <summary>
		/// Returns levelcount - 1 segment terms. The first term is the value capped at the second
		/// knot. Each later term is how far the value goes past its own knot, capped at the next
		/// knot except in the last segment. Terms beyond the segment that holds the value stay 0.
		/// </summary>
		private static IEnumerable<double> CodePiecewiseTerms(int att, double value)
		{
			int attributeLevelCount = AttributeModel.GetAttributeLevelCount(att);
			double[] knots = (from v in AttributeModel.GetAttributeLevelValues(att, false)
			select BuildExtensions.RescalePiecewiseTerm(att, v)).ToArray<double>();
			// The knots are the attribute's own levels on the same rescaled axis, so the value and
			// the knots can be compared directly.
			double scaledValue = BuildExtensions.RescalePiecewiseTerm(att, value);
			// A value below the lowest level is an error. A value above the highest only warns,
			// and the last segment then extends past its knot.
			if (scaledValue < (from f in knots
			select f).Min<double>())
			{
				throw new Exception(string.Format("A value of {0:F2} was specified for a piecewise attribute.  The minimum value is {1:F2}.", value, AttributeModel.GetAttributeLevelValues(att, false).Min<double>()));
			}
			if (scaledValue > (from f in knots
			select f).Max<double>())
			{
				lstWarnings.Add(string.Format("Warning: Respondent '{0}' has an extrapolated value of {1:F2} for attribute {2}.", oRespondent.ID, value, att + 1));
			}
			int segmentCount = attributeLevelCount - 1;
			double[] terms = new double[segmentCount];
			// Example: knots -2, 0 and 2 with a scaled value of 1. At i = 0 the term is min(1, 0)
			// = 0; i = 1 is the last segment, so it takes 1 and subtracts knot 0, giving [0, 1]. A
			// scaled value of -1 gives [-1, 0], because the loop stops at the second knot. The
			// knots are read in stored order and treated as ascending.
			for (int i = 0; i < segmentCount; i++)
			{
				if (scaledValue < knots[i])
				{
					break;
				}
				terms[i] = (i == segmentCount - 1) ? scaledValue : Math.Min(scaledValue, knots[i + 1]);
				if (i > 0)
				{
					terms[i] -= knots[i];
				}
			}
			return terms;
		}
		/// <summary>
		/// True for an attribute that is not Summed-coded, has ascending rank order and has its
		/// worst levels omitted. Each such attribute owns one extra column after the coded
		/// parameters, in attribute order, and CodeBYOBoundary and the zero padding in the concept
		/// coders follow that order.
		/// </summary>
		private static bool RequiresExtraBYOParameter(int att)
		{
			return AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Summed && AttributeModel.GetAttributeRankOrder(att) == AttributeRankOrder.Ascending && lstOmissions[att] == OmittedLevelOption.WorstLevelsOmitted;
		}
		/// <summary>
		/// Codes one build-your-own task, reading only its first concept, into per-attribute tasks.
		/// Each eligible attribute with a nonzero chosen level gets its own choice task among its
		/// included levels, plus boundary pair tasks when it has an extra parameter.
		/// </summary>
		private static IEnumerable<BuildRespondent.Task> CodeBYOTasks(Task task, double[][] aadIncrementalLevelValues)
		{
			List<BuildRespondent.Task> tasks = new List<BuildRespondent.Task>();
			List<double> includedLevels = new List<double>();
			List<double> excludedLevels = new List<double>();
			int attributeCount = AttributeModel.AttributeCount;
			bool[] isEligible = new bool[attributeCount];
			isEligible.Initialize(true);
			// Attributes are ruled out when they are the summed attribute, are Summed-coded, have
			// no included level, or appear in the exclusion list.
			if (iSummedAttribute != -1)
			{
				isEligible[iSummedAttribute] = false;
			}
			for (int i = 0; i < attributeCount; i++)
			{
				if (AttributeModel.GetAttributeCodingMethod(i) == AttributeCodingMethod.Summed)
				{
					isEligible[i] = false;
				}
			}
			for (int j = 0; j < attributeCount; j++)
			{
				if (BuildExtensions.MissingAllLevels(j))
				{
					isEligible[j] = false;
				}
			}
			foreach (int excludedAttribute in lstBYOExcludedAttributes)
			{
				isEligible[excludedAttribute] = false;
			}
			// Attributes whose entry in the first concept is 0 produce no tasks.
			for (int k = 0; k < attributeCount; k++)
			{
				if (isEligible[k] && task[0, k] != 0.0)
				{
					double baseTotal = 0.0;
					// The base is the summed total with the chosen level's increment removed;
					// task[0, k] - 0.9 turns the 1-based level into a 0-based index, so 3 becomes
					// 2.1 and then 2. CodeBYOConcept adds each level's own increment back.
					// Example: total 500 and chosen increment 120 give a base of 380, so a level
					// with increment 80 is coded at 460.
					if (iSummedAttribute >= 0)
					{
						baseTotal = task[0, iSummedAttribute] - aadIncrementalLevelValues[k][Convert.ToInt32(task[0, k] - 0.9)];
					}
					// For a piecewise or log-linear summed attribute, the base is raised when base
					// plus attribute k's smallest increment would fall below the summed
					// attribute's level-0 value, so that sum lands exactly on it. Piecewise coding
					// throws below its lowest level and log coding needs positive values. Example:
					// level-0 value 100, base 60 and smallest increment 20 leave 80, which is 20
					// short, so the base becomes 80.
					if (iSummedAttribute != -1)
					{
						if (AttributeModel.GetAttributeCodingMethod(iSummedAttribute) == AttributeCodingMethod.Piecewise || AttributeModel.GetAttributeCodingMethod(iSummedAttribute) == AttributeCodingMethod.LogLinear)
						{
							double summedTotal = task[0, iSummedAttribute];
							double minIncrement = aadIncrementalLevelValues[k][0];
							for (int l = 1; l < AttributeModel.GetAttributeLevelCount(k); l++)
							{
								minIncrement = Math.Min(aadIncrementalLevelValues[k][l], minIncrement);
							}
							if (baseTotal + minIncrement < AttributeModel.GetAttributeLevelValue(iSummedAttribute, 0, false))
							{
								baseTotal += AttributeModel.GetAttributeLevelValue(iSummedAttribute, 0, false) - (baseTotal + minIncrement);
							}
						}
					}
					// With an extra parameter, three kinds of task are added. The first is the
					// choice among included levels. Then each excluded level is paired with the
					// boundary, with the boundary chosen, and each included level is paired with
					// it, with the level chosen.
					if (BuildExtensions.RequiresExtraBYOParameter(k))
					{
						BuildExtensions.GetBYOIncludedLevels(k, ref includedLevels, ref excludedLevels);
						List<double[]> concepts = new List<double[]>();
						List<double> choices = new List<double>();
						foreach (double includedLevel in includedLevels)
						{
							int level = (int)includedLevel;
							concepts.Add(BuildExtensions.CodeBYOConcept(k, level, baseTotal, aadIncrementalLevelValues).ToArray<double>());
							// The 1-based task value minus 1 is compared with the 0-based included
							// level, so a chosen level that is not in the included list leaves
							// every Y entry at 0.
							choices.Add((task[0, k] - 1.0 == level) ? 1.0 : 0.0);
						}
						tasks.Add(new BuildRespondent.Task
						{
							Type = task.Type,
							X = concepts.ToArray(),
							Y = choices.ToArray()
						});
						// Y = [weight, 0] marks the boundary alternative as preferred to the
						// excluded level, scaled by dBYOExcludedLevelTaskWeight.
						for (int m = 0; m < excludedLevels.Count; m++)
						{
							concepts.Clear();
							concepts.Add(BuildExtensions.CodeBYOBoundary(k).ToArray<double>());
							concepts.Add(BuildExtensions.CodeBYOConcept(k, excludedLevels[m], baseTotal, aadIncrementalLevelValues).ToArray<double>());
							tasks.Add(new BuildRespondent.Task
							{
								Type = task.Type,
								X = concepts.ToArray(),
								Y = new double[]
								{
									dBYOExcludedLevelTaskWeight,
									0.0
								}
							});
						}
						// Y = [0, 1] marks each included level as preferred to the boundary.
						for (int n = 0; n < includedLevels.Count; n++)
						{
							concepts.Clear();
							concepts.Add(BuildExtensions.CodeBYOBoundary(k).ToArray<double>());
							concepts.Add(BuildExtensions.CodeBYOConcept(k, includedLevels[n], baseTotal, aadIncrementalLevelValues).ToArray<double>());
							tasks.Add(new BuildRespondent.Task
							{
								Type = task.Type,
								X = concepts.ToArray(),
								Y = new double[]
								{
									0.0,
									1.0
								}
							});
						}
					}
					else
					{
						// Without an extra parameter, only the choice among included levels is
						// added.
						BuildExtensions.GetBYOIncludedLevels(k, ref includedLevels, ref excludedLevels);
						List<double[]> concepts = new List<double[]>();
						List<double> choices = new List<double>();
						foreach (double includedLevel in includedLevels)
						{
							int level = (int)includedLevel;
							concepts.Add(BuildExtensions.CodeBYOConcept(k, level, baseTotal, aadIncrementalLevelValues).ToArray<double>());
							choices.Add((task[0, k] - 1.0 == level) ? 1.0 : 0.0);
						}
						tasks.Add(new BuildRespondent.Task
						{
							Type = task.Type,
							X = concepts.ToArray(),
							Y = choices.ToArray()
						});
					}
				}
			}
			return tasks;
		}
		/// <summary>
		/// Fills both lists with the 0-based level numbers of att, split by the raw included-level
		/// flags. The lists are cleared first, so the caller can reuse them. Example: with level
		/// counts 3 and 4, att 1 reads the flags at offsets 3 through 6.
		/// </summary>
		private static void GetBYOIncludedLevels(int att, ref List<double> lstIncluded, ref List<double> lstExcluded)
		{
			int levelOffset = 0;
			for (int i = 0; i < att; i++)
			{
				levelOffset += AttributeModel.GetAttributeLevelCount(i);
			}
			lstIncluded.Clear();
			lstExcluded.Clear();
			for (int j = 0; j < AttributeModel.GetAttributeLevelCount(att); j++)
			{
				if (oRespondent.IncludedLevels[levelOffset++])
				{
					lstIncluded.Add(j);
				}
				else
				{
					lstExcluded.Add(j);
				}
			}
		}
		/// <summary>
		/// Codes one build-your-own alternative: att at the given 0-based level, the summed
		/// attribute at totalvalue plus that level's increment, or at totalvalue alone when the
		/// table is null. Every other attribute is zero-filled at its usual width. Summed-coded
		/// attributes match no case and add no columns. Ordered attributes throw, as do a
		/// categorical summed attribute and piecewise attributes inside interactions.
		/// </summary>
		private static IEnumerable<double> CodeBYOConcept(int att, double level, double totalvalue, double[][] aadIncrementalLevelValues)
		{
			List<double> codes = new List<double>();
			for (int i = 0; i < AttributeModel.AttributeCount; i++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(i))
				{
				case AttributeCodingMethod.Categorical:
					if (i == att)
					{
						// A 0-based level is passed here; CodeLinearLevel and CodeLogLinearLevel
						// below take it as 1-based, so 1 is added for them.
						codes.AddRange(from v in VariableCoder.Code(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(i), Convert.ToInt32(level + 0.1))
						select (double)v);
					}
					else
					{
						if (i == BuildExtensions.iSummedAttribute)
						{
							throw new Exception("This feature is not available.");
						}
						codes.AddRange(new double[VariableCoder.GetCodedVariableLength(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(i))]);
					}
					break;
				case AttributeCodingMethod.Linear:
					if (i == att)
					{
						codes.Add(BuildExtensions.CodeLinearLevel(i, level + 1.0));
					}
					else
					{
						if (i == BuildExtensions.iSummedAttribute)
						{
							double summedValue = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								summedValue += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							codes.Add(BuildExtensions.CodeLinearLevel(i, summedValue));
						}
						else
						{
							codes.Add(0.0);
						}
					}
					break;
				case AttributeCodingMethod.LogLinear:
					if (i == att)
					{
						codes.Add(BuildExtensions.CodeLogLinearLevel(i, level + 1.0));
					}
					else
					{
						if (i == BuildExtensions.iSummedAttribute)
						{
							double summedValue = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								summedValue += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							codes.Add(BuildExtensions.CodeLogLinearLevel(i, summedValue));
						}
						else
						{
							codes.Add(0.0);
						}
					}
					break;
				case AttributeCodingMethod.Piecewise:
					if (i == att)
					{
						// A piecewise level is passed as its stored value rather than its number,
						// since CodePiecewiseTerms works on values.
						codes.AddRange(BuildExtensions.CodePiecewiseTerms(i, AttributeModel.GetAttributeLevelValue(i, Convert.ToInt32(level + 0.1), false)));
					}
					else
					{
						if (i == BuildExtensions.iSummedAttribute)
						{
							double summedValue = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								summedValue += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							codes.AddRange(BuildExtensions.CodePiecewiseTerms(i, summedValue));
						}
						else
						{
							codes.AddRange(new double[AttributeModel.GetAttributeLevelCount(i) - 1]);
						}
					}
					break;
				case AttributeCodingMethod.Ordered:
					throw new Exception("This feature is not available.");
				}
			}
			// Interaction columns are the products of every code of the lower-indexed attribute
			// with every code of the other, with the first attribute's codes in the outer loop. A
			// Summed-coded member keeps an empty code array and adds no columns. Example: a
			// three-column categorical code times a linear code adds three columns.
			for (int j = 0; j < AttributeModel.InteractionCount; j++)
			{
				int firstAttribute = 0;
				int secondAttribute = 0;
				AttributeModel.GetInteraction(j, ref firstAttribute, ref secondAttribute);
				if (firstAttribute > secondAttribute)
				{
					int swap = firstAttribute;
					firstAttribute = secondAttribute;
					secondAttribute = swap;
				}
				double[] firstCodes = new double[0];
				double[] secondCodes = new double[0];
				switch (AttributeModel.GetAttributeCodingMethod(firstAttribute))
				{
				case AttributeCodingMethod.Categorical:
					if (firstAttribute == att)
					{
						firstCodes = (from v in VariableCoder.Code(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(firstAttribute), Convert.ToInt32(level + 0.1))
						select (double)v).ToArray<double>();
					}
					else
					{
						if (firstAttribute == BuildExtensions.iSummedAttribute)
						{
							throw new Exception("This feature is not available.");
						}
						firstCodes = new double[VariableCoder.GetCodedVariableLength(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(firstAttribute))];
					}
					break;
				case AttributeCodingMethod.Linear:
					if (firstAttribute == att)
					{
						firstCodes = new double[]
						{
							BuildExtensions.CodeLinearLevel(firstAttribute, level + 1.0)
						};
					}
					else
					{
						if (firstAttribute == BuildExtensions.iSummedAttribute)
						{
							double summedValue = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								summedValue += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							firstCodes = new double[]
							{
								BuildExtensions.CodeLinearLevel(firstAttribute, summedValue)
							};
						}
						else
						{
							firstCodes = new double[1];
						}
					}
					break;
				case AttributeCodingMethod.Summed:
					break;
				case AttributeCodingMethod.Ordered:
					throw new Exception("This feature is not available.");
				case AttributeCodingMethod.LogLinear:
					if (firstAttribute == att)
					{
						firstCodes = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(firstAttribute, level + 1.0)
						};
					}
					else
					{
						if (firstAttribute == BuildExtensions.iSummedAttribute)
						{
							double summedValue = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								summedValue += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							firstCodes = new double[]
							{
								BuildExtensions.CodeLogLinearLevel(firstAttribute, summedValue)
							};
						}
						else
						{
							firstCodes = new double[1];
						}
					}
					break;
				case AttributeCodingMethod.Piecewise:
					throw new Exception("This feature is not available.");
				}
				switch (AttributeModel.GetAttributeCodingMethod(secondAttribute))
				{
				case AttributeCodingMethod.Categorical:
					if (secondAttribute == att)
					{
						secondCodes = (from v in VariableCoder.Code(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(secondAttribute), Convert.ToInt32(level + 0.1))
						select (double)v).ToArray<double>();
					}
					else
					{
						if (secondAttribute == BuildExtensions.iSummedAttribute)
						{
							throw new Exception("This feature is not available.");
						}
						secondCodes = new double[VariableCoder.GetCodedVariableLength(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(secondAttribute))];
					}
					break;
				case AttributeCodingMethod.Linear:
					if (secondAttribute == att)
					{
						secondCodes = new double[]
						{
							BuildExtensions.CodeLinearLevel(secondAttribute, level + 1.0)
						};
					}
					else
					{
						if (secondAttribute == BuildExtensions.iSummedAttribute)
						{
							double summedValue = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								summedValue += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							secondCodes = new double[]
							{
								BuildExtensions.CodeLinearLevel(secondAttribute, summedValue)
							};
						}
						else
						{
							secondCodes = new double[1];
						}
					}
					break;
				case AttributeCodingMethod.Summed:
					break;
				case AttributeCodingMethod.Ordered:
					throw new Exception("This feature is not available.");
				case AttributeCodingMethod.LogLinear:
					if (secondAttribute == att)
					{
						secondCodes = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(secondAttribute, level + 1.0)
						};
					}
					else
					{
						if (secondAttribute == BuildExtensions.iSummedAttribute)
						{
							double summedValue = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								summedValue += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							secondCodes = new double[]
							{
								BuildExtensions.CodeLogLinearLevel(secondAttribute, summedValue)
							};
						}
						else
						{
							secondCodes = new double[1];
						}
					}
					break;
				case AttributeCodingMethod.Piecewise:
					throw new Exception("This feature is not available.");
				}
				for (int k = 0; k < firstCodes.Length; k++)
				{
					for (int l = 0; l < secondCodes.Length; l++)
					{
						codes.Add(firstCodes[k] * secondCodes[l]);
					}
				}
			}
			// Zeros for every extra build-your-own column and for the screener column keep the row
			// at the full width; only CodeBYOBoundary rows put a 1 in those columns.
			for (int m = 0; m < AttributeModel.AttributeCount; m++)
			{
				if (BuildExtensions.RequiresExtraBYOParameter(m))
				{
					codes.Add(0.0);
				}
			}
			if (bIncludeScreener)
			{
				codes.Add(0.0);
			}
			return codes;
		}
		/// <summary>
		/// Returns a full-width row that is 0 except for a 1 in att's extra build-your-own column,
		/// counted after the coded parameters. Example: a coded count of 10 with attributes 1 and 3
		/// needing extra columns puts att 3 at index 11, and with the screener the row has 13
		/// entries.
		/// </summary>
		private static IEnumerable<double> CodeBYOBoundary(int att)
		{
			int boundaryIndex = -1;
			int parameterCount = AttributeModel.GetCodedParameterCount(enumVarCoding, false, false);
			for (int i = 0; i < AttributeModel.AttributeCount; i++)
			{
				if (BuildExtensions.RequiresExtraBYOParameter(i))
				{
					parameterCount++;
				}
				// The check comes after the increment, so att's own column is counted before its
				// index is taken. Both callers pass only attributes for which
				// RequiresExtraBYOParameter is true.
				if (i == att)
				{
					boundaryIndex = parameterCount - 1;
				}
			}
			if (BuildExtensions.bIncludeScreener)
			{
				parameterCount++;
			}
			double[] row = new double[parameterCount];
			row[boundaryIndex] = 1.0;
			return row;
		}
		/// <summary>
		/// Builds boundary pair tasks from the included-level flags alone. Eligibility here ignores
		/// the exclusion list. Levels are coded with a total of 0 and no increment table, so the
		/// summed attribute is passed 0. The tasks are typed BYO and use the same Y values as the
		/// pair tasks in CodeBYOTasks.
		/// </summary>
		private static IEnumerable<BuildRespondent.Task> CodeMissingLevelTasks()
		{
			List<BuildRespondent.Task> tasks = new List<BuildRespondent.Task>();
			List<double> includedLevels = new List<double>();
			List<double> excludedLevels = new List<double>();
			int attributeCount = AttributeModel.AttributeCount;
			bool[] isEligible = new bool[attributeCount];
			isEligible.Initialize(true);
			if (iSummedAttribute != -1)
			{
				isEligible[iSummedAttribute] = false;
			}
			for (int i = 0; i < attributeCount; i++)
			{
				if (AttributeModel.GetAttributeCodingMethod(i) == AttributeCodingMethod.Summed)
				{
					isEligible[i] = false;
				}
			}
			for (int j = 0; j < attributeCount; j++)
			{
				if (BuildExtensions.MissingAllLevels(j))
				{
					isEligible[j] = false;
				}
			}
			for (int k = 0; k < attributeCount; k++)
			{
				if (isEligible[k] && BuildExtensions.RequiresExtraBYOParameter(k))
				{
					BuildExtensions.GetBYOIncludedLevels(k, ref includedLevels, ref excludedLevels);
					List<double[]> concepts = new List<double[]>();
					for (int l = 0; l < excludedLevels.Count; l++)
					{
						concepts.Clear();
						concepts.Add(BuildExtensions.CodeBYOBoundary(k).ToArray<double>());
						concepts.Add(BuildExtensions.CodeBYOConcept(k, excludedLevels[l], 0.0, null).ToArray<double>());
						tasks.Add(new BuildRespondent.Task
						{
							Type = TaskType.BYO,
							X = concepts.ToArray(),
							Y = new double[]
							{
								dBYOExcludedLevelTaskWeight,
								0.0
							}
						});
					}
					for (int m = 0; m < includedLevels.Count; m++)
					{
						concepts.Clear();
						concepts.Add(BuildExtensions.CodeBYOBoundary(k).ToArray<double>());
						concepts.Add(BuildExtensions.CodeBYOConcept(k, includedLevels[m], 0.0, null).ToArray<double>());
						tasks.Add(new BuildRespondent.Task
						{
							Type = TaskType.BYO,
							X = concepts.ToArray(),
							Y = new double[]
							{
								0.0,
								1.0
							}
						});
					}
				}
			}
			return tasks;
		}
		/// <summary>
		/// Splits a screener task so that each concept becomes its own two-alternative task, the
		/// coded concept against a row with a 1 only in the last column. Y is [1, 0] when that
		/// concept's response is 1 and [0, 1] otherwise. It is only called with the screener column
		/// on, so index iParameterCount - 1 is that column.
		/// </summary>
		private static IEnumerable<BuildRespondent.Task> CodeScreenerTasks(Task task)
		{
			List<BuildRespondent.Task> tasks = new List<BuildRespondent.Task>();
			// This one array object is placed in every task the call returns, so changing it
			// through one task changes them all.
			double[] screenerRow = new double[iParameterCount];
			screenerRow[iParameterCount - 1] = 1.0;
			for (int i = 0; i < task.NumConcepts; i++)
			{
				List<double> concept = new List<double>();
				for (int j = 0; j < AttributeModel.AttributeCount; j++)
				{
					switch (AttributeModel.GetAttributeCodingMethod(j))
					{
					case AttributeCodingMethod.Categorical:
						// A categorical entry of 0 codes as a zero block. Otherwise the 1-based
						// level minus 0.9 rounds to the 0-based index, so 2 becomes 1.1 and then
						// 1.
						if (task[i, j] > 0.0)
						{
							concept.AddRange(from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(j), Convert.ToInt32(task[i, j] - 0.9))
							select (double)v);
						}
						else
						{
							concept.AddRange(new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(j))]);
						}
						break;
					case AttributeCodingMethod.Linear:
						// Linear, log-linear and piecewise values are passed as 1-based level
						// numbers or raw values, as the coding helpers expect.
						concept.Add(BuildExtensions.CodeLinearLevel(j, task[i, j]));
						break;
					case AttributeCodingMethod.LogLinear:
						concept.Add(BuildExtensions.CodeLogLinearLevel(j, task[i, j]));
						break;
					case AttributeCodingMethod.Piecewise:
						concept.AddRange(BuildExtensions.CodePiecewiseTerms(j, task[i, j]));
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					}
				}
				// Interaction columns are built as in CodeStandardTasks.
				for (int k = 0; k < AttributeModel.InteractionCount; k++)
				{
					int firstAttribute = 0;
					int secondAttribute = 0;
					AttributeModel.GetInteraction(k, ref firstAttribute, ref secondAttribute);
					if (firstAttribute > secondAttribute)
					{
						int swap = firstAttribute;
						firstAttribute = secondAttribute;
						secondAttribute = swap;
					}
					double[] firstCodes = new double[0];
					double[] secondCodes = new double[0];
					switch (AttributeModel.GetAttributeCodingMethod(firstAttribute))
					{
					case AttributeCodingMethod.Categorical:
						if (task[i, firstAttribute] > 0.0)
						{
							firstCodes = (from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(firstAttribute), Convert.ToInt32(task[i, firstAttribute] - 0.9))
							select (double)v).ToArray<double>();
						}
						else
						{
							firstCodes = new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(firstAttribute))];
						}
						break;
					case AttributeCodingMethod.Linear:
						firstCodes = new double[]
						{
							BuildExtensions.CodeLinearLevel(firstAttribute, task[i, firstAttribute])
						};
						break;
					case AttributeCodingMethod.Summed:
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					case AttributeCodingMethod.LogLinear:
						firstCodes = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(firstAttribute, task[i, firstAttribute])
						};
						break;
					case AttributeCodingMethod.Piecewise:
						throw new Exception("This feature is not available.");
					}
					switch (AttributeModel.GetAttributeCodingMethod(secondAttribute))
					{
					case AttributeCodingMethod.Categorical:
						if (task[i, secondAttribute] > 0.0)
						{
							secondCodes = (from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(secondAttribute), Convert.ToInt32(task[i, secondAttribute] - 0.9))
							select (double)v).ToArray<double>();
						}
						else
						{
							secondCodes = new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(secondAttribute))];
						}
						break;
					case AttributeCodingMethod.Linear:
						secondCodes = new double[]
						{
							BuildExtensions.CodeLinearLevel(secondAttribute, task[i, secondAttribute])
						};
						break;
					case AttributeCodingMethod.Summed:
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					case AttributeCodingMethod.LogLinear:
						secondCodes = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(secondAttribute, task[i, secondAttribute])
						};
						break;
					case AttributeCodingMethod.Piecewise:
						throw new Exception("This feature is not available.");
					}
					for (int l = 0; l < firstCodes.Length; l++)
					{
						for (int m = 0; m < secondCodes.Length; m++)
						{
							concept.Add(firstCodes[l] * secondCodes[m]);
						}
					}
				}
				for (int n = 0; n < AttributeModel.AttributeCount; n++)
				{
					if (BuildExtensions.RequiresExtraBYOParameter(n))
					{
						concept.Add(0.0);
					}
				}
				// The concept's own screener column is 0; only screenerRow carries the 1.
				concept.Add(0.0);
				double[] y = new double[]
				{
					(task.Responses[i] == 1.0) ? 1.0 : 0.0,
					(task.Responses[i] != 1.0) ? 1.0 : 0.0
				};
				tasks.Add(new BuildRespondent.Task
				{
					Type = TaskType.Screener,
					X = new double[][]
					{
						concept.ToArray(),
						screenerRow
					},
					Y = y
				});
			}
			return tasks;
		}
		/// <summary>
		/// Codes a standard choice task as one task whose X holds every concept and whose Y is a
		/// copy of the responses. A second response equal to 1 throws, while none equal to 1 is
		/// allowed.
		/// </summary>
		private static IEnumerable<BuildRespondent.Task> CodeStandardTasks(Task task)
		{
			List<double[]> concepts = new List<double[]>();
			if (task.Responses.Where((double r) => r == 1.0).Count<double>() > 1)
			{
				throw new Exception("The task has more than one response.");
			}
			for (int i = 0; i < task.NumConcepts; i++)
			{
				List<double> concept = new List<double>();
				for (int j = 0; j < AttributeModel.AttributeCount; j++)
				{
					switch (AttributeModel.GetAttributeCodingMethod(j))
					{
					case AttributeCodingMethod.Categorical:
						// Same level conversion as in CodeScreenerTasks: 0 gives a zero block, and
						// the 1-based level minus 0.9 rounds to the 0-based index.
						if (task[i, j] > 0.0)
						{
							concept.AddRange(from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(j), Convert.ToInt32(task[i, j] - 0.9))
							select (double)v);
						}
						else
						{
							concept.AddRange(new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(j))]);
						}
						break;
					case AttributeCodingMethod.Linear:
						concept.Add(BuildExtensions.CodeLinearLevel(j, task[i, j]));
						break;
					case AttributeCodingMethod.LogLinear:
						concept.Add(BuildExtensions.CodeLogLinearLevel(j, task[i, j]));
						break;
					case AttributeCodingMethod.Piecewise:
						concept.AddRange(BuildExtensions.CodePiecewiseTerms(j, task[i, j]));
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					}
				}
				// The pair is sorted by index so the interaction columns always come out in the
				// same order, whichever way the model lists them.
				for (int k = 0; k < AttributeModel.InteractionCount; k++)
				{
					int firstAttribute = 0;
					int secondAttribute = 0;
					AttributeModel.GetInteraction(k, ref firstAttribute, ref secondAttribute);
					if (firstAttribute > secondAttribute)
					{
						int swap = firstAttribute;
						firstAttribute = secondAttribute;
						secondAttribute = swap;
					}
					double[] firstCodes = new double[0];
					double[] secondCodes = new double[0];
					switch (AttributeModel.GetAttributeCodingMethod(firstAttribute))
					{
					case AttributeCodingMethod.Categorical:
						if (task[i, firstAttribute] > 0.0)
						{
							firstCodes = (from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(firstAttribute), Convert.ToInt32(task[i, firstAttribute] - 0.9))
							select (double)v).ToArray<double>();
						}
						else
						{
							firstCodes = new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(firstAttribute))];
						}
						break;
					case AttributeCodingMethod.Linear:
						firstCodes = new double[]
						{
							BuildExtensions.CodeLinearLevel(firstAttribute, task[i, firstAttribute])
						};
						break;
					case AttributeCodingMethod.Summed:
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					case AttributeCodingMethod.LogLinear:
						firstCodes = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(firstAttribute, task[i, firstAttribute])
						};
						break;
					case AttributeCodingMethod.Piecewise:
						throw new Exception("This feature is not available.");
					}
					switch (AttributeModel.GetAttributeCodingMethod(secondAttribute))
					{
					case AttributeCodingMethod.Categorical:
						if (task[i, secondAttribute] > 0.0)
						{
							secondCodes = (from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(secondAttribute), Convert.ToInt32(task[i, secondAttribute] - 0.9))
							select (double)v).ToArray<double>();
						}
						else
						{
							secondCodes = new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(secondAttribute))];
						}
						break;
					case AttributeCodingMethod.Linear:
						secondCodes = new double[]
						{
							BuildExtensions.CodeLinearLevel(secondAttribute, task[i, secondAttribute])
						};
						break;
					case AttributeCodingMethod.Summed:
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					case AttributeCodingMethod.LogLinear:
						secondCodes = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(secondAttribute, task[i, secondAttribute])
						};
						break;
					case AttributeCodingMethod.Piecewise:
						throw new Exception("This feature is not available.");
					}
					for (int l = 0; l < firstCodes.Length; l++)
					{
						for (int m = 0; m < secondCodes.Length; m++)
						{
							concept.Add(firstCodes[l] * secondCodes[m]);
						}
					}
				}
				// Zero padding for the extra build-your-own columns and the screener column brings
				// the row to the same width as the BYO and screener rows.
				for (int n = 0; n < AttributeModel.AttributeCount; n++)
				{
					if (BuildExtensions.RequiresExtraBYOParameter(n))
					{
						concept.Add(0.0);
					}
				}
				if (bIncludeScreener)
				{
					concept.Add(0.0);
				}
				concepts.Add(concept.ToArray());
			}
			// A single task is returned, so one standard task always maps to one estimation task.
			return new BuildRespondent.Task[]
			{
				new BuildRespondent.Task
				{
					Type = TaskType.Standard,
					X = concepts.ToArray(),
					Y = (double[])task.Responses.Clone()
				}
			};
		}
	}
}
