/*
 * Exposes normalizing values and an optional others category over coalesced items, with EnsureSum
 * as an explicit summing step.
 */
namespace Synetors.Controls.Charts
{
    internal interface ICoalescingModerator
    {
        void EnsureSum();
        double OthersValue { get; }
        double GetNormalizingValueAtIndex(int index, double fallbackValue);
        bool IsOthersValue(int index);
        bool HasOthersCategory { get; }
        int OthersIndex { get; }
        int ItemsCount { get; }
        bool NormalizationMayContainUnknowns { get; }
    }
}
