/*
 * Describes the "PositiveVolumeIndexIndicator" type. It adds no properties, so everything settable
 * comes from StrategyBasedIndicatorDescription.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PositiveVolumeIndexIndicatorDescription : StrategyBasedIndicatorDescription
    {
        public override string Type
        {
            get
            {
                return "PositiveVolumeIndexIndicator";
            }
        }

        public PositiveVolumeIndexIndicatorDescription()
        {
        }
    }
}
