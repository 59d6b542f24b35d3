/*
 * Abstract strategy-based indicator description that adds no properties and only overrides Type
 * with ItemwiseStrategyBasedIndicator.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public abstract partial class ItemwiseStrategyBasedIndicatorDescription : StrategyBasedIndicatorDescription
    {
        public override string Type { get { return "ItemwiseStrategyBasedIndicator"; } }
    }
}
