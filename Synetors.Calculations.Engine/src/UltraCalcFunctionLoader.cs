/*
 * Supplies the set of built-in calculation functions by storing a callback in
 * UltraCalcFunctionFactory.Loader. The callback adds one newly created instance of each function
 * class to the collection it is given. RegisterLoader only stores the callback: no function object
 * is created until Loader is invoked, and each invocation creates a fresh set of instances. Each
 * class shown in this document, from sum and average to round and trunc, is among those added, and
 * each supplies its own Name, MinArgs and MaxArgs.
 */
using System.Security;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionLoader
	{
		#region Methods [internal]

		/// <summary>
		/// Calling this again assigns a new lambda with the same body, so the set of functions that
		/// would be added does not change.
		/// </summary>
		internal static void RegisterLoader()
		{
			// The lambda captures no outside state, so it behaves the same however often and
			// whenever it runs. f is whatever collection is passed at that time, and the order of
			// the Add calls below is the order in which instances reach it.
			UltraCalcFunctionFactory.Loader = (f) =>
			{
				// Blank lines between the groups below only separate the source text; the callback
				// adds every instance in one unbroken sequence.
				f.Add( new UltraCalcFunctionSum() );
				f.Add( new UltraCalcFunctionAverage() );
				f.Add( new UltraCalcFunctionIf() );
				f.Add(new UltraCalcFunctionAbs());
				f.Add(new UltraCalcFunctionMod());
				f.Add(new UltraCalcFunctionQuotient());
				f.Add(new UltraCalcFunctionProduct());
				f.Add(new UltraCalcFunctionPower());
				// int floors the result of ToDecimal, so unlike most functions added here its
				// result is a decimal rather than a double.
				f.Add(new UltraCalcFunctionInt());
				// Among the aggregates shown in this document, count is the only one that skips
				// error arguments instead of returning the first one it meets.
				f.Add(new UltraCalcFunctionCount());
				f.Add(new UltraCalcFunctionTrue());
				f.Add(new UltraCalcFunctionFalse());
				// and and or skip arguments whose boolean conversion throws, and they give a Value
				// error only when every argument was skipped.
				f.Add(new UltraCalcFunctionAnd());
				f.Add(new UltraCalcFunctionOr());
				f.Add(new UltraCalcFunctionNot());
				// max and min return 0, not an error, when no argument converts to a number.
				f.Add(new UltraCalcFunctionMax());
				f.Add(new UltraCalcFunctionMin());
				f.Add(new UltraCalcFunctionMedian());
				f.Add(new UltraCalcFunctionVar());
				f.Add(new UltraCalcFunctionStdev());
				// round takes two or three arguments, and its third must truncate to 0 or 1 or the
				// result is a Num error.
				f.Add(new UltraCalcFunctionRound());
				f.Add(new UltraCalcFunctionExp());
				f.Add(new UltraCalcFunctionPi());
				f.Add( new UltraCalcFunctionSqrt() );
				f.Add(new UltraCalcFunctionCos());
				f.Add(new UltraCalcFunctionCosh());
				f.Add(new UltraCalcFunctionACos());
				f.Add(new UltraCalcFunctionSin());
				f.Add(new UltraCalcFunctionSinh());
				f.Add(new UltraCalcFunctionASin());
				f.Add(new UltraCalcFunctionTan());
				f.Add(new UltraCalcFunctionTanh());
				f.Add(new UltraCalcFunctionATan());
				f.Add(new UltraCalcFunctionATan2());
				f.Add(new UltraCalcFunctionFloor());
				f.Add(new UltraCalcFunctionCeiling());
				f.Add(new UltraCalcFunctionRand());
				f.Add(new UltraCalcFunctionLn());
				f.Add(new UltraCalcFunctionLog());
				f.Add(new UltraCalcFunctionLog10());
				f.Add(new UltraCalcFunctionNPV());
				f.Add(new UltraCalcFunctionFV());
				f.Add(new UltraCalcFunctionPV());
				f.Add(new UltraCalcFunctionPmt());
				f.Add(new UltraCalcFunctionNPer());
				f.Add(new UltraCalcFunctionTrunc());
				f.Add(new UltraCalcFunctionEven());
				f.Add(new UltraCalcFunctionOdd());
				f.Add(new UltraCalcFunctionPPmt());
				f.Add(new UltraCalcFunctionIPmt());

				// concatenate pops its arguments directly yet still declares every parameter
				// enumerable. The other aggregates shown here collect their arguments through
				// GetArguments instead.
				f.Add(new UltraCalcFunctionConcatenate());
				f.Add(new UltraCalcFunctionLower());
				f.Add(new UltraCalcFunctionUpper());
				f.Add(new UltraCalcFunctionLeft());
				f.Add(new UltraCalcFunctionRight());
				f.Add(new UltraCalcFunctionMid());
				f.Add(new UltraCalcFunctionLen());
				f.Add(new UltraCalcFunctionTrim());
				f.Add(new UltraCalcFunctionValue());
				f.Add(new UltraCalcFunctionFind());
				f.Add(new UltraCalcFunctionReplace());

				f.Add(new UltraCalcFunctionSYD());
				f.Add(new UltraCalcFunctionSLN());
				f.Add(new UltraCalcFunctionDB());
				f.Add(new UltraCalcFunctionDDB());
				f.Add(new UltraCalcFunctionIntRate());
								
				f.Add(new UltraCalcFunctionDate());
				f.Add(new UltraCalcFunctionDateValue());
				f.Add(new UltraCalcFunctionDays360());
				f.Add(new UltraCalcFunctionDay());
				f.Add(new UltraCalcFunctionMonth());
				f.Add(new UltraCalcFunctionYear());
				f.Add(new UltraCalcFunctionHour());
				f.Add(new UltraCalcFunctionMinute());
				f.Add(new UltraCalcFunctionSecond());
				f.Add(new UltraCalcFunctionTime());
				f.Add(new UltraCalcFunctionNow());
				f.Add(new UltraCalcFunctionTimeValue());
				
				f.Add(new UltraCalcFunctionNa());
				f.Add(new UltraCalcFunctionType());
				f.Add(new UltraCalcFunctionErrorType());
				f.Add(new UltraCalcFunctionIsBlank());
				f.Add(new UltraCalcFunctionIsErr());
				f.Add(new UltraCalcFunctionIsError());
				f.Add(new UltraCalcFunctionIsLogical());
				f.Add(new UltraCalcFunctionIsNa());
				f.Add(new UltraCalcFunctionIsNonText());
				f.Add(new UltraCalcFunctionIsNumber());
				f.Add(new UltraCalcFunctionIsRef());
				f.Add(new UltraCalcFunctionIsText());
				f.Add(new UltraCalcFunctionIsOdd());
				f.Add(new UltraCalcFunctionIsEven());

                f.Add(new UltraCalcFunctionIRR());
				f.Add( new UltraCalcFunctionRate() );
				f.Add( new UltraCalcFunctionNull() );
				f.Add( new UltraCalcFunctionIsNull() );
				f.Add( new UltraCalcFunctionDBNull() );
				f.Add( new UltraCalcFunctionIsDBNull() );

				f.Add( new UltraCalcFunctionDateAdd() );
				f.Add( new UltraCalcFunctionDateDiff() );
				f.Add( new UltraCalcFunctionChar() );
				f.Add( new UltraCalcFunctionCode() );
				f.Add( new UltraCalcFunctionFixed() );
				f.Add( new UltraCalcFunctionToday() );
				f.Add( new UltraCalcFunctionASinh() );
				f.Add( new UltraCalcFunctionATanh() );
				f.Add( new UltraCalcFunctionACosh() );

				f.Add( new UltraCalcFunctionEDate() );
				f.Add( new UltraCalcFunctionEOMonth() );
				f.Add( new UltraCalcFunctionWeekDay() );
				f.Add( new UltraCalcFunctionNetWorkDays() );
				f.Add( new UltraCalcFunctionWeekNum() );
				f.Add( new UltraCalcFunctionWorkDay() );

				f.Add( new UltraCalcFunctionDec2Bin() );
				f.Add( new UltraCalcFunctionDec2Hex() );
				f.Add( new UltraCalcFunctionDec2Oct() );
				f.Add( new UltraCalcFunctionBin2Dec() );
				f.Add( new UltraCalcFunctionHex2Dec() );
				f.Add( new UltraCalcFunctionOct2Dec() );
				f.Add( new UltraCalcFunctionBin2Oct() );
				f.Add( new UltraCalcFunctionBin2Hex() );
				f.Add( new UltraCalcFunctionOct2Bin() );
				f.Add( new UltraCalcFunctionOct2Hex() );
				f.Add( new UltraCalcFunctionHex2Bin() );
				f.Add( new UltraCalcFunctionHex2Oct() );
				f.Add( new UltraCalcFunctionConvert() );
				f.Add( new UltraCalcFunctionDelta() );
				f.Add( new UltraCalcFunctionGeStep() );

				f.Add(new UltraCalcFunctionComplex());
				f.Add(new UltraCalcFunctionImAbs());
				f.Add(new UltraCalcFunctionImaginary());
				f.Add( new UltraCalcFunctionImReal() );
				f.Add( new UltraCalcFunctionImArgument() );
				f.Add( new UltraCalcFunctionImConjugate() );
				f.Add( new UltraCalcFunctionImCos() );
				f.Add( new UltraCalcFunctionImDiv() );
				f.Add( new UltraCalcFunctionImProduct() );
				f.Add( new UltraCalcFunctionImSum() );
				f.Add( new UltraCalcFunctionImSub() );
				f.Add( new UltraCalcFunctionImExp() );
				f.Add( new UltraCalcFunctionImLn() );
				f.Add( new UltraCalcFunctionImLog10() );
				f.Add( new UltraCalcFunctionImLog2() );
				f.Add( new UltraCalcFunctionImSin() );
				f.Add( new UltraCalcFunctionImSqrt() );
				f.Add( new UltraCalcFunctionImPower() );
				
				f.Add( new UltraCalcFunctionDollarFr() );
				f.Add( new UltraCalcFunctionDollarDe() );
				f.Add( new UltraCalcFunctionInfo() );
				f.Add( new UltraCalcFunctionN() );
				f.Add( new UltraCalcFunctionFact() );
				f.Add( new UltraCalcFunctionFactDouble() );
				f.Add( new UltraCalcFunctionCombin() );
				f.Add( new UltraCalcFunctionDegrees() );
				f.Add( new UltraCalcFunctionRadians() );
				f.Add( new UltraCalcFunctionGcd() );
				f.Add( new UltraCalcFunctionLcm() );
				f.Add( new UltraCalcFunctionMultinomial() );

				f.Add( new UltraCalcFunctionMRound() );
				f.Add( new UltraCalcFunctionRandBetween() );
				f.Add( new UltraCalcFunctionRoman() );
				f.Add( new UltraCalcFunctionRoundDown() );
				f.Add( new UltraCalcFunctionRoundUp() );
				f.Add( new UltraCalcFunctionSeriesSum() );
				f.Add( new UltraCalcFunctionSign() );
				f.Add( new UltraCalcFunctionSqrtPi() );

				f.Add( new UltraCalcFunctionChoose() );
				f.Add( new UltraCalcFunctionRept() );
				f.Add( new UltraCalcFunctionSubtotal() );
				f.Add( new UltraCalcFunctionText() );
				
				f.Add( new UltraCalcFunctionIfError() );
				f.Add(new UltraCalcFunctionCountA());
				f.Add( new UltraCalcFunctionSearch() );
				f.Add( new UltraCalcFunctionSearchB() );
				f.Add( new UltraCalcFunctionAveDev() );
				f.Add( new UltraCalcFunctionCombina() );
				f.Add( new UltraCalcFunctionBinomDist() );
				f.Add( new UltraCalcFunctionCritBinom() );
			};
		}

		#endregion Methods
    }
}
