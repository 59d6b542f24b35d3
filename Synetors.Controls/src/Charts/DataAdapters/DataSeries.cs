namespace Synetors.Controls.Charts.DataAdapters
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Represents a series or other data structure as part of a larger data generation process.
	/// <para>
	/// In this design, a DataSeries does NOT reference a ChartType, but rather suggests the 'suggestedSeries' type: Scatter, Pie, Scatter Bubble, as appropriate.
	/// This allows the same exact data generation process to drive different chart types, by mapping prepared objects into the correct chart for the TAB visualizations and UIs.
	///</para>
	///<para>
	///There are exceptions, for example a custom DataSeries rule might very well prepare an indicator series example "Moving Average", and instead of deciding to make it as a Scatter Line or Scatter Spline,
	///it will prepare the proper Moving Average indicator as a "Moving Average", and expect the visual transform to automatically select the correct display strategy.
	///</para>
	///<para>
	///For DataSeries information branching from the root run context, the 'Data' object will contain a model (C# or Javascript) object for the properties described in 'suggested' (for now, class 'suggestedSeries'.)
	///</para>
	///<para>
	///e.g.
	///		suggestedSeries = "Scatter Line"	-> Data might be an array of points.
	///		suggestedSeries = "Category Line"	-> Data might be an array of double values (or some CategoryPoint class that would have 'label', 'value' properties.)
	///		suggestedSeries = "Pie"				-> Data might be an array of key-value objects.
	/// </para>
	/// <para>
	///the 'suggestedPrimaryAxis' and 'suggestedSecondaryAxis' define the type of axis we likely need for this series.
	/// For categories they can either be "*Category" or "*CategoryDateTime".  Specifying "*Category" is fine, and automatic.  CategoryDateTime is only if the user specifies it specifically for some reason.
	/// Scatters are always "Linear", or "Logarithic".
	/// The Visual Transform should not have to differentiate at this level, the type should be 'suggested' in the abstract, and resolved at the visual transform into whatever the MQCharts supports.
	/// </para>
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class DataSeries
	{

		/// <summary>
		/// Index and Priority start at -1. A rule that does not set them leaves them at -1, and -1
		/// takes part in Equals and IsMatch like any other value.
		/// </summary>
		public DataSeries()
		{
			_memberPathHints			= new List<DataSeriesMemberPathHint>();
			this.SuggestedMarker		= DataSeriesMarker.Smart;

			Index						= -1;
			this.Priority               = -1;
		}


		/// <summary>
		/// A suggested name.  If intended for a Legend value, this will be auto-localized, otherwise use a string directly.
		/// </summary>
		public String Name { get; set; }

		/// <summary>
		/// A suggested title.  This can be seen to be very similar to a 'Legend' value, but this is more specific:  the Legend might be more abstract, but the 'title' is definitely something to use in the actual chart legend.  
		/// If a null, use the Name.
		/// This allows you to have the Name identify specifically the series purpose (e.g. 'data'), but label it somehow in the chart (e.g. 'Actual.'), in the case where multiple data series are provided by a rule.
		/// </summary>
		public String Title { get; set; }


		/// <summary>
		/// Data assocated with this series.  This can be a viarety of different types.  The 'suggestedSeries' should indicate best what this 'data' is required to be, and visual transforms
		/// If it doesn't have the right data, they should be ignored (and a log message would be nice).
		/// </summary>
		public object Data { get; set; }

		public object HighlightedData { get; set; }


		public int Priority { get; set; }

		public int Index { get; set; }

		public DataSeriesAxisType SuggestedPrimaryAxis { get; set; }

		public DataSeriesAxisType SuggestedSecondaryAxis { get; set; }


		/// <summary>
		/// Defines the suggested Chart type -- this is a base-10 context model class, so it must be serializable.  
		/// The visual transform will use this to determine how to visualize the data (but may chose to use something else) -- Scatter Line etc
		/// </summary>
		public DataSeriesType SuggestedSeries { get; set; }

		/// <summary>
		/// A data series path is typically not set.  It is here to support a path into the true original data.series that will be effectively
		/// visualized. Certain data transformations can create synthetic data.series.  Since these do not exist
		/// in the original data, developers need some mechanism to locate the original data.series' from which 
		/// the the synthetic data.series have been produced.  This path can be used to locate the original data and
		/// guide the app in the creation of suitable user-interface for those series.
		/// </summary>
		public String DataPath { get; set; }

		/// <summary>
		/// Defines the suggested Chart marker tyhpe -- its the same deal here (enum is a base-10 type.)
		/// </summary>
		public DataSeriesMarker SuggestedMarker { get; set; }

		private List<DataSeriesMemberPathHint> _memberPathHints;

		public void AddMemberPathHint(DataSeriesMemberPathHint hint)
		{
			_memberPathHints.Add(hint);
		}

		/// <summary>
		/// The hint is cloned before the intent is set, so the caller's hint object is left
		/// unchanged.
		/// </summary>
		public void AddMemberPathHint(DataSeriesMemberPathHint hint, DataSeriesIntent intent)
		{
			var newHint = hint.Clone();
			newHint.Intent = intent;
			_memberPathHints.Add(newHint);
		}

		public void AddMemberPathHint(string path, DataSeriesIntent intent)
		{
			var hint = new DataSeriesMemberPathHint();
			hint.Intent = intent;
			hint.Path = path;
			_memberPathHints.Add(hint);
		}

		public void RemoveMemberPathHint(DataSeriesMemberPathHint hint)
		{
			_memberPathHints.Remove(hint);
		}

		public void ClearMemberPathHints()
		{
			_memberPathHints.Clear();
		}

		public int GetMemberPathHintCount()
		{
			return _memberPathHints.Count;
		}
		
		public DataSeriesMemberPathHint GetMemberPathHintAt(int index)
		{
			return _memberPathHints[index];
		}

		/// <summary>
		/// Returns the first hint with the intent, even if its Path is empty. HasMatchingHint and
		/// GetMatchingHint also reject an empty path.
		/// </summary>
		public DataSeriesMemberPathHint FindMatchingHint(DataSeriesIntent intent)
		{
			for(int i=0;i<_memberPathHints.Count;i++)
			{
				if(_memberPathHints[i].Intent == intent)
				{
					return _memberPathHints[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns an empty string, not null, when no hint has the intent.
		/// </summary>
		public String GetMemberPathFor(DataSeriesIntent intent)
		{
			var hint = FindMatchingHint(intent);
			if(hint == null)
			{
				return "";
			}
			return hint.Path;
		}

		public Boolean HasMatchingHint(DataSeriesIntent intent)
		{
			var hint = FindMatchingHint(intent);
			if(hint == null)
			{
				return false;
			}
			if(String.IsNullOrEmpty(hint.Path))
			{
				return false;
			}
			return true;
		}

		internal DataSeriesMemberPathHint GetMatchingHint(DataSeriesIntent intent)
		{
			var hint = FindMatchingHint(intent);
			if(hint == null)
			{
				return null;
			}
			if(String.IsNullOrEmpty(hint.Path))
			{
				return null;
			}
			return hint;
		}

		/// <summary>
		/// Returns the live list, not a copy. Changes made by the caller change this series' hints.
		/// </summary>
		internal IList<DataSeriesMemberPathHint> GetAllPathHints()
		{
			return _memberPathHints;
		}



		/// <summary>
		/// Data and HighlightedData are shared with the clone by reference. The hints are added as
		/// the same objects, not copies, so editing a hint through either series shows in both.
		/// </summary>
		public DataSeries Clone()
		{
			var clone = new DataSeries();
			clone.Data = this.Data;
			clone.DataPath = DataPath;
			clone.Name  = this.Name;
			clone.Title = this.Title;
			clone.HighlightedData = this.HighlightedData;

			clone.Index = this.Index;
			clone.SuggestedMarker = this.SuggestedMarker;
			clone.SuggestedPrimaryAxis = this.SuggestedPrimaryAxis;
			clone.SuggestedSecondaryAxis = this.SuggestedSecondaryAxis;
			clone.SuggestedSeries = this.SuggestedSeries;
			clone.Priority = this.Priority;

			for (int i = 0; i < GetMemberPathHintCount(); i++)
			{
				var hint = GetMemberPathHintAt(i);
				clone.AddMemberPathHint(hint);
			}

			return clone;
		}

		/// <summary>
		/// Data and HighlightedData are compared by reference. Names, paths and enums are compared
		/// by value. Hints must be equal and in the same order.
		/// </summary>
		public override bool Equals(object other)
		{
			var otherSeries = other as DataSeries;
			if(otherSeries == null)
			{
				return false;
			}

			if(!String.Equals(this.Name, otherSeries.Name))
			{
				return false;
			}
			if (!String.Equals(this.Title, otherSeries.Title))
			{
				return false;
			}
			if (!Object.ReferenceEquals(this.Data,otherSeries.Data))
			{
				return false;
			}

			if (!Object.ReferenceEquals(this.HighlightedData, otherSeries.HighlightedData))
			{
				return false;
			}
			if (this.Priority != otherSeries.Priority)
			{
				return false;
			}
			if (this.SuggestedPrimaryAxis != otherSeries.SuggestedPrimaryAxis)
			{
				return false;
			}
			if (this.SuggestedSecondaryAxis != otherSeries.SuggestedSecondaryAxis)
			{
				return false;
			}
			if (this.SuggestedSeries != otherSeries.SuggestedSeries)
			{
				return false;
			}
			if (this.SuggestedMarker != otherSeries.SuggestedMarker)
			{
				return false;
			}
			if(!String.Equals(this.DataPath, otherSeries.DataPath))
			{
				return false;
			}

			var thisHints  = this.GetAllPathHints();
			var otherHints = otherSeries.GetAllPathHints();
			if (thisHints.Count != otherHints.Count)
			{
				return false;
			}
			for (int i = 0; i < thisHints.Count; i++)
			{
				if(!thisHints[i].Equals(otherHints[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Like Equals, but Data and HighlightedData are ignored. Two series built by the same rule
		/// from different data can therefore match.
		/// </summary>
		public virtual Boolean IsMatch(object obj)
		{
			var otherSeries = obj as DataSeries;
			if (otherSeries == null)
			{
				return false;
			}

			if (!String.Equals(this.Name, otherSeries.Name))
			{
				return false;
			}
			if (!String.Equals(this.Title, otherSeries.Title))
			{
				return false;
			}
			if (this.Priority != otherSeries.Priority)
			{
				return false;
			}
			if (this.SuggestedPrimaryAxis != otherSeries.SuggestedPrimaryAxis)
			{
				return false;
			}
			if (this.SuggestedSecondaryAxis != otherSeries.SuggestedSecondaryAxis)
			{
				return false;
			}
			if (this.SuggestedSeries != otherSeries.SuggestedSeries)
			{
				return false;
			}
			if (this.SuggestedMarker != otherSeries.SuggestedMarker)
			{
				return false;
			}
			if (!String.Equals(this.DataPath, otherSeries.DataPath))
			{
				return false;
			}

			var thisHints = this.GetAllPathHints();
			var otherHints = otherSeries.GetAllPathHints();
			if (thisHints.Count != otherHints.Count)
			{
				return false;
			}
			for (int i = 0; i < thisHints.Count; i++)
			{
				if (!thisHints[i].Equals(otherHints[i]))
				{
					return false;
				}
			}
			return true;
		}

		public string ToString()
		{
            string retVal = this.SuggestedSeries + " hints: ";
            foreach (DataSeriesMemberPathHint h in this._memberPathHints)
            {
                retVal += " {" + h.ToString() + "}, ";
            }
            return retVal;
		}

	}
}
