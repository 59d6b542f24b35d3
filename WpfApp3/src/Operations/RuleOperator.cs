namespace WpfApp3.Operations
{
    /// <summary>
    /// The comparison an Operation stands for.
    /// </summary>
    public enum RuleOperator
    {
        Equal,
        NotEqual,
        Contains,
        StartsWith,
        EndsWith,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual
    }
}
