/*
 * Result variant that can hide errors: with filtering on, Value reports null for a missing or
 * error value, while CalculationValue still holds it. It also supplies a shared error value for an
 * unspecified source item, rebuilt when the resource message text changes.
 */
using System.Text;
using Synetors.Calculations.Engine;

namespace Synetors.Calculations
{
    internal class InternalCalculationResult : CalculationResult
    {
        private bool _filterOutErrors;

        #region Constructor
        internal InternalCalculationResult(bool filterOutErrors)
        {
            this._filterOutErrors = filterOutErrors;
        }
        #endregion //Constructor


        internal override object GetValue()
        {
            // Filtering only affects Value; IsError and ErrorText still reflect the stored error.
            if (this._filterOutErrors)
            {
                CalculationValue value = this.CalculationValue;
                if (value == null || value.IsError)
                    return null;
            }

            return base.GetValue();
        }

        internal bool FilterOutErrors
        {
            get { return _filterOutErrors; }
            set
            {
                if (value != _filterOutErrors)
                {
                    _filterOutErrors = value;
                    CalculationValue val = this.CalculationValue;
                    // Only an error value reads differently when filtering toggles, so Value is
                    // announced just in that case.
                    if (val != null && val.IsError)
                        OnPropertyChanged("Value");
                }
            }
        }

        private static string _ItemNotSetMsg;
        private static CalculationValue _ItemNotSetCalcValue;
        internal static CalculationValue ItemNotSetCalcValue
        {
            get
            {
                string str = SRUtil.GetString("SourceItemNotSpecified");
                // The cache is dropped whenever the string returned by SRUtil differs from the one
                // it was built with, so the error message tracks the current resource text.
                if (_ItemNotSetMsg == null || _ItemNotSetMsg != str)
                {
                    _ItemNotSetMsg = str;
                    _ItemNotSetCalcValue = null;
                }
                if (_ItemNotSetCalcValue == null)
                    _ItemNotSetCalcValue = new CalculationValue(new CalculationErrorValue(CalculationErrorCode.NA, _ItemNotSetMsg));
                return _ItemNotSetCalcValue;
            }
        }
    }
}
