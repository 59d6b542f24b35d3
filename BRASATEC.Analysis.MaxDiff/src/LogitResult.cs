/*
 * Names four outcomes of a logit run, with Success as zero.
 */
namespace BRASATEC.Analysis.MaxDiff
{
    public enum LogitResult
    {
        Success = 0,
        DidNotConverge,
        IllConditioned,
        Canceled
    }
}
