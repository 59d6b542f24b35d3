using System;

namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionStdev : UltraCalcFunctionVar
    {
        // In Excel2007, STDEV is equivalent to STDEV.S;
        // STDEV.S calculates standard deviation based on sample (with boolean parameter of Nums that should be always true for this function).
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // STDEV always uses the sample formula, dividing by n - 1.
            return EvaluateHelper(GetArguments(numberStack, argumentCount, true));
        }

        /// <summary>
        /// Standard deviation is the square root of the variance; for population data with a single
        /// argument the result is 0.
        /// </summary>
        internal static CalculationValue EvaluateHelper(System.Collections.Generic.IList<CalculationValue> args, bool isSamplePopulation = true)
        {
            CalculationValue variance = UltraCalcFunctionVar.EvaluateHelper(args, isSamplePopulation);
            if (variance.IsError)
                return variance;

            // Only for population data is a single value allowed, giving 0; the variance already
            // returned #DIV/0! for a single sample value.
            if (args.Count == 1 && !isSamplePopulation)
                return new CalculationValue(0.0);

            double standardDeviation;
            if (!variance.ToDouble(out standardDeviation))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            return new CalculationValue(System.Math.Sqrt(standardDeviation));
        }

        /// <summary>
        /// Indicates that every parameter may be enumerable
        /// </summary>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "stdev"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionVar : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluate the function using an already popped argument count.
        /// </summary>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            return CalculateVariance(numberStack, argumentCount);
        }

        /// <summary>
        /// Indicates that every parameter may be enumerable
        /// </summary>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        /// <summary>
        /// Calculates variance
        /// </summary>        
        protected CalculationValue CalculateVariance(CalculationNumberStack numberStack, int argumentCount)
        {
            return EvaluateHelper(GetArguments(numberStack, argumentCount, true));
        }

        /// <summary>
        /// Two passes: the first finds the mean and rejects errors, the second sums squared
        /// deviations. Null entries are skipped and not counted; any non-numeric entry gives #NUM!.
        /// </summary>
        internal static CalculationValue EvaluateHelper(System.Collections.Generic.IList<CalculationValue> args, bool isSamplePopulation = true)
        {            
            // The mean is calculated first.
            double mean = 0.0;
            int included = 0;

            foreach (CalculationValue value in args)
            {                
                if (value != null)
                {
                    if (value.IsError) // if any error found, return the error.
                        return new CalculationValue(value.ToErrorValue());

                    double dblValue;
                    if (value.ToDouble(out dblValue))
                    {
                        mean += dblValue;
                        included++;
                    }
                    else
                        return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                }
            }

            // No numeric values at all gives #NUM!, and one value gives #DIV/0! for a sample (n -
            // 1 is zero) or 0 for a population.
            if (included == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            if (included == 1)
            {

                if (isSamplePopulation)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));
                else
                    return new CalculationValue(0.0);
            }

            // Calculate mean.
            mean /= included;

            // Calculate Variance.
            double var = 0.0;
            foreach (CalculationValue value in args)
            {

                if (value != null)
                {
                    if (value.IsError) // if any error found, return the error.
                        return new CalculationValue(value.ToErrorValue());

                    double dblvalue;
                    if (value.ToDouble(out dblvalue))
                    {
                        double number = dblvalue - mean;
                        var += number * number;
                    }
                    else
                        return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                }
            }

            // Sample variance divides by n - 1, population by n; e.g. 2, 4, 6 has mean 4 and
            // squared sum 8, giving 4 as a sample and 2.67 as a population.
            if (isSamplePopulation)
                included = included - 1;

            return new CalculationValue((var / included));
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "var"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }
    }
}
namespace Synetors.Calculations.Engine
{

    internal class UltraCalcFunctionMedian : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            System.Collections.Generic.List<double> argList = new System.Collections.Generic.List<double>();

