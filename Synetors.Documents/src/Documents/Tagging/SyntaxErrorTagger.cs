using System;
using System.Collections.Generic;
using Synetors.SyntaxParsing;


namespace Synetors.Documents.Tagging
{
	// [Intellisense.SyntaxErrorTaggerProvider.v12.2"]
	public class SyntaxErrorTaggerProvider : ITaggerProvider
	{
		/// <summary>
		/// The "as" cast yields null when T does not fit SyntaxErrorTagger, so T should match
		/// SupportedTagType.
		/// </summary>
		public ITagger<T> CreateTagger<T>(TextDocument document) where T : ITag
		{
			return new SyntaxErrorTagger(document) as ITagger<T>;
		}

		public Type SupportedTagType { get { return typeof(ISyntaxErrorTag); } }

	}
	// [/Intellisense.SyntaxErrorTaggerProvider.v12.2]
}

// [Intellisense.SyntaxErrorTaggerNamespace.v12.2"]
namespace Synetors.Documents.Tagging
{
    public class SyntaxErrorTagger : TaggerBase<ISyntaxErrorTag>
    {
	    public SyntaxErrorTagger(TextDocument document) : base (document){}


        // [Intellisense.SyntaxErrorTaggerGetTags.v12.2"]
		/// <summary>
		/// Returns <see cref="ISyntaxErrorTag"/> tags that intersect with or are adjacent to the specified <paramref name="spans"/>.
		/// </summary>
        /// <param name="spans">An enumerable collection of <see cref="Synetors.Documents.SnapshotSpan"/>.</param>
        /// <returns>An enumerable collection of <see cref="Synetors.Documents.Tagging.ITagSpan{T}"/> tags that correspond to the <paramref name="spans"/>.</returns>
        public override IEnumerable<ITagSpan<ISyntaxErrorTag>> GetTags
				    (NormalizedSnapshotSpanCollection spans)
        {
            // Without a document, a syntax tree or a root node there are no errors to report, and
            // the sequence is empty rather than an exception.
            if (Document == null || Document.SyntaxTree == null || Document.SyntaxTree.RootNode == null) yield break;

            TextDocumentSnapshot snapshot = null;

            foreach (SnapshotSpan span in spans)
            {
                if (snapshot == null) snapshot = span.Snapshot;

                // Errors are looked up by each span's text range in the document's current syntax
                // tree.
                IEnumerable<SyntaxError> errors = Document.SyntaxTree.RootNode.DescendantErrors(span.TextSpan);

                foreach (SyntaxError error in errors)
                {
                    // The tag covers the whole span of the erroring node, which may reach beyond
                    // the requested span.
                    yield return new TagSpan<ISyntaxErrorTag>(
                                        error.Node.SnapshotSpan, 
                                        new SyntaxErrorTag(error)
                                        );
                }
            }
        }
        // [/Intellisense.SyntaxErrorTaggerGetTags]
    }
    // [/Intellisense.SyntaxErrorTaggerClass]
}
// [/Intellisense.SyntaxErrorTaggerNamespace]

// [/Intellisense.SyntaxErrorTagger]
