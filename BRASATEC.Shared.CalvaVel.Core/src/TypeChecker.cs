/*
 * Type-checks a script in stages. The lexer first runs over the whole input to reject error
 * characters. Then a parser that bails out on the first error builds the tree, the longest
 * statement path is measured, a configuration listener walks the tree, and a visitor checks types
 * against the symbol table. Subclasses choose the entry rule and may replace the parse or check
 * steps.
 */
using System.Globalization;
using System.Linq;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using BRASATEC.Shared.CalvaVel.Abstractions;

namespace BRASATEC.Shared.CalvaVel.Core
{
  public abstract class TypeChecker : ITypeChecker
  {
    private readonly ICalvaVelConfiguration _configuration;
    private readonly CultureInfo _locale;

    protected ISymbolTable SymbolTable { get; }

    /// <summary>
    /// Stays -1 until Parse succeeds, and each later parse overwrites it.
    /// </summary>
    public int LongestStatementPathSize { get; protected set; } = -1;

    protected TypeChecker(ISymbolTable symbolTable, ICalvaVelConfiguration configuration, CultureInfo locale)
    {
      SymbolTable = symbolTable;
      _configuration = configuration;
      _locale = locale ?? CultureInfo.InvariantCulture;
    }

    public virtual ExpressionTypeCheckResult TypeCheck(string script)
    {
      var visitor = new TypeCheckVisitor(SymbolTable, _configuration.EnableExpandedVariableNames);
      return visitor.Visit(Parse(script));
    }

    protected virtual IParseTree Parse(string script)
    {
      IParseTree tree;
      var parser = SetupParser(script);
      try
      {
        tree = ParserContext(parser);
      }
      catch (ParseCanceledException e)
      {
        throw CreateParseException(e);
      }

      // Runs only after a successful parse, so both this visitor and the listener see a complete
      // tree.
      LongestStatementPathSize = new LongestStatementPathVisitor().Visit(tree);

      var languageConfigurationListener = new ConfigurationListener(_configuration);
      new ParseTreeWalker().Walk(languageConfigurationListener, tree);

      return tree;
    }

    protected virtual IParseTree ParserContext(CalvaVelParser parser)
    {
      return parser.main();
    }

    protected virtual ExpressionTypeCheckResult TypeCheck(IParseTree parseTree)
    {
      var visitor = new TypeCheckVisitor(SymbolTable, _configuration.EnableExpandedVariableNames);
      return visitor.Visit(parseTree);
    }
    
    private CalvaVelParser SetupParser(string input)
    {
      var lexer = new CalvaVelLexer(new AntlrInputStream(input), _configuration.EnableExpandedVariableNames, _locale);
      CheckInput(lexer);
      // CheckInput consumes every token, so the lexer must be reset. Without the reset, the token
      // stream would start at end of input.
      lexer.Reset();

      var parser = new CalvaVelParser(new CommonTokenStream(lexer));
      // On the first syntax error, BailErrorStrategy throws ParseCanceledException, which Parse
      // catches.
      parser.ErrorHandler = new BailErrorStrategy();
      return parser;
    }
    
    private void CheckInput(CalvaVelLexer lexer)
    {
      var errorTokens = lexer.GetAllTokens()
        .Where(TokenUtilities.IsErrorCharacter)
        .ToList();
      if (errorTokens.Count > 0)
      {
        // All error characters are reported at once, one ParseException per token, before parsing
        // starts.
        throw new System.AggregateException(errorTokens.Select(t => new ParseException(t, _locale, null, null)));
      }
    }
    
    private System.Exception CreateParseException(ParseCanceledException exception)
    {
      IToken offendingToken = null;
      RuleContext context = null;
      if (exception.InnerException is RecognitionException recognition)
      {
        offendingToken = recognition.OffendingToken;
        context = recognition.Context;
      }

      if (context is ParserRuleContext offendingContext)
      {
        var text = offendingContext.GetText();
        // A rule that matched empty text gives no useful location, so the search climbs to the
        // nearest ancestor with text and stops at the root.
        while (text == string.Empty)
        {
          if (!(offendingContext.Parent is ParserRuleContext parentContext))
          {
            break;
          }
          offendingContext = parentContext;
          text = offendingContext.GetText();
        }
        return new ParseException(offendingToken, _locale, offendingContext, exception.InnerException);
      }
      // Without a rule context, the original ParseCanceledException is returned unchanged.
      return exception;
    }
  }
}
