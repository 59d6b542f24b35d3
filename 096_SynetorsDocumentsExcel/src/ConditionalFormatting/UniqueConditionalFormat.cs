/*
 * Highlights cells whose value occurs only once across all the format's regions. On the first
 * evaluation, MeetsCriteria builds a DuplicateValueHolder from every non-null cell value in the
 * regions and keeps it. Later cells are tested against that holder. The cache is dropped when a
 * cell in a region changes or the format is removed, so the next evaluation rebuilds it from the
 * current values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.ConditionalFormatting;
using Synetors.Documents.Excel.Serialization;
using Synetors.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Synetors.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// Represents a conditional format that is applied to a range of cells based on the whether the value in a cells is unique in the full list of cells in any associated <see cref="ConditionBase.Regions"/>.(i.e. the concept of a 'duplicate' value)
	/// </summary>
	public sealed class UniqueConditionalFormat : ConditionalFormatBase
	{
		#region Constants

		#region UniquePropertyName

		internal const string UniquePropertyName = "Unique";

		#endregion //UniquePropertyName

		#endregion //Constants

		#region Private/Internal Members

		#region Member Variables

		/// <summary>
		/// Null until the first MeetsCriteria call, and reset to null by OnCellInRegionChanged and
		/// OnRemoved.
		/// </summary>
		private DuplicateValueHolder _duplicateValues;

		#endregion //Member Variables

		#region DuplicateValueHolder

		internal class DuplicateValueHolder
		{
			#region Member Variables

			/// <summary>
			/// Each of these two sets holds either the duplicated values or the once-only values of
			/// its kind, whichever is smaller; the matching flag below records which.
			/// </summary>
			private HashSet<string> _stringHash;
			private HashSet<object> _nonStringHash;

			private bool _stringHashContainsDuplicates;
			private bool _nonStringHashContainsDuplicates;

			#endregion //Member Variables

			#region Constructor

			internal DuplicateValueHolder(IEnumerable<WorksheetRegion> regions)
			{
				// Strings use a case-insensitive current-culture comparer, so "Apple" and "apple"
				// count as the same value. Strings and other values live in separate sets, so the
				// text "1" never pairs with the number 1.
				HashSet<string> duplicateStrings = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
				HashSet<object> duplicateObjects = new HashSet<object>();
				HashSet<string> stringValues = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
				HashSet<object> nonStringValues = new HashSet<object>();

				foreach (object cellVal in Utilities.GetCellValues(regions, true))
				{
					if (cellVal == null)
						continue;

					string asString = cellVal as string;

					if (asString != null)
					{
						// The first sighting goes into the values set and later sightings into the
						// duplicates set, so a value seen three times is recorded as a duplicate
						// only once.
						if (stringValues.Contains(asString))
							duplicateStrings.Add(asString);
						else
							stringValues.Add(asString);
					}
					else
					{
						if (nonStringValues.Contains(cellVal))
							duplicateObjects.Add(cellVal);
						else
							nonStringValues.Add(cellVal);
					}
				}

				// remove the duplicates as otherwise we'll have values in each
				// hash that are really the same.
				foreach (var stringVal in duplicateStrings)
					stringValues.Remove(stringVal);

				foreach (var val in duplicateObjects)
					nonStringValues.Remove(val);

				// use the smaller hash to determine which values will actually in the hash
				this._stringHashContainsDuplicates = duplicateStrings.Count <= stringValues.Count;
				this._nonStringHashContainsDuplicates = duplicateObjects.Count <= nonStringValues.Count;

				// Example: the cells "a", "A" and "b" leave stringValues as {b} and
				// duplicateStrings as {A}. Since 1 <= 1, the duplicates set is kept and the flag
				// is true.
				_stringHash = this._stringHashContainsDuplicates ? duplicateStrings : stringValues;
				_nonStringHash = this._nonStringHashContainsDuplicates ? duplicateObjects : nonStringValues;

				this._stringHash.TrimExcess();
				this._nonStringHash.TrimExcess();
			}

			#endregion //Constructor
			#region Methods
			internal bool IsDuplicate(object cellValue)
			{
				string temp = cellValue as string;

				// If the set holds duplicates (flag true), membership means the value is a
				// duplicate. If it holds once-only values (flag false), absence means a duplicate.
				// Comparing the flag with contains covers both cases.
				bool contains = temp != null ? _stringHash.Contains(temp) : _nonStringHash.Contains(cellValue);

				if (temp == null)
					return this._nonStringHashContainsDuplicates == contains;

				return this._stringHashContainsDuplicates == contains;
			}
			#endregion //Methods
		}
		#endregion //DuplicateValueHolder

		#endregion //Private/Internal Members

		#region Constructor

		private UniqueConditionalFormat() : base()
		{
		}

		internal UniqueConditionalFormat(IList<WorksheetRegion> regions) : 
			base(regions, FormatConditionType.UniqueValues) 
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region CreateInstance

		internal override ConditionBase CreateInstance()
		{
			return new UniqueConditionalFormat();
		}

		#endregion //CreateInstance

		#region InitializeFrom

		internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
			base.InitializeFrom(source, keepSourceFormatting);
		}

		#endregion //InitializeFrom

		#region NotificationType

		internal override FormatConditionNotificationType NotificationType
		{
			get 
			{ 
				return FormatConditionNotificationType.WhenCellInRegionChanges; 
			}
		}

		#endregion //NotificationType

		#region MeetsCriteria

		internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, FormulaUtilities.CalcEngine.RefBase cellRef)
		{
			// Empty cells are left out of the holder and never match.
			if (cellValue == null)
				return ConditionMatchResult.NoMatch;

			if (_duplicateValues == null)
				_duplicateValues = new DuplicateValueHolder(this.Regions);

			// The format matches only values that are not duplicated, that is, unique ones.
			if (_duplicateValues.IsDuplicate(cellValue))
				return ConditionMatchResult.NoMatch;

			return ConditionMatchResult.Match;
		}

		#endregion //MeetsCriteria

		#region OnCellInRegionChanged

		internal override void OnCellInRegionChanged()
		{
			base.OnCellInRegionChanged();

			// Clearing the cache here makes the next MeetsCriteria call rebuild it from the
			// changed cell values.
			this._duplicateValues = null;
		}

		#endregion //OnCellInRegionChanged

		#region OnRemoved

		internal override void OnRemoved()
		{
			base.OnRemoved();
			this._duplicateValues = null;
		}

		#endregion //OnRemoved

		#region TestsNumbers

		/// <summary>
		/// Returns false
		/// </summary>
		internal override bool TestsNumbers
		{
			get { return false; }
		}

		#endregion //TestsNumbers

		#region TestsStrings

		/// <summary>
		/// Returns true
		/// </summary>
		internal override bool TestsStrings
		{
			get { return true; }
		}

		#endregion //TestsStrings

		#endregion //Base Class Overrides
	}
}
