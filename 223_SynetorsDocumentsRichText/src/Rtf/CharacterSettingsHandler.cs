/*
 * Maps RTF character-formatting control words to actions that update the interpreter's current
 * character settings. The extension methods below hold the logic that depends on interpreter
 * state. Several control words change that state for later ones: \dbch, \hich and \loch set
 * CurrentCharacterType, and \fcs sets IsComplexScript. Later \f, \af, \ab, \ai, \afs and \lang
 * tags read that state to pick which slot they write, so they must come after the words that
 * select it. \plain puts all of this state back to its starting point, including the current
 * border.
 */
namespace Synetors.Documents.RichText.Rtf
{
	using System;
	using System.Collections.Generic;
	using Synetors.Documents.RichText.Serialization;
	using Itenso.Rtf;
	using Itenso.Rtf.Interpreter;

	internal static class CharacterSettingsHandler
	{
		/// <summary>
		/// Fills the caller's table with one handler per control word name. Entries are added
		/// through the indexer, so any existing entry with the same key is replaced rather than
		/// causing an error. The generic constraint makes the extension methods of
		/// ICharacterSettingsInterpreter, and the interpreter's own members, callable inside each
		/// delegate.
		/// </summary>
		public static void RegisterTagActions<TInterpreter>( Dictionary<string, Action<TInterpreter, IRtfTag>> m )
			where TInterpreter : InterpreterBase<TInterpreter>, ICharacterSettingsInterpreter, new()
		{
			m["acccircle"] = delegate ( TInterpreter i, IRtfTag t )
			{
				// The emphasis tags ignore the tag's value. Each one replaces whatever mark an
				// earlier emphasis tag set, so the last one before the text wins.
				i.GetCurrentCharacterSettingsAllocated().Emphasis = CharacterEmphasisMark.EmphasisCircle;
			};

			m["acccomma"] = delegate ( TInterpreter i, IRtfTag t )
			{
				i.GetCurrentCharacterSettingsAllocated().Emphasis = CharacterEmphasisMark.EmphasisComma;
			};

			m["accdot"] = delegate ( TInterpreter i, IRtfTag t )
			{
				i.GetCurrentCharacterSettingsAllocated().Emphasis = CharacterEmphasisMark.EmphasisDot;
			};

			m["accnone"] = delegate ( TInterpreter i, IRtfTag t )
			{
				// None is stored explicitly, which overrides an emphasis mark set earlier in the
				// same settings.
				i.GetCurrentCharacterSettingsAllocated().Emphasis = CharacterEmphasisMark.None;
			};

			m["accunderdot"] = delegate ( TInterpreter i, IRtfTag t )
			{
				i.GetCurrentCharacterSettingsAllocated().Emphasis = CharacterEmphasisMark.EmphasisUnderDot;
			};

			m["caps"] = delegate ( TInterpreter i, IRtfTag t )
			{
				// The on/off value is taken from the tag by GetTogglePropertyValue, so the same
				// handler both switches the property on and switches it off.
				i.GetCurrentCharacterSettingsAllocated().AllCaps = RtfUtilities.GetTogglePropertyValue( t );
			};

			m["ab"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetAssociatedBold( RtfUtilities.GetTogglePropertyValue( t ) ); };
			m["af"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetAssociatedFont( t.ValueAsNumber ); };
			m["afs"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetAssociatedFontSize( RtfUtilities.GetHalfPointExtent( t ) ); };
			m["ai"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetAssociatedItalics( RtfUtilities.GetTogglePropertyValue( t ) ); };

			m["b"] = delegate ( TInterpreter i, IRtfTag t )
			{
				// \b always writes Bold. \ab instead goes through SetAssociatedBold, which writes
				// ComplexScriptBold when complex script mode is on. The same split holds for \i
				// against \ai and for \fs against \afs.
				i.GetCurrentCharacterSettingsAllocated().Bold = RtfUtilities.GetTogglePropertyValue( t );
			};

			m["chbrdr"] = delegate ( TInterpreter i, IRtfTag t ) { i.InitializeCurrentCharacterSettingsBorder(); };
			m["dbch"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterFormatType( CharacterType.EastAsian ); };
			m["hich"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterFormatType( CharacterType.HighAnsi ); };
			m["loch"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterFormatType( CharacterType.Ascii ); };
			m["cgrid"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().SnapToGrid = RtfUtilities.GetTogglePropertyValue( t ); };
			m["charscalex"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().ExpandPercent = ( short )t.ValueAsNumber; };
			m["chcbpat"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingBackground( i.GetColorInfo( t.ValueAsNumber ) ); };

			m["chbgbdiag"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.BackwardDiagonal ); };
			m["chbgcross"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.CrossHatch ); };
			m["chbgdkbdiag"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.DarkBackwardDiagonal ); };
			m["chbgdkcross"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.DarkCrossHatch ); };
			m["chbgdkdcross"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.DarkDiagonalCrossHatch ); };
			m["chbgdkfdiag"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.DarkForwardDiagonal ); };
			m["chbgdkhoriz"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.DarkHorizontal ); };
			m["chbgdkvert"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.DarkVertical ); };
			m["chbgdcross"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.DiagonalCrossHatch ); };
			m["chbgfdiag"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.ForwardDiagonal ); };
			m["chbghoriz"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.Horizontal ); };
			m["chbgvert"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( ShadingPattern.Vertical ); };

			m["chcfpat"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPatternColor( i.GetColorInfo( t.ValueAsNumber ) ); };
			m["chshdng"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetCharacterShadingPattern( RtfUtilities.GetShadingPercentPropertyValue( t ) ); };

			m["cf"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().Color = i.GetColorInfo( t.ValueAsNumber ); };
			m["striked"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().DoubleStrikeThrough = RtfUtilities.GetTogglePropertyValue( t ); };
			m["embo"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().Emboss = RtfUtilities.GetTogglePropertyValue( t ); };
			m["expnd"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().Spacing = RtfUtilities.GetQuarterPointExtent( t ); };
			m["expndtw"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().Spacing = new Extent( t.ValueAsNumber, ExtentUnitType.Twips ); };
			m["f"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetAssociatedFont( t.ValueAsNumber ); };
			m["fcs"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetIsComplexScript( RtfUtilities.GetTogglePropertyValue( t ) ); };
			m["dn"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().VerticalOffset = RtfUtilities.GetHalfPointExtent( t, true, 6 ); };
			m["nosupersub"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().VerticalAlignment = RunVerticalAlignment.Normal; };
			m["fs"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().FontSize = RtfUtilities.GetHalfPointExtent( t ); };
			m["sub"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().VerticalAlignment = RunVerticalAlignment.Subscript; };
			m["super"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().VerticalAlignment = RunVerticalAlignment.Superscript; };
			m["up"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().VerticalOffset = RtfUtilities.GetHalfPointExtent( t, false, 6 ); };
			m["v"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().Hidden = RtfUtilities.GetTogglePropertyValue( t ); };
			m["highlight"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().HighlightColor = i.GetHighlightColor( t.ValueAsNumber ); };
			m["impr"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().Engrave = RtfUtilities.GetTogglePropertyValue( t ); };
			m["i"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().Italics = RtfUtilities.GetTogglePropertyValue( t ); };
			m["kerning"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().FontKerning = RtfUtilities.GetHalfPointExtent( t ); };
			m["lang"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetLanguage( RtfUtilities.GetLanguageName( t.ValueAsNumber ) ); };
			m["langfe"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetLanguageEastAsia( RtfUtilities.GetLanguageName( t.ValueAsNumber ) ); };
			m["ltrch"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetIsRightToLeft( false ); };
			m["noproof"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().SuppressProofing = true; };
			m["outl"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().Outline = RtfUtilities.GetTogglePropertyValue( t ); };
			m["plain"] = delegate ( TInterpreter i, IRtfTag t ) { i.ResetCharacterSettings(); };

			m["rtlch"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetIsRightToLeft( true ); };
			m["shad"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().Shadow = RtfUtilities.GetTogglePropertyValue( t ); };
			m["scaps"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().SmallCaps = RtfUtilities.GetTogglePropertyValue( t ); };
			m["strike"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().StrikeThrough = RtfUtilities.GetTogglePropertyValue( t ); };

			m["ul"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.SolidUnderline, t ); };
			m["ulc"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().UnderlineColor = i.GetColorInfo( t.ValueAsNumber ); };
			m["uldashdd"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.DashDotDotUnderline, t ); };
			m["uldashd"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.DashDotUnderline, t ); };
			m["uldash"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.DashedUnderline, t ); };
			m["uld"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.DottedUnderline, t ); };
			m["uldb"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.DoubleUnderline, t ); };
			m["ululdbwave"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.DoubleWaveUnderline, t ); };
			m["ulhwave"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.HeavyWaveUnderline, t ); };
			m["ulldash"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.LongDashedUnderline, t ); };
			m["ulnone"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().UnderlineType = UnderlineType.NoUnderline; };

			m["ulth"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.ThickUnderline, t ); };
			m["ulthdashdd"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.ThickDashDotDotUnderline, t ); };
			m["ulthdashd"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.ThickDashDotUnderline, t ); };
			m["ulthdash"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.ThickDashedUnderline, t ); };
			m["ulthd"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.ThickDottedUnderline, t ); };
			m["ulthldash"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.ThickLongDashedUnderline, t ); };
			m["ulwave"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.WaveUnderline, t ); };
			m["ulw"] = delegate ( TInterpreter i, IRtfTag t ) { i.SetUnderlineTypeValue( UnderlineType.WordUnderline, t ); };

			m["webhidden"] = delegate ( TInterpreter i, IRtfTag t ) { i.GetCurrentCharacterSettingsAllocated().WebHidden = true; };
		}

		/// <summary>
		/// Reuses a border that already exists on the current settings, so a second \chbrdr keeps
		/// the properties gathered so far instead of starting over. The border is then registered
		/// as the interpreter's current border.
		/// </summary>
		public static void InitializeCurrentCharacterSettingsBorder( this ICharacterSettingsInterpreter interpreter )
		{
			var settings = interpreter.GetCurrentCharacterSettingsAllocated();
			// A new border is created only when the settings have none yet.
			if ( settings.Border == null )
				settings.Border = new RichTextBorder();

			interpreter.SetCurrentBorder( settings.Border );
		}

		/// <summary>
		/// Clears the settings object as a whole instead of resetting its properties one by one.
		/// All character properties stored there, such as RightToLeft, emphasis and underline, are
		/// dropped together.
		/// </summary>
		public static void ResetCharacterSettings( this ICharacterSettingsInterpreter interpreter )
		{
			// re-set the character properties back to there initial state
			interpreter.SetCurrentBorder( null );
			// Going back to Ascii means a following \f or \af writes the Ascii font slot until
			// another \dbch or \hich appears.
			interpreter.CurrentCharacterType = CharacterType.Ascii;
			interpreter.CurrentCharacterSettings = null;
			// Leaving complex script mode makes the associated-property helpers write the normal
			// properties again.
			interpreter.IsComplexScript = false;
		}

		/// <summary>
		/// Complex script mode decides the target. For example, \fcs1\ab sets ComplexScriptBold,
		/// while \fcs0\ab sets Bold.
		/// </summary>
		public static void SetAssociatedBold( this ICharacterSettingsInterpreter interpreter, bool boldValue )
		{
			if ( interpreter.IsComplexScript )
				interpreter.GetCurrentCharacterSettingsAllocated().ComplexScriptBold = boldValue;
			else
				interpreter.GetCurrentCharacterSettingsAllocated().Bold = boldValue;
		}

		public static void SetAssociatedFont( this ICharacterSettingsInterpreter interpreter, int fontId )
		{
			// The font is looked up from the id before the settings are touched. Both \f and \af
			// end up here, so \f is also routed by character type.
			var font = interpreter.GetFont( fontId );
			var fontSettings = interpreter.GetCurrentCharacterSettingsAllocated().GetFontSettingsAllocated();

			// Complex script mode takes priority over the character type. For example, after
			// \dbch\fcs1, \f2 fills ComplexScript and not EastAsia.
			if ( interpreter.IsComplexScript )
				fontSettings.ComplexScript = font;
			else
				switch ( interpreter.CurrentCharacterType )
				{
					// After \dbch, the font fills the East Asian slot.
					case CharacterType.EastAsian:
						fontSettings.EastAsia = font;
						break;

					// Ascii is also the type set by \plain, so this is the slot used when no
					// character type tag has been seen.
					case CharacterType.Ascii:
						fontSettings.Ascii = font;
						break;

					// After \hich, the font fills the high-ANSI slot.
					case CharacterType.HighAnsi:
						fontSettings.HighAnsi = font;
						break;

					// This routes the same way as complex script mode, but only when the character
					// type itself holds ComplexScript.
					case CharacterType.ComplexScript:
						fontSettings.ComplexScript = font;
						break;
				}
		}

		/// <summary>
		/// \afs routes here. The size comes from the tag as a half-point extent before the call.
		/// </summary>
		public static void SetAssociatedFontSize( this ICharacterSettingsInterpreter interpreter, Extent fontSizeValue )
		{
			// In complex script mode the size goes to ComplexScriptFontSize and leaves FontSize
			// alone.
			if ( interpreter.IsComplexScript )
				interpreter.GetCurrentCharacterSettingsAllocated().ComplexScriptFontSize = fontSizeValue;
			else
				interpreter.GetCurrentCharacterSettingsAllocated().FontSize = fontSizeValue;
		}

		/// <summary>
		/// \ai routes here and follows the same complex script split as SetAssociatedBold.
		/// </summary>
		public static void SetAssociatedItalics( this ICharacterSettingsInterpreter interpreter, bool italicsValue )
		{
			if ( interpreter.IsComplexScript )
				interpreter.GetCurrentCharacterSettingsAllocated().ComplexScriptItalics = italicsValue;
			else
				interpreter.GetCurrentCharacterSettingsAllocated().Italics = italicsValue;
		}

		/// <summary>
		/// Records the type for later SetAssociatedFont calls and also sets the font usage hint
		/// that goes with it.
		/// </summary>
		public static void SetCharacterFormatType( this ICharacterSettingsInterpreter interpreter, CharacterType type )
		{
			// The type is stored before the settings are fetched, so it is kept on the interpreter
			// even though \plain later discards the settings.
			interpreter.CurrentCharacterType = type;
			var fontSettings = interpreter.GetCurrentCharacterSettingsAllocated().GetFontSettingsAllocated();

			switch ( type )
			{
				// Ascii and HighAnsi share the same branch: both clear the hint.
				case CharacterType.Ascii:
				case CharacterType.HighAnsi:
					// A null hint removes an East Asian hint set earlier. For example, \dbch then
					// \loch leaves Hint null.
					fontSettings.Hint = null;
					break;

				case CharacterType.EastAsian:
					// \dbch marks the run's fonts as intended for East Asian text.
					fontSettings.Hint = FontUsageHint.EastAsia;
					break;

				case CharacterType.ComplexScript:
					// Only a ComplexScript character type reaches this branch; \fcs sets the same
					// hint through SetIsComplexScript instead.
					fontSettings.Hint = FontUsageHint.ComplexScript;
					break;
			}
		}

		/// <summary>
		/// The shared shading logic in RtfUtilities reads and writes the Shading property through
		/// the two lambdas. Each lambda fetches the current settings when it runs, so it acts on
		/// whatever settings are current at that moment.
		/// </summary>
		public static void SetCharacterShadingBackground( this ICharacterSettingsInterpreter interpreter, ColorInfo background )
		{
			RtfUtilities.SetShadingBackground(
				background,
				getShading : () => interpreter.GetCurrentCharacterSettingsAllocated().Shading,
				setShading : shading => interpreter.GetCurrentCharacterSettingsAllocated().Shading = shading );
		}

		/// <summary>
		/// The pattern is nullable because \chshdng passes a value derived from a percentage, while
		/// the \chbg tags pass fixed patterns.
		/// </summary>
		public static void SetCharacterShadingPattern( this ICharacterSettingsInterpreter interpreter, ShadingPattern?
		pattern )
		{
			RtfUtilities.SetShadingPattern(
				pattern,
				getShading : () => interpreter.GetCurrentCharacterSettingsAllocated().Shading,
				setShading : shading => interpreter.GetCurrentCharacterSettingsAllocated().Shading = shading );
		}

		/// <summary>
		/// \chcfpat sets the pattern's foreground color through the same getter and setter pair as
		/// the other shading helpers.
		/// </summary>
		public static void SetCharacterShadingPatternColor( this ICharacterSettingsInterpreter interpreter, ColorInfo
		patternColor )
		{
			RtfUtilities.SetShadingPatternColor(
				patternColor,
				getShading : () => interpreter.GetCurrentCharacterSettingsAllocated().Shading,
				setShading : shading => interpreter.GetCurrentCharacterSettingsAllocated().Shading = shading );
		}

		/// <summary>
		/// Sets both the interpreter flag, which steers later associated-property tags, and a
		/// formatting flag stored on the current settings.
		/// </summary>
		public static void SetIsComplexScript( this ICharacterSettingsInterpreter interpreter, bool value )
		{
			interpreter.IsComplexScript = value;

			var charSettings = interpreter.GetCurrentCharacterSettingsAllocated();
			// Turning the flag off stores null rather than false. So \fcs0 leaves the property
			// unset instead of explicitly disabling complex script formatting.
			charSettings.UseComplexScriptFormatting = value ? (bool?) true : null;

			// The hint is set only when switching on. Switching off leaves any hint that is
			// already there.
			if ( interpreter.IsComplexScript )
				charSettings.GetFontSettingsAllocated().Hint = FontUsageHint.ComplexScript;
		}

		/// <summary>
		/// \ltrch and \rtlch both route here. The value lives in the settings, so \plain clears it.
		/// </summary>
		public static void SetIsRightToLeft( this ICharacterSettingsInterpreter interpreter, bool value )
		{
			interpreter.GetCurrentCharacterSettingsAllocated().RightToLeft = value;
		}

		public static void SetLanguage( this ICharacterSettingsInterpreter interpreter, string language )
		{
			// When the language id maps to no name, the tag is ignored and any language set
			// earlier stays.
			if ( language == null )
				return;

			var langSettings = interpreter.GetCurrentCharacterSettingsAllocated().GetLanguageSettingsAllocated();

			// In complex script mode the language fills the ComplexScript slot and leaves Language
			// untouched.
			if ( interpreter.IsComplexScript )
				langSettings.ComplexScript = language;
			else
				langSettings.Language = language;
		}

		/// <summary>
		/// \langfe always writes the East Asian slot, whatever the complex script flag or character
		/// type.
		/// </summary>
		public static void SetLanguageEastAsia( this ICharacterSettingsInterpreter interpreter, string language )
		{
			// A null name is ignored, as in SetLanguage.
			if ( language == null )
				return;

			var langSettings = interpreter.GetCurrentCharacterSettingsAllocated().GetLanguageSettingsAllocated();
			langSettings.EastAsia = language;
		}

		/// <summary>
		/// Switching an underline style on replaces any current style. Switching it off clears the
		/// underline only when the current style is that same one.
		/// </summary>
		public static void SetUnderlineTypeValue( this ICharacterSettingsInterpreter interpreter, UnderlineType type, IRtfTag tagWithValue )
		{
			var charSettings = interpreter.GetCurrentCharacterSettingsAllocated();
			if ( RtfUtilities.GetTogglePropertyValue( tagWithValue ) )
				charSettings.UnderlineType = type;
			else
			{
				if ( charSettings.UnderlineType == type )
					charSettings.UnderlineType = UnderlineType.NoUnderline;
			}
		}
	}
}
