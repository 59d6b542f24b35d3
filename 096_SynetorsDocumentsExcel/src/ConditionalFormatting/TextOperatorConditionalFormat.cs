using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.CalcEngine;
using Synetors.Documents.Excel.ConditionalFormatting;
using Synetors.Documents.Excel.Serialization;
using Synetors.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Synetors.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// Represents a conditional format based on a comparison of a test string to the string in a cell.(using equals, begins with, ends with, contains or does not contain operators)
	/// </summary>
	public sealed class TextOperatorConditionalFormat : ConditionalFormatBase
	{
		#region Constants

		#region Text

		internal const string TextPropertyName = "Text";

		#endregion //Text

		#region TextOperator

		internal const string TextOperatorPropertyName = "TextOperator";

		#endregion //TextOperator

		#region TextFormula

		internal const string TextFormulaPropertyName = "TextFormula";

		#endregion //TextFormula

		#endregion //Constants

		#region Private/Internal Members

		#region Constants
		private const int TextID = 0;
		private const int TextOperatorID = 1;
		private const int TextFormulaID = 2;
		private const int NextID = 3;
		#endregion //Constants

		#region Member Variables

		private string _text;
		private string _textLowered;
		private FormatConditionTextOperator _textOperator;
		private SingleTargetFormula _textFormula;
		private ExcelCalcValue _textFormulaValue;

		#endregion //Member Variables

		#region Methods

		#region CreateChangeInfo

		private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<TextOperatorConditionalFormat, TValue> getter, Action<TextOperatorConditionalFormat, TValue> setter, Action<TextOperatorConditionalFormat, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<TextOperatorConditionalFormat, TValue>(name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired);
		}

		#endregion //CreateChangeInfo

		#region CreateChangeInfos

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] items = new ChangeInfo[(int)NextID];

			ChangeInfo.PopulateArray(items, (int)TextID, CreateChangeInfo<string>(
				TextPropertyName, 
				delegate(TextOperatorConditionalFormat source) { return source.Text; },
				delegate(TextOperatorConditionalFormat source, string value) { source.Text = value; },
				null,
				true,
				WorksheetPermissions.FormatCells
				));

			ChangeInfo.PopulateArray(items, (int)TextOperatorID, CreateChangeInfo<FormatConditionTextOperator>(
				TextOperatorPropertyName, 
				delegate(TextOperatorConditionalFormat source) { return source.TextOperator; },
				delegate(TextOperatorConditionalFormat source, FormatConditionTextOperator value) { source.TextOperator = value; },
				null, 
				true,
				WorksheetPermissions.FormatCells
				));

			ChangeInfo.PopulateArray(items, (int)TextFormulaID, CreateChangeInfo<SingleTargetFormula>(
				"TextFormulaInternal",
				delegate(TextOperatorConditionalFormat source) { return source.TextFormulaInternal; },
				delegate(TextOperatorConditionalFormat source, SingleTargetFormula value) { source.TextFormulaInternal = value; },
				null,
				true,
				WorksheetPermissions.FormatCells
				));

			return items;
		}

		#endregion //CreateChangeInfos

		#endregion //Methods

		#endregion //Private/Internal Members

		#region Public Members

		#region Properties

		#region Text

		/// <summary>
		/// Returns or sets the text used in the comparison against the text of each cell.
		/// </summary>
		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				if (value != this._text)
				{
					_ChangeInfos[(int)TextID].UpdateField(this, ref this._text, value, false);
					// Text and the text formula exclude each other. Setting a non-null Text clears
					// the formula, and setting a formula clears Text. A null Text leaves the
					// formula in place.
					if (value != null)
						this.TextFormulaInternal = null;
				}
			}
		}

		#endregion //Text

		#region TextFormula

		/// <summary>
		/// Returns the formula that is used to compare the text in each cell.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// To provide a formula that specifies the text for comparison you can first set the <see cref="Text"/> to null and then have the string be determined by the formula result at the time the condition is tested and if it meets the criteria that the format is applied. 
		/// </p>
		/// </remarks>
		public Formula TextFormula
		{
			get { return this._textFormula; }
		}

		internal SingleTargetFormula TextFormulaInternal
		{
			get { return this._textFormula; }
			set
			{
				if (value != this._textFormula)
				{
					// A formula without a target reference gets one from this condition's regions
					// before it is stored, so evaluation always has an anchor cell.
					if (value != null && value.TargetReference == null)
						this.InitializeTargetReference(value);

					_ChangeInfos[(int)TextFormulaID].UpdateField(this, ref this._textFormula, value, false);

					if (null != value)
						this.Text = null;
				}
			}
		}

		#endregion //TextFormula

		#region TextOperator

		/// <summary>
		/// Returns or sets the operator to use when comparing the text in the cells with the <see cref="Text"/>.
		/// </summary>
		public FormatConditionTextOperator TextOperator
		{
			get
			{
				return this._textOperator;
			}
			set
			{
				if (value != this._textOperator)
				{
					_ChangeInfos[(int)TextOperatorID].UpdateField(this, ref this._textOperator, value, false);
				}
			}
		}

		#endregion //TextOperator

		#region Base Class Overrides

		#region TestsNumbers

		internal override bool TestsNumbers { get { return false; } }

		#endregion //TestsNumbers

		#region TestsStrings

		internal override bool TestsStrings { get { return true; } }

		#endregion //TestsStrings

		#endregion //Base Class Overrides

		#endregion //Properties

		#endregion //Public Members

		#region Private/Internal Members

		#region Static Members

		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		#endregion //Static Members

		#region Constructors

		#region Private

		private TextOperatorConditionalFormat() : base()
		{
		}

		#endregion //Private

		#region Internal

		internal TextOperatorConditionalFormat(IList<WorksheetRegion> regions, string text = null, FormatConditionTextOperator textOperator = FormatConditionTextOperator.Contains)
			: base(regions, FormatConditionType.TextString)
		{
			this._text = text;
			this._textOperator = textOperator;
		}

		#endregion //Internal

		#endregion //Constructors

		#endregion

		#region Base Class Overrides

		#region CreateInstance

		internal override ConditionBase CreateInstance()
		{
			return new TextOperatorConditionalFormat();
		}

		#endregion //CreateInstance

		#region DirtyCachedValues

		internal override void DirtyCachedValues()
		{
			base.DirtyCachedValues();
			this._textLowered = null;
			this._textFormulaValue = null;
		}

		#endregion //DirtyCachedValues

		#region InitializeFrom

		internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
			base.InitializeFrom(source, keepSourceFormatting);
			TextOperatorConditionalFormat cf = source as TextOperatorConditionalFormat;

			_text = cf._text;
			_textOperator = cf._textOperator;

			// The formula is cloned and re-anchored on this instance so the copy shares no formula
			// object with the source.
			if (cf._textFormula != null)
				this._textFormula = base.InitializeTargetReference(cf._textFormula.Clone() as SingleTargetFormula);
		}

		#endregion //InitializeFrom

		#region IterateFormulas

		internal override void IterateFormulas(Action<Worksheet, Formula> callback)
		{
			if (_textFormula != null)
				callback(this.Worksheet, _textFormula);
		}

		#endregion //IterateFormulas

		#region MeetsCriteria

		internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, FormulaUtilities.CalcEngine.RefBase cellRef)
		{
			// The temporary wrapper goes back to the shared cache right after use, so it must not
			// be held past this point.
			ExcelCalcValue wrapper = ExcelCalcValue.GetOrCreateTempValue(cellValue);
			string stringValue = wrapper.ToString(GetCulture(this.Workbook));
			ExcelCalcValue.CacheTempValue(wrapper);

			string text = this._text;

			// if we are using a formula for our text then evaluate it
			// and compare against that value
			if (_textFormula != null)
			{
				if (this._textFormulaValue == null)
					this._textFormulaValue = this._textFormula.EvaluateHelper(this.Workbook, cellRef, false);

				// A null or error result from the formula means no cell matches.
				if (null == this._textFormulaValue || this._textFormulaValue.IsError)
					return ConditionMatchResult.NoMatch;
				
				text = this._textFormulaValue.ToString(GetCulture(this.Workbook));
			}

			bool processFormatting = false;

			// A null or empty comparison text never matches, whatever the operator, including
			// DoesNotContain.
			if (!string.IsNullOrEmpty(text))
			{
				// A value shorter than the text can't begin with it, end with it or contain it, so
				// only DoesNotContain can match. This check also guards the Substring calls below
				// against going out of range.
				if (stringValue == null || stringValue.Length < text.Length)
				{
					// we can't contain it, it can't be equal to it, it can't ends/begin with the same, it is
					// by definition not contained in this value. so either we are processing content that
					// should be formatted or we should be skipping this cell
					processFormatting = (this.TextOperator == FormatConditionTextOperator.DoesNotContain);
				}
				else
				{
					CultureInfo ci = this.Workbook.CultureResolved;

					// The lowered text is cached per condition. DirtyCachedValues must reset it
					// whenever the text or the culture changes.
					if (_textLowered == null)
						this._textLowered = text.ToLower(ci);

					// Both sides are lowered with the workbook culture, which makes every operator
					// case-insensitive.
					string lowerString = stringValue.ToLower(ci);

					switch (this.TextOperator)
					{
						case FormatConditionTextOperator.BeginsWith:
							processFormatting = lowerString.Substring(0, text.Length) == _textLowered;
							break;
						case FormatConditionTextOperator.EndsWith:
							processFormatting = lowerString.Substring(stringValue.Length - text.Length, text.Length) == _textLowered;
							break;
						case FormatConditionTextOperator.Contains:
							processFormatting = lowerString.Contains(_textLowered);
							break;
						case FormatConditionTextOperator.DoesNotContain:
							processFormatting = !lowerString.Contains(_textLowered);
							break;
					}
				}
			}

			if (!processFormatting)
				return ConditionMatchResult.NoMatch;

			return ConditionMatchResult.Match;
		}

		/// <summary>
		/// When there is no workbook, the current culture is used.
		/// </summary>
		private static CultureInfo GetCulture(Workbook wb)
		{
			if (null == wb)
				return Utilities.CurrentCulture;

			return wb.CultureResolved;
		}

		#endregion //MeetsCriteria

		#region OnFormulaTargetReferenceChanged

		internal override void OnFormulaTargetReferenceChanged()
		{
			base.InitializeTargetReference(this.TextFormulaInternal);
		}

		#endregion //OnFormulaTargetReferenceChanged

		#region RequiresCellReference

		internal override bool RequiresCellReference
		{
			get { return null != _textFormula; }
		}

		#endregion //RequiresCellReference

		#region ShiftFormulasImpl

		internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			// Index 2 is the context passed to the shift callback. UndoFormulaShiftImpl uses the
			// same index to find this formula, so the two must stay in step.
			if (null != _textFormula)
				this.ShiftFormulaHelper(callback, 2, ref this._textFormula, shiftOperation, operationOverride);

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
					case 2:
						return this.UndoFormulaShiftHelper(originalFormula, ref this._textFormula);
					default:
						break;
				}
			}

			return null;
		}

		#endregion //UndoFormulaShiftImpl

		#region HasCrossSheetReference

		internal override bool HasCrossSheetReference
		{
			get { return ConditionBase.HasCrossSheetReferenceHelper(this.TextFormula, this.Worksheet); }
		}

		#endregion //HasCrossSheetReference

		#endregion //Base Class Overrides

		#region Methods

		#region SetTextFormula

		/// <summary>
		/// Sets a formula that is used to test the text of each cell to determine if it should have formatting applied to it.
		/// </summary>
		/// <param name="formula">The formula which returns the text to compare to the cell using the current value for the <see cref="TextOperator"/></param>
		/// <param name="cellReferenceMode">Optional setting of the reference mode of the cells referenced by the formula.</param>
		/// <remarks>
		/// <p class="body">
		/// The associated <see cref="ConditionBase.Regions"/> of this conditional format will be used as the reference cell for the formula.
		/// </p>
		/// </remarks>
		public void SetTextFormula(string formula, CellReferenceMode? cellReferenceMode = null)
		{
			this.TextFormulaInternal = this.ParseSingleTargetFormula(formula, cellReferenceMode);
		}

		#endregion //SetTextFormula

		#endregion //Methods
	}
}
