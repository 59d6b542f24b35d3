/*
 * Caches WPF drawing objects built from workbook formatting. Brushes are cached per cell fill,
 * pens per border style and brush, text run properties per font settings and foreground, and
 * laid-out text per string, width, alignment, wrapping and run properties. Text run properties
 * should come from GetTextRunProperties, because the formatted-text key compares them by reference
 * and only reused instances produce cache hits. Clear drops brushes, pens and formatted text but
 * keeps text run properties, which are rebuilt instead when the super/subscript rendering mode
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids {
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Known acceptable limitation.")]
	internal class SpreadsheetRenderCache {
		#region Nonpublic Members

		/// <summary>
		/// Workbook used to resolve font colors into brushes.
		/// </summary>
		private readonly Workbook _workbook;
		private Dictionary<CellFill, Brush> _cellFillBrushes;
		private Dictionary<Tuple<CellBorderPen, Brush>, Pen> _pens;
		private Dictionary<IGFormattedTextKey, IGFormattedText> _cachedFormattedTexts;
		private Dictionary<IGTextRunPropertiesKey, IGTextRunProperties> _cachedTextRunProperties;
		/// <summary>
		/// The super/subscript mode that was in effect when _cachedTextRunProperties was filled; a
		/// change of mode discards that cache.
		/// </summary>
		private bool _lastUseBaselineAlignmentForSuperSubscript;

		#endregion // Nonpublic Members

        #region Constructor

        internal SpreadsheetRenderCache(Workbook workbook) {
			this._workbook = workbook;
            this.OnCreated();
        }

		#endregion // Constructor

		#region Methods

		internal void Clear() {
			this.ClearImpl();
		}

		/// <summary>
		/// Because foreground starts out null, a brush is built from the font's own color. The text
		/// is measured through header formatted text, which is not stored in the formatted-text
		/// cache.
		/// </summary>
		public double CalculateTextWidth(IWorkbookFont font, string text) {
			Brush foreground = null;
			var textRunProps = this.GetTextRunProperties(font, ref foreground);
			var formattedText = SpreadsheetUtilities.CreateHeaderFormattedText(text, textRunProps);
			return formattedText.Width;
		}

		#region ClearImpl

		private void ClearImpl() {
			this._cellFillBrushes.Clear();
			this._pens.Clear();
			this._cachedFormattedTexts.Clear();
		}

		#endregion // ClearImpl

		#region GetFormattedText

		/// <summary>
		/// Returns the cached layout for this text, width, alignment, wrapping and run properties,
		/// building it on first request. textRunProps must not be null, because the key constructor
		/// throws ArgumentNullException.
		/// </summary>
		internal IGFormattedText GetFormattedText(
			string displayText, double availableWidthUsed,
			IGTextAlignment textAlignment, System.Windows.TextWrapping textWrapping,
			IGTextRunProperties textRunProps) {
			IGFormattedText formattedText;
			var key = new IGFormattedTextKey(displayText, availableWidthUsed, textAlignment, textWrapping, textRunProps);

			if (!this._cachedFormattedTexts.TryGetValue(key, out formattedText)) {
				// Lays the text out left to right over the whole string, constrained to
				// availableWidthUsed.
				var textSource = new StringTextSource(displayText, 0, displayText.Length, textRunProps);
				var paragraphProps = new IGTextParagraphProperties(FlowDirection.LeftToRight, textRunProps, textWrapping, textAlignment);

				formattedText = this._cachedFormattedTexts[key] =
					new MultilineFormattedText(textSource, textRunProps, paragraphProps, availableWidthUsed, ((IGTextSource)textSource).Length);
			}

			return formattedText;
		}

		#endregion // GetFormattedText

		#region GetTextRunProperties

		internal IGTextRunProperties GetTextRunProperties(IWorkbookFont font, ref Brush foreground) {
			// The cached properties depend on the super/subscript mode, so the dictionary is
			// replaced whenever the mode differs from the one it was built under.
			if (this._cachedTextRunProperties == null || this._lastUseBaselineAlignmentForSuperSubscript != WpfTextUtilities.UseBaselineAlignmentForSuperSubscript) {
				this._lastUseBaselineAlignmentForSuperSubscript = WpfTextUtilities.UseBaselineAlignmentForSuperSubscript;
				this._cachedTextRunProperties = new Dictionary<IGTextRunPropertiesKey, IGTextRunProperties>();
			}

			WorkbookColorInfo colorInfo;
			// A null foreground is replaced by a brush for the font's color and handed back
			// through ref. A brush supplied by the caller is used as is and becomes part of the
			// key.
			if (null == foreground) {
				colorInfo = font.ColorInfo;
				foreground = SpreadsheetUtilities.CreateBrush(this._workbook, colorInfo);
			}

			IGTextRunPropertiesKey key = new IGTextRunPropertiesKey(
				font.Height, font.Name, foreground,
				font.Italic == ExcelDefaultableBoolean.True,
				font.Bold == ExcelDefaultableBoolean.True,
				font.Strikeout == ExcelDefaultableBoolean.True,
				font.SuperscriptSubscriptStyle,
				font.UnderlineStyle);

			IGTextRunProperties textRunProps;
			// On a miss, builds a typeface from the font name, italic and bold, with normal
			// stretch.
			if (!this._cachedTextRunProperties.TryGetValue(key, out textRunProps)) {
				Typeface typeface = new Typeface(
					SpreadsheetUtilities.GetFontFamily(key.FontName),
					key.Italic ? FontStyles.Italic : FontStyles.Normal,
					key.Bold ? FontWeights.Bold : FontWeights.Normal,
					FontStretches.Normal);

				// Font heights are stored in twips, so they are converted to logical pixels here.
				double fontHeight = SpreadsheetUtilities.ConvertTwipsToLogicalPixels(key.FontHeight);

				double offset = 0;

				// The typeface's underline thickness is relative to the em size, so it is scaled
				// by the height before any super/subscript adjustment to fontHeight.
				double underlineThickness = typeface.UnderlineThickness * fontHeight;

				BaselineAlignment baselineAlignment = BaselineAlignment.Baseline;
				TextEffectCollection textEffects = null;
				// Uses one of two renderings: a baseline alignment, or text effects plus an offset
				// that the decorations then follow. Either path may adjust fontHeight through ref.
				if (WpfTextUtilities.UseBaselineAlignmentForSuperSubscript)
					baselineAlignment = WpfTextUtilities.GetBaselineAlignment(key.SuperscriptSubscriptStyle, ref fontHeight);
				else
					textEffects = WpfTextUtilities.CreateSuperSubscriptEffects(typeface, ref fontHeight, key.SuperscriptSubscriptStyle, out offset);

				TextDecorationCollection textDecorCllection = WpfTextUtilities.CreateTextDecorations(
					key.StrikeThrough, key.UnderlineStyle, foreground, underlineThickness, false, offset);

				textRunProps = new IGTextRunProperties(
					typeface,
					fontHeight,
					foreground,
					System.Globalization.CultureInfo.CurrentCulture,
					null,
					baselineAlignment,
					textDecorCllection,
					textEffects);

				this._cachedTextRunProperties[key] = textRunProps;
			}
			return textRunProps;
		}

		#endregion // GetTextRunProperties

		#region OnCreated

		private void OnCreated() {
			this._cellFillBrushes = new Dictionary<CellFill, Brush>();
			this._pens = new Dictionary<Tuple<CellBorderPen, Brush>, Pen>();
			this._cachedFormattedTexts = new Dictionary<IGFormattedTextKey, IGFormattedText>();
			this._cachedTextRunProperties = new Dictionary<IGTextRunPropertiesKey, IGTextRunProperties>();
		}

		#endregion // OnCreated
				
		#region ToBrush

		/// <summary>
		/// A null fill gives a null brush; otherwise one brush is created per fill on first use and
		/// reused afterwards.
		/// </summary>
		internal Brush ToBrush(CellFill fill) {
			Brush brush = null;

			if (null != fill && !this._cellFillBrushes.TryGetValue(fill, out brush)) {
				this._cellFillBrushes[fill] =
				brush = SpreadsheetUtilities.CreateCellFillBrush(fill);
			}

			return brush;
		}

		#endregion // ToBrush

		#region ToPen

		/// <summary>
		/// Returns no pen for CellBorderPen.None, checked before any brush is made.
		/// </summary>
		internal Pen ToPen(CellBorderPen borderStyle, Color color, double dpi) {
			if (borderStyle == CellBorderPen.None)
				return null;

			Brush brush = SpreadsheetUtilities.CreateBrush(color);
			return this.ToPen(borderStyle, brush, dpi);
		}

		/// <summary>
		/// Pens are keyed on style and brush only. Because dpi is not in the key, a cached pen
		/// keeps the dpi of the call that created it.
		/// </summary>
		internal Pen ToPen(CellBorderPen borderStyle, Brush brush, double dpi) {
			var key = Tuple.Create(borderStyle, brush);
			Pen pen;

			if (!this._pens.TryGetValue(key, out pen)) {
				this._pens[key] =
				pen = SpreadsheetUtilities.CreateBorderPen(borderStyle, brush, dpi);
			}

			return pen;
		}


		#endregion // ToPen

		#endregion // Methods

		#region Nested Types
		#region IGFormattedTextKey (struct)

		/// <summary>
		/// Dictionary key for laid-out text. The hash code is computed once, since every field is
		/// readonly.
		/// </summary>
		private struct IGFormattedTextKey : IEquatable<IGFormattedTextKey> {
			private readonly byte TextInfo;
			/// <summary>
			/// Stored as a float, so widths that are equal at float precision share an entry.
			/// </summary>
			private readonly float AvailableWidth;
			private readonly string DisplayText;
			private readonly IGTextRunProperties TextRunProperties;
			private readonly int _hashCode;

			internal IGFormattedTextKey(string displayText, double availableWidth,
				IGTextAlignment textAlignment, TextWrapping textWrapping, IGTextRunProperties runProperties) {
				if (null == runProperties)
					throw new ArgumentNullException("runProperties");

				this.DisplayText = displayText ?? String.Empty;
				this.AvailableWidth = (float)availableWidth;
				// Packs alignment into the high nibble and wrapping into the low nibble, so
				// alignment value 2 with wrapping value 1 gives 0x21. ToString unpacks it with the
				// same shifts.
				this.TextInfo = (byte)(((byte)(int)textAlignment << 4) | ((int)textWrapping));
				this.TextRunProperties = runProperties;

				// perf: precalculate hash code
				this._hashCode =
					availableWidth.GetHashCode() ^
					(this.TextInfo.GetHashCode() << 5) ^
					(runProperties.GetHashCode() << 10) ^
					(this.DisplayText.GetHashCode() << 15);
			}

			public override bool Equals(object obj) {
				return obj is IGFormattedTextKey && this.Equals((IGFormattedTextKey)obj);
			}

			public override int GetHashCode() {
				return this._hashCode;
			}

			public override string ToString() {
				return String.Format(@"Text:'{0}', Width:{1}, Alignment:{2}, Wrap:{3}, TextRun:{4}", DisplayText, AvailableWidth, (IGTextAlignment)(this.TextInfo >> 4 & 0xF), (TextWrapping)(this.TextInfo & 0xF), TextRunProperties);
			}

			#region IEquatable<IGFormattedTextKey> Members

			public bool Equals(IGFormattedTextKey other) {
				//We can do a reference comparison for the text run properties, because there are a finite
				//number of combinations, so the user doesn't have to create any of these - they're all
				//created by us, and every time the TextRunProperties combination appears, we use the same
				//instance, because of our own cache of TextRunProperties instances.
				return object.ReferenceEquals(this.TextRunProperties, other.TextRunProperties) &&
					this.AvailableWidth == other.AvailableWidth &&
					this.TextInfo == other.TextInfo &&
					this.DisplayText == other.DisplayText;
			}

			#endregion // IEquatable<IGFormattedTextKey> Members
		}

		#endregion // IGFormattedTextKey (struct)
		#region IGTextRunPropertiesKey (struct)

		/// <summary>
		/// Dictionary key for text run properties: the font height and style flags are packed into
		/// Data, with the font name and foreground stored alongside.
		/// </summary>
		private struct IGTextRunPropertiesKey : IEquatable<IGTextRunPropertiesKey> {
			/// <summary>
			/// Bit layout of Data: the height sits in the low bits, bold, italic and strikethrough
			/// take single bits 16 to 18, super/subscript takes two bits from 20, and underline
			/// takes six bits from 22.
			/// </summary>
			private const int
				BoldShift = 16,
				ItalicShift = 17,
				StrikeThroughShift = 18,

				SuperSubShift = 20,
				UnderlineShift = 22;

			private readonly int Data;
			internal readonly string FontName;
			internal readonly Brush Foreground;

			private readonly int _hashCode;

			internal IGTextRunPropertiesKey(int fontHeightInTwips, string fontName, Brush foreground, bool italic,
				bool bold, bool strikeThrough, FontSuperscriptSubscriptStyle superSubStyle, FontUnderlineStyle underlineStyle) {
				unchecked {
					this.FontName = fontName ?? String.Empty;
					this.Foreground = foreground;

					// Example: a bold font of 220 twips gives 220 | 1 << 16 = 65756.
					int value = fontHeightInTwips;
					if (bold) value |= (int)1 << BoldShift;
					if (italic) value |= (int)1 << ItalicShift;
					if (strikeThrough) value |= (int)1 << StrikeThroughShift;

					value |= (int)superSubStyle << SuperSubShift;
					value |= (int)underlineStyle << UnderlineShift;

					this.Data = value;

					// The foreground is not hashed; Equals compares it by reference instead.
					this._hashCode = this.Data.GetHashCode() ^
						(this.FontName.GetHashCode() << BoldShift);
				}
			}

			public override bool Equals(object obj) {
				return obj is IGTextRunPropertiesKey && this.Equals((IGTextRunPropertiesKey)obj);
			}

			public override int GetHashCode() {
				return this._hashCode;
			}

			public override string ToString() {
				return String.Format(@"Font: {0}, Height:{1}, Bold:{2}, Italic:{3}, Strike:{4}, SuperscriptSubscriptStyle:{5}, UnderlineStyle:{6}",
					FontName, FontHeight, Bold, Italic, StrikeThrough, SuperscriptSubscriptStyle, UnderlineStyle);
			}

			#region Properties

			internal bool Bold {
				get { return ((this.Data >> BoldShift) & 1) == 1; }
			}

			internal int FontHeight {
				// Reads the low 15 bits, so heights up to 32767 twips round-trip.
				get { return this.Data & 0x7FFF; }
			}

			internal bool Italic {
				get { return ((this.Data >> ItalicShift) & 1) == 1; }
			}

			internal bool StrikeThrough {
				get { return ((this.Data >> StrikeThroughShift) & 1) == 1; }
			}

			internal FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle {
				get { return (FontSuperscriptSubscriptStyle)((this.Data >> SuperSubShift) & 3); }
			}

			internal FontUnderlineStyle UnderlineStyle {
				get { return (FontUnderlineStyle)((this.Data >> UnderlineShift) & 0x3F); }
			}

			#endregion Properties

			#region IEquatable<IGTextRunPropertiesKey> Members

			/// <summary>
			/// Foregrounds compare by reference, so two distinct brush instances produce separate
			/// entries even when they look the same.
			/// </summary>
			public bool Equals(IGTextRunPropertiesKey other) {
				return
					this.Data == other.Data &&
					object.ReferenceEquals(this.Foreground, other.Foreground) &&
					this.FontName == other.FontName;
			}

			#endregion //IEquatable<IGTextRunPropertiesKey> Members
		}

		#endregion  // IGTextRunPropertiesKey (struct)
		#endregion //Nested Types
	}
}
