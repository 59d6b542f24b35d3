namespace BRASATEC.Shared.CalvaVel.Abstractions
{
    /// <summary>
    /// One overload of a script function: its return type and the type of each argument.
    /// </summary>
    public class TypeCheckFunctionSymbol
    {
        public TypeCheckFunctionSymbol(string name, CalvaVelType type, CalvaVelType[] argumentTypeList)
        {
            Name = name;
            Type = type;
            ArgumentTypeList = argumentTypeList;
        }

        public string Name { get; }

        public CalvaVelType Type { get; }

        public CalvaVelType[] ArgumentTypeList { get; }
    }
}
