/*
 * Additive gives one bucket per category, and Multiplicative crosses categories across variables.
 */
namespace BRASATEC.Analysis.Segmentation
{
    public enum SegmentationAnalysisMethod
    {
        Additive,
        Multiplicative
    }
}
