using System;
using System.Collections.Generic;
using System.Windows;
using Synetors.Collections;


namespace Synetors.Calculations.Engine
{
    #region UltraCalcFunctionNPV
    /// <summary>
    /// NPV. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionNPV : BuiltInFunctionBase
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
            double dCellValue;

            double dSum = 0;
            // The first argument is the rate and all the rest are cash flows, so there are
            // argumentCount - 1 of them. MinArgs of 2 means at least one cash flow.
            CalculationValue[] cellArray = new CalculationValue[argumentCount - 1];
            int counter = 0;
            for (counter = 0; counter < argumentCount - 1; counter++)
            {
                // Popping fills the array in reverse, so cellArray[0] holds the last cash flow and
                // the loop below walks it backwards to restore formula order.
                cellArray[counter] = numberStack.Pop();
            }
            CalculationValue valueRate = numberStack.Pop();

            double dRate;
            if (valueRate.ToDouble(out dRate) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            // dRate holds the growth factor 1 + rate from here on. For example, a rate of 0.1
            // gives 1.1.
            dRate = dRate + 1;

            // Cash-flow discounting starts at exponent 1, so the first value is discounted by one
            // full period. For example, 100 at a rate of 0.1 gives 100 / 1.1 = 90.91.
            int valueCounter = 1;
            for (int c = cellArray.Length; c > 0; c--)
            {
                CalculationValue value = cellArray[c - 1];
                // A range argument adds each of its cells in enumeration order, and each cell
                // takes the next period.
                if (value.IsReference && value.ToReference().IsEnumerable)
                {
                    ICalculationReferenceCollection refs = value.ToReference().References;
                    foreach (ICalculationReference r in refs)
                    {
                        CalculationValue refValue = r.Value;
                        if (refValue.IsError)
                            return new CalculationValue(refValue.ToErrorValue());
                        // Cells that do not convert to a number are skipped and do not use up a
                        // period number. An error value in any cell stops the whole result.
                        if (refValue.ToDouble(out dCellValue))
                            dSum += dCellValue / System.Math.Pow(dRate, valueCounter++);
                    }
                }
                else
                {
                    if (value.IsError)
                        return new CalculationValue(value.ToErrorValue());
                    if (value.ToDouble(out dCellValue))
                        dSum += dCellValue / System.Math.Pow(dRate, valueCounter++);
                }
            }
            return new CalculationValue(dSum);
        }

        /// <summary>
        /// Returns whether the specified by its index parameter can accept IReferenceEnumerable objects, too.
        /// </summary>
        /// <param name="parameterIndex">Index of the parameter.</param>
        /// <returns>True if the parameter can accept IReferenceEnumerable, false if not.</returns>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            //First parameter is a rate. 2 onward are IReferenceEnumerable objects.
            return 1 <= parameterIndex;
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "npv".</value>
        public override string Name
        {
            get { return "npv"; }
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
        /// <value>Equals Int32.MaxValue.</value>
        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties

    }
    #endregion // UltraCalcFunctionNPV
    #region UltraCalcFunctionFV
    /// <summary>
    /// FV. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionFV : BuiltInFunctionBase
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
            #region Get The Extra Args
            int dueDateOption = 0;
            // The arguments are popped from the last one back. The optional type argument exists
            // only when all five arguments are present.
            if (argumentCount == 5) //If the Func is called with all of its params count...
            {
                CalculationValue valueZero = numberStack.Pop();
                if (valueZero.IsError)
                {
                    // The error value is returned as it is, without being rewrapped as a new
                    // CalculationValue.
                    return valueZero;
                }
                else
                    dueDateOption = valueZero.ToInt32();
            }

            double startingValue = 0;
            // The present value is the fourth argument and defaults to 0 when it is omitted.
            if (argumentCount >= 4)//...then the last params should be counted as well.
            {
                CalculationValue valueStarting = numberStack.Pop();
                if (valueStarting.IsError)
                    return new CalculationValue(valueStarting.ToErrorValue());
                if (valueStarting.ToDouble(out startingValue) == false)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }
            #endregion // Get The Extra Args

            #region Get The First Three Args
            // The pops run in reverse order, so the variable named for rate actually gets the last
            // of the first three arguments, and the one named for payment gets the first.
            CalculationValue valueRate = numberStack.Pop();
            CalculationValue valueNPer = numberStack.Pop();
            CalculationValue valuePMT = numberStack.Pop();//Payment

            // The errors are checked with the first formula argument first, so the earliest
            // failing argument is the one reported.
            if (valuePMT.IsError)
                return valuePMT;

            if (valueNPer.IsError)
                return valueNPer;

