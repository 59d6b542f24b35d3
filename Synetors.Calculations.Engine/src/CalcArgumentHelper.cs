using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    internal class CalcArgumentHelper
    {
        #region Methods
        #region Private Methods

        /// <summary>
        /// Helper method for AddValues(). This method is called recursively since AddValue() is called from within it.
        /// </summary>
        /// <param name="arg"></param>
        /// <param name="source"></param>
        /// <param name="flags"></param>
        /// <param name="action"></param>
        internal static CalculationValue AddValue(CalculationValue arg, CalcArgumentSource source, CalcArgumentFlags flags, Action<double> action)
        {
            // Returns null on success, or the first error value. The action may already have run
            // for earlier values by then. Values reached through a reference are passed on with
            // the Reference source.
            if (arg.IsReference)
            {
                ICalculationReference reference = arg.ToReference();

                if ( reference.IsEnumerable )
                {
                    foreach (ICalculationReference currentReference in reference.References)
                    {
                        CalculationValue errorValue = CalcArgumentHelper.AddValue(currentReference.Value, CalcArgumentSource.Reference, flags, action);
                        if (errorValue != null)
                            return errorValue;
                    }

                    return null;
                }

                return AddValue(reference.Value, CalcArgumentSource.Reference, flags, action);
            }

            return AddSimpleValue(arg, source, flags, action);
        }
        #endregion //Protected Methods

		#region AddSimpleValue
		private static CalculationValue AddSimpleValue(CalculationValue arg, CalcArgumentSource source, CalcArgumentFlags flags, Action<double> action)
        {
			if (arg.IsString)
			{
				// The ignore flags are checked first. Then non-direct strings become 0 under
				// TreatIndirectStringsAsZero. Only after that is a numeric conversion tried.
				if (source == CalcArgumentSource.Array && (flags & CalcArgumentFlags.IgnoreArrayString) != 0)
					return null;

				if (source == CalcArgumentSource.Reference && (flags & CalcArgumentFlags.IgnoreRefString) != 0)
					return null;

				// convert the strings
				if (source != CalcArgumentSource.Direct && (flags & CalcArgumentFlags.TreatIndirectStringsAsZero) != 0)
				{
					action(0.0);
				}
				else
				{
					double value;
					if (arg.ToDouble(out value))
						action(value);
					else
					{
						// A failed conversion is dropped under IgnoreErrors, becomes 0 under
						// TreatErrorsAsZero, and is otherwise a Value error.
						if ((flags & CalcArgumentFlags.IgnoreErrors) == 0)
						{
							if ((flags & CalcArgumentFlags.TreatErrorsAsZero) != 0)
								action(0.0);
							else
								return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
						}
					}
				}
			}
			else if (arg.IsNull)
			{
				// A null becomes 0 only with TreatNullAsZero, and never for a reference when
				// SkipEmptyReferences is set. Otherwise it is skipped without calling the action.
				if (((flags & CalcArgumentFlags.SkipEmptyReferences) == 0 || source != CalcArgumentSource.Reference) &&
					(flags & CalcArgumentFlags.TreatNullAsZero) != 0)
				{
					action(0.0);
				}
			}
			else if (arg.IsBoolean)
			{
				// IgnoreRefBoolean applies to every non-direct source, including arrays. Booleans
				// map to 1.0 and 0.0.
				if ((flags & CalcArgumentFlags.IgnoreRefBoolean) != 0 && source != CalcArgumentSource.Direct)
					return null;

				if ((flags & CalcArgumentFlags.IgnoreArrayBoolean) != 0 && source == CalcArgumentSource.Array)
					return null;

				action(arg.ToBoolean() ? 1.0 : 0.0);
			}
			else if (arg.IsError)
			{
				if ((flags & CalcArgumentFlags.IgnoreErrors) == 0)
				{
					if ((flags & CalcArgumentFlags.TreatErrorsAsZero) != 0)
						action(0.0);
					else
						return new CalculationValue(arg.ToErrorValue());
				}
			}
			else
			{
				action(arg.ToDouble());
			}
			
			return null;
		}

		#endregion //AddSimpleValue

		#region AddValues

		/// <summary>
		/// Provides access to the arguments in a standardised way
		/// </summary>
		/// <param name="values">Array of values.</param>
		/// <param name="flags">Flags to control provision of the arguments.</param>
		/// <param name="action">Delegate to receive the arguments.</param>
		internal static CalculationValue AddValues(IList<CalculationValue> values, CalcArgumentFlags flags, Action<double> action)
		{
			int argumentCount = values.Count;
			for (int i = 0; i < argumentCount; i++)
			{
				CalculationValue errorValue = AddValue(values[i], CalcArgumentSource.Direct, flags, action);
				if (errorValue != null)
					return errorValue;
			}

			return null;
		}

		/// <summary>
		/// The last argument is popped first. Reading index argumentCount - i then walks back
		/// to the front, so with 3 arguments the indices run 2, 1, 0 and the action sees them in
		/// formula order. Processing stops at the first error.
		/// </summary>
		internal static CalculationValue AddValues(CalculationNumberStack numberStack, int argumentCount, CalcArgumentFlags flags, Action<double> action)
		{
			// Cache and reuse the lists used here.
			List<CalculationValue> valueList = CalcFunctionUtilities.GetValueList(argumentCount);

			try
			{
				for (int i = 0; i < argumentCount; i++)
				{
					valueList.Add(numberStack.Pop());
				}
				for (int i = 1; i <= argumentCount; i++)
				{
					CalculationValue errorValue = AddValue(valueList[argumentCount - i], CalcArgumentSource.Direct, flags, action);
					if (errorValue != null)
						return errorValue;
				}

				return null;
			}
			finally
			{
				CalcFunctionUtilities.CacheValueList(valueList);
			}
		}
		#endregion

        #endregion //Methods
    }
}
