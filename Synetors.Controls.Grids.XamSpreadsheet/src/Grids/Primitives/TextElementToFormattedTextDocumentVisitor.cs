/*
 * Converts a WPF flow-content tree of Paragraph, Span, Run and LineBreak elements into an
 * IGFormattedTextDocument by visiting each element, creating a matching formatted-text element and
 * appending its characters to the document's single text buffer. A stack of open paragraphs and
 * spans tracks the current parent: each new element is attached to the top of the stack, or to the
 * document's children when the stack is empty. Start and Length are offsets into that shared
 * buffer, so elements must be created in visiting order. Most formatting is taken from locally set
 * property values, and unset ones become null or keep the existing setting.
 */
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Synetors.Controls.Grids.Primitives
{
	internal class TextElementToFormattedTextDocumentVisitor : TextElementVisitor
	{
		internal readonly IGFormattedTextDocument Document;
		/// <summary>
		/// Containers that are currently open; the top one is the parent of the next element
		/// created.
		/// </summary>
		private Stack<IGFormattedTextElement> _runs;
		private StringBuilder _sb;

		internal TextElementToFormattedTextDocumentVisitor()
		{
			this.Document = new IGFormattedTextDocument();
			_runs = new Stack<IGFormattedTextElement>();
			// Aliases the document's own text, so the offsets recorded here are positions in
			// Document.Text.
			_sb = this.Document.Text;
		}

		protected override void VisitLineBreak(LineBreak lineBreak)
		{
			// A line break becomes a run holding Environment.NewLine, so it takes up real
			// characters in the buffer, for example two ("\r\n") on Windows.
			var run = this.AddToParent(new IGFormattedTextRun());
			this.InitializeTextRun(run, Environment.NewLine);
            InitializeTextSettings(run.TextSettings, lineBreak);
		}

		protected override void VisitParagraph(Paragraph paragraph)
		{
			var par = this.AddToParent(new IGFormattedTextParagraph());
			// ReadLocalValue returns DependencyProperty.UnsetValue when nothing is set locally, so
			// the type test leaves Alignment null instead of taking an inherited value.
			var textAlignmentVal = paragraph.ReadLocalValue(Block.TextAlignmentProperty);
			par.Alignment = textAlignmentVal is TextAlignment
				? SpreadsheetUtilities.ToHorizontalTextAlignment((TextAlignment)textAlignmentVal)
				: (HorizontalTextAlignment?)null;
            InitializeTextSettings(par.TextSettings, paragraph);

			// Entering before visiting the children makes them attach under this paragraph and
			// fixes its Start before any of their text is appended.
			this.EnterElement(par);
			base.VisitParagraph(paragraph);

			// append a newline at the end of the paragraph
			var nextLine = new IGFormattedTextRun();
			this.InitializeTextRun(nextLine, Environment.NewLine);
			// The closing newline copies the formatting of the last run so that it matches the
			// preceding text; if the last child is not a run, or there is none, the newline keeps
			// its default settings.
			var leafSpan = par.GetLeafSpan();
			var lastRun = leafSpan.Children.LastOrDefault();

			if (lastRun is IGFormattedTextRun)
				nextLine.TextSettings.InitializeDefaults(((IGFormattedTextRun)lastRun).TextSettings);

			leafSpan.Children.Add(nextLine);

			// Exiting after the newline is appended makes the paragraph's Length include it: a
			// paragraph "ab" starting at 0 spans 2 + newline length.
			this.ExitElement(par);
		}

		protected override void VisitRun(Run run)
		{
			var runEl = this.AddToParent<IGFormattedTextRun>(new IGFormattedTextRun());
			this.InitializeTextRun(runEl, run.Text);
            InitializeTextSettings(runEl.TextSettings, run);
		}

		protected override void VisitSpan(Span span)
		{
			var spanEl = this.AddToParent(new IGFormattedTextSpan());
            InitializeTextSettings(spanEl.TextSettings, span);

			this.EnterElement(spanEl);
			base.VisitSpan(span);
			this.ExitElement(spanEl);
		}

		/// <summary>
		/// At top level the element is added through an `as` cast to a paragraph; otherwise it goes
		/// into the open container, which is cast to IGFormattedTextSpan to reach its Children.
		/// </summary>
		private T AddToParent<T>(T element) where T : IGFormattedTextElement
		{
			if (_runs.Count == 0)
				this.Document.Children.Add(element as IGFormattedTextParagraph);
			else
			{
				var parent = _runs.Peek();
				((IGFormattedTextSpan)parent).Children.Add(element);
			}

			return element;
		}

		private void EnterElement(IGFormattedTextElement element)
		{
			_runs.Push(element);
			element.Start = _sb.Length;
		}

		private void ExitElement(IGFormattedTextElement element)
		{
			_runs.Pop();
			// The length covers all text appended since EnterElement, which includes every
			// descendant.
			element.Length = _sb.Length - element.Start;
		}

		/// <summary>
		/// Returns defaultValue when the property is not set locally, because UnsetValue never
		/// passes the `is T` test.
		/// </summary>
		private static T GetLocalValue<T>(DependencyObject d, DependencyProperty dp, T defaultValue)
		{
			var value = d.ReadLocalValue(dp);
			return value is T ? (T)value : defaultValue;
		}

		/// <summary>
		/// Offsets are measured around the append: with a buffer length of 5, appending "hi" gives
		/// Start 5 and Length 2.
		/// </summary>
		private void InitializeTextRun(IGFormattedTextRun element, string text)
		{
			element.Start = _sb.Length;
			_sb.Append(text);
			element.Length = _sb.Length - element.Start;
		}

		private static void InitializeTextSettings(IGFormattedTextSettings props, TextElement textElem)
		{
			props.Font = GetLocalValue(textElem, TextElement.FontFamilyProperty, props.Font);
			var fontWeight = textElem.ReadLocalValue(TextElement.FontWeightProperty);
            // Only exactly FontWeights.Bold gives true, so a weight such as SemiBold gives false;
            // an unset weight gives null.
            props.Bold = fontWeight is FontWeight ? ((FontWeight)fontWeight == FontWeights.Bold) : (bool?)null;
            props.Height = GetLocalValue(textElem, TextElement.FontSizeProperty, props.Height);
			var fontStyle = textElem.ReadLocalValue(TextElement.FontStyleProperty);
            props.Italic = fontStyle is FontStyle ? ((FontStyle)fontStyle == FontStyles.Italic) : (bool?)null;
            var foreground = textElem.ReadLocalValue(TextElement.ForegroundProperty) as Brush;
            props.Foreground = SpreadsheetUtilities.ToColorInfo(foreground);

			// SuperSubScript is assigned only for inlines, so a paragraph's setting is left as it
			// is.
			var inline = textElem as Inline; // handles Run and Span
			if (inline != null)
			{
				var superSubVal = inline.ReadLocalValue(Inline.BaselineAlignmentProperty);
				if (superSubVal is BaselineAlignment)
					props.SuperSubScript = SpreadsheetUtilities.GetSuperscriptSubscript((BaselineAlignment)superSubVal);
				else
					props.SuperSubScript = null;
			}

			// Unlike the local reads above, GetValue returns the effective value, which includes
			// inherited and default decorations.
			var textDec = (TextDecorationCollection)textElem.GetValue(Inline.TextDecorationsProperty);

			FontUnderlineStyle? underlineStyle;
			bool? strikeThrough;
			SpreadsheetUtilities.GetTextDecorationInfo(textDec, out strikeThrough, out underlineStyle);
            props.UnderlineStyle = underlineStyle;
            props.StrikeThrough = strikeThrough;
		}
	}
}
