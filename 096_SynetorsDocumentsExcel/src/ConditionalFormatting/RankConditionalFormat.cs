using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.CalcEngine;
using Synetors.Documents.Excel.ConditionalFormatting;
using Synetors.Documents.Excel.Serialization;
using Synetors.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Synetors.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// Represents a conditional format based on a calculated value (including values top N values, top N percent values, bottom N values, bottom N percent values, etc.)
	/// </summary>
	public sealed class RankConditionalFormat : ConditionalFormatBase
	{
		#region Constants

		#region TopBottomPropertyName

		internal const string TopBottomPropertyName = "TopBottom";

		#endregion //TopBottomPropertyName

		#region IsPercentPropertyName

		internal const string IsPercentPropertyName = "IsPercent";

		#endregion //IsPercentPropertyName

		#region RankPropertyName

		internal const string RankPropertyName = "Rank";

		#endregion //RankPropertyName

		#region DefaultRankValue

		internal const int DefaultRankValue = 10;

		#endregion //DefaultRankValue

		#endregion //Constants

		#region Private/Internal Members

		#region Constants
		private const int IsPercentID = 0;
		private const int RankID = 1;
		private const int TopBottomID = 2;
		private const int NextID = 3;
		#endregion //Constants

		#region Member Variables

		private FormatConditionTopBottom _topBottom;
		private bool _isPercent;
		private int _rank;

		private ValueCache _matchingValueCache;

		#endregion //Member Variables

		#region Methods

		#region CreateChangeInfo

		private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<RankConditionalFormat, TValue> getter, Action<RankConditionalFormat, TValue> setter, Action<RankConditionalFormat, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<RankConditionalFormat, TValue>(name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired);
		}

		#endregion //CreateChangeInfo

		#region CreateChangeInfos

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] items = new ChangeInfo[(int)NextID];

			ChangeInfo.PopulateArray(items, (int)IsPercentID, CreateChangeInfo<bool>(
				IsPercentPropertyName,
				delegate(RankConditionalFormat source) { return source.IsPercent; },
				delegate(RankConditionalFormat source, bool value) { source.IsPercent = value; },
				null,
				true,
				WorksheetPermissions.FormatCells
				));

			ChangeInfo.PopulateArray(items, (int)RankID, CreateChangeInfo<int>(
				RankPropertyName,
				delegate(RankConditionalFormat source) { return source.Rank; },
				delegate(RankConditionalFormat source, int value) { source.Rank = value; },
				null,
				true,
				WorksheetPermissions.FormatCells
				));

			ChangeInfo.PopulateArray(items, (int)TopBottomID, CreateChangeInfo<FormatConditionTopBottom>(
				TopBottomPropertyName,
				delegate(RankConditionalFormat source) { return source.TopBottom; },
				delegate(RankConditionalFormat source, FormatConditionTopBottom value) { source.TopBottom = value; },
				null, 
				true,
				WorksheetPermissions.FormatCells
				));

			return items;
		}

		#endregion //CreateChangeInfos

		private class ValueCache
		{
			#region Private Members

			private HashSet<double> _valueHash;

			#endregion //Private Members

			#region Constructor

			/// <summary>
			/// Collects every value in the regions that converts to a number, sorts it ascending
			/// and keeps the slice chosen by TopBottom and Rank. Cells that are null or don't
			/// convert are left out, so they never count toward the rank.
			/// </summary>
			internal ValueCache(RankConditionalFormat cf)
			{
				Workbook wb = cf.Workbook;
				System.Globalization.CultureInfo ci = wb.CultureResolved;
				List<double> list = new List<double>();

				foreach (var cellVal in Utilities.GetCellValues(cf.Regions, true))
				{
					double d;

					if (cellVal != null && Utilities.TryConvertToCalcDouble(cellVal, wb, ci, false, out d))
						list.Add(d);
				}

				// The slicing below depends on this ascending order.
				list.Sort();

				bool ascending = cf.TopBottom == FormatConditionTopBottom.Bottom;

				// Count rank keeps the last Rank entries of the ascending list for Top and the
				// first Rank entries for Bottom. With 5 values and Rank 3, Top takes indexes 2 to
				// 4 and Bottom takes 0 to 2. The clamps keep Rank larger than the list inside its
				// bounds.
				int start = Math.Max(0, ascending ? 0 : list.Count - cf.Rank);
				int end = Math.Min(list.Count - 1, ascending ? cf.Rank - 1 : list.Count - 1);

				// Only distinct values are kept, so tied values at the cut-off are all matched. A
				// cell matches by value, not by its position in the sorted list.
				this._valueHash = new HashSet<double>();

				for (int i = start; i <= end; i++)
					_valueHash.Add(list[i]);

				this._valueHash.TrimExcess();
			}

			#endregion //Constructor

			#region Properties

			internal int Count { get { return _valueHash.Count; } }

			#endregion //Properties

			#region Methods

			internal bool Matches(double cellValue)
			{
				return _valueHash.Contains(cellValue);
			}

			#endregion //Methods
		}

		#endregion //Methods

		#endregion //Private/Internal Members

		#region Public Members

		#region Properties

		#region IsPercent

		/// <summary>
		/// Indicates if the <see cref="Rank"/> presents a number of cells to include in the result set or whether it represents a percentage of the cells in the regions to use.
		/// </summary>
		/// <value>A value of false indicates that <see cref="Rank"/> represents a <i>number of cells</i> to include in the result set. A value of true indicates that <see cref="Rank"/> represents a <i>percentage of cells</i>.</value>
		public bool IsPercent
		{
			get
			{
				return this._isPercent;
			}
			set
			{
				if (value != this._isPercent)
				{
					_ChangeInfos[(int)IsPercentID].UpdateField(this, ref this._isPercent, value, false);
				}
			}
		}

		#endregion //IsPercent

		#region Rank

		/// <summary>
		/// Specifies the number of cells within the regions of cells that should be included in the result set.
		/// </summary>
		/// <seealso cref="IsPercent"/>
		/// <seealso cref="TopBottom"/>
		/// <value>If <see cref="IsPercent"/> is true, this value represents a percentage of the cells. When the value is false, this value represents the number of cells.</value>
		public int Rank
		{
			get
			{
				return this._rank;
			}
			set
			{
				if (value != this._rank)
				{
					_ChangeInfos[(int)RankID].UpdateField(this, ref this._rank, value, false);
				}
			}
		}

		#endregion //Rank

		#region TopBottom

		/// <summary>
		/// Indicates if the <see cref="Rank"/> applies to the highest or to the lowest values in the regions.
		/// </summary>
		/// <seealso cref="Rank"/>
		/// <seealso cref="IsPercent"/>
		/// <value>A value of Top indicates that the <see cref="Rank"/> specifies the number of highest values to include in the result set while a value of Bottom indicates that the <see cref="Rank"/> specifies the number of lowest values to include.</value>
		public FormatConditionTopBottom TopBottom
		{
			get
			{
				return this._topBottom;
			}
			set
			{
				if (value != this._topBottom)
				{
					_ChangeInfos[(int)TopBottomID].UpdateField(this, ref this._topBottom, value, false);
				}
			}
		}

		#endregion //TopBottom

		#region Base Class Overrides

		#region NotificationType

		internal override FormatConditionNotificationType NotificationType
		{
			get { return FormatConditionNotificationType.WhenCellInRegionChanges; }
		}

		#endregion //NotificationType

		#region RequiresCellReference

		internal override bool RequiresCellReference
		{
			// Only the count-based path reads the cell reference; the percent path works from the
			// region values alone.
			get { return !IsPercent; }
		}

		#endregion //RequiresCellReference

		#endregion //Base Class Overrides

		#endregion //Properties
		#endregion //Public Members

		#region Static Members

		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		#endregion //Static Members

		#region Constructors

		#region Private

		private RankConditionalFormat() : base()
		{
		}

		#endregion //Private

		#region Internal

		internal RankConditionalFormat(IList<WorksheetRegion> regions, FormatConditionTopBottom topBottom = FormatConditionTopBottom.Top, int rank = DefaultRankValue)
			: base(regions, FormatConditionType.Rank)
		{
			this._topBottom = topBottom;
			this._rank = rank;
		}

		#endregion //Internal

		#endregion //Constructors

		#region Base Class Overrides

		#region CreateInstance

		internal override ConditionBase CreateInstance()
		{
			return new RankConditionalFormat();
		}

		#endregion //CreateInstance

		#region DirtyCachedValues

		internal override void DirtyCachedValues()
		{
			base.DirtyCachedValues();
			this._matchingValueCache = null;
		}

		#endregion //DirtyCachedValues

		#region InitializeFrom

		internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
			base.InitializeFrom(source, keepSourceFormatting);

			// The cast is not checked, so source must be a RankConditionalFormat.
			RankConditionalFormat cf = source as RankConditionalFormat;

			// Fields are copied directly rather than through the properties, so copying records no
			// change entries.
			this._isPercent = cf._isPercent;
			this._rank = cf._rank;
			this._topBottom = cf._topBottom;
		}

		#endregion //InitializeFrom

		#region MeetsCriteria

		internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
		{
			bool processFormatting = false;

			if (this.IsPercent)
			{
				double value = ConditionBase.GetComparableCellValue(this.Workbook, cellValue);

				if (double.IsNaN(value))
					return ConditionMatchResult.NoMatch;

				// NaN here means no percentile is cached yet. The result is computed once and
				// reused for every cell until DirtyCachedValues clears it.
				double percentile = this.CachedValue;

				if (double.IsNaN(percentile))
				{
					// The percent is turned into the percentile at the threshold. Top 10% uses the
					// 0.9 percentile and Bottom 10% uses the 0.1 percentile, so Top matches values
					// at or above it and Bottom matches values at or below it.
					double percent = this.Rank / 100.0;
					double percentileParam = this.TopBottom == FormatConditionTopBottom.Top ? 1 - percent : percent;
					
					percentile = Utilities.CalculatePercentile(this.Workbook, percentileParam, this.Regions);

					this.CachedValue = percentile;
				}

				// we flagged the result as no match for some reason - for example because there were 
				// no numeric values in the range
				if (double.IsNegativeInfinity(percentile))
					return ConditionMatchResult.NoMatch;

				switch (this.TopBottom)
				{
					case FormatConditionTopBottom.Top:
						processFormatting = value >= percentile;
						break;
					case FormatConditionTopBottom.Bottom:
						processFormatting = value <= percentile;
						break;
				}
			}
			else
			{
				// The count-based cache is built lazily on first use and dropped by
				// DirtyCachedValues, so changes to Rank or to the cells need a dirty call before
				// they are seen.
				if (_matchingValueCache == null)
					_matchingValueCache = new ValueCache(this);

				double d;

				// Cells that don't convert to a number never match, even when the regions hold no
				// numbers at all.
				if (!Utilities.TryConvertToCalcDouble(cellValue, this.Workbook, this.Workbook.CultureResolved, false, out d))
					return ConditionMatchResult.NoMatch;

				processFormatting = _matchingValueCache.Matches(d);
			}

			if (!processFormatting)
				return ConditionMatchResult.NoMatch;

			return ConditionMatchResult.Match;
		}

		#endregion //MeetsCriteria

		#endregion //Base Class Overrides
	}
}
