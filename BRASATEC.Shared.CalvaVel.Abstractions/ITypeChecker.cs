namespace BRASATEC.Shared.CalvaVel.Abstractions
{
    public interface ITypeChecker
    {
        /// <summary>
        /// Parses and type-checks a script, returning the types it may have.
        /// </summary>
        ExpressionTypeCheckResult TypeCheck(string script);

        int LongestStatementPathSize { get; }
    }
}
