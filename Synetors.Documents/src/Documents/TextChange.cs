using System;
using System.Linq;
using Synetors.SyntaxParsing;
using Synetors.SyntaxParsing.Internal;

namespace Synetors.Documents
{
	// [Intellisense.TextChange.v12.2"]
	/// <summary>
	///     <para class="description">Contains metadata for the change in the document.</para>
	/// </summary>
	/// <remarks>
	///		<para class="body">
	///			This object can be used by external services to manage how analyzers
	///			should handle parsing in a different manner. Values accessible from
	///			this object provide details such as delta of line counts and text length.
	///		</para>
	/// </remarks>
	/// <seealso cref="Synetors.Documents.ILanguageAnalyzer"/>
	/// <seealso cref="Synetors.Documents.TextDocument.TextChanged"/>
	public class TextChange
    {
        
        int _lineCountDelta;
        int _oldLength;

        Synetors.SyntaxParsing.ITextChange _change;

		#region Ctor


        internal TextChange(TokenLineBufferInternal newBuffer, TokenLineBufferInternal currentBuffer, Synetors.SyntaxParsing.ITextChange change)
		{
			_change = change;

			// Starts from the new line count; with no current buffer the delta is the full new
			// count and OldLength stays 0.
			_lineCountDelta = newBuffer.LineCount;

			// Casting to object makes this a reference comparison, bypassing any == operator the
			// buffer type might define.
			if (null != (object)currentBuffer)
			{
				_lineCountDelta -= currentBuffer.LineCount;
				// OldLength is the length of the whole previous buffer, not the length of the
				// replaced text.
				_oldLength = currentBuffer.Length;
			}
		}

		/// <summary>
		/// Used when line counts are not recomputed; the delta defaults to 0.
		/// </summary>
		internal TextChange(Synetors.SyntaxParsing.ITextChange change, int oldLength, int lineCountDelta = 0)
		{
			_change = change;
			_lineCountDelta = lineCountDelta;
			_oldLength = oldLength;
		}
		// [/Intellisense.TextChange.ctor]

		#endregion // Ctor

		#region Methods


		// [Intellisense.TextChange.ToString.v12.2"]
		/// <summary>
		/// Overridden. Return the current value of the change description.
		/// </summary>
		/// <returns>String value of the current value of the change.</returns>
		public override string ToString()
		{
			return base.ToString();
		}
		// [/Intellisense.TextChange.ToString]

		#endregion // Methods

		#region Properties

		#region Public


		// [Intellisense.TextChange.LengthDelta.v12.2"]
		/// <summary>
		/// Gets the delta value of change in length of document.
		/// </summary>
		public int LengthDelta
		{
			get
			{
				// Example: replacing "abc" with "wxyz" gives 4 - 3 = 1.
				return _change.NewText.Length - _change.OldText.Length;
			}
		}
		// [/Intellisense.TextChange.LengthDelta]


		// [Intellisense.TextChange.LineCountDelta.v12.2"]
		/// <summary>
		/// Gets the delta value of change in number of lines of text.
		/// </summary>
		public int LineCountDelta
		{
			get { return _lineCountDelta; }
		}
		// [/Intellisense.TextChange.LineCountDelta]


		// [Intellisense.TextChange.NewLength.v12.2"]
		/// <summary>
		/// Gets the new length of the text document after the change.
		/// </summary>
		public int NewLength
		{
			// Derived rather than stored, so OldLength 10 with LengthDelta 1 gives 11.
			get { return OldLength + LengthDelta; }
		}
		// [/Intellisense.TextChange.NewLength]


		// [Intellisense.TextChange.NewText.v12.2"]
		/// <summary>
		/// Gets the new text that was inserted into the document.
		/// </summary>
		public string NewText
		{
			get { return _change.NewText; }
		}
		// [/Intellisense.TextChange.NewText]


		// [Intellisense.TextChange.NewSpan.v12.2"]
		/// <summary>
		/// Gets the <see cref="TextSpan"/> of the change, relative to the new snapshot.
		/// </summary>
		public TextSpan NewSpan
		{
			get
			{
				// Both spans start at the same offset; only their lengths differ.
				return new TextSpan(_change.Offset, _change.NewText.Length);
			}
		}
		// [/Intellisense.TextChange.NewSpan]


		// [Intellisense.TextChange.OldLength.v12.2"]
		/// <summary>
		/// Gets the original length of the document before the change.
		/// </summary>
		public int OldLength
		{
			get { return _oldLength; }
		}
		// [/Intellisense.TextChange.OldLength]


		// [Intellisense.TextChange.OldText.v12.2"]
		/// <summary>
		/// Gets the original text of the change that was deleted from the document.
		/// </summary>
		public string OldText
		{
			get { return _change.OldText; }
		}
		// [/Intellisense.TextChange.OldText]


		// [Intellisense.TextChange.OldSpan.v12.2"]
		/// <summary>
		/// Gets the <see cref="TextSpan"/> of the change, relative to the old snapshot.
		/// </summary>
		public TextSpan OldSpan
		{
			get
			{
				// Example: at offset 5, replacing "abc" gives an old span covering 5..8.
				return new TextSpan(_change.Offset, _change.OldText.Length);
			}
		}
		// [/Intellisense.TextChange.OldSpan]

		#endregion // Public

		#region Internal


		internal int Offset
		{
			get { return _change.Offset; }
		}

		internal Synetors.SyntaxParsing.TextChangeType ChangeType
		{
			get { return _change.ChangeType; }
		}


		#endregion // Internal
		
		#endregion // Properties

	}
// [/Intellisense.TextChange]
}
