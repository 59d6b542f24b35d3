using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
namespace BRASATEC.Analysis.ACBC
{
	/// <summary>
	/// Per-call settings are kept in static fields, so a call to ToBuildResp fully resets them and
	/// two respondents cannot be coded at the same time on different threads.
	/// </summary>
	public static class BuildExtensions
	{
		private static IAttributeModel AttributeModel = null;
		private static List<OmittedLevelOption> lstOmissions = new List<OmittedLevelOption>();
		private static VariableCodingMethod enumVarCoding = VariableCodingMethod.Indicator;
		private static int iSummedAttribute = -1;
		private static List<int> lstBYOExcludedAttributes = new List<int>();
		private static double dBYOExcludedLevelTaskWeight = 1.0;
		private static bool bIncludeScreener = false;
		private static EstimationMethod enumEstMethod = EstimationMethod.HB;
		private static int iParameterCount = 0;
		private static Respondent oRespondent = null;
		private static List<string> lstWarnings = new List<string>();
		/// <summary>
		/// Entry point: stores the coding settings, works out the total parameter count, then codes
		/// every task of the respondent. Warnings about extrapolated values are joined with
		/// newlines into the warnings argument, which is empty when none were raised.
		/// </summary>
		public static BuildRespondent ToBuildResp(this Respondent resp, IAttributeModel modelinfo, IEnumerable<OmittedLevelOption> omissions, VariableCodingMethod coding, int summedattribute, IEnumerable<int> byoexcludedattributes, double byoexcludedleveltaskweight, bool includescreenerparameter, EstimationMethod estimationmethod, ref string warnings)
		{
			AttributeModel = modelinfo;
			// omissions is indexed by attribute in RequiresExtraBYOParameter, so it must hold one
			// entry per attribute; a null here throws.
			lstOmissions = omissions.ToList<OmittedLevelOption>();
			enumVarCoding = coding;
			iSummedAttribute = summedattribute;
			if (byoexcludedattributes != null)
			{
				lstBYOExcludedAttributes = byoexcludedattributes.ToList<int>();
			}
			else
			{
				// A null list means no attributes are excluded; clearing is needed because the
				// static list would otherwise keep the previous respondent's exclusions.
				lstBYOExcludedAttributes.Clear();
			}
			dBYOExcludedLevelTaskWeight = byoexcludedleveltaskweight;
			bIncludeScreener = includescreenerparameter;
			enumEstMethod = estimationmethod;
			// Example: a model with 10 coded parameters, two attributes needing the extra
			// build-your-own parameter, and the screener enabled gives 10 + 2 + 1 = 13.
			int num = AttributeModel.GetCodedParameterCount(enumVarCoding, false, false);
			for (int i = 0; i < AttributeModel.AttributeCount; i++)
			{
				if (BuildExtensions.RequiresExtraBYOParameter(i))
				{
					num++;
				}
			}
			if (bIncludeScreener)
			{
				num++;
			}
			// CodeScreenerTasks sizes its boundary row from this value and places the screener
			// flag in its last slot.
			iParameterCount = num;
			// Cleared per respondent so only this respondent's warnings are returned.
			lstWarnings.Clear();
			oRespondent = resp;
            BuildRespondent result = new BuildRespondent
			{
				ID = StringExtensions.Copy(resp.ID),
				Weight = resp.Weight
			};
			if (resp.Demographics != null)
			{
				result.Demographics = (double[])resp.Demographics.Clone();
			}
			if (resp.IncludedLevels == null)
			{
				throw new Exception("The included levels are null");
			}
			// Builds the included-level flags without the levels of summed attributes. The source
			// array still holds those levels, so num2 skips over them to stay aligned.
			List<bool> list = new List<bool>();
			int j = 0;
			int num2 = 0;
			while (j < AttributeModel.AttributeCount)
			{
				if (AttributeModel.GetAttributeCodingMethod(j) != AttributeCodingMethod.Summed)
				{
					for (int k = 0; k < AttributeModel.GetAttributeLevelCount(j); k++)
					{
						list.Add(resp.IncludedLevels[num2]);
						num2++;
					}
				}
				else
				{
					num2 += AttributeModel.GetAttributeLevelCount(j);
				}
				j++;
			}
			result.IncludedLevels = list.ToArray();
			if (resp.Priors != null)
			{
				List<Constraint> list2 = new List<Constraint>();
				// Each prior row can expand into several constraints, so they are collected with
				// AddRange rather than one per row.
				for (int l = 0; l < resp.Priors.RowCount<double>(); l++)
				{
					list2.AddRange(Constraint.Code(resp.Priors[l], modelinfo, coding, summedattribute));
				}
				result.Constraints = list2.ToArray();
			}
			List<BuildRespondent.Task> list3 = new List<BuildRespondent.Task>();
			foreach (Task current in resp.Tasks)
			{
				switch (current.Type)
				{
				case TaskType.Standard:
					list3.AddRange(BuildExtensions.CodeStandardTasks(current));
					break;
				case TaskType.BYO:
					list3.AddRange(BuildExtensions.CodeBYOTasks(current, resp.IncrementalLevelValues));
					break;
				case TaskType.Screener:
					// Screener tasks need the screener parameter, so without it they are left out.
					if (bIncludeScreener)
					{
						list3.AddRange(BuildExtensions.CodeScreenerTasks(current));
					}
					break;
				}
			}
			// Attributes that can take part in a build-your-own task: all of them except the
			// summed one.
			int num3 = modelinfo.AttributeCount;
			if (iSummedAttribute != -1)
			{
				num3--;
			}
            // When the respondent has no build-your-own task, or every eligible attribute is
            // excluded from it, the boundary tasks are coded on their own so the extra parameters
            // still get data.
            if (resp.Tasks.Count(f => f.Type == TaskType.BYO) == 0 || lstBYOExcludedAttributes.Count == num3)
            {
				list3.AddRange(BuildExtensions.CodeMissingLevelTasks());
			}
			// Null entries are dropped before the tasks are stored.
			result.Tasks = (from t in list3
			where t != null
			select t).ToArray<BuildRespondent.Task>();
			warnings = string.Join("\n", lstWarnings.ToArray());
			return result;
		}
		/// <summary>
		/// True when the attribute is summed, or when the respondent has none of its levels
		/// included. Offsets index into the full included-level array, which counts summed levels
		/// too.
		/// </summary>
		private static bool MissingAllLevels(int att)
		{
			int num = 0;
			for (int i = 0; i < att; i++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(i))
				{
				case AttributeCodingMethod.Categorical:
				case AttributeCodingMethod.Linear:
				case AttributeCodingMethod.LogLinear:
				case AttributeCodingMethod.Piecewise:
				case AttributeCodingMethod.Summed:
					num += AttributeModel.GetAttributeLevelCount(i);
					break;
				case AttributeCodingMethod.Ordered:
					// An ordered attribute before att stops the coding, since its level width is
					// not counted here.
					throw new Exception("This feature is not available.");
				}
			}
			if (AttributeModel.GetAttributeCodingMethod(att) == AttributeCodingMethod.Summed)
			{
				return true;
			}
			for (int j = 0; j < AttributeModel.GetAttributeLevelCount(att); j++)
			{
				if (oRespondent.IncludedLevels[num + j])
				{
					return false;
				}
			}
			return true;
		}
		private static double CodeLinearLevel(int att, double level)
		{
			// A level of 0 means the attribute is absent from the concept and codes to 0 without
			// any range check.
			if (level == 0.0)
			{
				return 0.0;
			}
			double num = level;
			if (att != iSummedAttribute)
			{
				// Levels are 1-based and stored as doubles; adding 0.1 before rounding guards
				// against values stored just below the integer. A summed attribute already carries
				// its raw value.
				num = AttributeModel.GetAttributeLevelValue(att, Convert.ToInt32(level + 0.1) - 1, false);
			}
			int attributeLevelCount = AttributeModel.GetAttributeLevelCount(att);
			double num2 = AttributeModel.GetAttributeLevelValues(att, false).Min<double>();
			double num3 = AttributeModel.GetAttributeLevelValues(att, false).Max<double>();
			if (num < num2 || num > num3)
			{
				lstWarnings.Add(string.Format("Warning: Respondent '{0}' has an extrapolated value of {1:F2} for attribute {2}.", oRespondent.ID, num, att + 1));
			}
			// Monotone regression rescales the range from min to max onto 0 to 8. For example,
			// with min 10, max 30 and value 20 the result is 4.
			if (enumEstMethod == EstimationMethod.MonotoneRegression)
			{
				num = 8.0 * (num - num2) / (num3 - num2);
			}
			else
			{
				if (att == iSummedAttribute)
				{
					// For the summed attribute the value maps onto -1 to 1. For example, with min
					// 10, max 30 and value 25 the result is 0.5.
					num = 2.0 * (num - num2) / (num3 - num2) - 1.0;
				}
			}
			return num;
		}
		private static double CodeLogLinearLevel(int att, double level)
		{
			if (level == 0.0)
			{
				return 0.0;
			}
			double num = level;
			if (att != iSummedAttribute)
			{
				num = AttributeModel.GetAttributeLevelValue(att, Convert.ToInt32(level + 0.1) - 1, false);
			}
			AttributeModel.GetAttributeLevelCount(att);
			double num2 = AttributeModel.GetAttributeLevelValues(att, false).Min<double>();
			double num3 = AttributeModel.GetAttributeLevelValues(att, false).Max<double>();
			// A logarithm needs positive values, so a zero or negative value, or range end, stops
			// the coding.
			if (num <= 0.0 || num2 <= 0.0 || num3 <= 0.0)
			{
				throw new Exception("A value specified for a log-linear attribute is less than or equal to zero, which cannot be evaluated.");
			}
			if (num < num2 || num > num3)
			{
				lstWarnings.Add(string.Format("Warning: Respondent '{0}' has an extrapolated value of {1:F2} for attribute {2}.", oRespondent.ID, num, att + 1));
			}
			if (enumEstMethod == EstimationMethod.MonotoneRegression)
			{
				num = 8.0 * (Math.Log(num) - Math.Log(num2)) / (Math.Log(num3) - Math.Log(num2));
			}
			else
			{
				// Centres the log on the midpoint of the log range. For example, with min 1, max
				// 100 and value 10 the result is log 10 - log 10 = 0.
				num = Math.Log(num) - (Math.Log(num3) + Math.Log(num2)) / 2.0;
			}
			return num;
		}
		/// <summary>
		/// Maps the range from min to max onto -(n-1) to n-1, where n is the level count. For
		/// example, with 3 levels, min 0, max 10 and value 5 the result is 0.
		/// </summary>
		private static double RescalePiecewiseTerm(int att, double value)
		{
			double num = AttributeModel.GetAttributeLevelCount(att) - 1.0;
			double num2 = AttributeModel.GetAttributeLevelValues(att, false).Min<double>();
			double num3 = AttributeModel.GetAttributeLevelValues(att, false).Max<double>();
			return 2.0 * (value - num2) * num / (num3 - num2) - num;
		}
		/// <summary>
		/// Returns levelcount - 1 segment terms. The first term is the value capped at the second
		/// knot. Each later term is how far the value goes past its own knot, capped at the next
		/// knot except in the last segment. Terms beyond the segment that holds the value stay 0.
		/// </summary>
		private static IEnumerable<double> CodePiecewiseTerms(int att, double value)
		{
			int attributeLevelCount = AttributeModel.GetAttributeLevelCount(att);
			double[] array = (from v in AttributeModel.GetAttributeLevelValues(att, false)
			select BuildExtensions.RescalePiecewiseTerm(att, v)).ToArray<double>();
			double num = BuildExtensions.RescalePiecewiseTerm(att, value);
			// Values below the lowest level cannot be represented by the segments, so they throw.
			// Values above the highest level only raise a warning and extend the last segment.
			if (num < (from f in array
			select f).Min<double>())
			{
				throw new Exception(string.Format("A value of {0:F2} was specified for a piecewise attribute.  The minimum value is {1:F2}.", value, AttributeModel.GetAttributeLevelValues(att, false).Min<double>()));
			}
			if (num > (from f in array
			select f).Max<double>())
			{
				lstWarnings.Add(string.Format("Warning: Respondent '{0}' has an extrapolated value of {1:F2} for attribute {2}.", oRespondent.ID, value, att + 1));
			}
			int num2 = attributeLevelCount - 1;
			double[] array2 = new double[num2];
			for (int i = 0; i < num2; i++)
			{
				// Ends the loop once the value lies below this segment's start, leaving the
				// remaining terms at 0.
				if (num < array[i])
				{
					break;
				}
				array2[i] = (i == num2 - 1) ? num : Math.Min(num, array[i + 1]);
				if (i > 0)
				{
					array2[i] -= array[i];
				}
			}
			return array2;
		}
		/// <summary>
		/// Attributes whose worst levels were omitted and whose rank order is ascending get their
		/// own boundary parameter.
		/// </summary>
		private static bool RequiresExtraBYOParameter(int att)
		{
			return AttributeModel.GetAttributeCodingMethod(att) != AttributeCodingMethod.Summed && AttributeModel.GetAttributeRankOrder(att) == AttributeRankOrder.Ascending && lstOmissions[att] == OmittedLevelOption.WorstLevelsOmitted;
		}
		/// <summary>
		/// Codes one choice task per eligible attribute that has a chosen level. For attributes
		/// with a boundary parameter, it also adds a pair task for each level: included levels are
		/// preferred over the boundary, and excluded levels lose to the boundary with the
		/// configured weight.
		/// </summary>
		private static IEnumerable<BuildRespondent.Task> CodeBYOTasks(Task task, double[][] aadIncrementalLevelValues)
		{
			List<BuildRespondent.Task> list = new List<BuildRespondent.Task>();
			List<double> list2 = new List<double>();
			List<double> list3 = new List<double>();
			int attributeCount = AttributeModel.AttributeCount;
			bool[] array = new bool[attributeCount];
			// This Initialize call does not set the elements to true; check which elements this
			// array ends up allowing before relying on it.
			array.Initialize(true);
			if (iSummedAttribute != -1)
			{
				array[iSummedAttribute] = false;
			}
			for (int i = 0; i < attributeCount; i++)
			{
				if (AttributeModel.GetAttributeCodingMethod(i) == AttributeCodingMethod.Summed)
				{
					array[i] = false;
				}
			}
			for (int j = 0; j < attributeCount; j++)
			{
				if (BuildExtensions.MissingAllLevels(j))
				{
					array[j] = false;
				}
			}
			foreach (int num in lstBYOExcludedAttributes)
			{
				// Excluded attribute indexes must lie within the attribute count, or the
				// assignment throws.
				array[num] = false;
			}
			for (int k = 0; k < attributeCount; k++)
			{
				if (array[k] && task[0, k] != 0.0)
				{
					double num2 = 0.0;
					if (iSummedAttribute >= 0)
					{
						// The task's level is 1-based; subtracting 0.9 and rounding turns it into
						// the 0-based index of the incremental value. The result is the summed
						// total minus this attribute's own contribution, so each alternative level
						// can be added back in.
						num2 = task[0, iSummedAttribute] - aadIncrementalLevelValues[k][Convert.ToInt32(task[0, k] - 0.9)];
					}
					if (iSummedAttribute != -1)
					{
						if (AttributeModel.GetAttributeCodingMethod(iSummedAttribute) == AttributeCodingMethod.Piecewise || AttributeModel.GetAttributeCodingMethod(iSummedAttribute) == AttributeCodingMethod.LogLinear)
						{
							double num3 = task[0, iSummedAttribute];
							double num4 = aadIncrementalLevelValues[k][0];
							for (int l = 1; l < AttributeModel.GetAttributeLevelCount(k); l++)
							{
								num4 = Math.Min(aadIncrementalLevelValues[k][l], num4);
							}
							// With log-linear or piecewise coding of the summed attribute, a total
							// below its first level cannot be coded, so the base is raised until
							// the cheapest level reaches that first level.
							if (num2 + num4 < AttributeModel.GetAttributeLevelValue(iSummedAttribute, 0, false))
							{
								num2 += AttributeModel.GetAttributeLevelValue(iSummedAttribute, 0, false) - (num2 + num4);
							}
						}
					}
					if (BuildExtensions.RequiresExtraBYOParameter(k))
					{
						BuildExtensions.GetBYOIncludedLevels(k, ref list2, ref list3);
						List<double[]> list4 = new List<double[]>();
						List<double> list5 = new List<double>();
						foreach (double num5 in list2)
						{
							int att = (int)num5;
							list4.Add(BuildExtensions.CodeBYOConcept(k, att, num2, aadIncrementalLevelValues).ToArray<double>());
							// Marks as chosen the level that equals the task's 1-based level minus
							// 1.
							list5.Add((task[0, k] - 1.0 == att) ? 1.0 : 0.0);
						}
						list.Add(new BuildRespondent.Task
						{
							Type = task.Type,
							X = list4.ToArray(),
							Y = list5.ToArray()
						});
						for (int m = 0; m < list3.Count; m++)
						{
							list4.Clear();
							list4.Add(BuildExtensions.CodeBYOBoundary(k).ToArray<double>());
							list4.Add(BuildExtensions.CodeBYOConcept(k, list3[m], num2, aadIncrementalLevelValues).ToArray<double>());
							list.Add(new BuildRespondent.Task
							{
								Type = task.Type,
								X = list4.ToArray(),
								Y = new double[]
								{
									dBYOExcludedLevelTaskWeight,
									0.0
								}
							});
						}
						for (int n = 0; n < list2.Count; n++)
						{
							list4.Clear();
							list4.Add(BuildExtensions.CodeBYOBoundary(k).ToArray<double>());
							list4.Add(BuildExtensions.CodeBYOConcept(k, list2[n], num2, aadIncrementalLevelValues).ToArray<double>());
							list.Add(new BuildRespondent.Task
							{
								Type = task.Type,
								X = list4.ToArray(),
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
						BuildExtensions.GetBYOIncludedLevels(k, ref list2, ref list3);
						List<double[]> list6 = new List<double[]>();
						List<double> list7 = new List<double>();
						foreach (double num6 in list2)
						{
							int att2 = (int)num6;
							list6.Add(BuildExtensions.CodeBYOConcept(k, att2, num2, aadIncrementalLevelValues).ToArray<double>());
							list7.Add((task[0, k] - 1.0 == att2) ? 1.0 : 0.0);
						}
						list.Add(new BuildRespondent.Task
						{
							Type = task.Type,
							X = list6.ToArray(),
							Y = list7.ToArray()
						});
					}
				}
			}
			return list;
		}
		/// <summary>
		/// Splits the attribute's 0-based levels into those the respondent included and those
		/// excluded. Both lists are cleared first and then refilled.
		/// </summary>
		private static void GetBYOIncludedLevels(int att, ref List<double> lstIncluded, ref List<double> lstExcluded)
		{
			int num = 0;
			for (int i = 0; i < att; i++)
			{
				num += AttributeModel.GetAttributeLevelCount(i);
			}
			lstIncluded.Clear();
			lstExcluded.Clear();
			for (int j = 0; j < AttributeModel.GetAttributeLevelCount(att); j++)
			{
				if (oRespondent.IncludedLevels[num++])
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
		/// Codes one build-your-own concept in which only att is set, to the given 0-based level.
		/// The summed attribute gets totalvalue plus that level's increment, and every other
		/// attribute is coded as zeros. When aadIncrementalLevelValues is null, the summed
		/// attribute is coded with totalvalue alone.
		/// </summary>
		private static IEnumerable<double> CodeBYOConcept(int att, double level, double totalvalue, double[][] aadIncrementalLevelValues)
		{
			List<double> list = new List<double>();
			for (int i = 0; i < AttributeModel.AttributeCount; i++)
			{
				switch (AttributeModel.GetAttributeCodingMethod(i))
				{
				case AttributeCodingMethod.Categorical:
					if (i == att)
					{
						// A 0-based level is passed here; CodeLinearLevel and CodeLogLinearLevel
						// below take it as 1-based, so 1 is added for them.
						list.AddRange(from v in VariableCoder.Code(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(i), Convert.ToInt32(level + 0.1))
						select (double)v);
					}
					else
					{
						if (i == BuildExtensions.iSummedAttribute)
						{
							throw new Exception("This feature is not available.");
						}
						list.AddRange(new double[VariableCoder.GetCodedVariableLength(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(i))]);
					}
					break;
				case AttributeCodingMethod.Linear:
					if (i == att)
					{
						list.Add(BuildExtensions.CodeLinearLevel(i, level + 1.0));
					}
					else
					{
						if (i == BuildExtensions.iSummedAttribute)
						{
							double num = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								num += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							list.Add(BuildExtensions.CodeLinearLevel(i, num));
						}
						else
						{
							list.Add(0.0);
						}
					}
					break;
				case AttributeCodingMethod.LogLinear:
					if (i == att)
					{
						list.Add(BuildExtensions.CodeLogLinearLevel(i, level + 1.0));
					}
					else
					{
						if (i == BuildExtensions.iSummedAttribute)
						{
							double num2 = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								num2 += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							list.Add(BuildExtensions.CodeLogLinearLevel(i, num2));
						}
						else
						{
							list.Add(0.0);
						}
					}
					break;
				case AttributeCodingMethod.Piecewise:
					if (i == att)
					{
						list.AddRange(BuildExtensions.CodePiecewiseTerms(i, AttributeModel.GetAttributeLevelValue(i, Convert.ToInt32(level + 0.1), false)));
					}
					else
					{
						if (i == BuildExtensions.iSummedAttribute)
						{
							double num3 = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								num3 += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							list.AddRange(BuildExtensions.CodePiecewiseTerms(i, num3));
						}
						else
						{
							list.AddRange(new double[AttributeModel.GetAttributeLevelCount(i) - 1]);
						}
					}
					break;
				case AttributeCodingMethod.Ordered:
					throw new Exception("This feature is not available.");
				}
			}
			// Each interaction appends the outer product of the two attributes' codes, lower
			// attribute index first. A summed attribute adds nothing, so its interactions leave no
			// columns.
			for (int j = 0; j < AttributeModel.InteractionCount; j++)
			{
				int num4 = 0;
				int num5 = 0;
				AttributeModel.GetInteraction(j, ref num4, ref num5);
				if (num4 > num5)
				{
					int num6 = num4;
					num4 = num5;
					num5 = num6;
				}
				double[] array = new double[0];
				double[] array2 = new double[0];
				switch (AttributeModel.GetAttributeCodingMethod(num4))
				{
				case AttributeCodingMethod.Categorical:
					if (num4 == att)
					{
						array = (from v in VariableCoder.Code(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(num4), Convert.ToInt32(level + 0.1))
						select (double)v).ToArray<double>();
					}
					else
					{
						if (num4 == BuildExtensions.iSummedAttribute)
						{
							throw new Exception("This feature is not available.");
						}
						array = new double[VariableCoder.GetCodedVariableLength(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(num4))];
					}
					break;
				case AttributeCodingMethod.Linear:
					if (num4 == att)
					{
						array = new double[]
						{
							BuildExtensions.CodeLinearLevel(num4, level + 1.0)
						};
					}
					else
					{
						if (num4 == BuildExtensions.iSummedAttribute)
						{
							double num7 = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								num7 += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							array = new double[]
							{
								BuildExtensions.CodeLinearLevel(num4, num7)
							};
						}
						else
						{
							array = new double[1];
						}
					}
					break;
				case AttributeCodingMethod.Summed:
					break;
				case AttributeCodingMethod.Ordered:
					throw new Exception("This feature is not available.");
				case AttributeCodingMethod.LogLinear:
					if (num4 == att)
					{
						array = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(num4, level + 1.0)
						};
					}
					else
					{
						if (num4 == BuildExtensions.iSummedAttribute)
						{
							double num8 = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								num8 += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							array = new double[]
							{
								BuildExtensions.CodeLogLinearLevel(num4, num8)
							};
						}
						else
						{
							array = new double[1];
						}
					}
					break;
				case AttributeCodingMethod.Piecewise:
					throw new Exception("This feature is not available.");
				}
				switch (AttributeModel.GetAttributeCodingMethod(num5))
				{
				case AttributeCodingMethod.Categorical:
					if (num5 == att)
					{
						array2 = (from v in VariableCoder.Code(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(num5), Convert.ToInt32(level + 0.1))
						select (double)v).ToArray<double>();
					}
					else
					{
						if (num5 == BuildExtensions.iSummedAttribute)
						{
							throw new Exception("This feature is not available.");
						}
						array2 = new double[VariableCoder.GetCodedVariableLength(BuildExtensions.enumVarCoding, AttributeModel.GetAttributeLevelCount(num5))];
					}
					break;
				case AttributeCodingMethod.Linear:
					if (num5 == att)
					{
						array2 = new double[]
						{
							BuildExtensions.CodeLinearLevel(num5, level + 1.0)
						};
					}
					else
					{
						if (num5 == BuildExtensions.iSummedAttribute)
						{
							double num9 = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								num9 += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							array2 = new double[]
							{
								BuildExtensions.CodeLinearLevel(num5, num9)
							};
						}
						else
						{
							array2 = new double[1];
						}
					}
					break;
				case AttributeCodingMethod.Summed:
					break;
				case AttributeCodingMethod.Ordered:
					throw new Exception("This feature is not available.");
				case AttributeCodingMethod.LogLinear:
					if (num5 == att)
					{
						array2 = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(num5, level + 1.0)
						};
					}
					else
					{
						if (num5 == BuildExtensions.iSummedAttribute)
						{
							double num10 = totalvalue;
							if (aadIncrementalLevelValues != null)
							{
								num10 += aadIncrementalLevelValues[att][Convert.ToInt32(level + 0.1)];
							}
							array2 = new double[]
							{
								BuildExtensions.CodeLogLinearLevel(num5, num10)
							};
						}
						else
						{
							array2 = new double[1];
						}
					}
					break;
				case AttributeCodingMethod.Piecewise:
					throw new Exception("This feature is not available.");
				}
				for (int k = 0; k < array.Length; k++)
				{
					for (int l = 0; l < array2.Length; l++)
					{
						list.Add(array[k] * array2[l]);
					}
				}
			}
			// These slots are always 0 for a concept; the boundary row carries the 1 instead.
			for (int m = 0; m < AttributeModel.AttributeCount; m++)
			{
				if (BuildExtensions.RequiresExtraBYOParameter(m))
				{
					list.Add(0.0);
				}
			}
			if (bIncludeScreener)
			{
				list.Add(0.0);
			}
			return list;
		}
		/// <summary>
		/// A row of zeros the full parameter width, with a 1 at att's extra build-your-own slot.
		/// The slot index counts the extra slots of the attributes up to and including att. att
		/// must need the extra parameter, or the index stays -1.
		/// </summary>
		private static IEnumerable<double> CodeBYOBoundary(int att)
		{
			int num = -1;
			int num2 = AttributeModel.GetCodedParameterCount(enumVarCoding, false, false);
			for (int i = 0; i < AttributeModel.AttributeCount; i++)
			{
				if (BuildExtensions.RequiresExtraBYOParameter(i))
				{
					num2++;
				}
				if (i == att)
				{
					num = num2 - 1;
				}
			}
			if (BuildExtensions.bIncludeScreener)
			{
				num2++;
			}
			double[] array = new double[num2];
			array[num] = 1.0;
			return array;
		}
		/// <summary>
		/// Codes only the boundary pair tasks, with no summed total, for respondents whose
		/// build-your-own data is missing or fully excluded.
		/// </summary>
		private static IEnumerable<BuildRespondent.Task> CodeMissingLevelTasks()
		{
			List<BuildRespondent.Task> list = new List<BuildRespondent.Task>();
			List<double> list2 = new List<double>();
			List<double> list3 = new List<double>();
			int attributeCount = AttributeModel.AttributeCount;
			bool[] array = new bool[attributeCount];
			array.Initialize(true);
			if (iSummedAttribute != -1)
			{
				array[iSummedAttribute] = false;
			}
			for (int i = 0; i < attributeCount; i++)
			{
				if (AttributeModel.GetAttributeCodingMethod(i) == AttributeCodingMethod.Summed)
				{
					array[i] = false;
				}
			}
			for (int j = 0; j < attributeCount; j++)
			{
				if (BuildExtensions.MissingAllLevels(j))
				{
					array[j] = false;
				}
			}
			for (int k = 0; k < attributeCount; k++)
			{
				if (array[k] && BuildExtensions.RequiresExtraBYOParameter(k))
				{
					BuildExtensions.GetBYOIncludedLevels(k, ref list2, ref list3);
					List<double[]> list4 = new List<double[]>();
					for (int l = 0; l < list3.Count; l++)
					{
						list4.Clear();
						list4.Add(BuildExtensions.CodeBYOBoundary(k).ToArray<double>());
						list4.Add(BuildExtensions.CodeBYOConcept(k, list3[l], 0.0, null).ToArray<double>());
						list.Add(new BuildRespondent.Task
						{
							Type = TaskType.BYO,
							X = list4.ToArray(),
							Y = new double[]
							{
								dBYOExcludedLevelTaskWeight,
								0.0
							}
						});
					}
					for (int m = 0; m < list2.Count; m++)
					{
						list4.Clear();
						list4.Add(BuildExtensions.CodeBYOBoundary(k).ToArray<double>());
						list4.Add(BuildExtensions.CodeBYOConcept(k, list2[m], 0.0, null).ToArray<double>());
						list.Add(new BuildRespondent.Task
						{
							Type = TaskType.BYO,
							X = list4.ToArray(),
							Y = new double[]
							{
								0.0,
								1.0
							}
						});
					}
				}
			}
			return list;
		}
		/// <summary>
		/// Each concept becomes a two-row task comparing the concept with a row that has only the
		/// screener parameter set. A response of 1 counts as accepting the concept, and any other
		/// response counts as rejecting it.
		/// </summary>
		private static IEnumerable<BuildRespondent.Task> CodeScreenerTasks(Task task)
		{
			List<BuildRespondent.Task> list = new List<BuildRespondent.Task>();
			double[] array = new double[iParameterCount];
			// The screener slot is always the last parameter, so this assumes the screener
			// parameter is enabled.
			array[iParameterCount - 1] = 1.0;
			for (int i = 0; i < task.NumConcepts; i++)
			{
				List<double> list2 = new List<double>();
				for (int j = 0; j < AttributeModel.AttributeCount; j++)
				{
					switch (AttributeModel.GetAttributeCodingMethod(j))
					{
					case AttributeCodingMethod.Categorical:
						if (task[i, j] > 0.0)
						{
							// A level of 0 means the attribute is absent and codes to all zeros.
							// Otherwise the 1-based level becomes 0-based here.
							list2.AddRange(from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(j), Convert.ToInt32(task[i, j] - 0.9))
							select (double)v);
						}
						else
						{
							list2.AddRange(new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(j))]);
						}
						break;
					case AttributeCodingMethod.Linear:
						list2.Add(BuildExtensions.CodeLinearLevel(j, task[i, j]));
						break;
					case AttributeCodingMethod.LogLinear:
						list2.Add(BuildExtensions.CodeLogLinearLevel(j, task[i, j]));
						break;
					case AttributeCodingMethod.Piecewise:
						list2.AddRange(BuildExtensions.CodePiecewiseTerms(j, task[i, j]));
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					}
				}
				for (int k = 0; k < AttributeModel.InteractionCount; k++)
				{
					int num = 0;
					int num2 = 0;
					AttributeModel.GetInteraction(k, ref num, ref num2);
					if (num > num2)
					{
						int num3 = num;
						num = num2;
						num2 = num3;
					}
					double[] array2 = new double[0];
					double[] array3 = new double[0];
					switch (AttributeModel.GetAttributeCodingMethod(num))
					{
					case AttributeCodingMethod.Categorical:
						if (task[i, num] > 0.0)
						{
							array2 = (from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(num), Convert.ToInt32(task[i, num] - 0.9))
							select (double)v).ToArray<double>();
						}
						else
						{
							array2 = new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(num))];
						}
						break;
					case AttributeCodingMethod.Linear:
						array2 = new double[]
						{
							BuildExtensions.CodeLinearLevel(num, task[i, num])
						};
						break;
					case AttributeCodingMethod.Summed:
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					case AttributeCodingMethod.LogLinear:
						array2 = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(num, task[i, num])
						};
						break;
					case AttributeCodingMethod.Piecewise:
						throw new Exception("This feature is not available.");
					}
					switch (AttributeModel.GetAttributeCodingMethod(num2))
					{
					case AttributeCodingMethod.Categorical:
						if (task[i, num2] > 0.0)
						{
							array3 = (from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(num2), Convert.ToInt32(task[i, num2] - 0.9))
							select (double)v).ToArray<double>();
						}
						else
						{
							array3 = new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(num2))];
						}
						break;
					case AttributeCodingMethod.Linear:
						array3 = new double[]
						{
							BuildExtensions.CodeLinearLevel(num2, task[i, num2])
						};
						break;
					case AttributeCodingMethod.Summed:
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					case AttributeCodingMethod.LogLinear:
						array3 = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(num2, task[i, num2])
						};
						break;
					case AttributeCodingMethod.Piecewise:
						throw new Exception("This feature is not available.");
					}
					for (int l = 0; l < array2.Length; l++)
					{
						for (int m = 0; m < array3.Length; m++)
						{
							list2.Add(array2[l] * array3[m]);
						}
					}
				}
				for (int n = 0; n < AttributeModel.AttributeCount; n++)
				{
					if (BuildExtensions.RequiresExtraBYOParameter(n))
					{
						list2.Add(0.0);
					}
				}
				// The screener slot is always appended here, whatever the setting, to match the
				// width of the boundary row.
				list2.Add(0.0);
				double[] y = new double[]
				{
					(task.Responses[i] == 1.0) ? 1.0 : 0.0,
					(task.Responses[i] != 1.0) ? 1.0 : 0.0
				};
				list.Add(new BuildRespondent.Task
				{
					Type = TaskType.Screener,
					X = new double[][]
					{
						list2.ToArray(),
						array
					},
					Y = y
				});
			}
			return list;
		}
		/// <summary>
		/// Codes all concepts into a single choice task. Responses are copied unchanged, and a task
		/// that marks more than one concept with 1 is rejected.
		/// </summary>
		private static IEnumerable<BuildRespondent.Task> CodeStandardTasks(Task task)
		{
			List<double[]> list = new List<double[]>();
			if (task.Responses.Where((double r) => r == 1.0).Count<double>() > 1)
			{
				throw new Exception("The task has more than one response.");
			}
			for (int i = 0; i < task.NumConcepts; i++)
			{
				List<double> list2 = new List<double>();
				for (int j = 0; j < AttributeModel.AttributeCount; j++)
				{
					switch (AttributeModel.GetAttributeCodingMethod(j))
					{
					case AttributeCodingMethod.Categorical:
						if (task[i, j] > 0.0)
						{
							list2.AddRange(from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(j), Convert.ToInt32(task[i, j] - 0.9))
							select (double)v);
						}
						else
						{
							list2.AddRange(new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(j))]);
						}
						break;
					case AttributeCodingMethod.Linear:
						list2.Add(BuildExtensions.CodeLinearLevel(j, task[i, j]));
						break;
					case AttributeCodingMethod.LogLinear:
						list2.Add(BuildExtensions.CodeLogLinearLevel(j, task[i, j]));
						break;
					case AttributeCodingMethod.Piecewise:
						list2.AddRange(BuildExtensions.CodePiecewiseTerms(j, task[i, j]));
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					}
				}
				for (int k = 0; k < AttributeModel.InteractionCount; k++)
				{
					int num = 0;
					int num2 = 0;
					AttributeModel.GetInteraction(k, ref num, ref num2);
					if (num > num2)
					{
						int num3 = num;
						num = num2;
						num2 = num3;
					}
					double[] array = new double[0];
					double[] array2 = new double[0];
					switch (AttributeModel.GetAttributeCodingMethod(num))
					{
					case AttributeCodingMethod.Categorical:
						if (task[i, num] > 0.0)
						{
							array = (from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(num), Convert.ToInt32(task[i, num] - 0.9))
							select (double)v).ToArray<double>();
						}
						else
						{
							array = new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(num))];
						}
						break;
					case AttributeCodingMethod.Linear:
						array = new double[]
						{
							BuildExtensions.CodeLinearLevel(num, task[i, num])
						};
						break;
					case AttributeCodingMethod.Summed:
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					case AttributeCodingMethod.LogLinear:
						array = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(num, task[i, num])
						};
						break;
					case AttributeCodingMethod.Piecewise:
						throw new Exception("This feature is not available.");
					}
					switch (AttributeModel.GetAttributeCodingMethod(num2))
					{
					case AttributeCodingMethod.Categorical:
						if (task[i, num2] > 0.0)
						{
							array2 = (from v in VariableCoder.Code(enumVarCoding, AttributeModel.GetAttributeLevelCount(num2), Convert.ToInt32(task[i, num2] - 0.9))
							select (double)v).ToArray<double>();
						}
						else
						{
							array2 = new double[VariableCoder.GetCodedVariableLength(enumVarCoding, AttributeModel.GetAttributeLevelCount(num2))];
						}
						break;
					case AttributeCodingMethod.Linear:
						array2 = new double[]
						{
							BuildExtensions.CodeLinearLevel(num2, task[i, num2])
						};
						break;
					case AttributeCodingMethod.Summed:
						break;
					case AttributeCodingMethod.Ordered:
						throw new Exception("This feature is not available.");
					case AttributeCodingMethod.LogLinear:
						array2 = new double[]
						{
							BuildExtensions.CodeLogLinearLevel(num2, task[i, num2])
						};
						break;
					case AttributeCodingMethod.Piecewise:
						throw new Exception("This feature is not available.");
					}
					for (int l = 0; l < array.Length; l++)
					{
						for (int m = 0; m < array2.Length; m++)
						{
							list2.Add(array[l] * array2[m]);
						}
					}
				}
				for (int n = 0; n < AttributeModel.AttributeCount; n++)
				{
					if (BuildExtensions.RequiresExtraBYOParameter(n))
					{
						list2.Add(0.0);
					}
				}
				if (bIncludeScreener)
				{
					list2.Add(0.0);
				}
				list.Add(list2.ToArray());
			}
			return new BuildRespondent.Task[]
			{
				new BuildRespondent.Task
				{
					Type = TaskType.Standard,
					X = list.ToArray(),
					Y = (double[])task.Responses.Clone()
				}
			};
		}
	}
}
