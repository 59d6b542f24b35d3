using System;
using System.Collections.Generic;
using Synetors;
using Synetors.Documents.Tagging;
using Synetors.SyntaxParsing;

namespace Synetors.Documents.Tagging
{
	// [Intellisense.TokenTaggerProvider.v12.2"]
	public class TokenTaggerProvider : ITaggerProvider
	{
		/// <summary>
		/// The "as" cast yields null when T does not fit TokenTagger, so T should match
		/// SupportedTagType.
		/// </summary>
		public ITagger<T> CreateTagger<T>(TextDocument document) where T : ITag
		{
			return new TokenTagger(document) as ITagger<T>;
		}

		public Type SupportedTagType { get { return typeof(ITokenTag); } }

	}
	// [/Intellisense.TokenTaggerProvider.v12.2]
}

// [Intellisense.TokenTaggerNamespace.v12.2"]
namespace Synetors.Documents.Tagging
{
    public class TokenTagger : TaggerBase<ITokenTag>
    {
	    public TokenTagger(TextDocument document) : base (document){}


        // [Intellisense.TokenTaggerGetTags.v12.2"]
		/// <summary>
		/// Returns <see cref="Documents.Tagging.ITokenTag"/> tags that intersect with or are adjacent to the specified <paramref name="spans"/>.
		/// </summary>
        /// <param name="spans">An enumerable collection of <see cref="Synetors.Documents.SnapshotSpan"/>.</param>
        /// <returns>An enumerable collection of <see cref="Synetors.Documents.Tagging.ITagSpan{T}"/> tags that correspond to the <paramref name="spans"/>.</returns>
        public override IEnumerable<ITagSpan<ITokenTag>> GetTags
				    (NormalizedSnapshotSpanCollection spans)
        {
            TextDocumentSnapshot snapshot = null;

            foreach(SnapshotSpan span in spans)
            {
                if (snapshot == null) snapshot = span.Snapshot;

                // Each tag carries the token itself, spanned on the snapshot taken from the first
                // span.
                foreach (Token token in snapshot.GetTokens(span))
                {
                    yield return new TagSpan<ITokenTag>(
                                        new SnapshotSpan(snapshot, token.Span), 
                                        new TokenTag(token));
                }
            }
        }
        // [/Intellisense.TokenTaggerGetTags]
    }
    // [/Intellisense.TokenTaggerClass]
}
// [/Intellisense.TokenTaggerNamespace]

// [/Intellisense.TokenTagger]
