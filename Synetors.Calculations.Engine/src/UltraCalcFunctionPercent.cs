namespace Synetors.Calculations.Engine
{
    class UltraCalcFunctionPercent : BuiltInFunctionBase
    {
        /// <summary>
        /// Postfix percent divides by 100, so 50% evaluates to 0.5. Errors propagate, and a value
        /// that does not convert yields #VALUE.
        /// </summary>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount )
        {
            CalculationValue val = numberStack.Pop();

            if (val.IsError)
                return new CalculationValue(val.ToErrorValue());

            double d;
            if (!val.ToDouble(out d))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            return new CalculationValue(d / 100.0);
        }

        public override string Name
        {
            get { return "%"; }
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
