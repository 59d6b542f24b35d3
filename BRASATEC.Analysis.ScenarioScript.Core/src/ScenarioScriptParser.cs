#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414
#pragma warning disable 649
#pragma warning disable 1591

namespace BRASATEC.Analysis.ScenarioScript.Core {
using System;
using Antlr4.Runtime;
using Antlr4.Runtime.Atn;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DFA = Antlr4.Runtime.Dfa.DFA;

[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.4")]
[System.CLSCompliant(false)]
public class ScenarioScriptParser : Parser {
	public const int
		T__0=1, T__1=2, T__2=3, T__3=4, ListSeparator=5, DecimalSeparator=6, FunctionIdentifier=7, 
		IntegerLiteral=8, FloatingPointLiteral=9, WhiteSpace=10, NotAvailableLiteral=11;
	public const int
		RULE_spec = 0, RULE_expressionlist = 1, RULE_expression = 2, RULE_simplerangeexpression = 3, 
		RULE_numberliteral = 4, RULE_arguments = 5, RULE_argumentlist = 6;

	public ScenarioScriptParser(ITokenStream input)
		: base(input)
	{
		_interp = new ParserATNSimulator(this, _ATN);
	}

	public class SpecContext : ParserRuleContext {
		public SpecContext( ParserRuleContext parent, int invokingState )
			: base( parent, invokingState )
		{
		}
		public override int RuleIndex { get { return RULE_spec; } }
	 
		public SpecContext() { }
		public virtual void CopyFrom(SpecContext context) {
			base.CopyFrom(context);
		}
	}
	public class FormulaExpressionContext : SpecContext {
		public ExpressionlistContext expressionlist() {
			return GetRuleContext<ExpressionlistContext>(0);
		}
		public FormulaExpressionContext(SpecContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterFormulaExpression(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitFormulaExpression(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitFormulaExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class LevelValueListContext : SpecContext {
		public NumberliteralContext[] numberliteral() {
			return GetRuleContexts<NumberliteralContext>();
		}
		public NumberliteralContext numberliteral(int i) {
			return GetRuleContext<NumberliteralContext>(i);
		}
		public ITerminalNode Eof() { return GetToken(ScenarioScriptParser.Eof, 0); }
		public ITerminalNode[] ListSeparator() { return GetTokens(ScenarioScriptParser.ListSeparator); }
		public ITerminalNode ListSeparator(int i) {
			return GetToken(ScenarioScriptParser.ListSeparator, i);
		}
		public LevelValueListContext(SpecContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterLevelValueList(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitLevelValueList(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitLevelValueList(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class NotAvailableContext : SpecContext {
		public ITerminalNode NotAvailableLiteral() { return GetToken(ScenarioScriptParser.NotAvailableLiteral, 0); }
		public ITerminalNode Eof() { return GetToken(ScenarioScriptParser.Eof, 0); }
		public NotAvailableContext(SpecContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterNotAvailable(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitNotAvailable(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitNotAvailable(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class SimpleRangeExpressionInSpecContext : SpecContext {
		public SimplerangeexpressionContext simplerangeexpression() {
			return GetRuleContext<SimplerangeexpressionContext>(0);
		}
		public ITerminalNode Eof() { return GetToken(ScenarioScriptParser.Eof, 0); }
		public SimpleRangeExpressionInSpecContext(SpecContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterSimpleRangeExpressionInSpec(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitSimpleRangeExpressionInSpec(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSimpleRangeExpressionInSpec(this);
			else return visitor.VisitChildren(this);
		}
	}

	[RuleVersion(0)]
	public SpecContext spec() {
		SpecContext _localctx = new SpecContext(_ctx, State);
		EnterRule(_localctx, 0, RULE_spec);
		int _la;
		try {
			State = 31;
			ErrorHandler.Sync(this);
			switch ( Interpreter.AdaptivePredict(_input,1,_ctx) ) {
			case 1:
				_localctx = new NotAvailableContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 14; Match(NotAvailableLiteral);
				State = 15; Match(Eof);
				}
				break;
			case 2:
				_localctx = new LevelValueListContext(_localctx);
				EnterOuterAlt(_localctx, 2);
				{
				State = 16; numberliteral();
				State = 21;
				ErrorHandler.Sync(this);
				_la = _input.La(1);
				while (_la==ListSeparator) {
					{
					{
					State = 17; Match(ListSeparator);
					State = 18; numberliteral();
					}
					}
					State = 23;
					ErrorHandler.Sync(this);
					_la = _input.La(1);
				}
				State = 24; Match(Eof);
				}
				break;
			case 3:
				_localctx = new SimpleRangeExpressionInSpecContext(_localctx);
				EnterOuterAlt(_localctx, 3);
				{
				State = 26; simplerangeexpression();
				State = 27; Match(Eof);
				}
				break;
			case 4:
				_localctx = new FormulaExpressionContext(_localctx);
				EnterOuterAlt(_localctx, 4);
				{
				State = 29; Match(T__0);
				State = 30; expressionlist();
				}
				break;
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	public class ExpressionlistContext : ParserRuleContext {
		public ExpressionContext[] expression() {
			return GetRuleContexts<ExpressionContext>();
		}
		public ExpressionContext expression(int i) {
			return GetRuleContext<ExpressionContext>(i);
		}
		public ITerminalNode[] ListSeparator() { return GetTokens(ScenarioScriptParser.ListSeparator); }
		public ITerminalNode ListSeparator(int i) {
			return GetToken(ScenarioScriptParser.ListSeparator, i);
		}
		public ExpressionlistContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_expressionlist; } }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterExpressionlist(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitExpressionlist(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitExpressionlist(this);
			else return visitor.VisitChildren(this);
		}
	}

	[RuleVersion(0)]
	public ExpressionlistContext expressionlist() {
		ExpressionlistContext _localctx = new ExpressionlistContext(_ctx, State);
		EnterRule(_localctx, 2, RULE_expressionlist);
		int _la;
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 33; expression();
			State = 38;
			ErrorHandler.Sync(this);
			_la = _input.La(1);
			while (_la==ListSeparator) {
				{
				{
				State = 34; Match(ListSeparator);
				State = 35; expression();
				}
				}
				State = 40;
				ErrorHandler.Sync(this);
				_la = _input.La(1);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	public class ExpressionContext : ParserRuleContext {
		public ExpressionContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_expression; } }
	 
		public ExpressionContext() { }
		public virtual void CopyFrom(ExpressionContext context) {
			base.CopyFrom(context);
		}
	}
	public class FunctionExpressionContext : ExpressionContext {
		public ITerminalNode FunctionIdentifier() { return GetToken(ScenarioScriptParser.FunctionIdentifier, 0); }
		public ArgumentsContext arguments() {
			return GetRuleContext<ArgumentsContext>(0);
		}
		public FunctionExpressionContext(ExpressionContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterFunctionExpression(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitFunctionExpression(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitFunctionExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class SimpleRangeExpressionInExpressionContext : ExpressionContext {
		public SimplerangeexpressionContext simplerangeexpression() {
			return GetRuleContext<SimplerangeexpressionContext>(0);
		}
		public SimpleRangeExpressionInExpressionContext(ExpressionContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterSimpleRangeExpressionInExpression(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitSimpleRangeExpressionInExpression(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSimpleRangeExpressionInExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class LevelValueExpressionContext : ExpressionContext {
		public NumberliteralContext numberliteral() {
			return GetRuleContext<NumberliteralContext>(0);
		}
		public LevelValueExpressionContext(ExpressionContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterLevelValueExpression(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitLevelValueExpression(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitLevelValueExpression(this);
			else return visitor.VisitChildren(this);
		}
	}

	[RuleVersion(0)]
	public ExpressionContext expression() {
		ExpressionContext _localctx = new ExpressionContext(_ctx, State);
		EnterRule(_localctx, 4, RULE_expression);
		try {
			State = 45;
			ErrorHandler.Sync(this);
			switch ( Interpreter.AdaptivePredict(_input,3,_ctx) ) {
			case 1:
				_localctx = new LevelValueExpressionContext(_localctx);
				EnterOuterAlt(_localctx, 1);
				{
				State = 41; numberliteral();
				}
				break;
			case 2:
				_localctx = new SimpleRangeExpressionInExpressionContext(_localctx);
				EnterOuterAlt(_localctx, 2);
				{
				State = 42; simplerangeexpression();
				}
				break;
			case 3:
				_localctx = new FunctionExpressionContext(_localctx);
				EnterOuterAlt(_localctx, 3);
				{
				State = 43; Match(FunctionIdentifier);
				State = 44; arguments();
				}
				break;
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	public class SimplerangeexpressionContext : ParserRuleContext {
		public SimplerangeexpressionContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_simplerangeexpression; } }
	 
		public SimplerangeexpressionContext() { }
		public virtual void CopyFrom(SimplerangeexpressionContext context) {
			base.CopyFrom(context);
		}
	}
	public class SimpleRangeExpressionContext : SimplerangeexpressionContext {
		public NumberliteralContext[] numberliteral() {
			return GetRuleContexts<NumberliteralContext>();
		}
		public NumberliteralContext numberliteral(int i) {
			return GetRuleContext<NumberliteralContext>(i);
		}
		public SimpleRangeExpressionContext(SimplerangeexpressionContext context) { CopyFrom(context); }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterSimpleRangeExpression(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitSimpleRangeExpression(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSimpleRangeExpression(this);
			else return visitor.VisitChildren(this);
		}
	}

	[RuleVersion(0)]
	public SimplerangeexpressionContext simplerangeexpression() {
		SimplerangeexpressionContext _localctx = new SimplerangeexpressionContext(_ctx, State);
		EnterRule(_localctx, 6, RULE_simplerangeexpression);
		try {
			_localctx = new SimpleRangeExpressionContext(_localctx);
			EnterOuterAlt(_localctx, 1);
			{
			State = 47; numberliteral();
			State = 48; Match(T__1);
			State = 49; numberliteral();
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	public class NumberliteralContext : ParserRuleContext {
		public ITerminalNode IntegerLiteral() { return GetToken(ScenarioScriptParser.IntegerLiteral, 0); }
		public ITerminalNode FloatingPointLiteral() { return GetToken(ScenarioScriptParser.FloatingPointLiteral, 0); }
		public NumberliteralContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_numberliteral; } }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterNumberliteral(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitNumberliteral(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitNumberliteral(this);
			else return visitor.VisitChildren(this);
		}
	}

	[RuleVersion(0)]
	public NumberliteralContext numberliteral() {
		NumberliteralContext _localctx = new NumberliteralContext(_ctx, State);
		EnterRule(_localctx, 8, RULE_numberliteral);
		int _la;
		try {
			State = 59;
			ErrorHandler.Sync(this);
			switch ( Interpreter.AdaptivePredict(_input,6,_ctx) ) {
			case 1:
				EnterOuterAlt(_localctx, 1);
				{
				State = 52;
				ErrorHandler.Sync(this);
				_la = _input.La(1);
				if (_la==T__1) {
					{
					State = 51; Match(T__1);
					}
				}

				State = 54; Match(IntegerLiteral);
				}
				break;
			case 2:
				EnterOuterAlt(_localctx, 2);
				{
				State = 56;
				ErrorHandler.Sync(this);
				_la = _input.La(1);
				if (_la==T__1) {
					{
					State = 55; Match(T__1);
					}
				}

				State = 58; Match(FloatingPointLiteral);
				}
				break;
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	public class ArgumentsContext : ParserRuleContext {
		public ArgumentlistContext argumentlist() {
			return GetRuleContext<ArgumentlistContext>(0);
		}
		public ArgumentsContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_arguments; } }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterArguments(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitArguments(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitArguments(this);
			else return visitor.VisitChildren(this);
		}
	}

	[RuleVersion(0)]
	public ArgumentsContext arguments() {
		ArgumentsContext _localctx = new ArgumentsContext(_ctx, State);
		EnterRule(_localctx, 10, RULE_arguments);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 61; Match(T__2);
			State = 62; argumentlist();
			State = 63; Match(T__3);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	public class ArgumentlistContext : ParserRuleContext {
		public NumberliteralContext[] numberliteral() {
			return GetRuleContexts<NumberliteralContext>();
		}
		public NumberliteralContext numberliteral(int i) {
			return GetRuleContext<NumberliteralContext>(i);
		}
		public ITerminalNode[] ListSeparator() { return GetTokens(ScenarioScriptParser.ListSeparator); }
		public ITerminalNode ListSeparator(int i) {
			return GetToken(ScenarioScriptParser.ListSeparator, i);
		}
		public ArgumentlistContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_argumentlist; } }
		public override void EnterRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.EnterArgumentlist(this);
		}
		public override void ExitRule(IParseTreeListener listener) {
			IScenarioScriptListener typedListener = listener as IScenarioScriptListener;
			if (typedListener != null) typedListener.ExitArgumentlist(this);
		}
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IScenarioScriptVisitor<TResult> typedVisitor = visitor as IScenarioScriptVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitArgumentlist(this);
			else return visitor.VisitChildren(this);
		}
	}

	[RuleVersion(0)]
	public ArgumentlistContext argumentlist() {
		ArgumentlistContext _localctx = new ArgumentlistContext(_ctx, State);
		EnterRule(_localctx, 12, RULE_argumentlist);
		int _la;
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 65; numberliteral();
			State = 70;
			ErrorHandler.Sync(this);
			_la = _input.La(1);
			while (_la==ListSeparator) {
				{
				{
				State = 66; Match(ListSeparator);
				State = 67; numberliteral();
				}
				}
				State = 72;
				ErrorHandler.Sync(this);
				_la = _input.La(1);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	public static readonly string[] ruleNames = {
		"spec", "expressionlist", "expression", "simplerangeexpression", "numberliteral", 
		"arguments", "argumentlist"
	};

	private static readonly string[] _LiteralNames = {
		null, "'='", "'-'", "'('", "')'"
	};
	private static readonly string[] _SymbolicNames = {
		null, null, null, null, null, "ListSeparator", "DecimalSeparator", "FunctionIdentifier", 
		"IntegerLiteral", "FloatingPointLiteral", "WhiteSpace", "NotAvailableLiteral"
	};
	public static readonly IVocabulary DefaultVocabulary = new Vocabulary(_LiteralNames, _SymbolicNames);

	[Obsolete("Use Vocabulary instead.")]
	public static readonly string[] tokenNames = GenerateTokenNames(DefaultVocabulary, _SymbolicNames.Length);

	private static string[] GenerateTokenNames(IVocabulary vocabulary, int length) {
		string[] tokenNames = new string[length];
		for (int i = 0; i < tokenNames.Length; i++) {
			tokenNames[i] = vocabulary.GetLiteralName(i);
			if (tokenNames[i] == null) {
				tokenNames[i] = vocabulary.GetSymbolicName(i);
			}

			if (tokenNames[i] == null) {
				tokenNames[i] = "<INVALID>";
			}
		}

		return tokenNames;
	}

	[Obsolete("Use IRecognizer.Vocabulary instead.")]
	public override string[] TokenNames
	{
		get
		{
			return tokenNames;
		}
	}

	[NotNull]
	public override IVocabulary Vocabulary
	{
		get
		{
			return DefaultVocabulary;
		}
	}

	public override string GrammarFileName { get { return "ScenarioScript.g4"; } }

	public override string[] RuleNames { get { return ruleNames; } }

	public override string SerializedAtn { get { return _serializedATN; } }

	public static readonly string _serializedATN =
		"\x3\xAF6F\x8320\x479D\xB75C\x4880\x1605\x191C\xAB37\x3\rL\x4\x2\t\x2\x4"+
		"\x3\t\x3\x4\x4\t\x4\x4\x5\t\x5\x4\x6\t\x6\x4\a\t\a\x4\b\t\b\x3\x2\x3\x2"+
		"\x3\x2\x3\x2\x3\x2\a\x2\x16\n\x2\f\x2\xE\x2\x19\v\x2\x3\x2\x3\x2\x3\x2"+
		"\x3\x2\x3\x2\x3\x2\x3\x2\x5\x2\"\n\x2\x3\x3\x3\x3\x3\x3\a\x3\'\n\x3\f"+
		"\x3\xE\x3*\v\x3\x3\x4\x3\x4\x3\x4\x3\x4\x5\x4\x30\n\x4\x3\x5\x3\x5\x3"+
		"\x5\x3\x5\x3\x6\x5\x6\x37\n\x6\x3\x6\x3\x6\x5\x6;\n\x6\x3\x6\x5\x6>\n"+
		"\x6\x3\a\x3\a\x3\a\x3\a\x3\b\x3\b\x3\b\a\bG\n\b\f\b\xE\bJ\v\b\x3\b\x2"+
		"\x2\x2\t\x2\x2\x4\x2\x6\x2\b\x2\n\x2\f\x2\xE\x2\x2\x2O\x2!\x3\x2\x2\x2"+
		"\x4#\x3\x2\x2\x2\x6/\x3\x2\x2\x2\b\x31\x3\x2\x2\x2\n=\x3\x2\x2\x2\f?\x3"+
		"\x2\x2\x2\xE\x43\x3\x2\x2\x2\x10\x11\a\r\x2\x2\x11\"\a\x2\x2\x3\x12\x17"+
		"\x5\n\x6\x2\x13\x14\a\a\x2\x2\x14\x16\x5\n\x6\x2\x15\x13\x3\x2\x2\x2\x16"+
		"\x19\x3\x2\x2\x2\x17\x15\x3\x2\x2\x2\x17\x18\x3\x2\x2\x2\x18\x1A\x3\x2"+
		"\x2\x2\x19\x17\x3\x2\x2\x2\x1A\x1B\a\x2\x2\x3\x1B\"\x3\x2\x2\x2\x1C\x1D"+
		"\x5\b\x5\x2\x1D\x1E\a\x2\x2\x3\x1E\"\x3\x2\x2\x2\x1F \a\x3\x2\x2 \"\x5"+
		"\x4\x3\x2!\x10\x3\x2\x2\x2!\x12\x3\x2\x2\x2!\x1C\x3\x2\x2\x2!\x1F\x3\x2"+
		"\x2\x2\"\x3\x3\x2\x2\x2#(\x5\x6\x4\x2$%\a\a\x2\x2%\'\x5\x6\x4\x2&$\x3"+
		"\x2\x2\x2\'*\x3\x2\x2\x2(&\x3\x2\x2\x2()\x3\x2\x2\x2)\x5\x3\x2\x2\x2*"+
		"(\x3\x2\x2\x2+\x30\x5\n\x6\x2,\x30\x5\b\x5\x2-.\a\t\x2\x2.\x30\x5\f\a"+
		"\x2/+\x3\x2\x2\x2/,\x3\x2\x2\x2/-\x3\x2\x2\x2\x30\a\x3\x2\x2\x2\x31\x32"+
		"\x5\n\x6\x2\x32\x33\a\x4\x2\x2\x33\x34\x5\n\x6\x2\x34\t\x3\x2\x2\x2\x35"+
		"\x37\a\x4\x2\x2\x36\x35\x3\x2\x2\x2\x36\x37\x3\x2\x2\x2\x37\x38\x3\x2"+
		"\x2\x2\x38>\a\n\x2\x2\x39;\a\x4\x2\x2:\x39\x3\x2\x2\x2:;\x3\x2\x2\x2;"+
		"<\x3\x2\x2\x2<>\a\v\x2\x2=\x36\x3\x2\x2\x2=:\x3\x2\x2\x2>\v\x3\x2\x2\x2"+
		"?@\a\x5\x2\x2@\x41\x5\xE\b\x2\x41\x42\a\x6\x2\x2\x42\r\x3\x2\x2\x2\x43"+
		"H\x5\n\x6\x2\x44\x45\a\a\x2\x2\x45G\x5\n\x6\x2\x46\x44\x3\x2\x2\x2GJ\x3"+
		"\x2\x2\x2H\x46\x3\x2\x2\x2HI\x3\x2\x2\x2I\xF\x3\x2\x2\x2JH\x3\x2\x2\x2"+
		"\n\x17!(/\x36:=H";
	public static readonly ATN _ATN =
		new ATNDeserializer().Deserialize(_serializedATN.ToCharArray());
}
}
