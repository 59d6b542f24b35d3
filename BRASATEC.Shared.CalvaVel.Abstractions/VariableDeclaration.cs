using System.Collections.Generic;

namespace BRASATEC.Shared.CalvaVel.Abstractions
{
    /// <summary>
    /// A variable a script may use, with the types its value may have.
    /// </summary>
    public class VariableDeclaration
    {
        public VariableDeclaration(string name, params CalvaVelType[] types)
        {
            Name = name;
            Types = new HashSet<CalvaVelType>(types);
        }

        public string Name { get; }

        public ISet<CalvaVelType> Types { get; }
    }

    /// <summary>
    /// A variable asked inside loops; a script names one iteration as Name.i.j, one index per loop,
    /// each at most the loop's MaxDotNotation entry.
    /// </summary>
    public class LoopVariableDeclaration : VariableDeclaration
    {
        public LoopVariableDeclaration(string name, IList<int> maxDotNotation, params CalvaVelType[] types)
            : base(name, types)
        {
            MaxDotNotation = maxDotNotation;
        }

        public IList<int> MaxDotNotation { get; }
    }
}
