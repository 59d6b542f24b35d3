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
	/// Represents a data structure meant to abstractly express search criteria to 
	/// match against existing <see cref="Series"/> instances.
	/// </summary>
    [System.Runtime.CompilerServices.TSEmitModuleDefinitionsAttribute]
    [System.Runtime.CompilerServices.JsonAPIMarshalByValueAttribute]
    [System.Runtime.CompilerServices.TSWidgetAttribute]
    [System.Runtime.CompilerServices.JAVAWidgetAttribute]
    [System.Runtime.CompilerServices.HybridJavaWidgetAttribute]
	public class SeriesMatcher
    {
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
		private bool ___mustPassByValue = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesMatcher"/> class.
		/// </summary>
		public SeriesMatcher()
		{
			// setting the index to 0 would conflict with 1 series chart
			// using -1 to indicate unset
			this.Index = -1;
		}

		/// <summary>
		/// Gets or sets the name of the series to match.
		/// </summary>
        /// <value>
        /// The name.
        /// </value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the title of the series to match.
		/// </summary>
		/// <value>
		/// The title.
		/// </value>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the index of the series to match.
		/// </summary>
		/// <value>
		/// The index.
		/// </value>
		public int Index { get; set; }

		/// <summary>
		/// Gets or sets the type of the series' member path value to match.
		/// </summary>
		/// <value>
		/// The type of the series' member path.
		/// </value>
		public string MemberPathType { get; set; }

		/// <summary>
		/// Gets or sets the series' member path value to match.
		/// </summary>
		/// <value>
		/// The series' member path value to match.
		/// </value>
		public string MemberPath { get; set; }


		internal Synetors.Controls.Description.JsonDictionaryObject ToJsonHelper()
		{
			var obj = new Synetors.Controls.Description.JsonDictionaryObject();

			if (this.Name != null)
			{
				obj["name"] = new Synetors.Controls.Description.JsonDictionaryValue() { Type= JsonDictionaryValueType.String, Value = this.Name };
			}

			if (this.Title != null)
			{
				obj["title"] = new Synetors.Controls.Description.JsonDictionaryValue() { Type = JsonDictionaryValueType.String, Value = this.Title };
			}

			// -1 marks an unset index, so it is left out and comes back as -1 when read.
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

			return obj;
		}

		/// <summary>
		/// Keys that are absent, or values of the wrong kind, leave the constructor defaults: null
		/// strings and index -1.
		/// </summary>
		internal static SeriesMatcher FromJsonHelper(JsonDictionaryObject obj)
		{
			var sm = new SeriesMatcher();

			if (obj.ContainsKey("name") && obj["name"] is JsonDictionaryValue)
			{
				sm.Name = ((JsonDictionaryValue)obj["name"]).Value as string;
			}

			if (obj.ContainsKey("title") && obj["title"] is JsonDictionaryValue)
			{
				sm.Title = ((JsonDictionaryValue)obj["title"]).Value as string;
			}

			if (obj.ContainsKey("index") && obj["index"] is JsonDictionaryValue)
			{
				var indexCandidate = ((JsonDictionaryValue)obj["index"]);
				if (indexCandidate.Value is double)
				{
					var ddd = (double)indexCandidate.Value;
					// The cast drops any fraction toward zero, so 2.9 becomes 2.
					sm.Index = (int)ddd;
				}
			}

			if (obj.ContainsKey("memberPathType") && obj["memberPathType"] is JsonDictionaryValue)
			{
				sm.MemberPathType = ((JsonDictionaryValue)obj["memberPathType"]).Value as string;
			}

			if (obj.ContainsKey("memberPath") && obj["memberPath"] is JsonDictionaryValue)
			{
				sm.MemberPath = ((JsonDictionaryValue)obj["memberPath"]).Value as string;
			}

			return sm;
		}
	}

	internal class SeriesMatcherHelper
	{
		public static Series[] FindMatches(SeriesViewer target, SeriesMatcher matcher)
		{
			List<Series> ret = new List<Series>();
			target.ForAllVisualSeries(
						(s) => 
						{
							if (IsMatch(matcher, s))
							{
								ret.Add(s);
							}
						});

			return ret.ToArray();
		}

		/// <summary>
		/// The criteria are alternatives: any single one that matches is enough, checked index,
		/// name, title, then member path.
		/// </summary>
		private static bool IsMatch(SeriesMatcher matcher, Series s)
		{
			if (matcher.Index >= 0 && s.Index == matcher.Index)
			{
				return true;
			}

			if (matcher.Name != null && matcher.Name.Equals(s.Name))
			{
				return true;
			}

			if (matcher.Title != null && matcher.Title.Equals(s.Title))
			{
				return true;
			}

			if (matcher.MemberPathType != null && matcher.MemberPath != null)
			{
				// for things like TargetSeries and TargetSeriesMemberPath
				string mpt = matcher.MemberPathType;
				// Lets "Target" and "TargetMemberPath" both resolve to the TargetMemberPath
				// property.
				if (!mpt.EndsWith("MemberPath"))
				{
					mpt += "MemberPath";
				}

				var actual = s.GetMemberPathValue(mpt);

				// The call runs on the matcher's string, so a null actual value simply fails to
				// match.
				if (matcher.MemberPath.Equals(actual))
				{
					return true;
				}
			}

			return false;
		}
	}
}
