/*
 * Measures text for one font setup (family, size, bold, italic) by building WPF FormattedText
 * objects, and speeds up repeated queries with several caches. The constructor measures "W" and
 * "." to decide whether the font is fixed-width. When it is, GetStringSize multiplies the text
 * length by the measured cell width instead of laying the text out. For proportional fonts, single
 * printable ASCII characters come from a 96-entry width table that is filled on first use.
 * Character-pair kerning is found by comparing a pair's width with the sum of its two single
 * widths, and each answer is remembered in one of two collections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Synetors.Controls.Editors
{
	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Fields initialized to null")]
	internal class MeasureHelper
	{
		private FontFamily _fontFamily;
		private bool _fontBold, _fontItalic;
		private double _fontSize;
		private bool _isFontFixedSize;
		private Size _fixedCharacterSize;
		/// <summary>
		/// LOWCHAR and HIGHCHAR bound the cached range: space (0x20) through 0x7F inclusive, which
		/// is 96 characters and matches CACHE_SIZE.
		/// </summary>
		private readonly char LOWCHAR = ' ';
		private readonly char HIGHCHAR = '\x7F';
		private readonly int CACHE_SIZE = 96;

		private TextBlock _measuringTextBlock;
		/// <summary>
		/// Average per-character widths, indexed by character minus LOWCHAR; built lazily by
		/// CachedWidths.
		/// </summary>
		private double[] _cachedWidths;
		/// <summary>
		/// Height of the last string measured while the width table was built; it is returned with
		/// every cached width.
		/// </summary>
		private double _cachedHeight;

		/// <summary>
		/// Pairs that kern, mapped to how much narrower the pair is than its two characters
		/// measured alone.
		/// </summary>
		private Dictionary<Tuple<char, char>, float> _characterPairKerningAdjustments;
		/// <summary>
		/// Pairs already measured and found to need no adjustment, so they are not measured again.
		/// </summary>
		private HashSet<Tuple<char, char>> _characterPairsWithNoKerningAdjustments;

		private Typeface _typeface;
		/// <summary>
		/// ThreadStatic gives each thread its own brush reference, filled on first use by
		/// DummyBrush.
		/// </summary>
		[ThreadStatic]
		private static SolidColorBrush s_dummyBrush;

		private TextFormattingMode _textFormattingMode;

		#region Constructor
		internal MeasureHelper(bool fontBold, bool fontItalic, FontFamily fontFamily, double fontSize, TextFormattingMode textFormattingMode)
		{
			_fontBold = fontBold;
			_fontItalic = fontItalic;
			_fontFamily = fontFamily;
			_fontSize = fontSize;
			_textFormattingMode = textFormattingMode;
			// Must run after the font fields are set, because it measures with them.
			UpdateFixedWidthInfo();
		}
		#endregion // Constructor

		internal Size FixedCharacterSize
		{
			get { return _fixedCharacterSize; }
		}

		internal bool IsFontFixedSize
		{
			get { return _isFontFixedSize; }
		}

		#region Typeface
		internal Typeface Typeface
		{
			get 
			{
				// Built once on first use from the stored font settings; those fields are not
				// reassigned after construction, so the cached value stays in step with them.
				if (_typeface == null)
				{
					_typeface = new Typeface(_fontFamily,
						TextDocumentAppearance.FontStyleFromIsItalic(_fontItalic),
						TextDocumentAppearance.FontWeightFromIsBold(_fontBold),
						FontStretches.Normal);
				}

				return _typeface;
			}
		}
		#endregion //Typeface

		private double[] CachedWidths
		{
			get
			{
				if (null == _cachedWidths)
				{
					_cachedWidths = new double[CACHE_SIZE];
					Size size = Size.Empty;
					int count = 0;
					string s = null;

					// Each character in range is measured as a 30-character run and the width is
					// divided by 30, giving an average width; for example, a run measuring 210
					// wide stores 7.
					for (char c = LOWCHAR; c <= HIGHCHAR; c++)
					{
						s = string.Empty;
						s = s.PadRight(30, c);

						size = MeasureText(s);
						_cachedWidths[count] = (size.Width / 30);
						_cachedHeight = size.Height;

						count++;
					}
				}
				return _cachedWidths;
			}
		}

		private Dictionary<Tuple<char, char>, float> CharacterPairKerningAdjustments
		{
			get
			{
				if (null == _characterPairKerningAdjustments)
				{
					_characterPairKerningAdjustments = new Dictionary<Tuple<char,char>, float>(100);
				}

				return _characterPairKerningAdjustments;
			}
		}

		private HashSet<Tuple<char, char>> CharacterPairsWithNoKerningAdjustments
		{
			get
			{
				if (null == _characterPairsWithNoKerningAdjustments)
				{
					_characterPairsWithNoKerningAdjustments = new HashSet<Tuple<char, char>>();
				}

				return _characterPairsWithNoKerningAdjustments;
			}
		}

		#region DummyBrush
		private static SolidColorBrush DummyBrush
		{
			get
			{
				if (null == s_dummyBrush)
					s_dummyBrush = Brushes.Black; 

				return s_dummyBrush;
			}
		}
		#endregion // DummyBrush

		[SuppressMessage("Microsoft.Performance", "CA1818:DoNotConcatenateStringsInsideLoops", Justification = "Regex loop.")]
		[SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "Too complicated.")]
		internal double GetCharacterPairKerningAdjustment(char char1, char char2)
		{
			// Fixed-width fonts return 0 without touching either cache.
			if (false == IsFontFixedSize)
			{
				var charPair = new Tuple<char, char>(char1, char2);

				// The larger of the two collections is checked first; either way, both are
				// consulted before any measuring happens.
				if (CharacterPairsWithNoKerningAdjustments.Count > CharacterPairKerningAdjustments.Count)
				{
					if (CharacterPairsWithNoKerningAdjustments.Contains(charPair))
						return 0;

					if (CharacterPairKerningAdjustments.Keys.Contains(charPair))
						return (double)System.Convert.ToDouble(CharacterPairKerningAdjustments[charPair]);
				}
				else
				{
					if (CharacterPairKerningAdjustments.Keys.Contains(charPair))
						return (double)System.Convert.ToDouble(CharacterPairKerningAdjustments[charPair]);

					if (CharacterPairsWithNoKerningAdjustments.Contains(charPair))
						return 0;
				}

				// Kerning is the width saved by drawing the pair together: 'A' and 'V' at 8 wide
				// each but "AV" at 15 wide gives an adjustment of 1. Zero or negative savings are
				// recorded as no adjustment.
				double strWidth = GetStringSize(new string(new char[] { char1, char2 })).Width;
				double char1Width = GetStringSize(new string(char1, 1)).Width;
				double char2Width = GetStringSize(new string(char2, 1)).Width;

				double widthDiff = char1Width + char2Width - strWidth;

				if (widthDiff > 0)
				{
					CharacterPairKerningAdjustments.Add(charPair, (float)widthDiff);
					return widthDiff;
				}
				else
				{
					CharacterPairsWithNoKerningAdjustments.Add(charPair);
					return 0;
				}
			}
			
			return 0;
		}

		internal Size GetStringSize(string text)
		{
			return GetStringSize(text, true);
		}

		[SuppressMessage("Microsoft.Performance", "CA1818:DoNotConcatenateStringsInsideLoops", Justification = "Regex loop.")]
		internal Size GetStringSize(string text, bool useCachedFixedCharacterSizeIfFontIsFixed)
		{
			if (string.IsNullOrEmpty(text))
			{
				return new Size(0, 0);
			}

			bool useFixedWidthCalc = IsFontFixedSize;

			// Any character above 0xFF (after trimming) turns off the fixed-width shortcut, so
			// such text is laid out for real.
			if (useFixedWidthCalc)
				useFixedWidthCalc = !ContainsUnicodeCharacters(text);

			if (useFixedWidthCalc)
			{
				// With a fixed font and the flag set, "abc" at a cell width of 8 gives 24 wide and
				// the cell height. When the flag is false, the text falls through to full
				// measurement below.
				if (useCachedFixedCharacterSizeIfFontIsFixed)
					return new Size(text.Length * FixedCharacterSize.Width, FixedCharacterSize.Height);
			}

			// this covers measuring individual characters and the 0-th to 128-th
			// characters as displayed by notepad when using Courier New they all 
			// show as the same width
			// the cache for the characters always has the same height so just set that
			// same value to save startup time
			if (false == useFixedWidthCalc && 1 == text.Length)
			{
				char c = text[0];

				// Single characters in the cached range skip layout; other characters and all
				// longer strings go to MeasureText.
				if (c >= LOWCHAR && c <= HIGHCHAR)
					return new Size(CachedWidths[CacheIndexFromChar(c)], _cachedHeight);
			}

			return MeasureText(text);
		}

		private int CacheIndexFromChar(char c)
		{
			// For example, 'A' (0x41) minus space (0x20) gives index 33.
			return c - LOWCHAR;
		}

		private static bool ContainsUnicodeCharacters(string text)
		{
			// Leading and trailing whitespace is ignored by the check.
			text = text.Trim();
			for (int i = 0; i < text.Length; i++)
				if (text[i] > 0xff)
					return true;

			return false;
		}

		/// <summary>
		/// Helper used to create a <see cref="FormattedText"/> object with all the appropriate properties
		/// </summary>
		/// <param name="text">Text to be wrapped in a <see cref="FormattedText"/> object</param>
		/// <returns>FormattedText object</returns>
		private FormattedText GetFormattedTextHelper(string text)
		{
			FormattedText formattedText = new FormattedText(
					text,
					System.Globalization.CultureInfo.CurrentUICulture,
					FlowDirection.LeftToRight,
					Typeface,
					_fontSize,
					DummyBrush
				);

			// Italic and Bold do not take for some reason both with the property of FontFamily
			// and with the FormattedText.SetFontStyle / SetWeight.
			if (_fontItalic)
				formattedText.SetFontStyle(FontStyles.Italic);
			if (_fontBold)
				formattedText.SetFontWeight(FontWeights.Bold);

			return formattedText;
		}

		private Size MeasureText(string text)
		{
			FormattedText formattedText = GetFormattedTextHelper(text);

			// Width includes trailing whitespace, so a run of spaces still measures wider than
			// zero. Height takes the larger of the ink extent and the line height.
			return new Size(formattedText.WidthIncludingTrailingWhitespace, System.Math.Max(formattedText.Extent, formattedText.Height));
		}

		private void UpdateFixedWidthInfo()
		{
			Size largeChar = MeasureText("W");
			Size smallChar = MeasureText(".");

			// A fixed-width font draws "W" and "." equally wide. The "W" size then serves as the
			// cell size; otherwise the cell size is 0 by 0.
			_isFontFixedSize = largeChar.Width == smallChar.Width;
			_fixedCharacterSize = _isFontFixedSize ? largeChar : new Size(0, 0);
		}

		private TextBlock MeasuringTextBlock
		{
			get
			{
				if (null == _measuringTextBlock)
				{
					_measuringTextBlock = new TextBlock();
					_measuringTextBlock.FontFamily = _fontFamily;
					_measuringTextBlock.FontSize = _fontSize;
					_measuringTextBlock.FontWeight = TextDocumentAppearance.FontWeightFromIsBold(_fontBold);
					_measuringTextBlock.FontStyle = TextDocumentAppearance.FontStyleFromIsItalic(_fontItalic);
				}

				return _measuringTextBlock;
			}
		}
	}
}
