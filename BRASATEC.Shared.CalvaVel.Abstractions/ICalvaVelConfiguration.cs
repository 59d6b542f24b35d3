namespace BRASATEC.Shared.CalvaVel.Abstractions
{
    /// <summary>
    /// The language features a host allows in its scripts.
    /// </summary>
    public interface ICalvaVelConfiguration
    {
        bool EnableUnverifiedPerl { get; }

        bool EnableFunctionCalls { get; }

        bool EnableIfStatements { get; }

        bool EnableHtmlBlocks { get; }

        bool EnableExpandedVariableNames { get; }

        OperatorToken EnabledUnaryOperators { get; }

        OperatorToken EnabledBinaryOperators { get; }
    }
}
