/*
 * Tests for a spreadsheet-style formula engine. Formula text is turned into an UltraCalcFormula,
 * which looks up functions by name in an UltraCalcFunctionFactory and is then evaluated. Built-in
 * functions can also be called straight on a number stack. Custom functions are added to the
 * factory. Named values that reference one another are recalculated through the engine of a
 * NamedValueRoot.
 */
using System;
using Synetors.Calculations.Engine;
using Xunit;

namespace Synetors.Calculations.Tests
{
	public class CalculationEngineTests
	{
		/// <summary>
		/// Every text-based case goes through here, passing null both on construction and on
		/// evaluation, and the tests compare the result's ToString output.
		/// </summary>
		private static CalculationValue Evaluate( string formula )
		{
			return new UltraCalcFormula( null, formula, new UltraCalcFunctionFactory( ) ).Evaluate( null );
		}

		[Theory]
		[InlineData( -1, 3, 2 )]
		[InlineData( 5, -3, -1 )]
		[InlineData( 7, 3, 1 )]
		public void S26_ModTakesTheSignOfTheDivisor( double number, double divisor, double expected )
		{
			// Arguments are pushed in order, number then divisor, and the count 2 tells the
			// function how many to pop. Worked: -1 mod 3 = -1 - 3 * floor(-1/3) = 2, and 5 mod -3
			// = 5 - (-3) * (-2) = -1.
			CalculationNumberStack stack = new CalculationNumberStack( );
			stack.Push( new CalculationValue( number ) );
			stack.Push( new CalculationValue( divisor ) );

			new UltraCalcFunctionFactory( )[ "mod" ].PerformEvaluation( stack, 2 );

			Assert.Equal( expected, stack.Pop( ).ToDouble( ) );
		}

		[Fact]
		public void S27_ExcelDateSerialsRoundTrip( )
		{
			Assert.Equal( 45292, CalculationValue.DateTimeToExcelDate( new DateTime( 2024, 1, 1 ) ) );
			Assert.Equal( new DateTime( 2024, 1, 1 ), CalculationValue.ExcelDateToDateTime( 45292 ) );
			// Compared as text, "2" would sort after "10", so this result rules out plain text
			// ordering.
			Assert.True( new CalculationValue( 2.0 ).CompareTo( new CalculationValue( "10" ) ) < 0 );
		}

		/// <summary>
		/// Worked: 1+2*3^2 = 1+18 = 19. In -2^2 + 10%, the minus binds before ^ and % divides by
		/// 100, giving 4 + 0.1. SUM gives 6 and COUNT gives 2, so the third case is 3.
		/// </summary>
		[Theory]
		[InlineData( "1+2*3^2", "19" )]
		[InlineData( "=-2^2 + 10%", "4.1" )]
		[InlineData( "SUM(1, 2, 3) / COUNT(4, 5)", "3" )]
		[InlineData( "IF(2 > 1, \"yes\", \"no\") & \"!\"", "yes!" )]
		[InlineData( "ROUND(2.345, 2)", "2.35" )]
		[InlineData( "DAY(DATE(2024, 2, 29))", "29" )]
		[InlineData( "UPPER(LEFT(\"hello\", 2)) & LEN(\"abc\")", "HE3" )]
		[InlineData( "TEXT(1234.5, \"#,##0.00\")", "1,234.50" )]
		[InlineData( "ISERROR(1/0) = TRUE", "True" )]
		public void S29_FormulaIsCompiledToPostfixAndEvaluated( string formula, string expected )
		{
			Assert.Equal( expected, Evaluate( formula ).ToString( ) );
		}

		/// <summary>
		/// Day 0 rolls back to the last day of the previous month, 29 in that leap year, and month
		/// 0 gives 12. At rate 0, FV is -(-1000 + 10 * -100) = 2000 and PMT is -(-1000 + 500) / 10
		/// = 50. SLN is (1000 - 0) / 0.5. NPER is ln 2 / ln 1.1, about 7.27.
		/// </summary>
		[Theory]
		[InlineData( "DAY(DATE(2024, 3, 0))", "29" )]
		[InlineData( "MONTH(DATE(2024, 0, 15))", "12" )]
		[InlineData( "FV(0, 10, -100, -1000)", "2000" )]
		[InlineData( "PMT(0, 10, -1000, 500)", "50" )]
		[InlineData( "ROUND(1234.5, -2)", "1200" )]
		[InlineData( "ROUND(1250, -2, 1)", "1200" )]
		[InlineData( "SLN(1000, 0, 0.5)", "2000" )]
		[InlineData( "ROUND(NPER(0.1, 0, -100, 200), 2)", "7.27" )]
		public void S26_ZeroOrNegativeArgumentsAreEvaluated( string formula, string expected )
		{
			Assert.Equal( expected, Evaluate( formula ).ToString( ) );
		}

