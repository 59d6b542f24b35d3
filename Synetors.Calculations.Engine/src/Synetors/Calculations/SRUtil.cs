/*
 * Forwards a resource-string lookup by name, with optional format arguments, to SR.GetString.
 */
namespace Synetors.Calculations
{
	using System.Text;
	using System.Windows;
	using Synetors.Calculations.Engine;
	using Synetors.Collections;

	using CalcFunc = Synetors.Calculations.Engine.CalculationFunction;
    internal class SRUtil
    {
        internal static string GetString(string name, params object[] args)
        {
            return SR.GetString(name, args);
        }
    }
}
