/*
 * Declares the kinds of parse actions as a public enum.
 */
namespace Synetors.SyntaxParsing.Debugging
{
    using Synetors.SyntaxParsing.Ebnf;
    using Synetors.SyntaxParsing.Internal;

    #region ParseActionType

    public enum ParseActionType
    {
        Error = 0,
        Shift = 1,
        /// <summary>
        /// The explicit values are not in declaration order: Reduce is 3 and GoTo is 2.
        /// </summary>
        Reduce = 3,
        GoTo = 2,
        Accept = 4,
        Ambiguous = 5
    } 
    #endregion //ParseActionType
}