		[Fact]
		public void S26_AveDevOfNoNumbersIsAnError( )
		{
			// Both arguments are text, so no number is left to average and the result is #NUM!.
			Assert.Equal( "#NUM!", Evaluate( "AVEDEV(\"a\", \"b\")" ).ToString( ) );
		}

		[Fact]
		public void S29_FormulaErrorsAreReported( )
		{
			Assert.Equal( "#DIV/0!", Evaluate( "1/0" ).ToString( ) );

			UltraCalcFormula unknown = new UltraCalcFormula( null, "FOO(1)", new UltraCalcFunctionFactory( ) );
			// The unknown name is reported when the formula is built, before any evaluation.
			Assert.True( unknown.HasSyntaxError );
			Assert.Contains( "FOO", unknown.SyntaxError );

			// An incomplete expression is flagged even when no function factory is supplied.
			Assert.True( new UltraCalcFormula( null, "1 +", null ).HasSyntaxError );
		}

		/// <summary>
		/// Registered under the lowercase name "twice" but called as TWICE, so function lookup
		/// ignores case. MinArgs and MaxArgs both being 1 lets Evaluate pop exactly one value.
		/// </summary>
		private class Twice : CustomCalculationFunctionBase
		{
			public Twice( ) { this.SetName( "twice" ); }
			public override int MinArgs { get { return 1; } }
			public override int MaxArgs { get { return 1; } }
			protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
			{
				return new CalculationValue( numberStack.Pop( ).ToDouble( ) * 2 );
			}
		}

		[Fact]
		public void S28_UserDefinedFunctionIsCalledByName( )
		{
			UltraCalcFunctionFactory factory = new UltraCalcFunctionFactory( );
			factory.Add( new Twice( ) );

			Assert.Equal( 42.0, new UltraCalcFormula( null, "TWICE(20) + 2", factory ).Evaluate( null ).ToDouble( ) );
		}

		[Fact]
		public void S30_DependentFormulasRecalculateWhenAValueChanges( )
		{
			NamedValueRoot calc = new NamedValueRoot( );
			calc.Add( "Price", 5.0 );
			calc.Add( "Qty", 3.0 );
			// Tax is added before Total, the value it reads, so Recalc must work in dependency
			// order for tax to come out as 1.5. Qty is referenced without brackets.
			NamedValue tax = calc.AddFormula( "Tax", "[Total] * 0.1" );
			NamedValue total = calc.AddFormula( "Total", "[Price] * Qty" );
			calc.Engine.Recalc( );
			Assert.Equal( 15.0, total.Value.ToDouble( ) );
			Assert.Equal( 1.5, tax.Value.ToDouble( ) );

			// The new price reaches Total and then Tax only after the following Recalc.
			calc.Set( "Price", 10.0 );
			calc.Engine.Recalc( );
			Assert.Equal( 30.0, total.Value.ToDouble( ) );
			Assert.Equal( 3.0, tax.Value.ToDouble( ) );
		}

		[Fact]
		public void S30_CircularAndMissingReferencesGiveErrors( )
		{
			NamedValueRoot calc = new NamedValueRoot( );
			// A and B depend on each other, so both get Circularity, while C names a value that
			// does not exist and gets #REF!.
			NamedValue a = calc.AddFormula( "A", "[B] + 1" );
			NamedValue b = calc.AddFormula( "B", "[A] + 1" );
			NamedValue missing = calc.AddFormula( "C", "[Nowhere] * 2" );
			calc.Engine.Recalc( );

			Assert.Equal( CalculationErrorCode.Circularity, a.Value.ToErrorValue( ).Code );
			Assert.Equal( CalculationErrorCode.Circularity, b.Value.ToErrorValue( ).Code );
			Assert.Equal( "#REF!", missing.Value.ToString( ) );
		}
	}
}
