/*
 * Description for the accumulation/distribution indicator. It adds no properties of its own and
 * overrides only Type, whose value names this indicator in the type description system.
 */
namespace Synetors.Controls.Description;

using System.ComponentModel;
using System.Windows.Controls;

[global::System.Runtime.CompilerServices.DontHide]
[global::System.Runtime.CompilerServices.DontObfuscate]
public class AccumulationDistributionIndicatorDescription
: global::Synetors.Controls.Description.StrategyBasedIndicatorDescription
{
    public override string Type
    {
        get
        {
            return "AccumulationDistributionIndicator";
        }
    }
    /// <summary>
    /// Creates a new instance of <see cref="AccumulationDistributionIndicatorDescription"/>.
    /// </summary>
    public AccumulationDistributionIndicatorDescription() { }


}
