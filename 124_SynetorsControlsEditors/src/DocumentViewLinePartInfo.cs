/*
 * Holds one run of a view line's text with its part type, left offset, width and appearance, and
 * exposes these through IDocumentViewLinePart. The text lives in a builder that AppendText
 * extends. IsCompatibleWith reports whether another part shares the same view line, part type and
 * appearance. Bounds are computed on each read from the owning line's current Bounds.
 */
using System.Text;using media = System.Windows.Media;
using api = System.Windows;
using Synetors.Windows.Helpers;

namespace Synetors.Controls.Editors
{
    internal class DocumentViewLinePartInfo : IDocumentViewLinePart
    {
        private System.Text.StringBuilder _textBuilder;

        internal DocumentViewLinePartInfo(DocumentViewLine documentViewLine, DocumentViewLinePartType partType, string text, double left, TextDocumentAppearance appearance)
        {
            this.ViewLine = documentViewLine;
            this.PartType = partType;
            // 200 is only the starting capacity; longer text or later appends grow the builder.
            _textBuilder = new StringBuilder(text, 200);
            this.Left = left;
            this.Appearance = appearance;
        }

        /// <summary>
        /// Same as the first constructor but also sets Width, which the other leaves at 0 until the
        /// internal setter is used.
        /// </summary>
        internal DocumentViewLinePartInfo(DocumentViewLine documentViewLine, DocumentViewLinePartType partType, string text, double left, TextDocumentAppearance appearance, double width)
        {
            this.ViewLine = documentViewLine;
            this.PartType = partType;
            _textBuilder = new StringBuilder(text, 200);
            this.Left = left;
            this.Appearance = appearance;
            this.Width = width;
        }

        // ================================================================================================================

        internal DocumentViewLine ViewLine { get; private set; }

        internal DocumentViewLinePartType PartType { get; private set; }

        internal TextDocumentAppearance Appearance { get; private set; }

        internal double Left { get; private set; }

        internal double Width { get; set; }

		/// <summary>
		/// Each read builds a new string from the builder, so repeated reads after AppendText see
		/// the appended text.
		/// </summary>
		internal string Text { get { return _textBuilder.ToString(); } }

		internal media.FormattedText FormattedText
		{
			get;
			set;
		}

		internal void AppendText(string text)
		{
			_textBuilder.Append(text);
		}

        internal bool IsCompatibleWith(DocumentViewLinePartInfo partInfo)
        {
            // Lines are compared by reference, while appearances are compared by value through
            // IsSameAs.
            if (this.ViewLine != partInfo.ViewLine)
                return false;

            if (this.PartType != partInfo.PartType)
                return false;

            return this.Appearance.IsSameAs(partInfo.Appearance);
        }

        // ================================================================================================================

        #region IDocumentViewLinePart members

        DocumentViewLinePartType IDocumentViewLinePart.PartType
        {
            get { return this.PartType; }
        }

        api::Rect IDocumentViewLinePart.Bounds
        {
            get
            {
                var viewLineBounds = this.ViewLine.Bounds;
                // Left 40 and Width 25 on a line with top 60 and height 15 give Rect(40, 60, 25,
                // 15).
                return new api::Rect(this.Left, viewLineBounds.Top, this.Width, viewLineBounds.Height);
            }
        }

        string IDocumentViewLinePart.Text
        {
            get { return this.Text; }
        }

        TextDocumentAppearance IDocumentViewLinePart.Appearance
        {
            get { return this.Appearance; }
        }

        #endregion // IDocumentViewLinePart members
    }
}