            // On failure the helper leaves an error value on the stack, which is popped and
            // returned as the result.
            if (!PopArrayList(numberStack, argumentCount, argList, true, true))
                return numberStack.Pop();

            // sort ascending
            argList.Sort();

            // This return a #NUM! error when there are no arguments or
            // the args are not numeric in nature.
            if (argList.Count == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));


            double result;
            // For an odd count this index is the middle element; for an even count it is the upper
            // of the two middle elements, and the pair is averaged; e.g. 1, 3, 5, 7 gives (3 + 5)
            // / 2 = 4.
            int ArgListResultCnt = argList.Count / 2;
            if (argList.Count % 2 == 1)   // odd count
                result = argList[ArgListResultCnt];
            else                        // even count
                result = (argList[ArgListResultCnt - 1] + argList[ArgListResultCnt]) / 2.0;

            return new CalculationValue(result);
        }

        /// <summary>
        /// Indicates that every parameter may be enumerable
        /// </summary>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "median"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionTime : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // Arguments are popped in reverse order, so second comes off the stack first.
            CalculationValue vSecond = numberStack.Pop(); // second value
            CalculationValue vMinute = numberStack.Pop(); // minute value
            CalculationValue vHour = numberStack.Pop(); // hour value

            // Errors are checked hour first so the leftmost erroneous argument is the one
            // reported.
            if (vHour.IsError)
                return vHour;
            if (vMinute.IsError)
                return vMinute;
            if (vSecond.IsError)
                return vSecond;

            int second = vSecond.ToInt32();
            int minute = vMinute.ToInt32();
            int hour = vHour.ToInt32();

            // limitation of DateTime.Ticks 
            // validate parameters for range and negative values
            int maxShortValue = 32767;

            // Each part is limited to 0..32767 and any out-of-range part gives #NUM!.
            if ((second < 0) || (minute < 0) || (hour < 0) ||
                (maxShortValue < second) || (maxShortValue < minute) || (maxShortValue < hour))
                 return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));


            // Seconds carry into minutes and minutes into hours; e.g. 0 h, 0 m, 3725 s becomes 1
            // h, 2 m, 5 s.
            minute = minute + (second / 60);
            second = second % 60;

            hour = hour + (minute / 60);
            minute = minute % 60;

            // Only the time of day is kept, so 25 hours becomes 1 hour and the result never
            // exceeds one day.
            hour = hour % 24;

            DateTime time = new DateTime(1, 1, 1, hour, minute, second);
            // The result is the tick count of that time on 0001-01-01, i.e. a duration since
            // midnight, not a date.
            return new CalculationValue(time.Ticks);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "time"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionTimeValue : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue value = numberStack.Pop();

            if (value.IsError)
                return value;

            // Only the time-of-day part survives; the date is replaced by 0001-01-01 so the result
            // carries ticks since midnight.
            DateTime dt = value.ToDateTime();
            TimeSpan time = dt.TimeOfDay;

            return new CalculationValue(new DateTime(time.Ticks));
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "timevalue"; }
        }


        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionNow : BuiltInFunctionBase
    {
        #region "Overridden"
        /// <summary>
        /// Always dirty so the value is recalculated on every pass instead of being cached.
        /// </summary>
        public override bool IsAlwaysDirty
        {
            get
            {
                return true;
            }
        }

        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            return new CalculationValue(DateTime.Now);
        }

        public override string Name
        {
            get { return "now"; }
        }

        public override int MinArgs
        {
            get { return 0; }
        }

        public override int MaxArgs
        {
            get { return 0; }
        }
        #endregion
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionSecond : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue value = numberStack.Pop();

            if (value.IsError)
                return new CalculationValue(value.ToErrorValue());

            // Excel 2007, Get the seconds, if 0 is inline the date/time serial number.
            double doubleDateTime;
            // A null argument or a serial number of exactly 0 gives 0 without converting to a
            // DateTime.
            if (value.IsNull || (value.ToDouble(out doubleDateTime) && doubleDateTime == 0))
                return new CalculationValue(0);

            DateTime datetime = value.ToDateTime();
            return new CalculationValue(datetime.Second);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "second"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionMinute : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {

            CalculationValue value = numberStack.Pop();

            if (value.IsError)
                return new CalculationValue(value.ToErrorValue());

            // Excel 2007, Get the minutes, if 0 is inline the date/time serial number.
            double doubleDateTime;
            if (value.IsNull || (value.ToDouble(out doubleDateTime) && doubleDateTime == 0))
                return new CalculationValue(0);

            DateTime datetime = value.ToDateTime();
            return new CalculationValue(datetime.Minute);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "minute"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionHour : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue value = numberStack.Pop();

            if (value.IsError)
                return new CalculationValue(value.ToErrorValue());

            // Excel 2007, Get the hours, if 0 is inline the date/time serial number.
            double doubleDateTime;          
            if ( value.IsNull  ||  ( value.ToDouble (out doubleDateTime) && doubleDateTime == 0 ) )
                return new CalculationValue(0);

            DateTime datetime = value.ToDateTime();
            return new CalculationValue(datetime.Hour);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "hour"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionYear : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue value = numberStack.Pop();

            if (value.IsError)
                return new CalculationValue(value.ToErrorValue());

            // Excel 2007,  if 0 is inline the date/time serial number, it returns 1900.
            double doubleDateTime;          
            // A null or zero serial number maps to year 1900, the base year of the date serial
            // system.
            if ( value.IsNull  ||  ( value.ToDouble (out doubleDateTime) && doubleDateTime == 0 ) )
                return new CalculationValue(1900);            

            DateTime dt = value.ToDateTime();            
            return new CalculationValue(dt.Year);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "year"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionMonth : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue value = numberStack.Pop();

            if (value.IsError)
                return new CalculationValue(value.ToErrorValue());

            // Excel 2007,  if 0 is inline the date/time serial number, it returns 1.
            double doubleDateTime;
            // A null or zero serial number maps to month 1.
            if ( value.IsNull  ||  ( value.ToDouble (out doubleDateTime) && doubleDateTime == 0 ) )
                return new CalculationValue(1);                 

            DateTime dt = value.ToDateTime();
            return new CalculationValue(dt.Month);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "month"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionDay : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue value = numberStack.Pop();

            if (value.IsError)
                return new CalculationValue(value.ToErrorValue());

            // Excel 2007,  if 0 is inline the date/time serial number, it returns 0.
            double doubleDateTime;
            // A null or zero serial number gives day 0 rather than a real calendar day.
            if (value.IsNull || (value.ToDouble(out doubleDateTime) && doubleDateTime == 0))
                return new CalculationValue(0);

            // An empty string gives #VALUE! before any date conversion is tried.
            if (value.IsString && string.IsNullOrEmpty(value.ToString()))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            DateTime dt = value.ToDateTime();
            return new CalculationValue(dt.Day);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "day"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionDays360 : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            bool method = false;
            // The optional method flag is popped first because it sits on top of the stack; when
            // it is absent the US method (false) is used.
            if (argumentCount > 2)
            {
                if (numberStack.Peek().IsError)
                    return new CalculationValue(numberStack.Pop().ToErrorValue());
                method = numberStack.Pop().ToBoolean();
            }

            System.DateTime endDate = numberStack.Pop().ToDateTime();
            System.DateTime startDate = numberStack.Pop().ToDateTime();

            return EvaluateHelper(startDate, endDate, method);
        }

        internal static CalculationValue EvaluateHelper(System.DateTime startDate, System.DateTime endDate, bool method)
        {
            // US (NASD) and European 30/360 both treat a start day of 31 as 30 before comparing
            // dates.
            if (startDate.Day == 31)
                startDate = new System.DateTime(startDate.Year, startDate.Month, 30);
            if (endDate.Day == 31)
            {
                // With the US method, an end day of 31 moves to the 1st of the next month
                // (December rolls into January of the next year) only when the start day is before
                // 30; otherwise it becomes the 30th.
                if (!method)
                {
                    if (startDate.Day < 30)
                    {
                        endDate = new System.DateTime(endDate.Month < 12 ? endDate.Year : endDate.Year + 1,
                                                        endDate.Month < 12 ? endDate.Month + 1 : 1, 1);

                    }
                    else
                        endDate = new System.DateTime(endDate.Year, endDate.Month, 30);
                }
                else
                    endDate = new System.DateTime(endDate.Year, endDate.Month, 30);
            }

            // Every month counts as 30 days and every year as 360; e.g. 2024-01-30 to 2024-03-01
            // gives (2024*360+3*30+1) - (2024*360+1*30+30) = 31.
            return new CalculationValue(
                endDate.Year * 360 + endDate.Month * 30 + endDate.Day -
                (startDate.Year * 360 + startDate.Month * 30 + startDate.Day));
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "days360"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionDate : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue vDay = numberStack.Pop(); // day value
            CalculationValue vMonth = numberStack.Pop(); // month value
            CalculationValue vYear = numberStack.Pop(); // year value

            if (vYear.IsError)
                return vYear;

            double dblYear;
            if (!vYear.ToDouble(out dblYear))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            if (vMonth.IsError)
                return vMonth;

            double dblMonth;
            if (!vMonth.ToDouble(out dblMonth))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            if (vDay.IsError)
                return vDay;

            double dblDay;
            if (!vDay.ToDouble(out dblDay))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            int year = (int)System.Math.Floor(dblYear);
            int month = (int)System.Math.Floor(dblMonth);
            int day = (int)System.Math.Floor(dblDay);

            // Years below 1900 are read as offsets from 1900, so 99 means 1999 and 0 means 1900; a
            // value still below 1900 after this is rejected further down.
            if (year < 1900)
                year = year + 1900;

            // Rolls month and day overflow forward into later months and years until the day fits
            // its month; e.g. year 2023, month 14, day 31 becomes February 2024, then day 31 - 29
            // = 2 in March, giving 2024-03-02.
            while (true)
            {
                // Months are folded into years with floor division, so months above 12 move
                // forward and a month of zero or less moves back into earlier years.
                int delta = month - 1;
                int i = delta >= 0 ? delta / 12 : (delta - 11) / 12;
                if (i != 0)
                {
                    year += i;
                    month = delta - i * 12 + 1;
                }

                // Checked inside the loop because DateTime.DaysInMonth throws for years below 1 or
                // past 9999, and month overflow can push the year there before the check after the loop.
                if (year < 1 || 10000 <= year)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

                int daysInMonth = System.DateTime.DaysInMonth(year, month);
                // Day values of zero or less step back one month and add that month's length,
                // so day 0 becomes the last day of the previous month.
                if (day < 1)
                {
                    year -= month == 1 ? 1 : 0;
                    month = month == 1 ? 12 : month - 1;
                    if (year < 1)
                        return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                    day += System.DateTime.DaysInMonth(year, month);
                    continue;
                }
                if (day <= daysInMonth)
                    break;

                day -= daysInMonth;
                month++;
            }

            if (year < 1900)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            if (10000 <= year)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            return new CalculationValue(new DateTime(year, month, day));
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "date"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionDDB : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // When the optional factor is omitted it defaults to 2, the double-declining rate; it
            // is popped first because it is last in the argument list.
            CalculationValue vFactor = argumentCount > 4 ? numberStack.Pop() : new CalculationValue(2.0);
            CalculationValue vPeriod = numberStack.Pop();
            CalculationValue vLife = numberStack.Pop();
            CalculationValue vSalvage = numberStack.Pop();
            CalculationValue vCost = numberStack.Pop();
            if (vFactor.IsNull || vPeriod.IsNull || vLife.IsNull || vSalvage.IsNull || vCost.IsNull)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double factor;
            double period;
            double life;
            double salvage;
            double cost;

            if (!vFactor.ToDouble(out factor) || !vPeriod.ToDouble(out period) || !vLife.ToDouble(out life) ||
                !vSalvage.ToDouble(out salvage) || !vCost.ToDouble(out cost))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // Book value at the start of the requested period: cost reduced by the rate
            // factor/life for each earlier period; e.g. cost 1000, life 5, factor 2, period 2
            // gives 1000 * 0.6 = 600.
            double depreciationPeriod = cost * System.Math.Pow(1 - factor / life, period - 1);
            // This period's depreciation is the book value times factor/life; with the numbers
            // above, 600 - 360 = 240.
            double result = depreciationPeriod - depreciationPeriod * (1 - factor / life);
            // When this period would drop the book value below salvage, only the amount down to
            // salvage is taken, and nothing once the book value is already at or below it.
            if (salvage > depreciationPeriod - result)
            {
                if (depreciationPeriod - salvage > 0)
                    result = depreciationPeriod - salvage;
                else
                    result = 0;
            }

            return new CalculationValue(result);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "ddb"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 5; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionDB : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The optional month argument defaults to 12 and is popped first since it is last in
            // the argument list.
            int month = 12;
            if (argumentCount > 4)
                month = numberStack.Pop().ToInt32();

            int period = numberStack.Pop().ToInt32();
            if (period <= 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double life;
            if (!numberStack.Pop().ToDouble(out life) || life <= 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double salvage;
            double cost;
            if (!numberStack.Pop().ToDouble(out salvage) || !numberStack.Pop().ToDouble(out cost))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            // The fixed rate is rounded to three decimals; e.g. cost 1000, salvage 100, life 10
            // gives 1 - 0.1^0.1 = 0.206.
            double depreciationRate = System.Math.Round(1 - System.Math.Pow(salvage / cost, 1 / life), 3);

            // Periods up to life + 1 are allowed because a first year shorter than 12 months
            // pushes its remainder into one extra period; that extra period is refused when the
            // first year is a full 12 months.
            if (period > life + 1)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            if (period == life + 1 && month == 12)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double depreciation_period = 0;
            double  valueCarriedForward = 0;
            double currentValue = cost;

            // Each period depreciates the remaining value; the first is prorated by month/12 and
            // the extra final period by (12 - month)/12. Only the last period's amount is
            // returned.
            for(int i = 1; i <= period; i++)
            {
                if (i == 1)
                    depreciation_period = currentValue * depreciationRate * (month / 12.0);
                else if (i == life + 1 && month < 12)
                    depreciation_period = currentValue * depreciationRate * (12 - month) / 12;
                else
                    depreciation_period = currentValue * depreciationRate;
                valueCarriedForward = valueCarriedForward + depreciation_period;
                currentValue = currentValue - depreciation_period;
            }
            return new CalculationValue(depreciation_period);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "db"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 5; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionSLN : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            double life;
            if ( !numberStack.Pop().ToDouble (out life) )
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            // Only a zero life is rejected, so negative lives give a negative result.
            if (life == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));

            double salvage, cost;
            if ( !numberStack.Pop().ToDouble (out salvage) || !numberStack.Pop().ToDouble (out cost) )
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            return new CalculationValue((cost - salvage) / life);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "sln"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionSYD : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // Period is validated positive, but periods beyond life are not rejected and give zero
            // or negative results.
            int period = numberStack.Pop().ToInt32();
            if (period <= 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            int life = numberStack.Pop().ToInt32();
            if (life <= 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double salvage, cost;            
            if (!numberStack.Pop().ToDouble(out salvage) || !numberStack.Pop().ToDouble(out cost))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            // Sum-of-years'-digits: the remaining years over 1 + 2 + ... + life; e.g. cost 1000,
            // salvage 100, life 3, period 1 gives 900 * 3 * 2 / 12 = 450.
            return new CalculationValue(((cost - salvage) * (life - period + 1) * 2) / (life * (life + 1)));
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "syd"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 4; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionIntRate : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            double basis = 0;
            // Basis is optional and defaults to 0 (US 30/360); it is popped first because it is
            // the last argument.
            if (argumentCount > 4)
            {
                double tmp;
                if (!numberStack.Pop().ToDouble(out tmp))
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                basis = tmp;
            }
            
            if (basis < 0 || basis > 4)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double redemption, investment;
            if (!numberStack.Pop().ToDouble (out redemption) || !numberStack.Pop().ToDouble (out investment) )
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            if ( redemption <= 0 || investment <= 0 )
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            System.DateTime maturity = numberStack.Pop().ToDateTime();
            System.DateTime settlement = numberStack.Pop().ToDateTime();

            // The settlement date must fall before maturity, which also keeps the day count used
            // as a divisor below positive.
            if (settlement >= maturity)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double days;
            // Basis 0 and 4 count days by 30/360 (4 uses the European method) in a 360-day year;
            // the other bases count actual days between the dates.
            if (basis == 0 || basis == 4)
            {
                if (!UltraCalcFunctionDays360.EvaluateHelper(settlement, maturity, basis == 4 ? true : false).ToDouble(out days))
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
                basis = 360;
            }
            else
            {
                if (basis == 1)
                    basis = 365.2422;
                else if (basis == 2)
                    basis = 360;
                else
                    basis = 365;

                days = (maturity - settlement).Days;
            }

            // Simple annualised gain; e.g. investment 1000, redemption 1050 over 180 days on a
            // 360-day year gives 0.05 * 2 = 0.10.
            double discRate = (redemption - investment) / investment * (basis / days);
            return new CalculationValue(discRate);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "intrate"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 5; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionDateValue : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue value = numberStack.Pop();

            DateTime dateTime;

            // Always build from the stashed culture since this is the culture of the data source and formula,
            // not of the viewing computer
            if (false == value.ToDateTimeHelper(value.Culture, out dateTime, true, false))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            
            return new CalculationValue(dateTime);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "datevalue"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionLen : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue value = numberStack.Pop();

            if (value.IsError)
                return new CalculationValue(value.ToErrorValue());

            // Non-text values are measured by the length of their string form.
            return new CalculationValue(value.ToString().Length);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "len"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Converts a string to its numeric equivalent
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Converts a string to its numeric equivalent. This will attempt to parse the string, respecting formatting specific to CurrencyDecimalSeparator, 
    /// CurrencyGroupSeparator (and other group separators?),  and the normal system decimal and thousands separators. It will also ignore any currency symbols 
    /// as detailed in the Unicode standard for currency symbols, and applied to the currency symbols provided for .NET. The symbols are $ and Euro, Pound, 
    /// Yen etc.
    /// </para>
    /// </remarks>
    internal class UltraCalcFunctionValue : BuiltInFunctionBase
    {
        /// <summary>
        /// Characters stripped from both ends of the text before numeric parsing.
        /// </summary>
        private static readonly char[] CurrencySymbols = new char[]{ 
																	   '\x0024', // currency-symbol-dollar
																	   '\x0080', // (C1 control character)
																	   '\u00A3', // currency-symbol-pound
																	   '\u00A4', // currency-symbol-currency
																	   '\u00A5', // currency-symbol-yen
																	   '\x09f2', // currency-symbol-rupee-indian
																	   '\x09f3', // currency-symbol-rupee-indian-digit
																	   '\x0e3f', // currency-symbol-baht
																	   '\x17db', // currency-symbol-riel
																	   '\x20a0', // currency-symbol-euro-old
																	   '\x20a1', // currency-symbol-colon
																	   '\x20a2', // currency-symbol-cruzeiro
																	   '\x20a3', // currency-symbol-french-franc
																	   '\x20a4', // currency-symbol-lira
																	   '\x20a6', // currency-symbol-naira
																	   '\x20a7', // currency-symbol-peseta
																	   '\x20a8', // currency-symbol-rupee
																	   '\x20a9', // currency-symbol-won
																	   '\x20aa', // currency-symbol-shekel
																	   '\x20ab', // currency-symbol-dong
																	   '\x20ac', // currency-symbol-euro
																	   '\x20ad', // currency-symbol-kip
																	   '\x20ae', // currency-symbol-tugrik
																	   '\x20af', // currency-symbol-drachma
																	   '\xfdfc', // currency-symbol-rial
																	   '\xfe69', // currency-symbol-dollar (small)
																	   '\xff04', // currency-symbol-dollar (full-width)
																	   '\xffe1', // currency-symbol-pound-fw
																	   '\xffe5', // currency-symbol-yen-fw
																	   '\xffe6'};  // currency-symbol-won-fw

        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue value = numberStack.Pop();

            if (value.IsError)
                return new CalculationValue(value.ToErrorValue());

            bool bTryParsed = false;
            double result = 0;
            if (value.Value is string)
            {
                string val = ((string)value.Value).Trim();

                // if ends with Danish currency symbol
                if (val.EndsWith("kr"))
                    val = val.Substring(0, val.Length - 2);

                // if starts with Brazilian or Peru currency symbols
                else if (val.StartsWith("R$") || val.StartsWith("S/"))
                    val = val.Substring(2, val.Length - 2);

                // Trim any other currency symbols
                else
                    val = val.Trim(CurrencySymbols);

                // Try parsing according to the numeric format of the active culture

                bTryParsed = MathUtilities.DoubleTryParse(val, numberStack.Culture, out result);
            }

            // If culture-aware text parsing fails, or the value is not a string, the engine's own
            // numeric conversion is tried before reporting #NUM!.
            if (!bTryParsed)
                // Convert to double
                bTryParsed = value.ToDouble(out result);

            // If we didn't convert to double, error
            if (!bTryParsed)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));


            return new CalculationValue(result);
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "value"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionFind : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            int index = 0;

            // 3rd argument
            if (argumentCount > 2)
            {
                // Arguments sit on the stack in reverse, so the optional third argument is popped
                // first and an error in it is returned before the other arguments are examined.
                if (numberStack.Peek().IsError)
                    return new CalculationValue(numberStack.Pop().ToErrorValue());

                // The user's start position is one-based; it is shifted to the zero-based index
                // that String.IndexOf expects, so 1 becomes 0.
                index = numberStack.Pop().ToInt32() - 1;
                // Return error if 3rd arg is negative
                if (index < 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            // 2nd argument
            if (numberStack.Peek().IsError)
                return new CalculationValue(numberStack.Pop().ToErrorValue());
            string strWithinText = numberStack.Pop().ToString();

            // A start index past the last character gives #VALUE! even when the search text is
            // empty, so FIND("", "abc", 5) fails while FIND("", "abc", 3) returns 1.
            if (index > strWithinText.Length - 1)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

           
            // 1st argument
            if (numberStack.Peek().IsError)
                return new CalculationValue(numberStack.Pop().ToErrorValue());
            int indexOf = -1;
            string strFindText = numberStack.Pop().ToString();

            // An empty search text always reports position 1, whatever start index was given.
            if (strFindText.Length == 0)
                indexOf = 1;
            else
                indexOf = strWithinText.IndexOf(strFindText, index);

            if (indexOf != -1)
                return new CalculationValue(indexOf + 1);

            // Nothing found
            return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "find"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionTrim : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue value = numberStack.Pop();

            if (value.IsError)
                return new CalculationValue(value.ToErrorValue());

            // trim leading and trailing space
            string trimmedInput = value.ToString().Trim();

            System.Text.StringBuilder result = new System.Text.StringBuilder(trimmedInput.Length);

            bool inSpaceChars = false;
            // Runs of whitespace inside the text shrink to their first character, so "a \t b"
            // becomes "a " followed by "b"; leading and trailing whitespace was already removed.
            for (int i = 0; i < trimmedInput.Length; i++)
            {
                char c = trimmedInput[i];

                bool currentCharIsWhiteSpace = char.IsWhiteSpace(c);

                // Find out if space sequence is in progress & current char is a space
                if (inSpaceChars && currentCharIsWhiteSpace)
                {
                    // Do not consider character for the string building
                    // since it's ( last char ) was a space & current char is also a space
                    // making it a sequence
                }
                else
                    // consider char for string building
                    result.Append(c);

                // set inSpace character stat to the current char status
                inSpaceChars = currentCharIsWhiteSpace;
            }

            return new CalculationValue(result.ToString());
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "trim"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
namespace Synetors.Calculations.Engine
{

    internal class UltraCalcFunctionReplace : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue vNewText = numberStack.Pop();
            CalculationValue vCount = numberStack.Pop();
            CalculationValue vPosition = numberStack.Pop();
            CalculationValue vOldText = numberStack.Pop();

            if (vOldText.IsError)
                return vOldText;
            if (vPosition.IsError)
                return vPosition;
            if (vCount.IsError)
                return vCount;
            if (vNewText.IsError)
                return vNewText;

            string newText = vNewText.ToString();
            int count = vCount.ToInt32();
            int position = vPosition.ToInt32() - 1;  // 1st char is position is 1 for user, 0 for system
            string oldText = vOldText.ToString();

            // Position equal to the text length is allowed so new text can be appended; e.g.
            // REPLACE("abc", 4, 0, "d") gives "abcd".
            if (position < 0 || position > oldText.Length)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            if (count < 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // A count that runs past the end is clamped so the second Substring starts exactly at
            // the end and yields an empty tail; e.g. "abc" at position 2 with count 10 becomes
            // count 2 and replaces "bc".
            if (count > oldText.Length - position)
                count = oldText.Length - position;  // set it to max count

            return new CalculationValue(oldText.Substring(0, position) + newText +
                    oldText.Substring(position + count));
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "replace"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 4; }
        }
    }
}
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionMid : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            int numChars = 0;

            // Arguments come off the stack last-first, so the character count is read before the
            // start position; when absent, numChars stays 0 and the result is empty.
            if (argumentCount > 2)
            {
                CalculationValue vNumChars = numberStack.Pop();

                if (vNumChars.IsError)
                    return new CalculationValue(vNumChars.ToErrorValue());

                numChars = vNumChars.ToInt32();
                if (numChars < 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            int start = 1;
            // The start position is one-based and defaults to 1 when only the text is given.
            if (argumentCount > 1)
            {
                CalculationValue vStartPos = numberStack.Pop();

                if (vStartPos.IsError)
                    return new CalculationValue(vStartPos.ToErrorValue());

                start = vStartPos.ToInt32();
                if (start < 1)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            CalculationValue vText = numberStack.Pop();

            if (vText.IsError)
                return new CalculationValue(vText.ToErrorValue());

            string text = vText.ToString();

            if (start > text.Length)
                return new CalculationValue(string.Empty);
            // When the requested span runs past the end, the rest of the text is returned instead
            // of failing; e.g. "abcdef" from 4 for 10 gives "def". Start beyond the length
            // (checked above) yields an empty string rather than an error.
            if (start + numChars - 1 > text.Length)
                return new CalculationValue(text.Substring(start - 1));

            return new CalculationValue(text.Substring(start - 1, numChars));
        }

        /// <summary>
        /// Name of display string to show users to list and explain all functions.
        /// </summary>
        public override string Name
        {
            get { return "mid"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }
    }
}
