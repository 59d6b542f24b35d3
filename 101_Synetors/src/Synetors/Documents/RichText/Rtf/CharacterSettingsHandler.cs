/*
 * Maps RTF character-formatting control words to actions that change the interpreter's current
 * character settings, and supplies the extension methods those actions call. RegisterTagActions
 * fills a dictionary keyed by control word name, and each action receives the interpreter and the
 * tag. Most actions fetch the settings through GetCurrentCharacterSettingsAllocated and set one
 * property from a value read by RtfUtilities. Some state lives on the interpreter across tags:
 * IsComplexScript, CurrentCharacterType and the current border. Because of that, the order of tags
 * matters: \fcs, \loch, \hich or \dbch decide which slot a later \f, \ab, \afs, \ai or \lang
 * writes to, and \plain clears all of it.
 */
namespace Synetors.Documents.RichText.Rtf
{
    using System.Collections.Generic;
    using Synetors.Documents.RichText.Serialization;
    using Itenso.Rtf;

    internal static class CharacterSettingsHandler
    {
        #region Methods

        /// <summary>
        /// Entries are written through the indexer, so a name already in m is overwritten rather
        /// than rejected. The generic constraint lets each lambda call both the extension methods
        /// below and interpreter members such as GetColorInfo and GetHighlightColor.
        /// </summary>
        public static void RegisterTagActions<TInterpreter>(
            Dictionary<string, System.Action<TInterpreter, IRtfTag>> m)
            where TInterpreter : InterpreterBase<TInterpreter>, ICharacterSettingsInterpreter, new()
        {
            // The emphasis words read no value from the tag. Each sets one fixed mark, and accnone
            // clears it by setting None.
            m["acccircle"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Emphasis = CharacterEmphasisMark.CircleAbove;
            m["acccomma"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Emphasis = CharacterEmphasisMark.CommaAbove;
            m["accdot"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Emphasis = CharacterEmphasisMark.DotAbove;
            m["accnone"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Emphasis = CharacterEmphasisMark.None;
            m["accunderdot"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Emphasis = CharacterEmphasisMark.DotBelow;
            m["caps"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().AllCaps = RtfUtilities.GetTogglePropertyValue(t);
            // The associated forms ab, af, afs and ai do not write a fixed property. Their helpers
            // choose the complex-script or the regular slot from IsComplexScript as it stands when
            // the tag arrives.
            m["ab"] = (i, t) => i.SetAssociatedBold(RtfUtilities.GetTogglePropertyValue(t));
            m["af"] = (i, t) => i.SetAssociatedFont(t.ValueAsNumber);
            m["afs"] = (i, t) => i.SetAssociatedFontSize(RtfUtilities.GetHalfPointExtent(t));
            m["ai"] = (i, t) => i.SetAssociatedItalics(RtfUtilities.GetTogglePropertyValue(t));
            m["b"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Bold = RtfUtilities.GetTogglePropertyValue(t);
            // chbrdr reads no value. It makes this run's border the interpreter's current border,
            // so whatever reads the current border afterwards works on this run.
            m["chbrdr"] = (i, t) => i.InitializeCurrentCharacterSettingsBorder();
            // dbch, hich and loch only record the character type and set the font hint. The font
            // itself is chosen by a later f or af.
            m["dbch"] = (i, t) => i.SetCharacterFormatType(CharacterType.EastAsian);
            m["hich"] = (i, t) => i.SetCharacterFormatType(CharacterType.HighAnsi);
            m["loch"] = (i, t) => i.SetCharacterFormatType(CharacterType.Ascii);
            m["cgrid"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().SnapToGrid = RtfUtilities.GetTogglePropertyValue(t);
            m["charscalex"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().ExpandPercent = (short)t.ValueAsNumber;
            // chcbpat and chcfpat turn the tag number into a color with GetColorInfo. The shading
            // object is then built or updated by the RtfUtilities helpers.
            m["chcbpat"] = (i, t) => i.SetCharacterShadingBackground(i.GetColorInfo(t.ValueAsNumber));
            m["chbgbdiag"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThinDiagonal);
            m["chbgcross"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThinCross);
            m["chbgdkbdiag"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThickDiagonal);
            m["chbgdkcross"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThickCross);
            m["chbgdkdcross"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThickDiagonalCross);
            m["chbgdkfdiag"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThickReverseDiagonal);
            m["chbgdkhoriz"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThickHorizontal);
            m["chbgdkvert"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThickVertical);
            m["chbgdcross"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThinDiagonalCross);
            m["chbgfdiag"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThinReverseDiagonal);
            m["chbghoriz"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThinHorizontal);
            m["chcfpat"] = (i, t) => i.SetCharacterShadingPatternColor(i.GetColorInfo(t.ValueAsNumber));
            // chshdng passes a pattern derived from the tag's percentage value, while each chbg
            // word passes one fixed pattern. Whichever comes last wins.
            m["chshdng"] = (i, t) => i.SetCharacterShadingPattern(RtfUtilities.GetShadingPercentPropertyValue(t));
            m["chbgvert"] = (i, t) => i.SetCharacterShadingPattern(ShadingPattern.ThinVertical);
            // The cf number is looked up through GetColorInfo, the same lookup used by ulc,
            // chcbpat and chcfpat.
            m["cf"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Color = i.GetColorInfo(t.ValueAsNumber);
            m["striked"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().DoubleStrikeThrough = RtfUtilities.GetTogglePropertyValue(t);
            m["embo"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Emboss = RtfUtilities.GetTogglePropertyValue(t);
            // expnd and expndtw both write Spacing, so the later one wins. expnd is read in
            // quarter points, while expndtw is used as twips directly, so \expndtw20 gives 20
            // twips.
            m["expnd"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Spacing = RtfUtilities.GetQuarterPointExtent(t);
            m["expndtw"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Spacing = new Extent(t.ValueAsNumber, ExtentUnitType.Twips);
            // f goes to the same SetAssociatedFont as af, so a plain \f is also routed by
            // IsComplexScript and CurrentCharacterType.
            m["f"] = (i, t) => i.SetAssociatedFont(t.ValueAsNumber);
            m["fcs"] = (i, t) => i.SetIsComplexScript(RtfUtilities.GetTogglePropertyValue(t));
            // dn and up both write VerticalOffset and differ only in the boolean passed to
            // GetHalfPointExtent. The last one seen wins.
            m["dn"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().VerticalOffset =
                RtfUtilities.GetHalfPointExtent(t, true, 6);
            // nosupersub, sub and super share VerticalAlignment, which is kept apart from the
            // VerticalOffset written by dn and up.
            m["nosupersub"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().VerticalAlignment =
                RunVerticalAlignment.Normal;
            // fs writes FontSize directly and ignores IsComplexScript, unlike afs.
            m["fs"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().FontSize = RtfUtilities.GetHalfPointExtent(t);
            m["sub"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().VerticalAlignment = RunVerticalAlignment.SubScript;
            m["super"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().VerticalAlignment = RunVerticalAlignment.SuperScript;
            m["up"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().VerticalOffset =
                RtfUtilities.GetHalfPointExtent(t, false, 6);
            m["v"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Hidden = RtfUtilities.GetTogglePropertyValue(t);
            // highlight resolves its number through GetHighlightColor rather than GetColorInfo.
            m["highlight"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().HighlightColor = i.GetHighlightColor(t.ValueAsNumber);
            m["impr"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Engrave = RtfUtilities.GetTogglePropertyValue(t);
            m["i"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Italics = RtfUtilities.GetTogglePropertyValue(t);
            m["kerning"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().FontKerning = RtfUtilities.GetHalfPointExtent(t);
            // The number is mapped to a name first. If GetLanguageName yields null, SetLanguage
            // leaves the current language unchanged.
            m["lang"] = (i, t) => i.SetLanguage(RtfUtilities.GetLanguageName(t.ValueAsNumber));
            m["langfe"] = (i, t) => i.SetLanguageEastAsia(RtfUtilities.GetLanguageName(t.ValueAsNumber));
            // ltrch and rtlch only set RightToLeft. They do not change IsComplexScript, which is
            // controlled by fcs.
            m["ltrch"] = (i, t) => i.SetIsRightToLeft(false);
            // noproof and webhidden ignore any tag value and only ever set true.
            m["noproof"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().SuppressProofing = true;
            m["outl"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Outline = RtfUtilities.GetTogglePropertyValue(t);
            m["plain"] = (i, t) => i.ResetCharacterSettings();
            m["rtlch"] = (i, t) => i.SetIsRightToLeft(true);
            m["shad"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().Shadow = RtfUtilities.GetTogglePropertyValue(t);
            m["scaps"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().SmallCaps = RtfUtilities.GetTogglePropertyValue(t);
            m["strike"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().StrikeThrough = RtfUtilities.GetTogglePropertyValue(t);
            // Every underline style except ulnone goes through SetUnderlineTypeValue, so turning a
            // style off clears the underline only when that style is the active one.
            m["ul"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.Solid, t);
            m["ulc"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().UnderlineColor = i.GetColorInfo(t.ValueAsNumber);
            m["uldashdd"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.DashDotDot, t);
            m["uldashd"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.DashDot, t);
            m["uldash"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.Dashed, t);
            m["uld"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.Dotted, t);
            m["uldb"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.Double, t);
            m["ululdbwave"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.WaveDouble, t);
            m["ulhwave"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.WaveHeavy, t);
            m["ulldash"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.LongDashed, t);
            // ulnone clears whatever underline type is set, with no toggle check.
            m["ulnone"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().UnderlineType = UnderlineType.NoUnderline;
            m["ulth"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.Thick, t);
            m["ulthdashdd"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.DashDotDotHeavy, t);
            m["ulthdashd"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.DashDotHeavy, t);
            m["ulthdash"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.DashedHeavy, t);
            m["ulthd"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.DottedHeavy, t);
            m["ulthldash"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.LongDashedHeavy, t);
            m["ulwave"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.Wave, t);
            m["ulw"] = (i, t) => i.SetUnderlineTypeValue(UnderlineType.Word, t);
            m["webhidden"] = (i, t) => i.GetCurrentCharacterSettingsAllocated().WebHidden = true;
        }

        /// <summary>
        /// An existing border is reused, so repeated chbrdr tags in one run keep the properties
        /// already set on it. It is then published as the current border in both cases.
        /// </summary>
        public static void InitializeCurrentCharacterSettingsBorder(this ICharacterSettingsInterpreter interpreter)
        {
            CharacterSettings characterSettings = interpreter.GetCurrentCharacterSettingsAllocated();
            if (characterSettings.Border == null)
            {
                characterSettings.Border = new RichTextBorder();
            }

            interpreter.SetCurrentBorder(characterSettings.Border);
        }

        /// <summary>
        /// The current border is cleared, so nothing keeps writing into the dropped settings'
        /// border. Character type returns to Ascii and IsComplexScript to false, so a following f
        /// or ab lands in the Ascii or regular slots. Setting CurrentCharacterSettings to null
        /// discards every property gathered so far.
        /// </summary>
        public static void ResetCharacterSettings(this ICharacterSettingsInterpreter interpreter)
        {
            interpreter.SetCurrentBorder(null);
            interpreter.CurrentCharacterType = CharacterType.Ascii;
            interpreter.CurrentCharacterSettings = null;
            interpreter.IsComplexScript = false;
        }

        /// <summary>
        /// The routing is decided by IsComplexScript. For example, \fcs1\ab sets ComplexScriptBold
        /// and leaves Bold alone, while \fcs0\ab sets Bold.
        /// </summary>
        public static void SetAssociatedBold(this ICharacterSettingsInterpreter interpreter, bool boldValue)
        {
            if (interpreter.IsComplexScript)
            {
                interpreter.GetCurrentCharacterSettingsAllocated().ComplexScriptBold = boldValue;
            }
            else
            {
                interpreter.GetCurrentCharacterSettingsAllocated().Bold = boldValue;
            }
        }

        /// <summary>
        /// The font is looked up by its id before anything is stored. Complex-script mode always
        /// wins and returns early. Otherwise CurrentCharacterType picks the slot, so \hich\f2
        /// stores font 2 as HighAnsi. A character type not listed in the switch leaves every slot
        /// unchanged.
        /// </summary>
        public static void SetAssociatedFont(this ICharacterSettingsInterpreter interpreter, int fontId)
        {
            RichTextFont font = interpreter.GetFont(fontId);
            FontSettings fontSettings = interpreter.GetCurrentCharacterSettingsAllocated().GetFontSettingsAllocated();
            if (interpreter.IsComplexScript)
            {
                fontSettings.ComplexScript = font;
                return;
            }

            switch (interpreter.CurrentCharacterType)
            {
                case CharacterType.EastAsian:
                    fontSettings.EastAsia = font;
                    break;
                case CharacterType.Ascii:
                    fontSettings.Ascii = font;
                    break;
                case CharacterType.HighAnsi:
                    fontSettings.HighAnsi = font;
                    break;
                case CharacterType.ComplexScript:
                    fontSettings.ComplexScript = font;
                    break;
            }
        }

        /// <summary>
        /// This follows the same rule as SetAssociatedBold: \fcs1\afs24 writes
        /// ComplexScriptFontSize, and without complex script it writes FontSize.
        /// </summary>
        public static void SetAssociatedFontSize(this ICharacterSettingsInterpreter interpreter, Extent fontSizeValue)
        {
            if (interpreter.IsComplexScript)
            {
                interpreter.GetCurrentCharacterSettingsAllocated().ComplexScriptFontSize = fontSizeValue;
            }
            else
            {
                interpreter.GetCurrentCharacterSettingsAllocated().FontSize = fontSizeValue;
            }
        }

        /// <summary>
        /// Italics are routed the same way as bold and font size, by IsComplexScript alone.
        /// </summary>
        public static void SetAssociatedItalics(this ICharacterSettingsInterpreter interpreter, bool italicsValue)
        {
            if (interpreter.IsComplexScript)
            {
                interpreter.GetCurrentCharacterSettingsAllocated().ComplexScriptItalics = italicsValue;
            }
            else
            {
                interpreter.GetCurrentCharacterSettingsAllocated().Italics = italicsValue;
            }
        }

        /// <summary>
        /// The type is stored before the hint is touched, so a later f uses it even though the hint
        /// is set separately. Ascii and HighAnsi clear the hint, which also drops a ComplexScript
        /// hint left by SetIsComplexScript while IsComplexScript stays true.
        /// </summary>
        public static void SetCharacterFormatType(this ICharacterSettingsInterpreter interpreter, CharacterType type)
        {
            interpreter.CurrentCharacterType = type;

            FontSettings fontSettings = interpreter.GetCurrentCharacterSettingsAllocated().GetFontSettingsAllocated();
            switch (type)
            {
                case CharacterType.Ascii:
                case CharacterType.HighAnsi:
                    fontSettings.Hint = null;
                    break;
                case CharacterType.EastAsian:
                    fontSettings.Hint = FontUsageHint.EastAsian;
                    break;
                case CharacterType.ComplexScript:
                    fontSettings.Hint = FontUsageHint.ComplexScript;
                    break;
            }
        }

        /// <summary>
        /// The getter and setter lambdas fetch the current settings again on each call, so the
        /// shading helper always reads and writes the Shading of the same settings object.
        /// </summary>
        public static void SetCharacterShadingBackground(this ICharacterSettingsInterpreter interpreter,
            ColorInfo background)
        {
            RtfUtilities.SetShadingBackground(
                background,
                () => interpreter.GetCurrentCharacterSettingsAllocated().Shading,
                s => interpreter.GetCurrentCharacterSettingsAllocated().Shading = s);
        }

        /// <summary>
        /// A null pattern is passed on unchanged, which is what chshdng can supply when it has no
        /// pattern.
        /// </summary>
        public static void SetCharacterShadingPattern(this ICharacterSettingsInterpreter interpreter, ShadingPattern? pattern)
        {
            RtfUtilities.SetShadingPattern(
                pattern,
                () => interpreter.GetCurrentCharacterSettingsAllocated().Shading,
                s => interpreter.GetCurrentCharacterSettingsAllocated().Shading = s);
        }

        public static void SetCharacterShadingPatternColor(this ICharacterSettingsInterpreter interpreter, ColorInfo patternColor)
        {
            RtfUtilities.SetShadingPatternColor(
                patternColor,
                () => interpreter.GetCurrentCharacterSettingsAllocated().Shading,
                s => interpreter.GetCurrentCharacterSettingsAllocated().Shading = s);
        }

        /// <summary>
        /// Turning the mode off stores null rather than false in UseComplexScriptFormatting. The
        /// ComplexScript hint is set only when turning on and is left in place when turning off.
        /// </summary>
        public static void SetIsComplexScript(this ICharacterSettingsInterpreter interpreter, bool value)
        {
            interpreter.IsComplexScript = value;
            var cs = interpreter.GetCurrentCharacterSettingsAllocated();
            cs.UseComplexScriptFormatting = value ? true : (bool?)null;
            if (interpreter.IsComplexScript)
            {
                cs.GetFontSettingsAllocated().Hint = FontUsageHint.ComplexScript;
            }
        }

        /// <summary>
        /// Both ltrch and rtlch reach this method, so the last of them in the run decides the
        /// direction.
        /// </summary>
        public static void SetIsRightToLeft(this ICharacterSettingsInterpreter interpreter, bool value)
        {
            interpreter.GetCurrentCharacterSettingsAllocated().RightToLeft = value;
        }

        /// <summary>
        /// A null language returns before any settings are fetched, so nothing is created or
        /// changed. Otherwise IsComplexScript picks between the ComplexScript and Language slots.
        /// </summary>
        public static void SetLanguage(this ICharacterSettingsInterpreter interpreter, string language)
        {
            if (language == null)
            {
                return;
            }

            LanguageSettings languageSettings = interpreter.GetCurrentCharacterSettingsAllocated().GetLanguageSettingsAllocated();
            if (interpreter.IsComplexScript)
            {
                languageSettings.ComplexScript = language;
            }
            else
            {
                languageSettings.Language = language;
            }
        }

        /// <summary>
        /// The EastAsia slot is written regardless of IsComplexScript or the current character
        /// type.
        /// </summary>
        public static void SetLanguageEastAsia(this ICharacterSettingsInterpreter interpreter, string language)
        {
            if (language == null)
            {
                return;
            }

            LanguageSettings languageSettings = interpreter.GetCurrentCharacterSettingsAllocated().GetLanguageSettingsAllocated();
            languageSettings.EastAsia = language;
        }

        public static void SetUnderlineTypeValue(this ICharacterSettingsInterpreter interpreter,
            UnderlineType type, IRtfTag tagWithValue)
        {
            CharacterSettings characterSettings = interpreter.GetCurrentCharacterSettingsAllocated();
            bool value = RtfUtilities.GetTogglePropertyValue(tagWithValue);
            if (value)
            {
                characterSettings.UnderlineType = type;
            }
            else if (characterSettings.UnderlineType == type)
            {
                characterSettings.UnderlineType = UnderlineType.NoUnderline;
            }
        }

        #endregion //Methods
    }
}
