using Synetors.SyntaxParsing.Ebnf;

namespace Synetors.SyntaxParsing.Ebnf
{
    /// <summary>
    /// A class representing the dialect of EBNF used to build EBNF grammars/parsers.  Contains methods and properties
    /// used to define a grammar equivalent to the EBNF dialect represented by this class.
    /// </summary>
    public class EbnfParserNotationDefinition : EbnfParserNotation
    {
        /// <summary>
        /// Created on first read of Instance and never replaced afterwards.
        /// </summary>
        private static EbnfParserNotationDefinition instance = null;

        /// <summary>
        /// Private, with a null importer. Every change to this instance is refused, so it always
        /// reports the default symbols.
        /// </summary>
        private EbnfParserNotationDefinition()
            : base(null)
        {            
        }

        /// <summary>
        /// A static property returning the singleton <see cref="EbnfParserNotationDefinition"/> instance.
        /// </summary>
        public static EbnfParserNotationDefinition Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EbnfParserNotationDefinition();
                }
                return instance;
            }
        }
    }
}
