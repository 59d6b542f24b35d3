/*
 * Turns RTF paragraph control words into changes on the interpreter's current paragraph settings.
 * RegisterTagActions fills a table from control word to action. Each action either writes a value
 * straight onto the paragraph, frame, spacing or indentation objects fetched through the
 * "Allocated" accessors, or calls one of the extension methods below. A few control words only
 * leave state on the interpreter for a later tag to use: an sl value waits for slmult, and tab
 * alignment and leader wait for tx or tb. Border words record the chosen side's border through
 * SetCurrentBorder, and pard clears that border, the nesting level and the current settings.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;
using System.Windows;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
	/// <summary>
	/// Stateless helpers: all state lives on the IParagraphSettingsInterpreter passed in, so one
	/// table and these methods can serve any number of interpreters.
	/// </summary>
	internal static class ParagraphSettingsHandler
	{
		/// <summary>
		/// Entries are written with the indexer, so a key already in the map is replaced, not
		/// duplicated. posx/posnegx and posy/posnegy share one lambda each through chained
		/// assignment. Most frame tags allocate a frame, but the wrap tags go through SetFrameWrap,
		/// which changes nothing unless a frame already exists. hyphpar stores the negation of its
		/// toggle value into SuppressAutoHyphens, while abslock and absnoovrlp store theirs
		/// directly. abslock passes false to GetTogglePropertyValue, and hyphpar, absnoovrlp and
		/// slmult pass true. cbpat and cfpat resolve their number through GetColorInfo before
		/// storing.
		/// </summary>
		public static void RegisterTagActions<TInterpreter>(
			Dictionary<string, Action<TInterpreter, IRtfTag>> m )
			where TInterpreter :
			InterpreterBase<TInterpreter>,
			IParagraphSettingsInterpreter,
			new()
		{
			m[ "qc" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().ParagraphAlignment = ParagraphAlignment.Center; };
			m[ "qd" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().ParagraphAlignment = ParagraphAlignment.Distribute; };
			m[ "qj" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().ParagraphAlignment = ParagraphAlignment.Justify; };
			m[ "ql" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().ParagraphAlignment = ParagraphAlignment.Left; };
			m[ "qr" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().ParagraphAlignment = ParagraphAlignment.Right; };
			m[ "brdrbtw" ] = ( i, t ) => { i.InitializeCurrentParagraphSettingsBorder( ParagraphBorderSide.Between ); };
			m[ "brdrb" ] = ( i, t ) => { i.InitializeCurrentParagraphSettingsBorder( ParagraphBorderSide.Bottom ); };
			m[ "brdrl" ] = ( i, t ) => { i.InitializeCurrentParagraphSettingsBorder( ParagraphBorderSide.Left ); };
			m[ "brdrr" ] = ( i, t ) => { i.InitializeCurrentParagraphSettingsBorder( ParagraphBorderSide.Right ); };
			m[ "brdrt" ] = ( i, t ) => { i.InitializeCurrentParagraphSettingsBorder( ParagraphBorderSide.Top ); };
			m[ "faauto" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().TextAlignment = ParagraphTextAlignment.Automatic; };
			m[ "faroman" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().TextAlignment = ParagraphTextAlignment.Subscript; };
			m[ "favar" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().TextAlignment = ParagraphTextAlignment.Superscript; };
			m[ "facenter" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().TextAlignment = ParagraphTextAlignment.Center; };
			m[ "fahang" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().TextAlignment = ParagraphTextAlignment.Hanging; };
			m[ "abslock" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().AnchorLock = t.GetTogglePropertyValue( false ); };
			m[ "dropcapli" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().DropCapLines = t.ValueAsNumber; };
			m[ "dropcapt" ] = ( i, t ) => { SetFrameDropCapType( i, t.ValueAsNumber ); };
			m[ "absh" ] = ( i, t ) => { SetFrameHeight( i, t.ValueAsNumber ); };
			m[ "posxc" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Center; };
			m[ "posxi" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Inside; };
			m[ "posxl" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Left; };
			m[ "posxo" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Outside; };
			m[ "posxr" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Right; };
			m[ "phcol" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAnchor = TextFrameAnchor.Column; };
			m[ "phmrg" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAnchor = TextFrameAnchor.Margin; };
			m[ "phpg" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalAnchor = TextFrameAnchor.Page; };
			m[ "dxfrtext" ] = ( i, t ) => { SetFramePaddingAllSides( i, t.ValueAsNumber ); };
			m[ "dfrmtxtx" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().HorizontalPadding = new Extent( t.ValueAsNumber, ExtentUnitType.Twips ); };
			m[ "dfrmtxty" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalPadding = new Extent( t.ValueAsNumber, ExtentUnitType.Twips ); };
			m[ "posx" ] = m[ "posnegx" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().X = new Extent( t.ValueAsNumber, ExtentUnitType.Twips ); };
			m[ "posy" ] = m[ "posnegy" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().Y = new Extent( t.ValueAsNumber, ExtentUnitType.Twips ); };
			m[ "posyb" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.Bottom; };
			m[ "posyc" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.Center; };
			m[ "posyil" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.InsideMargin; };
			m[ "posyin" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.Inside; };
			m[ "posyout" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.Outside; };
			m[ "posyt" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAlignment = TextFrameVerticalAlignment.Top; };
			m[ "pvmrg" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAnchor = TextFrameAnchor.Margin; };
			m[ "pvpg" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAnchor = TextFrameAnchor.Page; };
			m[ "pvpara" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().VerticalAnchor = TextFrameAnchor.Paragraph; };
			m[ "absw" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetFrameAllocated().Width = new Extent( t.ValueAsNumber, ExtentUnitType.Twips ); };
			m[ "wraparound" ] = ( i, t ) => { SetFrameWrap( i, TextFrameWrap.Around ); };
			m[ "wrapdefault" ] = ( i, t ) => { SetFrameWrap( i, TextFrameWrap.Default ); };
			m[ "nowrap" ] = ( i, t ) => { SetFrameWrap( i, TextFrameWrap.None ); };
			m[ "wrapthrough" ] = ( i, t ) => { SetFrameWrap( i, TextFrameWrap.AroundThroughLineSpacing ); };
			m[ "wraptight" ] = ( i, t ) => { SetFrameWrap( i, TextFrameWrap.Tight ); };
			m[ "curi" ] = ( i, t ) => { SetIndentation( i, ParagraphIndentationArea.EndCharacterUnits, t.ValueAsNumber ); };
			m[ "rin" ] = ( i, t ) => { SetIndentation( i, ParagraphIndentationArea.EndTwips, t.ValueAsNumber ); };
			m[ "cufi" ] = ( i, t ) => { SetIndentation( i, ParagraphIndentationArea.FirstLineCharacterUnits, t.ValueAsNumber ); };
			m[ "fi" ] = ( i, t ) => { SetIndentation( i, ParagraphIndentationArea.FirstLineTwips, t.ValueAsNumber ); };
			m[ "li" ] = ( i, t ) => { SetIndentation( i, ParagraphIndentationArea.LeftTwips, t.ValueAsNumber ); };
			m[ "ri" ] = ( i, t ) => { SetIndentation( i, ParagraphIndentationArea.RightTwips, t.ValueAsNumber ); };
			m[ "culi" ] = ( i, t ) => { SetIndentation( i, ParagraphIndentationArea.StartCharacterUnits, t.ValueAsNumber ); };
			m[ "lin" ] = ( i, t ) => { SetIndentation( i, ParagraphIndentationArea.StartTwips, t.ValueAsNumber ); };
			m[ "ilvl" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().ListLevel = t.ValueAsNumber; };
			m[ "pard" ] = ( i, t ) => { ResetParagraphSettings( i ); };
			m[ "intbl" ] = ( i, t ) => { SetParagraphNestingLevelIfNull( i, 1 ); };
			m[ "itap" ] = ( i, t ) => { i.CurrentParagraphNestingLevel = t.ValueAsNumber; };
			m[ "adjustright" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().AdjustRightIndent = true; };
			m[ "contextualspace" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().ContextualSpacing = true; };
			m[ "keep" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().KeepLinesOnOnePage = true; };
			m[ "keepn" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().KeepWithNext = true; };
			m[ "ltrpar" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().RightToLeft = false; };
			m[ "indmirror" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().MirrorIndents = true; };
			m[ "nooverflow" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().OverflowPunctuation = false; };
			m[ "nosnaplinegrid" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().SnapToGrid = false; };
			m[ "nowidctlpar" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().WidowControl = false; };
			m[ "nowwrap" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().WordWrap = false; };
			m[ "rtlpar" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().RightToLeft = true; };
			m[ "pagebb" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().StartOnNextPage = true; };
			m[ "hyphpar" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().SuppressAutoHyphens = !t.GetTogglePropertyValue( true ); };
			m[ "noline" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().SuppressLineNumbers = true; };
			m[ "absnoovrlp" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().SuppressOverlap = t.GetTogglePropertyValue( true ); };
			m[ "toplinepunct" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().TopLinePunctuation = true; };
			m[ "widctlpar" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().WidowControl = true; };
			m[ "cbpat" ] = ( i, t ) => { SetParagraphShadingBackground( i, i.GetColorInfo( t.ValueAsNumber ) ); };
			m[ "bgbdiag" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Diagonal30 ); };
			m[ "bgcross" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Cross25 ); };
			m[ "bgdkbdiag" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Diagonal5 ); };
			m[ "bgdkcross" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Cross10 ); };
			m[ "bgdkdcross" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Cross20 ); };
			m[ "bgdkfdiag" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Diagonal10 ); };
			m[ "bgdkhoriz" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Stripe20 ); };
			m[ "bgdkvert" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Stripe10 ); };
			m[ "bgdcross" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Cross30 ); };
			m[ "bgfdiag" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Diagonal25 ); };
			m[ "bghoriz" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Cross5 ); };
			m[ "cfpat" ] = ( i, t ) => { SetParagraphShadingPatternColor( i, i.GetColorInfo( t.ValueAsNumber ) ); };
			m[ "shading" ] = ( i, t ) => { SetParagraphShadingPattern( i, t.GetShadingPercentPropertyValue() ); };
			m[ "bgvert" ] = ( i, t ) => { SetParagraphShadingPattern( i, ShadingPattern.Stripe25 ); };
			m[ "lisa" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetSpacingAllocated().AfterParagraph = new ParagraphVerticalSpacing( t.ValueAsNumber ); };
			m[ "sa" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetSpacingAllocated().AfterParagraph = new ParagraphVerticalSpacing( new Extent( t.ValueAsNumber, ExtentUnitType.Twips ) ); };
			m[ "lisb" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetSpacingAllocated().BeforeParagraph = new ParagraphVerticalSpacing( t.ValueAsNumber ); };
			m[ "sb" ] = ( i, t ) => { i.GetCurrentParagraphSettingsAllocated().GetSpacingAllocated().BeforeParagraph = new ParagraphVerticalSpacing( new Extent( t.ValueAsNumber, ExtentUnitType.Twips ) ); };
			m[ "sl" ] = ( i, t ) => { SetLineSpacing( i, t.ValueAsNumber ); };
			m[ "slmult" ] = ( i, t ) => { SetLineSpacingIsPercent( i, t.GetTogglePropertyValue( true ) ); };
			m[ "tldot" ] = ( i, t ) => { SetPendingTabStopLeader( i, TabStopLeader.Dots ); };
			m[ "tlth" ] = ( i, t ) => { SetPendingTabStopLeader( i, TabStopLeader.Thickline ); };
			m[ "tlhyph" ] = ( i, t ) => { SetPendingTabStopLeader( i, TabStopLeader.Hyphens ); };
			m[ "tlmdot" ] = ( i, t ) => { SetPendingTabStopLeader( i, TabStopLeader.MiddleDots ); };
			m[ "tlul" ] = ( i, t ) => { SetPendingTabStopLeader( i, TabStopLeader.Underline ); };
			m[ "tb" ] = ( i, t ) => { SetTabStopPositionTwips( i, t.ValueAsNumber, true ); };
			m[ "tqc" ] = ( i, t ) => { SetPendingTabStopAlignment( i, TabStopAlignment.Center ); };
			m[ "tqdec" ] = ( i, t ) => { SetPendingTabStopAlignment( i, TabStopAlignment.Decimal ); };
			m[ "tx" ] = ( i, t ) => { SetTabStopPositionTwips( i, t.ValueAsNumber ); };
			m[ "tqr" ] = ( i, t ) => { SetPendingTabStopAlignment( i, TabStopAlignment.Right ); };
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void InitializeCurrentParagraphSettingsBorder( this IParagraphSettingsInterpreter interpreter, ParagraphBorderSide side )
		{
			// The Borders object and the side's border are created only when missing, so a second
			// brdrb in the same paragraph reuses the existing bottom border object rather than
			// replacing it.
			ParagraphSettings ps = interpreter.GetCurrentParagraphSettingsAllocated();
			if ( ps.Borders == null )
				ps.Borders = new ParagraphBorderSettings();
			ParagraphBorderSettings borders = ps.Borders;
			RichTextBorder border = borders.GetBorderSide( side );
			if ( border == null )
			{
				border = new RichTextBorder();
				borders.SetBorderSide( side, border );
			}
			// The border is made current whether it was just created or already present.
			interpreter.SetCurrentBorder( border );
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void ResetParagraphSettings( this IParagraphSettingsInterpreter interpreter )
		{
			// Only these three values are cleared. PendingLineSpacing, PendingTabStopAlignment and
			// PendingTabStopLeader are left as they are, so a pending tab leader set before pard
			// still applies to the next tx or tb.
			interpreter.SetCurrentBorder( null );
			interpreter.CurrentParagraphNestingLevel = null;
			// Dropping the settings object discards every paragraph property gathered so far:
			// alignment, frame, indentation, spacing, shading and tab stops.
			interpreter.CurrentParagraphSettings = null;
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetFrameDropCapType( this IParagraphSettingsInterpreter interpreter, int dropCapType )
		{
			TextFrameSettings frame = interpreter.GetCurrentParagraphSettingsAllocated().GetFrameAllocated();
			// Only 1 and 2 are mapped. Any other value, such as 0 or 3, leaves DropCap as it was,
			// although the frame is still allocated.
			switch ( dropCapType )
			{
				case 1:
					frame.DropCap = TextFrameDropCap.Drop;
					break;
				case 2:
					frame.DropCap = TextFrameDropCap.Margin;
					break;
			}
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetFrameHeight( this IParagraphSettingsInterpreter interpreter, int height )
		{
			TextFrameSettings frame = interpreter.GetCurrentParagraphSettingsAllocated().GetFrameAllocated();
			Extent? extent;
			ExtentRule rule;
			// How the signed RTF height splits into an extent and a rule is decided by
			// RtfUtilities.GetExtentAndRule. The extent is nullable, so the frame height may carry
			// a null extent with a rule.
			RtfUtilities.GetExtentAndRule( height, out extent, out rule );
			frame.Height = new TextFrameHeight( extent, rule );
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetFramePaddingAllSides( this IParagraphSettingsInterpreter interpreter, int twips )
		{
			TextFrameSettings frame = interpreter.GetCurrentParagraphSettingsAllocated().GetFrameAllocated();
			// One value goes to both paddings. dfrmtxtx and dfrmtxty set each side separately, so
			// among these tags the last one in the stream wins for each direction.
			Extent extent = new Extent( twips, ExtentUnitType.Twips );
			frame.HorizontalPadding = extent;
			frame.VerticalPadding = extent;
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetFrameWrap( this IParagraphSettingsInterpreter interpreter, TextFrameWrap wrap )
		{
			ParagraphSettings ps = interpreter.GetCurrentParagraphSettingsAllocated();
			// Unlike the other frame setters, this method does not allocate a frame. A wrap tag
			// that comes before any frame-creating tag in the paragraph is dropped, though the
			// paragraph settings are still allocated.
			if ( ps.Frame == null )
				return;
			ps.Frame.Wrap = wrap;
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetIndentation( this IParagraphSettingsInterpreter interpreter, ParagraphIndentationArea area, int value )
		{
			ParagraphSettings ps = interpreter.GetCurrentParagraphSettingsAllocated();
			ParagraphIndentationSettings indentation = ps.GetIndentationAllocated();
			// The character-unit areas pass the raw number to Indentation, and the twip areas wrap
			// it in a twip Extent first.
			switch ( area )
			{
				case ParagraphIndentationArea.EndCharacterUnits:
					indentation.End = new Indentation( value );
					break;
				case ParagraphIndentationArea.EndTwips:
					indentation.End = new Indentation( new Extent( value, ExtentUnitType.Twips ) );
					break;
				case ParagraphIndentationArea.FirstLineTwips:
				case ParagraphIndentationArea.FirstLineCharacterUnits:
					// The sign becomes a flag and the magnitude the size. For example, fi-360
					// gives w = 360 and isReverse = true, and cufi200 gives w = 200 character
					// units and isReverse = false.
					bool isReverse = ( value < 0 );
					int w = Math.Abs( value );
					Indentation firstLineIndent;
					if ( area == ParagraphIndentationArea.FirstLineCharacterUnits )
						firstLineIndent = new Indentation( w );
					else
						firstLineIndent = new Indentation( new Extent( w, ExtentUnitType.Twips ) );
					indentation.FirstLine = new FirstLineIndentation( firstLineIndent, isReverse );
					break;
				case ParagraphIndentationArea.StartCharacterUnits:
					indentation.Start = new Indentation( value );
					break;
				case ParagraphIndentationArea.StartTwips:
					indentation.Start = new Indentation( new Extent( value, ExtentUnitType.Twips ) );
					break;
				// Left and right are mapped to start and end according to the paragraph's
				// direction at the moment the tag is seen. RightToLeft that is null or false
				// counts as left-to-right. So \rtlpar\li720 sets End to 720 twips, while
				// \li720\rtlpar sets Start, because rtlpar came too late.
				case ParagraphIndentationArea.LeftTwips:
					if ( ps.RightToLeft != true )
						goto case ParagraphIndentationArea.StartTwips;
					goto case ParagraphIndentationArea.EndTwips;
				// This mirrors LeftTwips: in left-to-right paragraphs right means End, and in
				// right-to-left paragraphs it means Start.
				case ParagraphIndentationArea.RightTwips:
					if ( ps.RightToLeft != true )
						goto case ParagraphIndentationArea.EndTwips;
					goto case ParagraphIndentationArea.StartTwips;
			}
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetLineSpacing( this IParagraphSettingsInterpreter interpreter, int lineSpacing )
		{
			// sl only records the number. Nothing reaches the spacing settings until slmult
			// consumes it, and a second sl before slmult overwrites the first.
			interpreter.PendingLineSpacing = lineSpacing;
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetLineSpacingIsPercent( this IParagraphSettingsInterpreter interpreter, bool lineSpacingIsPercent )
		{
			// slmult with no pending sl is ignored. The pending value is cleared before use, so
			// one sl feeds at most one slmult.
			if ( interpreter.PendingLineSpacing == null )
				return;
			int lineSpacing = interpreter.PendingLineSpacing.Value;
			interpreter.PendingLineSpacing = null;
			ParagraphSpacingSettings spacing = interpreter.GetCurrentParagraphSettingsAllocated().GetSpacingAllocated();
			if ( lineSpacingIsPercent )
			{
				// The percent form divides by 240 to get a multiplier. sl360 followed by slmult1
				// gives 1.5, and sl480 gives 2.0.
				float mOffset = ( float )lineSpacing / 240;
				spacing.LineSpacing = new LineSpacing( mOffset );
			}
			else
			{
				// In the fixed form the sign chooses the rule. sl-300 with slmult0 gives 300 twips
				// with Exact, while sl300, or sl0, gives AtLeast.
				bool isReverse = ( lineSpacing < 0 );
				int w = Math.Abs( lineSpacing );
				spacing.LineSpacing = new LineSpacing( new Extent( w, ExtentUnitType.Twips ), isReverse ? ExtentRule.Exact : ExtentRule.AtLeast );
			}
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetParagraphNestingLevelIfNull( this IParagraphSettingsInterpreter interpreter, int nestingLevel )
		{
			// intbl sets level 1 only when no level is set yet, but itap always overwrites. So
			// \itap2\intbl keeps 2, \intbl\itap2 ends at 2, and after pard clears the level, intbl
			// starts again at 1.
			if ( interpreter.CurrentParagraphNestingLevel == null )
				interpreter.CurrentParagraphNestingLevel = nestingLevel;
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetParagraphShadingBackground( this IParagraphSettingsInterpreter interpreter, ColorInfo background )
		{
			// The getter and setter fetch the current paragraph settings on each call, so
			// RtfUtilities reads and replaces the Shading of whatever settings object is current
			// at that time.
			RtfUtilities.SetShadingBackground( background, () => interpreter.GetCurrentParagraphSettingsAllocated().Shading, s => { interpreter.GetCurrentParagraphSettingsAllocated().Shading = s; } );
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetParagraphShadingPattern( this IParagraphSettingsInterpreter interpreter, ShadingPattern? pattern )
		{
			// The pattern is nullable because the shading tag passes the result of
			// GetShadingPercentPropertyValue, while the bg* tags always pass a fixed pattern.
			RtfUtilities.SetShadingPattern( pattern, () => interpreter.GetCurrentParagraphSettingsAllocated().Shading, s => { interpreter.GetCurrentParagraphSettingsAllocated().Shading = s; } );
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetParagraphShadingPatternColor( this IParagraphSettingsInterpreter interpreter, ColorInfo patternColor )
		{
			// Uses the same getter and setter pattern as the background case, this time for the
			// pattern's foreground colour from cfpat.
			RtfUtilities.SetShadingPatternColor( patternColor, () => interpreter.GetCurrentParagraphSettingsAllocated().Shading, s => { interpreter.GetCurrentParagraphSettingsAllocated().Shading = s; } );
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetPendingTabStopAlignment( this IParagraphSettingsInterpreter interpreter, TabStopAlignment alignment )
		{
			// The alignment is only stored here. The next tx or tb turns it into a tab stop and
			// then clears it.
			interpreter.PendingTabStopAlignment = alignment;
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetPendingTabStopLeader( this IParagraphSettingsInterpreter interpreter, TabStopLeader leader )
		{
			// The leader is stored until changed. SetTabStopPositionTwips reads it but never
			// clears it, and neither does pard.
			interpreter.PendingTabStopLeader = leader;
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
		public static void SetTabStopPositionTwips( this IParagraphSettingsInterpreter interpreter, int position, bool isBar = false )
		{
			// tb forces Bar alignment, overriding any tqc, tqr or tqdec still pending.
			if ( isBar )
				SetPendingTabStopAlignment( interpreter, TabStopAlignment.Bar );
			TabStopCollection tabStops = interpreter.GetCurrentParagraphSettingsAllocated().TabStops;
			Extent pos = new Extent( position, ExtentUnitType.Twips );
			// With nothing pending, a tab is Left-aligned with no leader.
			TabStopAlignment alignment = interpreter.PendingTabStopAlignment ?? TabStopAlignment.Left;
			TabStopLeader leader = interpreter.PendingTabStopLeader ?? TabStopLeader.None;
			tabStops.AddTab( pos, alignment, leader );
			// Only the alignment is reset, so the leader carries over to later tabs. For example,
			// \tldot\tqr\tx500\tx900 adds a right-aligned dotted tab at 500 twips, then a
			// left-aligned dotted tab at 900.
			interpreter.PendingTabStopAlignment = null;
		}
		//////////////////////////////////////////////////////////////////////////////////////////////
	}
}
