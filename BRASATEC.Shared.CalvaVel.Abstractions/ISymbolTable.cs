namespace BRASATEC.Shared.CalvaVel.Abstractions
{
    public interface IAddOnlySymbolTable
    {
        void AddVariableSymbol(VariableDeclaration declaration);
    }

    /// <summary>
    /// The variables and functions a script may use, as the type checker looks them up.
    /// </summary>
    public interface ISymbolTable : IAddOnlySymbolTable
    {
        VariableDeclaration TypeCheckVariableSymbol(string name);

        ExpressionTypeCheckResult TypeCheckFunctionSymbol(string name, ExpressionTypeCheckResult[] typesOfArguments);
    }
}
