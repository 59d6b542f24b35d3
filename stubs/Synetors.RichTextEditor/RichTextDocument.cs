// A stand-in for the Synetors rich-text document model, written from what 021 calls: a small
// in-memory document (characters with their settings, paragraphs ended by '\r' with their list
// style) whose selection applies and removes character formatting and list styles.
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;

namespace Synetors.Documents.RichText
{
    public enum UnderlineType
    {
        None,
        Single
    }

    public class ColorInfo
    {
        public ColorInfo(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    /// <summary>
    /// Character formatting; a null value is not set or, from GetCommonCharacterSettings, not shared.
    /// </summary>
    public class CharacterSettings
    {
        public bool? Bold { get; set; }
        public bool? Italics { get; set; }
        public UnderlineType? UnderlineType { get; set; }
        public ColorInfo Color { get; set; }

        internal CharacterSettings Clone() => (CharacterSettings)MemberwiseClone();
    }

    public struct DocumentSpan
    {
        public DocumentSpan(int start, int length)
        {
            Start = start;
            Length = length;
        }

        public int Start { get; }
        public int Length { get; }
        public int End => Start + Length;
    }

    public class RichTextDocument
    {
        private readonly StringBuilder _text = new StringBuilder();
        private readonly List<CharacterSettings> _characters = new List<CharacterSettings>();
        private readonly List<string> _listStyles = new List<string> { null };

        /// <summary>
        /// The settings that every character of the span shares; a setting that differs is null. For
        /// an empty span, the settings of the character before it (those typed text takes) when
        /// <paramref name="useCaretSettings"/> is true, else none.
        /// </summary>
        public CharacterSettings GetCommonCharacterSettings(DocumentSpan span, bool useCaretSettings)
        {
            if (span.Length == 0)
                return useCaretSettings ? SettingsBefore(span.Start) : new CharacterSettings();
            var common = _characters[span.Start].Clone();
            for (int i = span.Start + 1; i < span.End; i++)
            {
                var settings = _characters[i];
                if (common.Bold != settings.Bold)
                    common.Bold = null;
                if (common.Italics != settings.Italics)
                    common.Italics = null;
                if (common.UnderlineType != settings.UnderlineType)
                    common.UnderlineType = null;
                if (common.Color?.Color != settings.Color?.Color)
                    common.Color = null;
            }
            return common;
        }

        /// <summary>
        /// The list style of the paragraphs the span touches, or null when they differ or have none.
        /// </summary>
        public string GetCommonParagraphListStyle(DocumentSpan span)
        {
            int first = ParagraphAt(span.Start);
            for (int p = first + 1; p <= LastParagraph(span); p++)
                if (_listStyles[p] != _listStyles[first])
                    return null;
            return _listStyles[first];
        }

        internal void FormatCharacters(DocumentSpan span, Action<CharacterSettings> change)
        {
            for (int i = span.Start; i < span.End; i++)
                change(_characters[i]);
        }

        internal void SetListStyle(DocumentSpan span, string listStyle)
        {
            for (int p = ParagraphAt(span.Start); p <= LastParagraph(span); p++)
                _listStyles[p] = listStyle;
        }

        /// <summary>
        /// Replaces the span's text; the new characters take the settings of the character before
        /// them, and a new paragraph the list style of the one it splits.
        /// </summary>
        internal void Replace(DocumentSpan span, string text)
        {
            int paragraph = ParagraphAt(span.Start);
            int removedMarks = 0;
            for (int i = span.Start; i < span.End; i++)
                if (_text[i] == '\r')
                    removedMarks++;
            _text.Remove(span.Start, span.Length);
            _characters.RemoveRange(span.Start, span.Length);
            _listStyles.RemoveRange(paragraph + 1, removedMarks);

            var settings = SettingsBefore(span.Start);
            for (int i = 0; i < text.Length; i++)
            {
                _characters.Insert(span.Start + i, settings.Clone());
                if (text[i] == '\r')
                    _listStyles.Insert(paragraph + 1, _listStyles[paragraph]);
            }
            _text.Insert(span.Start, text);
        }

        private CharacterSettings SettingsBefore(int offset) =>
            offset > 0 ? _characters[offset - 1].Clone() : new CharacterSettings();

        private int ParagraphAt(int offset)
        {
            int paragraph = 0;
            for (int i = 0; i < offset; i++)
                if (_text[i] == '\r')
                    paragraph++;
            return paragraph;
        }

        private int LastParagraph(DocumentSpan span) => ParagraphAt(span.Length == 0 ? span.Start : span.End - 1);
    }

    /// <summary>
    /// The editor's selection: the span of its document that the formatting calls change.
    /// </summary>
    public class Selection
    {
        private readonly RichTextDocument _document;
        private DocumentSpan _documentSpan;

        internal Selection(RichTextDocument document)
        {
            _document = document;
        }

        internal event EventHandler Changed;

        public DocumentSpan DocumentSpan
        {
            get => _documentSpan;
            set
            {
                _documentSpan = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void ApplyBoldFormatting() => Format(settings => settings.Bold = true);

        public void RemoveBoldFormatting() => Format(settings => settings.Bold = false);

        public void ApplyItalicFormatting() => Format(settings => settings.Italics = true);

        public void RemoveItalicFormatting() => Format(settings => settings.Italics = false);

        public void ApplyFontUnderlineFormatting(UnderlineType underlineType) => Format(settings => settings.UnderlineType = underlineType);

        public void ApplyTextForecolor(ColorInfo color) => Format(settings => settings.Color = color);

        public void ApplyParagraphListStyle(string listStyleId) => _document.SetListStyle(_documentSpan, listStyleId);

        public void ClearParagraphListStyle() => _document.SetListStyle(_documentSpan, null);

        private void Format(Action<CharacterSettings> change) => _document.FormatCharacters(_documentSpan, change);
    }
}
