/*
 * Registers handlers for RTF paragraph-level control words and provides the extension helpers
 * those handlers call on an IParagraphSettingsInterpreter. RegisterTagActions fills a
 * word-to-action map, and each action reads the tag's numeric or toggle value and writes it into
 * the interpreter's current ParagraphSettings. Most actions go through
 * GetCurrentParagraphSettingsAllocated, and nested frame, spacing and indentation objects go
 * through their own Get...Allocated calls. Some words cannot be applied on their own and are
 * parked on the interpreter as pending state. Line spacing waits for \slmult, and tab stop
 * alignment and leader wait for \tx or \tb. \pard clears the border, the nesting level and the
 * current paragraph settings.
 */
using System;
using System.Collections.Generic;
using Synetors.Collections;
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;

namespace Synetors.Documents.RichText.Rtf
{
	/// <summary>
	/// Stateless; all per-document state lives on the interpreter passed to each helper.
	/// </summary>
	internal static class ParagraphSettingsHandler
	{
		/// <summary>
		/// Uses indexer assignment, so an existing entry for the same word is replaced rather than
		/// raising an error. Chained assignments such as posx/posnegx store one shared delegate
		/// under both keys. Each action gets the interpreter and the tag, and ignores the tag when
		/// the word carries no parameter.
		/// </summary>
		public static void RegisterTagActions<TInterpreter>(
			Dictionary<string, Action<TInterpreter, IRtfTag>> m )
			where TInterpreter : InterpreterBase<TInterpreter>, IParagraphSettingsInterpreter, new()
		{
			m["qc"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().ParagraphAlignment = ParagraphAlignment.Center;
			m["qd"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().ParagraphAlignment = ParagraphAlignment.Distribute;
			m["qj"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().ParagraphAlignment = ParagraphAlignment.Justify;
			m["ql"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().ParagraphAlignment = ParagraphAlignment.Left;
			m["qr"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().ParagraphAlignment = ParagraphAlignment.Right;

			m["brdrbtw"] = ( i, t ) => i.InitializeCurrentParagraphSettingsBorder( ParagraphBorderSide.Between );
			m["brdrb"] = ( i, t ) => i.InitializeCurrentParagraphSettingsBorder( ParagraphBorderSide.Bottom );
			m["brdrl"] = ( i, t ) => i.InitializeCurrentParagraphSettingsBorder( ParagraphBorderSide.Left );
			m["brdrr"] = ( i, t ) => i.InitializeCurrentParagraphSettingsBorder( ParagraphBorderSide.Right );
			m["brdrt"] = ( i, t ) => i.InitializeCurrentParagraphSettingsBorder( ParagraphBorderSide.Top );

			m["faauto"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().TextAlignment = ParagraphTextAlignment.AutomaticallySet;
			m["faroman"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().TextAlignment = ParagraphTextAlignment.LeftOrBaseline;
			m["favar"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().TextAlignment = ParagraphTextAlignment.RightOrTop;
			m["facenter"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().TextAlignment = ParagraphTextAlignment.Center;
			m["fahang"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().TextAlignment = ParagraphTextAlignment.Bottom;

			// frame properties
			m["abslock"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().AnchorLock = t.GetTogglePropertyValue( false );
			m["dropcapli"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().DropCapLines = t.ValueAsNumber;
			m["dropcapt"] = ( i, t ) => i.SetFrameDropCapType( t.ValueAsNumber );
			m["absh"] = ( i, t ) => i.SetFrameHeight( t.ValueAsNumber );
			m["posxc"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Center;
			m["posxi"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Inside;
			m["posxl"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Left;
			m["posxo"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Outside;
			m["posxr"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Right;
			m["phcol"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAnchor = TextFrameAnchor.Text;
			m["phmrg"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAnchor = TextFrameAnchor.Margin;
			m["phpg"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAnchor = TextFrameAnchor.Page;
			m["dxfrtext"] = ( i, t ) => i.SetFramePaddingAllSides( t.ValueAsNumber );
			m["dfrmtxtx"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalPadding = new Extent( t.ValueAsNumber, ExtentUnitType.Twips );
			m["dfrmtxty"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalPadding = new Extent( t.ValueAsNumber, ExtentUnitType.Twips );
			m["posx"] = m["posnegx"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().X = new Extent( t.ValueAsNumber, ExtentUnitType.Twips );
			m["posy"] = m["posnegy"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().Y = new Extent( t.ValueAsNumber, ExtentUnitType.Twips );
			m["posyb"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.Bottom;
			m["posyc"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.Center;
			m["posyil"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.InsideLineEnd;
			m["posyin"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.Inside;
			m["posyout"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.Outside;
			m["posyt"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.Top;
			m["pvmrg"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAnchor = TextFrameAnchor.Margin;
			m["pvpg"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAnchor = TextFrameAnchor.Page;
			m["pvpara"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAnchor = TextFrameAnchor.Text;
			m["absw"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().Width = new Extent( t.ValueAsNumber, ExtentUnitType.Twips );
			m["wraparound"] = ( i, t ) => i.SetFrameWrap( TextFrameWrap.Around );
			m["wrapdefault"] = ( i, t ) => i.SetFrameWrap( TextFrameWrap.Default );
			m["nowrap"] = ( i, t ) => i.SetFrameWrap( TextFrameWrap.None );
			m["wrapthrough"] = ( i, t ) => i.SetFrameWrap( TextFrameWrap.Through );
			m["wraptight"] = ( i, t ) => i.SetFrameWrap( TextFrameWrap.Tight );

			m["curi"] = ( i, t ) => i.SetIndentation( ParagraphIndentationArea.EndCharacterUnits, t.ValueAsNumber );
			m["rin"] = ( i, t ) => i.SetIndentation( ParagraphIndentationArea.EndTwips, t.ValueAsNumber );
			m["cufi"] = ( i, t ) => i.SetIndentation( ParagraphIndentationArea.FirstLineCharacterUnits, t.ValueAsNumber );
			m["fi"] = ( i, t ) => i.SetIndentation( ParagraphIndentationArea.FirstLineTwips, t.ValueAsNumber );
			m["li"] = ( i, t ) => i.SetIndentation( ParagraphIndentationArea.LeftTwips, t.ValueAsNumber );
			m["ri"] = ( i, t ) => i.SetIndentation( ParagraphIndentationArea.RightTwips, t.ValueAsNumber );
			m["culi"] = ( i, t ) => i.SetIndentation( ParagraphIndentationArea.StartCharacterUnits, t.ValueAsNumber );
			m["lin"] = ( i, t ) => i.SetIndentation( ParagraphIndentationArea.StartTwips, t.ValueAsNumber );
			m["ilvl"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().ListLevel = t.ValueAsNumber;

			m["pard"] = ( i, t ) => i.ResetParagraphSettings();
			m["intbl"] = ( i, t ) => i.SetParagraphNestingLevelIfNull( 1 );
			m["itap"] = ( i, t ) => i.CurrentParagraphNestingLevel = t.ValueAsNumber;

			m["adjustright"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().AdjustRightIndent = true;
			m["contextualspace"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().ContextualSpacing = true;
			m["keep"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().KeepLinesOnOnePage = true;
			m["keepn"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().KeepWithNext = true;

			m["ltrpar"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().RightToLeft = false;
			m["indmirror"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().MirrorIndents = true;
			m["nooverflow"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().OverflowPunctuation = false;
			m["nosnaplinegrid"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().SnapToGrid = false;
			m["nowidctlpar"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().WidowControl = false;
			m["nowwrap"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().WordWrap = false;
			m["rtlpar"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().RightToLeft = true;
			m["pagebb"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().StartOnNextPage = true;
			m["hyphpar"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().SuppressAutoHyphens = !t.GetTogglePropertyValue( true );
			m["noline"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().SuppressLineNumbers = true;
			m["absnoovrlp"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().SuppressOverlap = t.GetTogglePropertyValue( true );
			m["toplinepunct"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().TopLinePunctuation = true;
			m["widctlpar"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().WidowControl = true;

			// paragraph shading
			m["cbpat"] = ( i, t ) => i.SetParagraphShadingBackground( i.GetColorInfo( t.ValueAsNumber ) );
			m["bgbdiag"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.BackwardDiagonal );
			m["bgcross"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.Cross );
			m["bgdkbdiag"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.DarkBackwardDiagonal );
			m["bgdkcross"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.DarkCross );
			m["bgdkdcross"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.DarkDiagonalCross );
			m["bgdkfdiag"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.DarkForwardDiagonal );
			m["bgdkhoriz"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.DarkHorizontal );
			m["bgdkvert"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.DarkVertical );
			m["bgdcross"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.DiagonalCross );
			m["bgfdiag"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.ForwardDiagonal );
			m["bghoriz"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.Horizontal );
			m["cfpat"] = ( i, t ) => i.SetParagraphShadingPatternColor( i.GetColorInfo( t.ValueAsNumber ) );
			m["shading"] = ( i, t ) => i.SetParagraphShadingPattern( t.GetShadingPercentPropertyValue() );
			m["bgvert"] = ( i, t ) => i.SetParagraphShadingPattern( ShadingPattern.Vertical );

			// paragraph spacing
			m["lisa"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetSpacingAllocated().AfterParagraph = new ParagraphVerticalSpacing( t.ValueAsNumber );
			m["sa"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetSpacingAllocated().AfterParagraph = new ParagraphVerticalSpacing( new Extent( t.ValueAsNumber, ExtentUnitType.Twips ) );
			m["lisb"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetSpacingAllocated().BeforeParagraph = new ParagraphVerticalSpacing( t.ValueAsNumber );
			m["sb"] = ( i, t ) => i.GetCurrentParagraphSettingsAllocated().GetSpacingAllocated().BeforeParagraph = new ParagraphVerticalSpacing( new Extent( t.ValueAsNumber, ExtentUnitType.Twips ) );
			m["sl"] = ( i, t ) => i.SetLineSpacing( t.ValueAsNumber );
			m["slmult"] = ( i, t ) => i.SetLineSpacingIsPercent( t.GetTogglePropertyValue( true ) );

			// tab stops
			m["tldot"] = ( i, t ) => i.SetPendingTabStopLeader( TabStopLeader.Dots );
			m["tlth"] = ( i, t ) => i.SetPendingTabStopLeader( TabStopLeader.Underline );
			m["tlhyph"] = ( i, t ) => i.SetPendingTabStopLeader( TabStopLeader.Hyphenated );
			m["tlmdot"] = ( i, t ) => i.SetPendingTabStopLeader( TabStopLeader.MiddleDot );
			m["tlul"] = ( i, t ) => i.SetPendingTabStopLeader( TabStopLeader.Underline );
			m["tb"] = ( i, t ) => i.SetTabStopPositionTwips( t.ValueAsNumber, true );
			m["tqc"] = ( i, t ) => i.SetPendingTabStopAlignment( TabStopAlignment.Center );
			m["tqdec"] = ( i, t ) => i.SetPendingTabStopAlignment( TabStopAlignment.Decimal );
			m["tx"] = ( i, t ) => i.SetTabStopPositionTwips( t.ValueAsNumber, false );
			m["tqr"] = ( i, t ) => i.SetPendingTabStopAlignment( TabStopAlignment.Right );
		}

		// GENERAL HELPERS

		// initializes the current paragraph settings border.
		// (note: this should be performed once and before a paragraph border command is applied)
		public static void InitializeCurrentParagraphSettingsBorder( this IParagraphSettingsInterpreter interpreter,
			ParagraphBorderSide side )
		{
			// Allocating here means even a border word on a paragraph with no prior settings
			// creates a settings object first.
			ParagraphSettings settings = interpreter.GetCurrentParagraphSettingsAllocated();

			// Borders are created once per settings object, so later sides are added to the same
			// ParagraphBorderSettings instead of discarding sides already set.
			if ( settings.Borders == null )
			{
				settings.Borders = new ParagraphBorderSettings();
			}

			ParagraphBorderSettings borderSettings = settings.Borders;

			// If the side already has a border, that instance is reused, so a repeated \brdrb
			// keeps attributes already written to it.
			RichTextBorder border = RtfUtilities.GetBorderSide( borderSettings, side );

			// Only a missing side gets a fresh RichTextBorder, which is then stored back into the
			// settings before it becomes current.
			if ( border == null )
			{
				border = new RichTextBorder();
				RtfUtilities.SetBorderSide( borderSettings, side, border );
			}

			// The returned border becomes the interpreter's current border, the object that border
			// attribute words following the side word are expected to modify.
			interpreter.SetCurrentBorder( border );
		}

		/// <summary>
		/// Handles \pard. Clearing CurrentParagraphSettings means the next Get...Allocated call
		/// builds a fresh object, not a modified copy. Pending line spacing and pending tab stop
		/// alignment and leader are not touched here.
		/// </summary>
		public static void ResetParagraphSettings( this IParagraphSettingsInterpreter interpreter )
		{
			// Dropping the current border stops later border attributes from landing on the
			// previous paragraph's border.
			interpreter.SetCurrentBorder( null );
			interpreter.CurrentParagraphNestingLevel = null;
			// Set to null rather than reset in place, so the previous paragraph's settings object
			// stays as it was for any holder of that reference.
			interpreter.CurrentParagraphSettings = null;
		}

		/// <summary>
		/// Maps the \dropcapt parameter to a drop cap kind.
		/// </summary>
		public static void SetFrameDropCapType( this IParagraphSettingsInterpreter interpreter, int dropCapType )
		{
			TextFrameSettings f = interpreter.GetCurrentParagraphSettingsAllocated().GetFrameAllocated();

			// Only 1 and 2 are recognised. Any other value, for example 0 or 3, leaves DropCap
			// unchanged, but the frame has still been allocated by the line above.
			switch ( dropCapType )
			{
				case 1: f.DropCap = TextFrameDropCap.Margin; break;
				case 2: f.DropCap = TextFrameDropCap.Body; break;
			}
		}

		/// <summary>
		/// Converts the \absh parameter into a frame height plus an extent rule.
		/// </summary>
		public static void SetFrameHeight( this IParagraphSettingsInterpreter interpreter, int height )
		{
			TextFrameSettings f = interpreter.GetCurrentParagraphSettingsAllocated().GetFrameAllocated();

			Extent? extent;
			ExtentRule rule;
			// RtfUtilities decides both the extent (which may be null) and the rule from the
			// single signed number, so the sign handling lives there, not here.
			RtfUtilities.GetExtentAndRule( height, out extent, out rule );
			f.Height = new TextFrameHeight( extent, rule );
		}

		/// <summary>
		/// Handles \dxfrtext, which applies one distance to both directions; \dfrmtxtx and
		/// \dfrmtxty set each direction on its own.
		/// </summary>
		public static void SetFramePaddingAllSides( this IParagraphSettingsInterpreter interpreter, int twips )
		{
			TextFrameSettings f = interpreter.GetCurrentParagraphSettingsAllocated().GetFrameAllocated();

			// Extent is assigned to both properties, so a later \dfrmtxtx or \dfrmtxty overrides
			// just one direction.
			Extent e = new Extent( twips, ExtentUnitType.Twips );
			f.HorizontalPadding = e;
			f.VerticalPadding = e;
		}

		/// <summary>
		/// Unlike the other frame helpers, this one does not allocate a frame.
		/// </summary>
		public static void SetFrameWrap( this IParagraphSettingsInterpreter interpreter, TextFrameWrap wrap )
		{
			ParagraphSettings p = interpreter.GetCurrentParagraphSettingsAllocated();

			// we must assert that the frame has been initialized
			if ( p.Frame == null )
			{
				// A wrap word seen before any frame-creating word is dropped, so \wraparound only
				// takes effect after something like \posx or \absw has allocated the frame.
				return;
			}

			p.Frame.Wrap = wrap;
		}

		/// <summary>
		/// Routes every indentation control word to the Start, End or FirstLine slot, in character
		/// units (plain int) or twips (Extent).
		/// </summary>
		public static void SetIndentation( this IParagraphSettingsInterpreter interpreter,
			ParagraphIndentationArea area, int value )
		{
			ParagraphSettings p = interpreter.GetCurrentParagraphSettingsAllocated();
			ParagraphIndentationSettings indentation = p.GetIndentationAllocated();

			// Character-unit areas pass the raw number to Indentation, and twips areas wrap it in
			// a twips Extent first.
			switch ( area )
			{
				case ParagraphIndentationArea.EndCharacterUnits:
					indentation.End = new Indentation( value );
					break;

				case ParagraphIndentationArea.EndTwips:
					indentation.End = new Indentation( new Extent( value, ExtentUnitType.Twips ) );
					break;

				case ParagraphIndentationArea.FirstLineCharacterUnits:
				case ParagraphIndentationArea.FirstLineTwips:
				{
					// determine the indentation, and direction of the indent
					bool isNegative = value < 0;
					// First-line indents are stored as a magnitude plus a direction flag. For
					// example, \fi-360 gives isNegative true and absValue 360, so FirstLine
					// becomes 360 twips marked negative, a hanging indent.
					int absValue = Math.Abs( value );
					Indentation i;

					if ( area == ParagraphIndentationArea.FirstLineCharacterUnits )
					{
						i = new Indentation( absValue );
					}
					else
					{
						i = new Indentation( new Extent( absValue, ExtentUnitType.Twips ) );
					}

					// Character units and twips share this path and differ only in how the
					// Indentation is built.
					indentation.FirstLine = new FirstLineIndentation( i, isNegative );
					break;
				}

				case ParagraphIndentationArea.StartCharacterUnits:
					indentation.Start = new Indentation( value );
					break;

				case ParagraphIndentationArea.StartTwips:
					indentation.Start = new Indentation( new Extent( value, ExtentUnitType.Twips ) );
					break;

				// The test is != true, so a RightToLeft of null counts as left-to-right. Because
				// this reads the flag at the time the word is seen, \rtlpar must come before \li
				// for \li to land on End.
				case ParagraphIndentationArea.LeftTwips:
					// left is start unless RTL is on (in which case it is end)
					if ( p.RightToLeft != true )
					{
						// Jumping to the StartTwips case reuses its twips conversion instead of
						// duplicating it.
						goto case ParagraphIndentationArea.StartTwips;
					}

					goto case ParagraphIndentationArea.EndTwips;

				// Mirror image of LeftTwips. \ri720 sets End in a left-to-right paragraph and
				// Start in one marked right-to-left.
				case ParagraphIndentationArea.RightTwips:
					// right is end unless RTL is on (in which case it is start)
					if ( p.RightToLeft != true )
					{
						goto case ParagraphIndentationArea.EndTwips;
					}

					goto case ParagraphIndentationArea.StartTwips;
			}
		}

		/// <summary>
		/// Handles \sl. The value is only stored, because its meaning depends on the \slmult that
		/// may follow.
		/// </summary>
		public static void SetLineSpacing( this IParagraphSettingsInterpreter interpreter, int lineSpacing )
		{
			interpreter.PendingLineSpacing = lineSpacing;
		}

		// Note: lineSpacingIsPercent is determined from the \slmult paramter. We should read the spacing paramter
		// and figure out the line spacing based on whether it's a percent. Unfortunately since the order isn't
		// guaranteed, we need to store the spacing information to be used when encountering the \slmult parameter.
		public static void SetLineSpacingIsPercent( this IParagraphSettingsInterpreter interpreter,
			bool lineSpacingIsPercent )
		{
			// Without a preceding \sl there is nothing to convert, so \slmult alone changes no
			// spacing.
			if ( interpreter.PendingLineSpacing == null )
			{
				return;
			}

			// The pending value is consumed and cleared, so a second \slmult without a new \sl
			// does nothing.
			int v = (int)interpreter.PendingLineSpacing;
			interpreter.PendingLineSpacing = null;

			ParagraphSpacingSettings s = interpreter.GetCurrentParagraphSettingsAllocated().GetSpacingAllocated();

			if ( lineSpacingIsPercent )
			{
				// Percent mode treats 240 as single spacing. For example, \sl360\slmult1 gives 360
				// / 240 = 1.5, and \sl480 gives 2.0.
				float value = v / 240f;
				s.LineSpacing = new LineSpacing( value );
				return;
			}

			// In absolute mode the sign picks the rule. \sl-240 gives 240 twips Exactly, and
			// \sl240 gives 240 twips AtLeast.
			bool isNegative = v < 0;
			int absValue = Math.Abs( v );
			s.LineSpacing = new LineSpacing( new Extent( absValue, ExtentUnitType.Twips ),
				( isNegative ? ExtentRule.Exactly : ExtentRule.AtLeast ) );
		}

		/// <summary>
		/// Handles \intbl, which only marks the paragraph as inside a table.
		/// </summary>
		public static void SetParagraphNestingLevelIfNull( this IParagraphSettingsInterpreter interpreter,
			int nestingLevel )
		{
			// An explicit \itap value already stored is kept, so \itap2\intbl stays at level 2.
			// \itap assigns directly, so it overrides an earlier \intbl.
			if ( interpreter.CurrentParagraphNestingLevel == null )
			{
				interpreter.CurrentParagraphNestingLevel = nestingLevel;
			}
		}

		/// <summary>
		/// Each of the three shading helpers passes a getter and a setter to RtfUtilities. The
		/// setter lets that code store a newly created shading object back on the current paragraph
		/// settings.
		/// </summary>
		public static void SetParagraphShadingBackground( this IParagraphSettingsInterpreter interpreter, ColorInfo background )
		{
			RtfUtilities.SetShadingBackground( background,
				() => interpreter.GetCurrentParagraphSettingsAllocated().Shading,
				s => interpreter.GetCurrentParagraphSettingsAllocated().Shading = s );
		}

		/// <summary>
		/// The pattern is nullable because the \shading handler passes whatever
		/// GetShadingPercentPropertyValue returns, while the named pattern words always pass a
		/// concrete value.
		/// </summary>
		public static void SetParagraphShadingPattern( this IParagraphSettingsInterpreter interpreter,
			ShadingPattern? pattern )
		{
			RtfUtilities.SetShadingPattern( pattern,
				() => interpreter.GetCurrentParagraphSettingsAllocated().Shading,
				s => interpreter.GetCurrentParagraphSettingsAllocated().Shading = s );
		}

		/// <summary>
		/// Handles \cfpat. The colour index has already been resolved to a ColorInfo by the caller
		/// through GetColorInfo.
		/// </summary>
		public static void SetParagraphShadingPatternColor( this IParagraphSettingsInterpreter interpreter,
			ColorInfo patternColor )
		{
			RtfUtilities.SetShadingPatternColor( patternColor,
				() => interpreter.GetCurrentParagraphSettingsAllocated().Shading,
				s => interpreter.GetCurrentParagraphSettingsAllocated().Shading = s );
		}

		/// <summary>
		/// The alignment is held until the next \tx or \tb consumes it.
		/// </summary>
		public static void SetPendingTabStopAlignment( this IParagraphSettingsInterpreter interpreter,
			TabStopAlignment alignment )
		{
			interpreter.PendingTabStopAlignment = alignment;
		}

		/// <summary>
		/// The leader is stored the same way but is not cleared when a tab stop is added.
		/// </summary>
		public static void SetPendingTabStopLeader( this IParagraphSettingsInterpreter interpreter,
			TabStopLeader leader )
		{
			interpreter.PendingTabStopLeader = leader;
		}

		/// <summary>
		/// Handles both \tx (isBar false) and \tb (isBar true). Each call appends one tab stop to
		/// the current paragraph settings, built from the pending alignment and leader.
		/// </summary>
		public static void SetTabStopPositionTwips( this IParagraphSettingsInterpreter interpreter,
			int position, bool isBar = false )
		{
			// \tb control word seems to be a bit peculiar because it immediately sets the position,
			// requiring us to overwrite whatever the alignment might have been set in the settings
			// (which in the case of \tb is incorrect).
			if ( isBar )
			{
				// For \tb this replaces any pending alignment, such as one from a preceding \tqc,
				// so a bar tab is always Bar.
				SetPendingTabStopAlignment( interpreter, TabStopAlignment.Bar );
			}

			TabStopCollection analysisTabStops = interpreter.GetCurrentParagraphSettingsAllocated().TabStops;

			Extent e = new Extent( (double)position, ExtentUnitType.Twips );
			// With nothing pending the stop defaults to Left with no leader. For example,
			// \tqr\tldot\tx720 adds a right-aligned, dotted stop at 720 twips, and a following
			// \tx1440 adds a Left stop that still uses the dotted leader.
			TabStopAlignment alignment = interpreter.PendingTabStopAlignment.GetValueOrDefault( TabStopAlignment.Left );
			TabStopLeader leader = interpreter.PendingTabStopLeader.GetValueOrDefault( TabStopLeader.None );

			// TabStops is used without a null check, so this relies on the settings object
			// supplying a collection.
			analysisTabStops.AddTab( e, alignment, leader );

			// we should clear the current pending tab stop alignment (don't clear the leader; that can persist)
			interpreter.PendingTabStopAlignment = null;
		}
	}
}
