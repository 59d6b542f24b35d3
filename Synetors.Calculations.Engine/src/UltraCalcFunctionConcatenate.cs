/*
 * Implements concatenate by popping every argument and joining their string forms. The stack
 * yields arguments in reverse order, so they are stored in a list and read back from the end. For
 * concatenate("a", "b"), "b" is popped first, then "a", and the list is read at index 1 then 0 to
 * give "ab".
 */
using System.Collections.Generic;
using System.Text;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionConcatenate : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			StringBuilder newString = new StringBuilder();
			List<CalculationValue> stack = new List<CalculationValue>();

			for ( int i = 0; i < argumentCount; i++ )
				stack.Add( numberStack.Pop() );

			for ( int i = stack.Count; i > 0; i-- )
			{
				CalculationValue val = stack[i - 1];

				// The first error in argument order stops the join and becomes the result.
				if ( val.IsError )
					return new CalculationValue( val.ToErrorValue() );
				newString.Append( val.ToString() );
			}

			return new CalculationValue( newString.ToString() );
		}

		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			return true;
		}

		public override string Name
		{
			get { return "concatenate"; }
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
