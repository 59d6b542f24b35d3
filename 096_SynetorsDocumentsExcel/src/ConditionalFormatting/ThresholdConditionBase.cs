using System;
using System.Linq;
using System.Collections.Generic;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.CalcEngine;
using Synetors.Documents.Excel.ConditionalFormatting;
using Synetors.Documents.Excel.Serialization;
using Synetors.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Synetors.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// Base for <see cref="ConditionalFormatBase"/> derived classes which are based on threshold values.
	/// </summary>
	public abstract class ThresholdConditionBase : ConditionBase
	{
		#region Constants

		#region FormulaPropertyName

		/// <summary>
		/// Identifies the <see cref="Formula"/> property
		/// </summary>
		/// <seealso cref="Formula"/>
		internal const string FormulaPropertyName = "Formula";

		#endregion //FormulaPropertyName

		#endregion //Constants

		#region Private/Internal Members

		#region Constants
		private const int FormulaID = 0;
		private const int NextID = 1;
		#endregion //Constants

		#region Member Variables

		private SingleTargetFormula _formula;

		#endregion //Member Variables

		#endregion //Private/Internal Members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		protected ThresholdConditionBase() { }

		internal ThresholdConditionBase(IList<WorksheetRegion> regions, FormatConditionType conditionType) : 
			base(regions, conditionType) { }

		#endregion //Constructor

		#region Static Members

		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		#region CreateChangeInfo

		private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<ThresholdConditionBase, TValue> getter, Action<ThresholdConditionBase, TValue> setter, Action<ThresholdConditionBase, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<ThresholdConditionBase, TValue>(name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired);
		}

		#endregion //CreateChangeInfo

		#region CreateChangeInfos

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] items = new ChangeInfo[(int)NextID];

			ChangeInfo.PopulateArray(items, (int)FormulaID, CreateChangeInfo<SingleTargetFormula>(
				"FormulaInternal",
				delegate(ThresholdConditionBase source) { return source.FormulaInternal; },
				delegate(ThresholdConditionBase source, SingleTargetFormula value) { source.FormulaInternal = value; },
				null,
				true, WorksheetPermissions.FormatCells
				));

			return items;
		}

		#endregion //CreateChangeInfos

		#endregion //Static Members

		#region Public Members

		#region Properties

		#region Formula

		/// <summary>
		/// Returns the formula.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The returned <see cref="SingleTargetFormula"/> will always have its <see cref="SingleTargetFormula.TargetReference"/> initialized to the upper 
		/// leftmost cell in the first region defined for the format condition.
		/// </p>
		/// </remarks>
		/// <seealso cref="SetFormula"/>
		public Formula Formula
		{
			get
			{
				return this._formula;
			}
		}

		internal SingleTargetFormula FormulaInternal
		{
			get
			{
				return this._formula;
			}
			set
			{
				if (value != this._formula)
				{
					if (null != value && null == value.TargetReference)
						this.InitializeTargetReference(value);

					_ChangeInfos[(int)FormulaID].UpdateField(this, ref this._formula, value, false);
				}
			}
		}
		#endregion //Formula

		#region HasCrossSheetReference

		internal override bool HasCrossSheetReference
		{
			get { return ConditionBase.HasCrossSheetReferenceHelper(_formula, this.Worksheet); }
		}

		#endregion //HasCrossSheetReference

		#endregion //Properties

		#endregion //Public Members

		#region Base class overrides

		#region InitializeFrom

		internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
			base.InitializeFrom(source, keepSourceFormatting);
			ThresholdConditionBase cf = source as ThresholdConditionBase;

			// The formula is cloned so the copy never shares a formula object with the source.
			if (cf._formula != null)
				this._formula = this.InitializeTargetReference(cf._formula.Clone() as SingleTargetFormula);
		}

		#endregion //InitializeFrom

		#region IterateFormulas

		internal override void IterateFormulas(Action<Worksheet, Formula> callback)
		{
			if (_formula == null)
				return;

			// The formula is evaluated relative to the top-left cell of the first region. This
			// requires at least one region.
			WorksheetRegion region = this.Regions[0];

			TempCellCalcReference temp = new FormulaUtilities.CalcEngine.TempCellCalcReference(true, this.Worksheet,
				new WorksheetCellAddress(region.FirstRow, (short)region.FirstColumn));

			this._formula.SetTargetReference(temp, this.Workbook, false);

			callback(this.Worksheet, this._formula);
		}

		#endregion //IterateFormulas

		#region NotificationType

		internal override FormatConditionNotificationType NotificationType
		{
			get
			{
				// updates to a specifically referenced cell impacts the results of this condition
				if (_formula == null)
					return FormatConditionNotificationType.WhenCellInRegionChanges;

				// based on a formula of some type - we can't natively detect when specific cells referenced
				// by the formula are impacted
				return FormatConditionNotificationType.WhenAnyCellChanges;
			}
		}

		#endregion //NotificationType

		#region OnCellInRegionChanged

		internal override void OnCellInRegionChanged()
		{
			DirtyCachedValues();
		}

		#endregion //OnCellInRegionChanged

		#region OnFormulaTargetReferenceChanged

		internal override void OnFormulaTargetReferenceChanged()
		{
			base.InitializeTargetReference(this.FormulaInternal);
		}

		#endregion //OnFormulaTargetReferenceChanged

		#region OnRemoved

		internal override void OnRemoved()
		{
			base.OnRemoved();
			DirtyCachedValues();
		}

		#endregion //OnRemoved

		#region RequiresCellReference

		internal override bool RequiresCellReference
		{
			get
			{
				return _formula != null;
			}
		}

		#endregion //RequiresCellReference

		#region ShiftFormulasImpl

		internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			if (this._formula != null)
				this.ShiftFormulaHelper(callback, 0, ref this._formula, shiftOperation, operationOverride);

			base.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
		}

		#endregion //ShiftFormulasImpl

		#region UndoFormulaShiftImpl

		internal override string UndoFormulaShiftImpl(object context, string originalFormula)
		{
			if (context is int)
			{
				int index = (int)context;

				switch (index)
				{
					case 0:
						return UndoFormulaShiftHelper(originalFormula, ref this._formula);
					default:
						break;
				}
			}

			return null;
		}

		#endregion //UndoFormulaShiftImpl
		#endregion //Base class overrides

		#region Methods

		#region GetResolvedConditionValue

		internal double GetResolvedConditionValue(int rowIndex, int columnIndex, ConditionValue conditionValue, RefBase cellRef)
		{
			// NaN marks a value not yet computed. Any other value, including one from an earlier
			// pass, is returned as it is until the cache is cleared.
			if (!double.IsNaN(conditionValue.ComputedValue))
				return conditionValue.ComputedValue;

			SingleTargetFormula formula = conditionValue.Formula as SingleTargetFormula;
			IConvertible convertible = null;

			if (formula == null)
			{
				switch (conditionValue.ValueType)
				{
					case FormatConditionValueType.Number:
						return conditionValue.Value;
					case FormatConditionValueType.Percentage:
						{
							// http://support.microsoft.com/kb/921484 - Excel prior to 2007 has a bug so that percentages
							// between 0 and 20% result in a linearly increasing value. Starting with Excel 2007 the 
							// minimum result is always 0 so Excel 2007+ scale percentages linearly using the span between
							// the minimum and maximum values.
							double lowest = this.GetPercentile(conditionValue.Value, FormatConditionValueType.LowestValue);
							double highest = this.GetPercentile(conditionValue.Value, FormatConditionValueType.HighestValue);

							if (!(double.IsInfinity(lowest) || double.IsNaN(lowest)) &&
								!(double.IsInfinity(highest) || double.IsNaN(highest)))
							{

								// The percentage is scaled linearly between the lowest and highest
								// values. With a lowest of 10, a highest of 50 and 25%, the result
								// is 10 + 40 × 0.25 = 20.
								double scale = highest - lowest;
								double percentage = conditionValue.Value / 100.0;
								double val = lowest + scale * percentage;
								conditionValue.ComputedValue = val;
								return val;
							}
						}
						break;
					case FormatConditionValueType.Percentile:
					case FormatConditionValueType.LowestValue:
					case FormatConditionValueType.HighestValue:
                    case FormatConditionValueType.AutomaticMinimum:
                    case FormatConditionValueType.AutomaticMaximum:
						{
							double percentile = GetPercentile(conditionValue.Value, conditionValue.ValueType);

							// For Automatic Minimum value type, if the percentile value
							// is positive, the min value needs to be 0
							if ( percentile > 0 && conditionValue.ValueType == FormatConditionValueType.AutomaticMinimum )
							{
								percentile = 0;
                            }

							if (!double.IsInfinity(percentile) && !double.IsNaN(percentile))
							{
								conditionValue.ComputedValue = percentile;
								return percentile;
							}
						}
						break;
				}
			}

			if (formula != null)
			{
				double val = this.GetScalarFromFormula(formula, rowIndex, columnIndex, ref cellRef);

				if (!double.IsNaN(val))
				{
					conditionValue.ComputedValue = val;
					return val;
				}
			}

			// if we get here nothing worked so cache this result.
			if (convertible == null)
				conditionValue.ComputedValue = double.NaN;
			else
			{
				double temp;
				Utilities.TryGetNumericValue(this.Workbook, convertible, out temp);
				conditionValue.ComputedValue = temp;
			}

			return conditionValue.ComputedValue;
		}

		#endregion //GetResolvedConditionValue

		#region GetPercentile

		internal double GetPercentile(double cellValue, FormatConditionValueType valueType)
		{
			double percentile = 0;

			switch (valueType)
			{
				case FormatConditionValueType.Percentile:

					double percent = cellValue / 100.0;

					// limit to the range of 0-1 for percentile calc
					percentile = Math.Min(1, Math.Max(0, percent));
					break;
				case FormatConditionValueType.HighestValue:
				case FormatConditionValueType.AutomaticMaximum:
					percentile = 1;
					break;
				case FormatConditionValueType.LowestValue:
				case FormatConditionValueType.AutomaticMinimum:
					percentile = 0;
					break;
				default:
					// Negative infinity means the value type isn't percentile-based. Callers
					// reject it through their infinity checks.
					return double.NegativeInfinity;
			}

			return Utilities.CalculatePercentile(this.Workbook, percentile, this.Regions);
		}
		#endregion //GetPercentile

		#region SetFormula

		/// <summary>
		/// Sets the <see cref="Formula"/> for the condition.
		/// </summary>
		/// <param name="formula">The specified formula(without the equal sign)</param>
		/// <param name="cellReferenceMode">Optional - the <see cref="CellReferenceMode"/> to apply to the formula.</param>
		/// <remarks>
		/// <p class="body">If the cell reference mode is not specified then the default reference mode for the <see cref="Workbook"/> will be used.</p>
		/// <p class="body">
		/// The formula set should have the upper left cell of the first <see cref="ConditionBase.Regions"/> as its target reference. If you require a specific
		/// target reference at the time you specify the condition use the <see cref="Workbook.CreateSingleTargetFormula(string)"/> to create the <see cref="SingleTargetFormula"/>,
		/// make any other required calls - for example from the formula to initialize any cross sheet references and set the formula on this object.
		/// </p>
		/// </remarks>
		public void SetFormula(string formula, CellReferenceMode? cellReferenceMode = null)
		{
			this.FormulaInternal = ParseSingleTargetFormula(formula, cellReferenceMode);
		}

		#endregion //SetFormula
		#region SetFormulaInternal

		internal void SetFormulaInternal(SingleTargetFormula value)
		{
			// This sets the field directly, with no target reference set up and no change
			// recorded.
			this._formula = value;
		}

		#endregion //SetFormulaInternal
		#region ShouldProcessCell

		internal bool ShouldProcessCell(RefBase cellRef)
		{
			// With no formula or no cell reference every cell is processed. Otherwise the formula
			// result for that cell must be true.
			if (this._formula != null && cellRef != null)
			{
				var result = this._formula.EvaluateHelper(this.Workbook, cellRef, false);
				return result.IsTrue(this.Workbook.CultureResolved);
			}

			return true;
		}

		#endregion //ShouldProcessCell

		#endregion //Methods
	}
}
