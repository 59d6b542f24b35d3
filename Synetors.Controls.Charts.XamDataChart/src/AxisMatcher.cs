namespace Synetors.Controls.Charts
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Automation;
	using Synetors.Collections;
	using Synetors.Controls.Charts.Primitives;
	using Synetors.Controls.Charts.Util;
	using Synetors.Controls.Interactions;
	using Synetors.Controls.Market;
	using Synetors.Controls.ResourceHelpers;
	using Synetors.Controls.Schedules;
	using Synetors.Controls;
	using Synetors.Controls.Description;

	/// <summary>
	/// Represents a data-structure used to locate axis instances.
	/// </summary>
    [System.Runtime.CompilerServices.TSEmitModuleDefinitionsAttribute]
    [System.Runtime.CompilerServices.JsonAPIMarshalByValueAttribute]
    [System.Runtime.CompilerServices.TSWidgetAttribute]
    [System.Runtime.CompilerServices.JAVAWidgetAttribute]
    [System.Runtime.CompilerServices.HybridJavaWidgetAttribute]
	public class AxisMatcher
    {
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
		private bool ___mustPassByValue = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="AxisMatcher"/> class.
		/// </summary>
		public AxisMatcher()
		{
			// setting the index to 0 would conflict with 1 series chart
			// using -1 to indicate unset
			this.Index = -1;
			// -1 marks an unset typed index, as with Index.
			this.TypedIndex = -1;
		}

		/// <summary>
		/// Gets or sets the name of the axis to match.
		/// </summary>
        /// <value>
        /// The name.
        /// </value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the title of the axis to match.
		/// </summary>
		/// <value>
		/// The title.
		/// </value>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the index of the axis to match.
		/// </summary>
		/// <value>
		/// The index.
		/// </value>
		public int Index { get; set; }

		/// <summary>
		/// Gets or sets the type of the axis' member path value to match.
		/// </summary>
		/// <value>
		/// The type of the axis' member path.
		/// </value>
		public string MemberPathType { get; set; }

		/// <summary>
		/// Gets or sets the axis' member path value to match.
		/// </summary>
		/// <value>
		/// The axis' member path value to match.
		/// </value>
		public string MemberPath { get; set; }

		/// <summary>
		/// Gets or sets the type of the axis.
		/// </summary>
		/// <value>
		/// The type of the axis.
		/// </value>
		/// <remarks>
		/// Value may be any type name that ends with &quot;Axis&quot;, e.g. NumericAxis, CategoryXAxis, etc.
		/// </remarks>
		public string AxisType { get; set; }

		/// <summary>
		/// Gets or sets the the index of the axis, assuming that
		/// the Axis is found using <see cref="AxisType"/>.
		/// </summary>
		/// <value>
		/// The typed index.
		/// </value>
		public int TypedIndex { get; set; }

		internal Synetors.Controls.Description.JsonDictionaryObject ToJsonHelper()
		{
			var obj = new Synetors.Controls.Description.JsonDictionaryObject();

			if (this.Name != null)
			{
				obj["name"] = new Synetors.Controls.Description.JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = this.Name };
			}

			if (this.Title != null)
			{
				obj["title"] = new Synetors.Controls.Description.JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = this.Title };
			}

			if (this.Index != -1)
			{
				obj["index"] = new Synetors.Controls.Description.JsonDictionaryValue() { Type = JsonDictionaryValueType.Number, Value = (double)this.Index };
			}

			if (this.MemberPathType != null)
			{
				obj["memberPathType"] = new Synetors.Controls.Description.JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = this.MemberPathType };
			}

			if (this.MemberPath != null)
			{
				obj["memberPath"] = new Synetors.Controls.Description.JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = this.MemberPath };
			}

			if (this.AxisType != null)
			{
				obj["axisType"] = new Synetors.Controls.Description.JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = this.AxisType };
			}

			// A typed index of -1 is left out and comes back as -1 when read.
			if (this.TypedIndex != -1)
			{
				obj["typedIndex"] = new Synetors.Controls.Description.JsonDictionaryValue() { Type = JsonDictionaryValueType.Number, Value = (double)this.TypedIndex };
			}

			return obj;
		}

		internal static AxisMatcher FromJsonHelper(JsonDictionaryObject obj)
		{
			var am = new AxisMatcher();

			if (obj.ContainsKey("name") && obj["name"] is JsonDictionaryValue)
			{
				am.Name = ((JsonDictionaryValue)obj["name"]).Value as string;
			}

			if (obj.ContainsKey("title") && obj["title"] is JsonDictionaryValue)
			{
				am.Title = ((JsonDictionaryValue)obj["title"]).Value as string;
			}

			if (obj.ContainsKey("index") && obj["index"] is JsonDictionaryValue)
			{
				var indexCandidate = ((JsonDictionaryValue)obj["index"]);
				if (indexCandidate.Value is double)
				{
					var ddd = (double)indexCandidate.Value;
					am.Index = (int)ddd;
				}
			}

			if (obj.ContainsKey("memberPathType") && obj["memberPathType"] is JsonDictionaryValue)
			{
				am.MemberPathType = ((JsonDictionaryValue)obj["memberPathType"]).Value as string;
			}

			if (obj.ContainsKey("memberPath") && obj["memberPath"] is JsonDictionaryValue)
			{
				am.MemberPath = ((JsonDictionaryValue)obj["memberPath"]).Value as string;
			}

			if (obj.ContainsKey("axisType") && obj["axisType"] is JsonDictionaryValue)
			{
				am.AxisType = ((JsonDictionaryValue)obj["axisType"]).Value as string;
			}

			if (obj.ContainsKey("typedIndex") && obj["typedIndex"] is JsonDictionaryValue)
			{
				var typedIndexCandidate = ((JsonDictionaryValue)obj["typedIndex"]);
				if (typedIndexCandidate.Value is double)
				{
					var ddd = (double)typedIndexCandidate.Value;
					am.TypedIndex = (int)ddd;
				}
			}

			return am;
		}
	}

	internal class AxisMatcherHelper
	{
		/// <summary>
		/// Only XamDataChart targets are searched; any other viewer yields an empty array.
		/// </summary>
		public static Axis[] FindMatches(SeriesViewer target, AxisMatcher matcher)
		{
			List<Axis> ret = new List<Axis>();

			if (target is XamDataChart)
			{
				var xamChart = (XamDataChart)target;
				List<Axis> axes = new List<Axis>();
				for (int i = 0; i < xamChart.FullAxes.Count; i++)
				{
					var axis = xamChart.FullAxes[i];

					// Companion axes are skipped, so indices count only the remaining axes in
					// FullAxes order.
					if (!axis.IsCompanionAxis)
					{
						axes.Add(axis);
					}
				}

				for (int i = 0; i < axes.Count; i++)
				{
					var axis = axes[i];

					// Index is the position among the non-companion axes, not a property of the
					// axis.
					if (IsMatch(matcher, axis, i))
					{
						ret.Add(axis);
					}
				}

				// match by type, typed index
				if (matcher.AxisType != null && matcher.TypedIndex > 0)
				{
					var typedAxes = new List<Axis>();

					for (int i = 0; i < axes.Count; i++)
					{
						var axis = axes[i];
						// Type names drop every "Axis" and are compared ignoring case, so
						// "NumericX" matches NumericXAxis.
						var axisType = axis.GetType().Name.Replace("Axis", "");
						if (matcher.AxisType.ToLower().Equals(axisType.ToLower()))
						{
							typedAxes.Add(axis);
						}
					}

					for (int i = 0; i < typedAxes.Count; i++)
					{
						var axis = typedAxes[i];
						var axisType = axis.GetType().Name.Replace("Axis", "");
						if (matcher.AxisType.ToLower().Equals(axisType.ToLower()) &&
							matcher.TypedIndex == i)
						{
							// An axis can be added a second time if it also matched in the first
							// pass.
							ret.Add(axis);
						}
					}
				}
			}
			

			return ret.ToArray();
		}

		private static bool IsMatch(AxisMatcher matcher, Axis a, int index)
		{
			if (matcher.Index >= 0 && index == matcher.Index)
			{
				return true;
			}

			if (matcher.Name != null && matcher.Name.Equals(a.Name))
			{
				return true;
			}

			if (matcher.Title != null && matcher.Title.Equals(a.Title))
			{
				return true;
			}

			if (matcher.MemberPathType != null && matcher.MemberPath != null)
			{
				// for things like PaneZoomToXAxisMemberPath and PaneZoomToYAxisMemberPath
				// or axis-style things like "Value" and "Category"

				string mpt = matcher.MemberPathType;
				if (!mpt.EndsWith("MemberPath"))
				{
					mpt += "MemberPath";
				}

				var actual = a.GetMemberPathValue(mpt);

				if (matcher.MemberPath.Equals(actual))
				{
					return true;
				}
			}

			// by type two step, first of all match type in the matchers
			// then typed index
			if (matcher.AxisType != null)
			{
				var axisType = a.GetType().Name.Replace("Axis", "");
				if (matcher.AxisType.ToLower().Equals(axisType.ToLower()))
				{
					// Index 0 or unset both accept every axis of the matching type, not just the
					// first.
					if (matcher.TypedIndex == -1 || matcher.TypedIndex == 0)
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
