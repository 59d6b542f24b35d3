using System;
using System.Collections.Generic;
using Synetors.Collections;

namespace Synetors.Calculations.Engine
{
    #region UltraCalcFunctionATan2
    /// <summary>
    /// ATAN2. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionATan2 : BuiltInFunctionBase
    {
        #region Methods

        #region Protected

        /// <summary>
        /// Internal function.
        /// </summary>
        /// <param name="numberStack">Stack containing the arguments to the function.</param>
        /// <param name="argumentCount">Number of arguments provided to the funciton.</param>
        /// <returns>Calculated value.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // Arguments come off the stack in reverse order, so the second formula argument (x) is
            // popped after y, which was the last one pushed.
            CalculationValue valueY = numberStack.Pop();
            CalculationValue valueX = numberStack.Pop();

            // The x error is checked before the y error, so when both arguments are errors the
            // first formula argument's error is the one returned.
            if (valueX.IsError)
                return new CalculationValue(valueX.ToErrorValue());
            if (valueY.IsError)
                return new CalculationValue(valueY.ToErrorValue());

            double x;
            double y;

            // Any argument that cannot be read as a number gives #NUM! here, not #VALUE!.
            if (valueY.ToDouble(out y) == false || valueX.ToDouble(out x) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            // Math.Atan2(0, 0) would return 0, but with both coordinates zero the angle is
            // undefined, so #DIV/0! is returned instead.
            if (x == 0 && y == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));

            return new CalculationValue(Math.Atan2(y, x));
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "atan2".</value>
        public override string Name
        {
            get { return "atan2"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 2.</value>
        public override int MinArgs
        {
            get { return 2; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 2.</value>
        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties

    }
    #endregion // UltraCalcFunctionATan2

    #region UltraCalcFunctionFloor
    /// <summary>
    /// FLOOR. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionFloor : BuiltInFunctionBase
    {
        #region Methods

        #region Protected

        /// <summary>
        /// Internal function.
        /// </summary>
        /// <param name="numberStack">Stack containing the arguments to the function.</param>
        /// <param name="argumentCount">Number of arguments provided to the funciton.</param>
        /// <returns>Calculated value.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // With one argument the significance defaults to 1, so the function rounds down to a
            // whole number. For example, 2.7 gives 2.
            double significance = 1d;

            // The optional significance was pushed last, so it must be popped before the number.
            if (1 < argumentCount)
            {
                CalculationValue factorValue = numberStack.Pop();

                if (factorValue.IsError)
                    return new CalculationValue(factorValue.ToErrorValue());

                if (factorValue.ToDouble(out significance) == false)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            CalculationValue numberValue = numberStack.Pop();

            if (numberValue.IsError)
                return new CalculationValue(numberValue.ToErrorValue());

            double number;

            if (numberValue.ToDouble(out number) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            // A zero number with a zero significance gives 0 rather than #DIV/0!. This check has
            // to come before the zero-significance check below.
            if (number == 0 && significance == 0)
                return new CalculationValue(0);

            if (significance == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));

            //If number and significance have different signs, floor returns the #NUM! error value.
            int numberSign = number < 0 ? -1 : 1;
            int significanceSign = significance < 0 ? -1 : 1;
            // Only a positive number with a negative significance is rejected. A negative number
            // with a positive significance passes and floors away from zero, for example -2.5 with
            // 1 gives -3.
            if (number != 0 && significance != 0 && 0 < numberSign && significanceSign < 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            // The quotient is rounded to display precision before flooring, so floating-point
            // noise does not drop a result a whole step. For example, 0.3/0.1 is
            // 2.9999999999999996 and should give 3 * 0.1, not 2 * 0.1.
            double result = Math.Floor(MathUtilities.RoundToExcelDisplayValue(number / significance)) * significance;
            return new CalculationValue(result);
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "floor".</value>
        public override string Name
        {
            get { return "floor"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 1.</value>
        public override int MinArgs
        {
            get { return 1; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 2.</value>
        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties
    }
    #endregion // UltraCalcFunctionFloor

    #region UltraCalcFunctionCeiling
    /// <summary>
    /// CEILING. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionCeiling : BuiltInFunctionBase
    {
        #region Methods

        #region Protected

        /// <summary>
        /// Internal function.
        /// </summary>
        /// <param name="numberStack">Stack containing the arguments to the function.</param>
        /// <param name="argumentCount">Number of arguments provided to the funciton.</param>
        /// <returns>Calculated value.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // With one argument the significance defaults to 1, so 2.1 gives 3.
            double significance = 1d;

            if (1 < argumentCount)
            {
                CalculationValue factorValue = numberStack.Pop();

                if (factorValue.IsError)
                    return new CalculationValue(factorValue.ToErrorValue());

                if (factorValue.ToDouble(out significance) == false)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            CalculationValue numberValue = numberStack.Pop();

            if (numberValue.IsError)
                return new CalculationValue(numberValue.ToErrorValue());

            double number;

            if (numberValue.ToDouble(out number) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            // Unlike FLOOR, a zero significance always returns 0, whatever the number, and never
            // gives #DIV/0!.
            if (significance == 0)
                return new CalculationValue(0);

            //If number and significance have different signs, ceiling returns the #NUM! error value.
            int numberSign = number < 0 ? -1 : 1;
            int significanceSign = significance < 0 ? -1 : 1;
            // Only a positive number with a negative significance gives #NUM!. A negative number
            // with a positive significance rounds toward zero, for example -2.5 with 1 gives -2.
            if (number != 0 && significance != 0 && 0 < numberSign && significanceSign < 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            // The quotient is rounded to display precision first, so a value that is a whole
            // multiple but carries floating-point noise does not move up an extra step.
            double result = Math.Ceiling(MathUtilities.RoundToExcelDisplayValue(number / significance)) * significance;
            return new CalculationValue(result);
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "ceiling".</value>
        public override string Name
        {
            get { return "ceiling"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 1.</value>
        public override int MinArgs
        {
            get { return 1; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 2.</value>
        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties
    }
    #endregion // UltraCalcFunctionCeiling

    #region UltraCalcFunctionRand
    /// <summary>
    /// RAND. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionRand : BuiltInFunctionBase
    {
        #region Private Variables
        /// <summary>
        /// One Random instance is kept per function object, so repeated calls continue a single
        /// sequence instead of reseeding each time.
        /// </summary>
        System.Random random = new System.Random();
        #endregion //Private Variables

        #region Properties

        #region Public
        /// <summary>
        /// Determines whether the calculation item will always have to be recalculated, even if it's not dirty.
        /// </summary>
        /// <value>This function is non-deterministic; it will produce a different result each time it is calculated. Thus
        /// it has to be recalculated regardless of whether it is dirty.</value>
        public override bool IsAlwaysDirty { get { return true; } }

        #region Overrides
        /// <summary>
        /// Gets the name of the function.
        /// </summary>
        /// <value>Equals "rand".</value>
        public override string Name { get { return "rand"; } }

        /// <summary>
        /// Gets the minimum number of required parameters for this function.
        /// </summary>
        /// <value>Equals 0.</value>
        public override int MinArgs { get { return 0; } }
        
        /// <summary>
        /// Gets the maximum number of allowed parameters for this function.
        /// </summary>
        /// <value>Equals 0.</value>
        public override int MaxArgs { get { return 0; } }
        #endregion //Overrides
        #endregion //Public
        #endregion //Properties

        #region Methods

        #region Protected
        /// <summary>
        /// Internal evaluation function.
        /// </summary>
        /// <param name="numberStack">Stack containing reference to the values to be passed to the function.</param>
        /// <param name="argumentCount">Number of arguments provided to the function.</param>
        /// <returns>Calculated value.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // NextDouble returns values in the range [0, 1). IsAlwaysDirty makes this run on every
            // recalculation, even when nothing it depends on has changed.
            return new CalculationValue(random.NextDouble());
        }
        #endregion //Protected

        #endregion //Methods
    }
    #endregion // UltraCalcFunctionRand

    #region UltraCalcFunctionLn
    /// <summary>
    /// LN. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionLn : BuiltInFunctionBase
    {
        #region Methods

        #region Protected

        /// <summary>
        /// Internal function.
        /// </summary>
        /// <param name="numberStack">Stack containing the arguments to the function.</param>
        /// <param name="argumentCount">Number of arguments provided to the funciton.</param>
        /// <returns>Calculated value.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue valueNumber = numberStack.Pop();

            if (valueNumber.IsError)
                return new CalculationValue(valueNumber.ToErrorValue());

            double number;

            // Non-numeric input gives #VALUE! here, while ATAN2, FLOOR and CEILING give #NUM!.
            if (valueNumber.ToDouble(out number) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // Math.Log returns negative infinity for 0 and NaN for negative input.
            double log = Math.Log(number);

            // The infinite case, input 0, and the NaN case, negative input, both become #NUM!.
            if (double.IsInfinity(log) || double.IsNaN(log))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            return new CalculationValue(log);
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "ln".</value>
        public override string Name
        {
            get { return "ln"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 1.</value>
        public override int MinArgs
        {
            get { return 1; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 1.</value>
        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties

    }
    #endregion // UltraCalcFunctionLn

    #region UltraCalcFunctionLog10
    /// <summary>
    /// LOG10. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionLog10 : BuiltInFunctionBase
    {
        #region Methods

        #region Protected

        /// <summary>
        /// Internal function.
        /// </summary>
        /// <param name="numberStack">Stack containing the arguments to the function.</param>
        /// <param name="argumentCount">Number of arguments provided to the funciton.</param>
        /// <returns>Calculated value.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue valueNumber = numberStack.Pop();

            if (valueNumber.IsError)
                return new CalculationValue(valueNumber.ToErrorValue());

            double number;

            if (valueNumber.ToDouble(out number) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // Math.Log10(0) is negative infinity, so zero is mapped to #NUM! explicitly.
            if (number == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            return new CalculationValue(Math.Log10(number));
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "log10".</value>
        public override string Name
        {
            get { return "log10"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 1.</value>
        public override int MinArgs
        {
            get { return 1; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 1.</value>
        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties

    }
    #endregion // UltraCalcFunctionLog10

    #region UltraCalcFunctionLog
    /// <summary>
    /// LOG. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionLog : BuiltInFunctionBase
    {
        #region Methods

        #region Protected

        /// <summary>
        /// Internal function.
        /// </summary>
        /// <param name="numberStack">Stack containing the arguments to the function.</param>
        /// <param name="argumentCount">Number of arguments provided to the funciton.</param>
        /// <returns>Calculated value.</returns>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The base is optional. When it is given it was pushed last, so it must be popped
            // before the number.
            CalculationValue valueBase = null;

            if (argumentCount == 2)
                valueBase = numberStack.Pop();

            CalculationValue valueNumber = numberStack.Pop();

            if (valueNumber.IsError)
                return new CalculationValue(valueNumber.ToErrorValue());

            // The number's error is checked first, so it wins when both the number and the base
            // are errors.
            if (valueBase != null && valueBase.IsError)
                return new CalculationValue(valueBase.ToErrorValue());

            double bse;

            if (valueBase != null)
            {
                if (valueBase.ToDouble(out bse) == false)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }
            else
                bse = 10;

            double number;

            if (valueNumber.ToDouble(out number) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // Zero gives #NUM!. Other inputs go straight to Math.Log(number, base), which returns
            // NaN for bases such as 1 or negatives.
            if (number == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            return new CalculationValue(Math.Log(number, bse));
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "log".</value>
        public override string Name
        {
            get { return "log"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 1.</value>
        public override int MinArgs
        {
            get { return 1; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 2.</value>
        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties

    }
    #endregion // UltraCalcFunctionLog
}
