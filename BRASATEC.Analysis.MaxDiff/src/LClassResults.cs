/*
 * Names the three outcomes of a latent class run: success, cancellation or failure.
 */
namespace BRASATEC.Analysis.MaxDiff
{
    public enum LClassResult
    {
        Success = 0,
        Canceled,
        Failure
    }
}
