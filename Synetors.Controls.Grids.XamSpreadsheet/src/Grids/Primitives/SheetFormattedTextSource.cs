/*
 * Feeds one paragraph of the formatted text tree to WPF text formatting. Formatter indexes count
 * from the paragraph's start, and the code maps them onto absolute offsets into the shared
 * unformatted string. For each request it finds the leaf element covering the offset and turns it
 * into a character run, a line end or the paragraph end. Run properties are built from that
 * element's settings, with brushes resolved against the workbook.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
    // Implements a text source which enables the TextView class to display the text contained in a run.
    internal class SheetFormattedTextSource :
        IGTextSource
    {
        private readonly IGFormattedTextParagraph _paragraph;
        private readonly string _unformattedText;
        private readonly bool _useBaselineForSuperSubScript;
        private readonly Workbook _workbook;

        internal SheetFormattedTextSource(string unformattedText, IGFormattedTextParagraph paragraph, bool useBaselineForSuperSubScript, Workbook workbook)
        {
            _unformattedText = unformattedText;
            _paragraph = paragraph;
            _useBaselineForSuperSubScript = useBaselineForSuperSubScript;
            _workbook = workbook;
        }

        #region ITextSource Members

        public override int Length
        {
            get { return _paragraph.Length; }
        }

        public override TextSpan<CultureSpecificCharacterBufferRange> GetPrecedingText(int textSourceCharacterIndexLimit)
        {
            throw new NotImplementedException();
        }

        public override int GetTextEffectCharacterIndexFromTextSourceCharacterIndex(int textSourceCharacterIndex)
        {
            return textSourceCharacterIndex;
        }

        /// <summary>
        /// Maps the formatter's relative index to an absolute offset and returns the text from
        /// there to the end of the covering element. Example: paragraph Start=10 and a run with
        /// Start=12, Length=5 at index 3 give offset 13 and a 4-character run covering 13 through
        /// 16.
        /// </summary>
        public override TextRun GetTextRun(int textSourceCharacterIndex)
        {
            var currentChild = GetChild(_paragraph.Children, textSourceCharacterIndex + _paragraph.Start);
            if (currentChild == null)
            {
                return new TextEndOfParagraph(2);
            }

            // A two-character element starting with a carriage return is treated as a line break
            // and consumed whole as one end-of-line run.
            if (currentChild.Length == 2 && _unformattedText[currentChild.Start] == '\r')
            {
                //// we have a line break scenario, so specify the line separator. lines always break after the characters
                //// with which they are associated.
                return new TextEndOfLine(currentChild.Length, CreateRunProperties(currentChild.TextSettings));
            }

            var adjustedOffset = textSourceCharacterIndex + _paragraph.Start;

            return new TextCharacters(_unformattedText, adjustedOffset, currentChild.Length - (adjustedOffset - currentChild.Start), CreateRunProperties(currentChild.TextSettings));
        }

        #endregion

        /// <summary>
        /// Translates settings into WPF run properties. Unset bold, italic, script style,
        /// strikethrough and underline fall back to off or None, but Height must be set or .Value
        /// throws. _useBaselineForSuperSubScript decides whether super- and subscript are drawn
        /// through baseline alignment or through text effects.
        /// </summary>
        private TextRunProperties CreateRunProperties(IGFormattedTextSettings settings)
        {
            var isBold = settings.Bold ?? false;
            var isItalic = settings.Italic ?? false;

            var typeface = new Typeface(settings.Font,
                                        isItalic ? FontStyles.Italic : FontStyles.Normal,
                                        isBold ? FontWeights.Bold : FontWeights.Normal,
                                        FontStretches.Normal);

            var scaledFontSize = settings.Height.Value;
            TextEffectCollection textEffect = null;
            var baselineAlignment = BaselineAlignment.Baseline;

            //// We have to compute the setting to display the font at the appropriate scale using the Script font size (which is win32/Gdi font size * 0.66)
            //// this means to get from the current font size to the Script font size, we need to divide by 0.66
            var scaledFontSizeIgnoringSuperSubScript = scaledFontSize / 0.66;
            if (_useBaselineForSuperSubScript)
            {
                baselineAlignment = WpfTextUtilities.GetBaselineAlignment(settings.SuperSubScript ?? FontSuperscriptSubscriptStyle.None, ref scaledFontSizeIgnoringSuperSubScript);
            }
            else
            {
                double offsetHeight;
                textEffect = WpfTextUtilities.CreateSuperSubscriptEffects(typeface, ref scaledFontSizeIgnoringSuperSubScript, settings.SuperSubScript ?? FontSuperscriptSubscriptStyle.None, out offsetHeight);
            }

            var textDecorations = WpfTextUtilities.CreateEditTextDecorations(settings.StrikeThrough ?? false, settings.UnderlineStyle ?? FontUnderlineStyle.None);

            return new IGTextRunProperties(typeface,
                                           scaledFontSize,
                                           SpreadsheetUtilities.ToResolvedBrush(settings.Foreground, _workbook),
                                           System.Globalization.CultureInfo.CurrentCulture,
                                           null,
                                           baselineAlignment,
                                           textDecorations,
                                           textEffect);
        }

        /// <summary>
        /// Returns the first leaf whose exclusive end lies past offset, descending into spans. This
        /// depends on children being ordered by Start, and it returns null when no element ends
        /// after offset.
        /// </summary>
        private static IGFormattedTextElement GetChild(System.Collections.Generic.IEnumerable<IGFormattedTextElement> children, int offset)
        {
            foreach (var child in children)
            {
                if (offset < child.Start + child.Length)
                {
                    var span = child as IGFormattedTextSpan;
                    IGFormattedTextElement matchingChild = null;
                    if (span != null)
                    {
                        matchingChild = GetChild(span.Children, offset);
                    }
                    else
                    {
                        matchingChild = child;
                    }

                    return matchingChild;
                }
            }

            return null;
        }
    }
}
