using System;
using System.Diagnostics;

namespace Synetors.Controls.Grids
{
	internal abstract class ShapeGuide
	{
		public readonly string Name;

		public abstract double GetValue(ShapeGuideVariables variables);

		protected ShapeGuide(string name)
		{
			this.Name = name;
		}

		public static ShapeGuide Create(string name, string fmla)
		{
			string[] splits = fmla.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string op = splits.Length > 0 ? splits[0] : null;

			switch (splits.Length)
			{
				case 2:
					double a;
					// A "val" whose operand is not a number, such as "val adj", becomes a
					// one-argument guide that reads that name.
					if (op == "val" && double.TryParse(splits[1], out a))
					{
						return new ConstantShapeGuide(name, a);
					}

					return new ShapeGuide1(name, splits[1], ShapeGuideFormula.GetFormula1(op));
				case 3:
					return new ShapeGuide2(name, splits[1], splits[2], ShapeGuideFormula.GetFormula2(op));
				case 4:
					return new ShapeGuide3(name, splits[1], splits[2], splits[3], ShapeGuideFormula.GetFormula3(op));
			}

			// An empty or one-token formula gives a constant NaN guide.
			if (splits.Length < 2)
				return new ConstantShapeGuide(name, double.NaN);

			// With more than four tokens, only the first three operands are used and the rest are
			// ignored.
			return new ShapeGuide3(name, splits[1], splits[2], splits[3], ShapeGuideFormula.GetFormula3(op));
		}

		[DebuggerDisplay("{Name,nq}={Value}")]
		private class ConstantShapeGuide : ShapeGuide
		{
			private readonly double Value;
			internal ConstantShapeGuide(string name, double value) : base(name)
			{
				this.Value = value;
			}

			public override double GetValue(ShapeGuideVariables variables)
			{
				return this.Value;
			}
		}

		[DebuggerDisplay("{Name,nq} P1={_param1, nq}")]
		internal class ShapeGuide1 : ShapeGuide
		{
			private string _param1;
			private Func<double, double> _formula;
			internal ShapeGuide1(string name, string param1, Func<double, double> formula) : base(name)
			{
				this._param1 = param1;
				this._formula = formula;
			}

			public override double GetValue(ShapeGuideVariables variables)
			{
				// Operands are looked up on each call. ShapeGuideVariables caches each name's
				// value, so repeated lookups reuse it.
				double param1 = variables.GetValue(this._param1);
				return this._formula(param1);
			}
		}

		[DebuggerDisplay("{Name,nq} P1={_param1, nq},P2={_param2, nq}")]
		internal class ShapeGuide2 : ShapeGuide
		{
			private string _param1;
			private string _param2;
			private Func<double, double, double> _formula;
			internal ShapeGuide2(string name, string param1, string param2, Func<double, double, double> formula) : base(name)
			{
				this._param1 = param1;
				this._param2 = param2;
				this._formula = formula;
			}

			public override double GetValue(ShapeGuideVariables variables)
			{
				double param1 = variables.GetValue(this._param1);
				double param2 = variables.GetValue(this._param2);
				return this._formula(param1, param2);
			}
		}

		[DebuggerDisplay("{Name,nq} P1={_param1, nq},P2={_param2, nq},P3={_param3, nq}")]
		internal class ShapeGuide3 : ShapeGuide
		{
			private string _param1;
			private string _param2;
			private string _param3;
			private Func<double, double, double, double> _formula;
			internal ShapeGuide3(string name, string param1, string param2, string param3, Func<double, double, double, double> formula) : base(name)
			{
				this._param1 = param1;
				this._param2 = param2;
				this._param3 = param3;
				this._formula = formula;
			}

			public override double GetValue(ShapeGuideVariables variables)
			{
				double param1 = variables.GetValue(this._param1);
				double param2 = variables.GetValue(this._param2);
				double param3 = variables.GetValue(this._param3);
				return this._formula(param1, param2, param3);
			}
		}
	}
}
