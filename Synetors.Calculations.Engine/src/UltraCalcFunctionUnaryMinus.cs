namespace Synetors.Calculations.Engine
{
    class UltraCalcFunctionUnaryMinus : BuiltInFunctionBase
    {
        /// <summary>
        /// Negates the operand. A value that does not convert to a number yields #VALUE, and errors
        /// propagate unchanged.
        /// </summary>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount )
        {
            CalculationValue val = numberStack.Pop();

            if (val.IsError)
                return new CalculationValue(val.ToErrorValue());

            double d;
            if (!val.ToDouble(out d))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            return new CalculationValue(d * -1);
        }

        public override string Name
        {
            get { return "-()"; }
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