            if (valueRate.IsError)
                return valueRate;

            double rate, period, payment;

            if ((valueRate.ToDouble(out rate) == false))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            if ((valueNPer.ToDouble(out period) == false))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            if ((valuePMT.ToDouble(out payment) == false))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            #endregion // Get The First Three Args

            #region Calculate

            // The values go into CalculateFV in the order payment, period, rate, which binds them
            // to its rate, period and payment parameters. Combined with the reversed pops above,
            // each value lands in its formula role.
            return new CalculationValue(CalculateFV(payment, period, rate, startingValue, dueDateOption));

            #endregion //Calculate
        }

        /// <summary>
        /// Calculates the Future Value based on the function arguments.
        /// </summary>
        /// <param name="rate">Interest rate.</param>
        /// <param name="period">Number of payment periods.</param>
        /// <param name="payment">Each period's payment value.</param>
        /// <param name="startingValue">Starting value.</param>
        /// <param name="option">Option indicator whether the payments should be made at the beginning or at the end of the period.</param>
        /// <returns>Future value.</returns>
        internal static double CalculateFV(double rate, double period, double payment, double startingValue, int option)
        {
            //FV formula: = -(PMT * (((1 + RATE) ^ NPER - 1)/ RATE) - (type=0? 0: payment) + PV * (1 + RATE) ^ NPER)
            return -1 * (payment * ((Math.Pow(1 + rate, option == (int)(DueDate.EndOfPeriod) ? period : period + 1) - 1) / rate)
                - (option == (int)(DueDate.EndOfPeriod) ? 0 : payment) + startingValue * Math.Pow(1 + rate, period));
        }
        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "fv".</value>
        public override string Name
        {
            get { return "fv"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 3.</value>
        public override int MinArgs
        {
            get { return 3; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 5.</value>
        public override int MaxArgs
        {
            get { return 5; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties

    }
    #endregion // UltraCalcFunctionFV  
    #region UltraCalcFunctionPV
    /// <summary>
    /// PV. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionPV : BuiltInFunctionBase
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
            #region Get The Extra Args
            int falgZero = 0;
            if (argumentCount == 5)
            {
                // The fifth argument is the type. Any nonzero value treats payments as due at the
                // start of each period. Error values are not checked here.
                falgZero = numberStack.Pop().ToInt32();
            }

            double futureValue = 0;
            if (argumentCount >= 4)
            {
                // The fourth argument is the future value and defaults to 0.
                if (numberStack.Pop().ToDouble(out futureValue) == false)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }
            #endregion // Get The Extra Args

            #region Get The First Three Args
            double dPayment;
            double dNPer;
            double dRate;
            // The short-circuit order matters: each Pop happens only if the previous conversion
            // succeeded. The arguments come off in reverse, payment first, then periods, then
            // rate.
            if (numberStack.Pop().ToDouble(out dPayment) == false ||
                    numberStack.Pop().ToDouble(out dNPer) == false ||
                    numberStack.Pop().ToDouble(out dRate) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            #endregion // Get The First Three Args

            #region Calculate

            // For payments at the start of each period, scaling the payment by 1 + rate turns an
            // ordinary annuity into an annuity-due.
            if (falgZero != 0)
                dPayment *= (1 + dRate);

            // A zero rate gives the undiscounted sum of payments and future value. For example, rate
            // 0.1, 2 periods, payment -100 and no future value gives 173.55.
            double result = dRate == 0 ? (dPayment * dNPer + futureValue) * -1 :
                ((dPayment * (1 - Math.Pow((1 + dRate), -dNPer)) / dRate + futureValue / Math.Pow((1 + dRate), dNPer)) * -1);

            #endregion //Calculate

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
        /// <value>Equals "pv".</value>
        public override string Name
        {
            get { return "pv"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 3.</value>
        public override int MinArgs
        {
            get { return 3; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 5.</value>
        public override int MaxArgs
        {
            get { return 5; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties


    }
    #endregion // UltraCalcFunctionPV  
    #region UltraCalcFunctionPmt
    /// <summary>
    /// PMT. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionPmt : BuiltInFunctionBase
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
            #region Get The Extra Args
            int falgZero = 0;
            if (argumentCount == 5)
            {
                // Any type value other than end of period selects start-of-period payments in the
                // branches below.
                falgZero = numberStack.Pop().ToInt32();
            }

            double nFV = 0;
            if (argumentCount >= 4)
            {
                if (numberStack.Pop().ToDouble(out nFV) == false)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }
            #endregion // Get The Extra Args

            #region Get The First Three Args
            double dPV;
            double dNper;

            // Reverse pop order: present value, then periods. The rate is popped last.
            if (numberStack.Pop().ToDouble(out dPV) == false ||
                numberStack.Pop().ToDouble(out dNper) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double dInterest;
            if (numberStack.Pop().ToDouble(out dInterest) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            #endregion // Get The First Three Args

            #region Calculate

            // The future value is turned into a per-period amount only when the rate is nonzero.
            // At a zero rate it is used as it stands in the final fallback.
            if (nFV != 0)
            {
                if (dInterest != 0)
                {
                    // For start-of-period payments, this value is also divided by 1 + rate.
                    nFV = falgZero == (int)(DueDate.EndOfPeriod) ? nFV * dInterest / (1 - Math.Pow(dInterest + 1, dNper)) : nFV * dInterest / (1 - Math.Pow(dInterest + 1, dNper)) / (dInterest + 1);
                }
            }

            if (dInterest != 0)
            {
                //Formula: PMT = -(PV * RATE/(1 - (RATE + 1) ^ -NPER)-FV))
                if (falgZero == (int)(DueDate.EndOfPeriod))
                    return new CalculationValue((dPV * (dInterest / (1 - Math.Pow(dInterest + 1, -dNper))) - nFV) * -1);

                // Start of period: the present value is divided by 1 + rate before the
                // amortisation factor is applied.
                return new CalculationValue((dPV / (1 + dInterest) * (dInterest / (1 - Math.Pow(dInterest + 1, -dNper))) - nFV) * -1);
            }
            //IF(rate = 0, PMT = -(PV + FV)/NPER))
            return new CalculationValue((dPV + nFV) / dNper * -1);

            #endregion //Calculate
        }
        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "pmt".</value>
        public override string Name
        {
            get { return "pmt"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 3.</value>
        public override int MinArgs
        {
            get { return 3; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 5.</value>
        public override int MaxArgs
        {
            get { return 5; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties

    }
    #endregion // UltraCalcFunctionPmt

    #region UltraCalcFunctionNPer
    /// <summary>
    /// NPER. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionNPer : BuiltInFunctionBase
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
            //Due date option (cast 'falgZero' to DueDate): 0=due at the end of period (default), 1=due at the beginning of period
            #region Get The Extra Args
            int falgZero = 0;
            if (argumentCount == 5)
            {
                falgZero = numberStack.Pop().ToInt32();
            }

            double futerValue = 0;
            if (argumentCount >= 4)
            {
                if (numberStack.Pop().ToDouble(out futerValue) == false)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }
            #endregion // Get The Extra Args


            #region Get The First Three Args
            double dPayment;
            if (numberStack.Pop().ToDouble(out dPayment) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double dPresentValue;
            // This value is the payment argument. A zero value is rejected by the later check only
            // when the rate is also zero.
            if (numberStack.Pop().ToDouble(out dPresentValue) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double dInterest;
            if (numberStack.Pop().ToDouble(out dInterest) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            #endregion // Get The First Three Args

            #region Handle Exceptions
            //If interest rate is -100% or less, return an error
            if (dInterest <= -1)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            //Per Excel spec, if rate is zero, and the answer is zero, return an error
            if (dInterest == 0 && dPresentValue == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            #endregion  // Handle Exceptions

            #region Calculate

            // The type integer is cast directly to DueDate, with no check on its range.
            DueDate done = (DueDate)falgZero;
            double result = Financial.NPer(dInterest, dPresentValue, dPayment, futerValue, done);

            #endregion //Calculate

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
        /// <value>Equals "nper".</value>
        public override string Name
        {
            get { return "nper"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 3.</value>
        public override int MinArgs
        {
            get { return 3; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 5.</value>
        public override int MaxArgs
        {
            get { return 5; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties

    }
    #endregion // UltraCalcFunctionNPer

    #region UltraCalcFunctionEven
    /// <summary>
    /// EVEN. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionEven : BuiltInFunctionBase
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
            CalculationValue valueValue = numberStack.Pop();

            if (valueValue.IsError)
                return new CalculationValue(valueValue.ToErrorValue());

            double cVal;

            if (valueValue.ToDouble(out cVal) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double temp = Math.Ceiling(Math.Abs(cVal));
            double retVal = temp + Math.Abs(Math.IEEERemainder(temp, 2));

            if (cVal < 0)
                retVal *= -1;

            return new CalculationValue(retVal);
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "even".</value>
        public override string Name
        {
            get { return "even"; }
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
    #endregion // UltraCalcFunctionEven

    #region UltraCalcFunctionOdd
    /// <summary>
    /// ODD. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionOdd : BuiltInFunctionBase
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
            double d1;
            CalculationValue valueNumber = numberStack.Pop();

            if (valueNumber.IsError)
                return valueNumber;

            if (valueNumber.ToDouble(out d1) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double temp = Math.Ceiling(Math.Abs(d1));
            double retVal = Math.Abs(Math.IEEERemainder(temp, 2));

            if (retVal == 0)
                temp++;

            if (d1 < 0)
                temp *= -1;

            return new CalculationValue(temp);
        }

        #endregion // Protected

        #endregion // Methods

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "odd".</value>
        public override string Name
        {
            get { return "odd"; }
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


    }
    #endregion // UltraCalcFunctionOdd

    #region UltraCalcFunctionPPmt
    /// <summary>
    /// PPMT. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionPPmt : BuiltInFunctionBase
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
            #region Get The Args
            double dueDate = 0;
            double futureValue = 0;
            double dPresentValue;
            double dTotalPeriods;
            double dCurrPeriod;
            double dInterest;
            // Short-circuit evaluation pops the optional type and future value only when they are
            // present, then reads the rest in reverse. A failed conversion stops the popping, so
            // later arguments stay on the stack.
            if ((argumentCount == 6 && numberStack.Pop().ToDouble(out dueDate) == false) ||
                (argumentCount >= 5 && numberStack.Pop().ToDouble(out futureValue) == false) || numberStack.Pop().ToDouble(out dPresentValue) == false
                || numberStack.Pop().ToDouble(out dTotalPeriods) == false || numberStack.Pop().ToDouble(out dCurrPeriod) == false
                || numberStack.Pop().ToDouble(out dInterest) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            #endregion // Get The Args

            #region Exceptions
            // The period must be in the range 1 to the total number of periods, and the total must
            // be positive.
            if (dTotalPeriods <= 0 || dCurrPeriod > dTotalPeriods || dCurrPeriod <= 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            #endregion //// Exception

            #region Calculate

            double result = 0;
            // The type is truncated to an integer before the cast. For example, 1.9 becomes 1.
            DueDate done = (DueDate)(int)dueDate;
            result = Financial.PPmt(dInterest, dCurrPeriod, dTotalPeriods, dPresentValue, futureValue, done);
            return new CalculationValue(result);
            #endregion //Calculate
        }

        #endregion // Protected

        #endregion //Methods

        #region Properties

        #region Public


        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "ppmt".</value>
        public override string Name
        {
            get { return "ppmt"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 4.</value>
        public override int MinArgs
        {
            get { return 4; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 6.</value>
        public override int MaxArgs
        {
            get { return 6; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion //Properties
    }
    #endregion // UltraCalcFunctionPPmt

    #region UltraCalcFunctionIPmt
    /// <summary>
    /// IPMT. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionIPmt : BuiltInFunctionBase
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
            #region Get The Args
            double dueDate = 0;
            double futureValue = 0;
            double dPresentValue;
            double dTotalPeriods;
            double dCurrPeriod;
            double dInterest;
            // This uses the same reverse, short-circuit pop sequence as PPMT. A failed conversion
            // leaves the remaining arguments unpopped.
            if ((argumentCount == 6 && numberStack.Pop().ToDouble(out dueDate) == false) ||
                (argumentCount >= 5 && numberStack.Pop().ToDouble(out futureValue) == false) || numberStack.Pop().ToDouble(out dPresentValue) == false
                || numberStack.Pop().ToDouble(out dTotalPeriods) == false || numberStack.Pop().ToDouble(out dCurrPeriod) == false
                || numberStack.Pop().ToDouble(out dInterest) == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            #endregion // Get The Args

            #region Exceptions
            // The period must be in the range 1 to the total number of periods.
            if (dTotalPeriods <= 0 || dCurrPeriod > dTotalPeriods || dCurrPeriod <= 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            #endregion //// Exception

            #region Calculate

            double result = 0;
            DueDate done = (DueDate)(int)dueDate;
            result = Financial.IPmt(dInterest, dCurrPeriod, dTotalPeriods, dPresentValue, futureValue, done);

            #endregion //Calculate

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
        /// <value>Equals "ipmt".</value>
        public override string Name
        {
            get { return "ipmt"; }
        }

        /// <summary>
        /// Minimum valid number of arguments.
        /// </summary>
        /// <value>Equals 4.</value>
        public override int MinArgs
        {
            get { return 4; }
        }

        /// <summary>
        /// Maximum valid number of arguments.
        /// </summary>
        /// <value>Equals 6.</value>
        public override int MaxArgs
        {
            get { return 6; }
        }

        #endregion // Overrides

        #endregion // Public


        #endregion // Properties

    }
    #endregion // UltraCalcFunctionIPmt
}
