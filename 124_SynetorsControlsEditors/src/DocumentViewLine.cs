using System;
using System.Collections.Generic;
using Synetors.Documents;
using Synetors.SyntaxParsing;
using media = System.Windows.Media;
using api = System.Windows;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// 	<para class="body">
	/// Encapsulates information about a <see cref="SnapshotLineInfo"/> in the context of a document view.
	/// </para>
	/// 	<para class="body">
	/// An object of this type should not be directly created by calling its constructor;  instances are created by the document view.
	/// </para>
	/// </summary>
	public class DocumentViewLine
	{
		#region Constructor

		internal DocumentViewLine(SnapshotLineInfo snapshotLineInfo, DocumentViewBase documentView)
		{
			CoreUtilities.ValidateNotNull(snapshotLineInfo, "snapshotLineInfo");
			CoreUtilities.ValidateNotNull(documentView, "documentView");

			this.SnapshotLineInfo = snapshotLineInfo;
			this.DocumentView = documentView;
		}

		#endregion //Constructor

		#region Public

		#region Properties

		#region Public

		#region Bounds

		/// <summary>
		/// Gets the bounds of the line.
		/// </summary>
		public api.Rect Bounds { get; internal set; }

		#endregion

		#region LayoutChangeType

		/// <summary>
		/// Returns an <see cref="EditorDocumentViewLayoutChangeType"/> enumeration value that indicates what type of change occurred for  this logical view line.
		/// </summary>
		/// <value>An <see cref="EditorDocumentViewLayoutChangeType"/> enumeration value that indicates what 
		/// type of change occurred for  this logical view line.</value>
		public EditorDocumentViewLayoutChangeType LayoutChangeType { get; internal set; }

		#endregion

		#region LayoutTranslationOffset

		/// <summary>
		/// Gets or sets the Y offset that was used to translate this line in the previous layout cycle.
		/// </summary>
		public double LayoutTranslationOffset { get; internal set; }

		#endregion

		#region LineEndTextLocation

		/// <summary>
		/// Returns the <see cref="TextLocation"/> of the end of the line.
		/// </summary>
		public TextLocation LineEndTextLocation
		{
			get
			{
				SnapshotLineInfo lineInfo = this.SnapshotLineInfo;
				return new TextLocation(lineInfo.LineIndex, this.SnapshotLineInfo.TextLength);
			}
		}

		#endregion //LineEndTextLocation

		#region LineEndPoint

        /// <summary>
        /// Gets the Point of the end of the line
        /// </summary>
        public api.Point LineEndPoint
        {
            get
            {
                return PointFromCharacterIndex( this.SnapshotLineInfo.TextLength );
            }
        } 

        #endregion //LineEndPoint

        #region LineFirstCharacterPoint

        /// <summary>
        /// Gets the Point of first char in the line.
        /// </summary>
        public api.Point LineFirstCharacterPoint
        {
            get
            {
                return PointFromCharacterIndex( 0 );
            }
        } 
        #endregion //LineFirstCharacterPoint

		#region LineFirstTextLocation

		/// <summary>
		/// Returns the <see cref="TextLocation"/> of the first character in the line.
		/// </summary>
		public TextLocation LineFirstTextLocation
		{
			get
			{
				return new TextLocation(this.SnapshotLineInfo.LineIndex, 0);
			}
		}

		#endregion //LineFirstTextLocation

        #region LineLastCharacterPoint

        /// <summary>
        /// Gets the Point of the last char in the line.
        /// </summary>
        public api.Point LineLastCharacterPoint
        {
            get
            {
                return PointFromCharacterIndex( this.SnapshotLineInfo.TextLength - 1 );
            }
        } 
        #endregion //LineLastCharacterPoint

		#region LineLastTextLocation

		/// <summary>
		/// Returns the <see cref="TextLocation"/> of the last character in the line.
		/// </summary>
		public TextLocation LineLastTextLocation
		{
			get
			{
				SnapshotLineInfo lineInfo = this.SnapshotLineInfo;
				return new TextLocation(lineInfo.LineIndex, this.SnapshotLineInfo.TextLength - 1);
			}
		}

		#endregion //LineLastTextLocation

		#region LineStartPoint

        /// <summary>
        /// Gets the Point of the beginning of the line
        /// </summary>
        public api.Point LineStartPoint
        {
            get
            {
                return PointFromCharacterIndex( 0 );
            }
        } 

        #endregion //LineStartPoint

		#region LineStartTextLocation

		/// <summary>
		/// Returns the <see cref="TextLocation"/> of the first character in the line.
		/// </summary>
		public TextLocation LineStartTextLocation
		{
			get
			{
				return new TextLocation(this.SnapshotLineInfo.LineIndex, 0);
			}
		}

		#endregion //LineStartTextLocation

		#region SnapshotLineInfo

		/// <summary>
		/// Returns the <see cref="SnapshotLineInfo"/> from which this <b>DocumentViewLine</b> was created.
		/// </summary>
		public SnapshotLineInfo SnapshotLineInfo { get; internal set; }

		#endregion //SnapshotLineInfo

		#endregion //Public

		#region Internal

		internal api.DependencyObject AssociatedElement { get; set; }

		internal DocumentViewLineVisual AssociatedVisual
		{
			get { return this.AssociatedElement as DocumentViewLineVisual; }
		}

		internal TextDocumentAppearance DefaultAppearance
		{
			get { return this.PartManager.DefaultAppearance; }
		}

		internal DocumentViewBase DocumentView { get; private set; }

		internal LineElementProxy ElementProxy { get; set; }

		internal bool IsFirstLine
		{
			get { return this.SnapshotLineInfo.LineIndex == 0; }
		}

		internal bool IsLastLine
		{
			// LineNumber is compared with LineCount, so this assumes LineNumber is one-based.
			get { return this.DocumentView.CurrentSnapshot.LineCount == this.SnapshotLineInfo.LineNumber; }
		}

		internal bool IsFirstVisibleLine
		{
			// Throws when there are no visible lines.
			get { return this == this.DocumentView.VisibleLines[0]; }
		}

		internal bool IsLastVisibleLine
		{
			get
			{
				DocumentViewLineCollection lines = this.DocumentView.VisibleLines;
				return this == lines[lines.Count - 1];
			}
		}

        internal double LineHeight
		{
			get { return this.PartManager.LineHeight; }
		}

        internal double LineWidth
        {
            get { return this.PartManager.LineWidth; }
        }

		private DocumentViewLinePartManager PartManager
		{
			// This holds only for lines whose AssociatedElement is a DocumentViewLineVisual;
			// otherwise it is null, and every layout-based member throws.
			get { return this.AssociatedVisual.PartManager; }
		}

		#endregion //Internal

		#endregion //Properties

		#region Methods

		#region Public

		/// <summary>
		/// Returns a <b>bool</b> indicating whether the specified location falls within the line.
		/// </summary>
		/// <param name="textLocation">The location which is to be compared to the line.</param>
		public bool ContainsLocation(TextLocation textLocation)
		{
			SnapshotLineInfo lineInfo = this.SnapshotLineInfo;
			// An empty line has one valid location, column 0. Otherwise the valid columns are
			// 0..TextLength-1, so the end-of-line position is excluded.
			if (textLocation.Line == lineInfo.LineIndex && textLocation.Character > -1)
			{
				// Normally, positions are within the length of the text on the line however, the caret position for a
				// point on an empty line is (0,0).
				if ((lineInfo.TextLength > 0 && textLocation.Character < lineInfo.TextLength) ||
					(lineInfo.TextLength == 0 && textLocation.Character == 0))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the character index by the passed in x-offset
		/// </summary>
		public int GetCharacterIndexFromXOffset(double xOffset)
		{
			return this.PartManager.GetCharacterIndexFromXOffset(xOffset);
		}

        /// <summary>
        /// Gets the parts contained within this logical view line.
        /// </summary>
        public IEnumerable<IDocumentViewLinePart> GetParts()
        {
            return this.PartManager.GetParts();
        }

		/// <summary>
		/// 	<para class="body">
		/// Calculates the distance in horizontal pixels to the specified location within the <b>DocumentViewLine</b>.
		/// 	</para>
		/// </summary>
		/// <param name="textSpan">The <see cref="TextSpan"/> to be 
		/// measured.</param>
		/// <returns>The distance in horizontal pixels to the specified location within the <b>DocumentViewLine</b>.
		/// </returns>
		public double GetPixelLengthOfTextSpan(TextSpan textSpan)
		{
			SnapshotLineInfo lineInfo = this.SnapshotLineInfo;
			TextSpan lineSpan = new TextSpan(lineInfo.OverallOffset, lineInfo.TextLength);

			// Handle an edge case the TextSpan represents a single character located at end of the line.
			if (textSpan.Length == 1 && textSpan.Start == lineSpan.End)
			{
				return this.PartManager.DefaultAppearance.GetStringSize("W", true).Width;
			}

			// Spans that are not wholly on this line measure as zero.
			if (!lineSpan.Contains(textSpan))
			{
				return 0.0;
			}

			// Overall offsets are converted to line-relative indexes. For example, offset 105 on a
			// line starting at 100 is index 5.
			var startingPoint = this.PointFromCharacterIndex(textSpan.Offset - lineInfo.OverallOffset);
			var endingPoint = this.PointFromCharacterIndex(textSpan.Offset + textSpan.Length - lineInfo.OverallOffset);

			return endingPoint.X - startingPoint.X;
		}

		/// <summary>
		/// Gets the x-offset of the character at the passed in index
		/// </summary>
		public double GetXOffsetFromCharacterIndex(int characterIndex)
		{
			return this.PartManager.GetXOffsetFromCharacterIndex(characterIndex);
		}

		/// <summary>
		/// 	<para class="body">
		/// Returns the <see cref="api::Point"/> for the character in the specified index location.
		/// 	</para>
		/// </summary>
		public api::Point PointFromCharacterIndex(int characterIndex)
		{
			return this.PartManager.PointFromCharacterIndex(characterIndex);
		}

		/// <summary>
		/// 	<para class="body">
		/// Returns the <see cref="TextLocation"/> corresponding to the specified <see cref="api::Point"/> relative 
		/// to the <see cref="XamSyntaxEditor.Presenter">Presenter's</see>
		///  <see cref="XamSyntaxEditor.ScrollViewer">ScrollViewer</see> visible content area.
		/// 	</para>
		/// </summary>
		public TextLocation TextLocationFromPoint(api::Point point)
		{
			return this.PartManager.TextLocationFromPoint(point);
		}

		#endregion //Public

		#region Internal

		/// <summary>
		/// Returns true if a document view instance can position the caret in the specified character.
		/// </summary>
		/// <param name="character">The target character index of the caret.</param>
		internal bool IsCharacterInView(int character)
		{
			var point = this.PointFromCharacterIndex(character);
			var view = this.DocumentView;
		    var xOffset = view.HorizontalLineOffset;

			// The test is strict on the left, so a character exactly at the scroll offset counts
			// as out of view.
			return point.X > xOffset && point.X - xOffset < view.Presenter.TextArea.ActualWidth;
		}

		#endregion //Internal

		// ================================================================================================================

		#region ToString

		/// <summary>
		/// 	<para class="body">
		/// Returns a display string that represents the object
		/// 	</para>
		/// </summary>
		/// <returns>String that represent the object</returns>
		public override string ToString()
		{
			return "DocumentViewLine wrapping SnapshotLineInfo: " + this.SnapshotLineInfo.ToString();
		}

		#endregion ToString

		#endregion Methods

		#endregion //Public
	}
}
