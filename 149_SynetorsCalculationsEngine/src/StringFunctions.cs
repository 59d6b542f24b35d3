using System;
using System.Text;
using Synetors.Collections;

namespace Synetors.Calculations.Engine
{
    #region UltraCalcFunctionLower
    /// <summary>
    /// LOWER. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionLower : BuiltInFunctionBase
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
            CalculationValue valueToTransform = numberStack.Pop();

            if (valueToTransform.IsError)
                return valueToTransform;

            // ToLower uses the current culture, not the engine culture.
            return new CalculationValue(valueToTransform.ToString().ToLower());
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "lower".</value>
        public override string Name
        {
            get { return "lower"; }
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



    #endregion // UltraCalcFunctionLower

    #region UltraCalcFunctionUpper
    /// <summary>
    /// UPPER. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionUpper : BuiltInFunctionBase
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
            CalculationValue valueToTransform = numberStack.Pop();

            if (valueToTransform.IsError)
                return valueToTransform;

            // ToUpper uses the current culture, not the engine culture.
            return new CalculationValue(valueToTransform.ToString().ToUpper());
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "upper".</value>
        public override string Name
        {
            get { return "upper"; }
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
    #endregion // UltraCalcFunctionUpper

    #region UltraCalcFunctionLeft
    /// <summary>
    /// LEFT. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionLeft : BuiltInFunctionBase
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
            // With one argument, only the first character is returned.
            int howMany = 1;

            if (1 < argumentCount)
            {
                CalculationValue howManyValue = numberStack.Pop();

                if (howManyValue.IsError)
                    return new CalculationValue(howManyValue.ToErrorValue());

                // The count is converted with ToInt32, and a negative count is rejected. A count
                // of 0 gives an empty string.
                howMany = howManyValue.ToInt32();

                if (howMany < 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            CalculationValue valueToExtract = numberStack.Pop();

            if (valueToExtract.IsError)
                return new CalculationValue(valueToExtract.ToErrorValue());

            string valueToExtractString = valueToExtract.ToString();

            // The count is clamped to the length, so asking for more characters than exist returns
            // the whole string.
            string result = valueToExtractString.Substring(0, howMany > valueToExtractString.Length ? valueToExtractString.Length : howMany);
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
        /// <value>Equals "left".</value>
        public override string Name
        {
            get { return "left"; }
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
    #endregion // UltraCalcFunctionLeft

    #region UltraCalcFunctionRight
    /// <summary>
    /// RIGHT. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionRight : BuiltInFunctionBase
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
            int howMany = 1;

            if (1 < argumentCount)
            {
                CalculationValue valueHowMany = numberStack.Pop();

                if (valueHowMany.IsError)
                    return new CalculationValue(valueHowMany.ToErrorValue());

                howMany = valueHowMany.ToInt32();

                if (howMany < 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            // This repeats the check made inside the block above. With the default of 1 it can
            // never be true.
            if (howMany < 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            CalculationValue valueToExtract = numberStack.Pop();

            if (valueToExtract.IsError)
                return new CalculationValue(valueToExtract.ToErrorValue());

            string strVal = valueToExtract.ToString();

            // When the count exceeds the length, the whole string is returned. For example, "abc"
            // with a count of 5 gives "abc".
            string result = strVal.Substring(howMany > strVal.Length ? 0 : strVal.Length - howMany);
            return new CalculationValue(result);
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of hte function.
        /// </summary>
        /// <value>Equals "right".</value>
        public override string Name
        {
            get { return "right"; }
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
    #endregion // UltraCalcFunctionRight

    #region UltraCalcFunctionMid
    /// <summary>
    /// MID. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionMid : BuiltInFunctionBase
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
            // With fewer than three arguments the length defaults to 0, so the result is an empty
            // string.
            int howMany = 0;
            if (2 < argumentCount)
            {
                CalculationValue value = numberStack.Pop();
                if (value.IsError)
                    return new CalculationValue(value.ToErrorValue());

                howMany = value.ToInt32();

                if (howMany < 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            int startAt = 1;

            // The start is 1-based and defaults to 1. It is popped after the length because the
            // length was pushed last.
            if (1 < argumentCount)
            {
                CalculationValue valueStart = numberStack.Pop();

                if (valueStart.IsError)
                    return new CalculationValue(valueStart.ToErrorValue());

                startAt = valueStart.ToInt32();

                if (startAt < 1)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            CalculationValue valueToExtract = numberStack.Pop();

            if (valueToExtract.IsError)
                return new CalculationValue(valueToExtract.ToErrorValue());

            string result = valueToExtract.ToString();

            // A start past the end gives an empty string, not an error.
            if (startAt > result.Length)
                return new CalculationValue(string.Empty);

            // A span running past the end is cut off at the end of the string. For example,
            // "abcde" starting at 4 for 10 characters gives "de".
            if (startAt + howMany - 1 > result.Length)
                return new CalculationValue(result.Substring(startAt - 1));

            return new CalculationValue(result.Substring(startAt - 1, howMany));
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "mid".</value>
        public override string Name
        {
            get { return "mid"; }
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
        /// <value>Equals 3.</value>
        public override int MaxArgs
        {
            get { return 3; }
        }

        #endregion // Overrides

        #endregion // Public
        #endregion // Properties

    }
    #endregion // UltraCalcFunctionMid

    #region UltraCalcFunctionTrim
    /// <summary>
    /// TRIM. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionTrim : BuiltInFunctionBase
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
            CalculationValue valueToTrim = numberStack.Pop();

            if (valueToTrim.IsError)
                return new CalculationValue(valueToTrim.ToErrorValue());

            // Outer whitespace is removed first, so the loop only has to collapse the inner runs.
            string ret = valueToTrim.ToString().Trim();

            StringBuilder sb = new StringBuilder(ret.Length);
            bool lastCharWasWhitespace = false;
            for (int i = 0; i < ret.Length; i++)
            {
                char currentChar = ret[i];
                bool currentCharIsWhitespace = char.IsWhiteSpace(currentChar);
                // The first whitespace character of each run is kept exactly as it is, so a tab
                // stays a tab and is not turned into a space. For example, "a  \t b" gives "a b".
                if (false == lastCharWasWhitespace || false == currentCharIsWhitespace)
                {
                    sb.Append(currentChar);
                }
                lastCharWasWhitespace = currentCharIsWhitespace;
            }

            return new CalculationValue(sb.ToString());
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "trim".</value>
        public override string Name
        {
            get { return "trim"; }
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
    #endregion // UltraCalcFunctionTrim

    #region UltraCalcFunctionLen
    /// <summary>
    /// LEN. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionLen : BuiltInFunctionBase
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
            CalculationValue valueOfString = numberStack.Pop();
            if (valueOfString.IsError)
                return new CalculationValue(valueOfString.ToErrorValue());

            return new CalculationValue(valueOfString.ToString().Length);
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "len".</value>
        public override string Name
        {
            get { return "len"; }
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
    #endregion // UltraCalcFunctionLen

    #region UltraCalcFunctionValue
    /// <summary>
    /// VALUE. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionValue : BuiltInFunctionBase
    {
        /// <summary>
        /// These characters are removed only from the two ends of the text, not from its middle.
        /// </summary>
        static readonly char[] CurrencySymbols = new char[]
        {
          '$','\x0080', '£', '¤', '¥', '\x09f2', '\x09f3', '฿', '៛', '₠', '₡', '₢', '₣', '₤', '₦', '₧', '₨', '₩', '₪', '₫', '€', '₭', '₮', '₯', '﷼', '﹩', '＄', '￡', '￥', '￦'
        };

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

            double dVal = 0;

            bool bRetVal = false;

            string sValue = valueValue.Value as string;
            if (null != sValue)
            {
                sValue = sValue.Trim();
                // Only one kind of currency marker is removed: a "kr" suffix, then the
                // two-character prefixes, then single symbols. A text that has both a "kr" suffix
                // and a leading symbol keeps the symbol.
                if (sValue.EndsWith("kr"))
                {
                    sValue = sValue.Substring(0, sValue.Length - 2);
                }
                else if (sValue.StartsWith("R$") || sValue.StartsWith("S/"))
                {
                    sValue = sValue.Substring(2, sValue.Length - 2);
                }
                else
                {
                    sValue = sValue.Trim(CurrencySymbols);
                }

                bRetVal = MathUtilities.DoubleTryParse(sValue, numberStack.Culture, out dVal);
            }
            // The generic conversion is the fallback when culture parsing fails, so text it
            // accepts still gives a number.
            if (!bRetVal)
            {
                bRetVal = valueValue.ToDouble(out dVal);
            }
            if (bRetVal == false)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            return new CalculationValue(dVal);
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "value".</value>
        public override string Name
        {
            get { return "value"; }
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
    #endregion

    #region UltraCalcFunctionFind
    /// <summary>
    /// FIND. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionFind : BuiltInFunctionBase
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
            int startPos = 0;

            if (2 < argumentCount)
            {
                CalculationValue startValue = numberStack.Pop();

                if (startValue.IsError)
                    return new CalculationValue(startValue.ToErrorValue());

                // The start is 1-based in the formula and 0-based in the IndexOf call.
                startPos = startValue.ToInt32() - 1;
                if (startPos < 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            // The text to search was pushed before the start, and the text to find was pushed
            // first, so it is popped last.
            CalculationValue strToFindInValue = numberStack.Pop();

            if (strToFindInValue.IsError)
                return new CalculationValue(strToFindInValue.ToErrorValue());

            string strToFindIn = strToFindInValue.ToString();

            // A start at or past the end gives #VALUE!. With empty text to search, every start
            // fails here, even when the text to find is also empty.
            if (startPos > strToFindIn.Length - 1)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            CalculationValue findWhatValue = numberStack.Pop();

            if (findWhatValue.IsError)
                return new CalculationValue(findWhatValue.ToErrorValue());

            int retVal = -1;

            string findWhat = findWhatValue.ToString();

            // Empty text to find always returns 1, even when a later start is given.
            if (findWhat.Length == 0)
                retVal = 1;
            else
                retVal = strToFindIn.IndexOf(findWhat, startPos);

            if (retVal != -1)
            {
                return new CalculationValue(retVal + 1);
            }
            return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
        }

        #endregion // Protected

        #endregion // Methods

        #region Properties

        #region Public

        #region Overrides

        /// <summary>
        /// Name of the function.
        /// </summary>
        /// <value>Equals "find".</value>
        public override string Name
        {
            get { return "find"; }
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
        /// <value>Equals 3.</value>
        public override int MaxArgs
        {
            get { return 3; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties

    }
    #endregion // UltraCalcFunctionFind

    #region UltraCalcFunctionReplace
    /// <summary>
    ///  REPLACE. This function is internal.
    /// </summary>
    internal class UltraCalcFunctionReplace : BuiltInFunctionBase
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
            CalculationValue valueNewString = numberStack.Pop();
            CalculationValue valueNumberOfChars = numberStack.Pop();
            CalculationValue valueStart = numberStack.Pop();
            CalculationValue valueStringToReplaceIn = numberStack.Pop();

            // The errors are checked in formula order, first argument first.
            if (valueStringToReplaceIn.IsError)
                return valueStringToReplaceIn;
            if (valueStart.IsError)
                return valueStart;
            if (valueNumberOfChars.IsError)
                return valueNumberOfChars;
            if (valueNewString.IsError)
                return valueNewString;

            string newString = valueNewString.ToString();
            int numberOfChars = valueNumberOfChars.ToInt32();
            int start = valueStart.ToInt32() - 1;
            string stringToReplaceIn = valueStringToReplaceIn.ToString();

            // A start one past the end is allowed, and it appends the new text. For example, "abc"
            // starting at 4 with any count gives "abc" + new text.
            if (start < 0 || start > stringToReplaceIn.Length)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            if (numberOfChars < 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            // The count is clamped so that the replaced span never runs past the end of the
            // original text.
            if (numberOfChars > stringToReplaceIn.Length - start)
                numberOfChars = stringToReplaceIn.Length - start;

            string retVal = stringToReplaceIn.Substring(0, start) + newString + stringToReplaceIn.Substring(start + numberOfChars);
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
        /// <value>Equals "replace".</value>
        public override string Name
        {
            get { return "replace"; }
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
        /// <value>Equals 4.</value>
        public override int MaxArgs
        {
            get { return 4; }
        }

        #endregion // Overrides

        #endregion // Public

        #endregion // Properties

    }
    #endregion // UltraCalcFunctionReplace
}
