using Prism.Events;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    /// <summary>
    /// A segment or weight choice, or the hidden variables, changed; the owner's settings need
    /// saving.
    /// </summary>
    public class SegmentationDirtyEvent : PubSubEvent
    {
    }

    /// <summary>
    /// The selected segments changed.
    /// </summary>
    public class SegmentsChangedEvent : PubSubEvent
    {
    }

    /// <summary>
    /// The selected weighting variable changed.
    /// </summary>
    public class WeightingVariableChangedEvent : PubSubEvent
    {
    }
}
