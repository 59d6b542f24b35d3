/*
 * Declares a delegate type that takes one LanguageGenerationProgress value and returns nothing.
 */
namespace Synetors.SyntaxParsing.CodeGeneration
{
    using Synetors.SyntaxParsing.Ebnf;
    using Synetors.SyntaxParsing.Internal;

    public delegate void LanguageGenerationProgressDelegate( LanguageGenerationProgress progress );
}
