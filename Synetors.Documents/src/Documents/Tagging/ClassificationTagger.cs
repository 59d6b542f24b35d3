using System;
using System.Collections.Generic;
using Synetors;
using Synetors.Documents.Tagging;
using Synetors.SyntaxParsing;

// [Intellisense.ClassificationTagger.v12.2"]
namespace Synetors.Documents.Tagging
{
	// [Intellisense.ClassificationTaggerProvider.v12.2"]
	public class ClassificationTaggerProvider : ITaggerProvider
	{
		/// <summary>
		/// The "as" cast yields null when T is not a type that ClassificationTagger implements as
		/// ITagger&lt;T&gt;, so callers must match T to SupportedTagType first.
		/// </summary>
		public ITagger<T> CreateTagger<T>(TextDocument document)
			where T : ITag
		{
			return new ClassificationTagger(document) as ITagger<T>;
		}


		/// <summary>
		/// The aggregator compares this type against its own T to decide whether to ask this
		/// provider for a tagger.
		/// </summary>
		public Type SupportedTagType { get { return typeof(IClassificationTag); } }

	}
	// [/Intellisense.ClassificationTaggerProvider.v12.2]

}

// [Intellisense.ClassificationTaggerNamespace.v12.2"]
namespace Synetors.Documents.Tagging
{
    // [Intellisense.ClassificationTaggerClass.v12.2"]
    public class ClassificationTagger : TaggerBase<IClassificationTag>
    {
	    public ClassificationTagger(TextDocument document) : base (document) {}


        // [Intellisense.ClassificationTaggerGetTags.v12.2"]
		/// <summary>
		/// Returns tags that intersect with or are adjacent to the specified <paramref name="spans"/>.
		/// </summary>
        /// <param name="spans">An enumerable collection of <see cref="Synetors.Documents.SnapshotSpan"/>.</param>
        /// <returns>An enumerable collection of <see cref="Synetors.Documents.Tagging.ITagSpan{T}"/> tags that correspond to the <paramref name="spans"/>.</returns>
        public override IEnumerable<ITagSpan<IClassificationTag>> GetTags
				    (NormalizedSnapshotSpanCollection spans)
        {
            // Taken from the first span only; every later span is tokenized against that same
            // snapshot.
            TextDocumentSnapshot snapshot = null;

            foreach(SnapshotSpan span in spans)
            {
                if (snapshot == null) snapshot = span.Snapshot;

                // The tag span is rebuilt on the captured snapshot from the token's span, and its
                // classification comes from the token's language element.
                foreach (Token token in snapshot.GetTokens(span))
                {
                    yield return new TagSpan<IClassificationTag>(
                                        new SnapshotSpan(snapshot, token.Span), 
                                        new ClassificationTag(ClassificationType.FromLanguageElement(token.TerminalSymbol.LanguageElement))
                                        );
                }
            }
        }
        // [/Intellisense.ClassificationTaggerGetTags]
    }
    // [/Intellisense.ClassificationTaggerClass]
}
// [/Intellisense.ClassificationTaggerNamespace]

// [/Intellisense.ClassificationTagger]
