namespace Synetors.Documents.Tagging
{
    using System;
    using System.Collections.Generic;

    #region IClassificationTag

    /// <summary>
    /// A tag that carries a classification type.
    /// </summary>
    public interface IClassificationTag : ITag
    {
        /// <summary>
        /// Returns the classification type.
        /// </summary>
        ClassificationType ClassificationType { get; }
    }

    #endregion //IClassificationTag

    #region ISyntaxErrorTag

    /// <summary>
    /// A tag that carries a syntax error.
    /// </summary>
    public interface ISyntaxErrorTag : ITag
    {
        /// <summary>
        /// Returns the syntax error.
        /// </summary>
        Synetors.SyntaxParsing.SyntaxError SyntaxError { get; }
    }

    #endregion //ISyntaxErrorTag

    #region ITagAggregator

    /// <summary>
    /// This internal interface has the same members as ITagger&lt;T&gt; but is not declared
    /// covariant in T.
    /// </summary>
    internal interface ITagAggregator<T> where T : ITag
    {
        /// <summary>
        /// Takes spans as a NormalizedSnapshotSpanCollection, the same parameter type as
        /// ITagger.GetTags. ITagSpan is covariant in T, so a tag span of a derived tag type can be
        /// used as ITagSpan&lt;ITag&gt;.
        /// </summary>
        IEnumerable<ITagSpan<T>> GetTags( NormalizedSnapshotSpanCollection spans );

        /// <summary>
        /// Same event signature as ITagger.TagsChanged, with TagsChangedEventArgs carrying the
        /// change.
        /// </summary>
        event EventHandler<TagsChangedEventArgs> TagsChanged;
    }

    #endregion //ITagAggregator

    #region ITagSpan

    /// <summary>
    /// Associates a tag with a span of a snapshot.
    /// </summary>
    public interface ITagSpan<out T> where T : ITag
    {
        /// <summary>
        /// Returns the span.
        /// </summary>
        SnapshotSpan Span { get; }

        /// <summary>
        /// Returns the tag.
        /// </summary>
        T Tag { get; }
    }

    #endregion //ITagSpan

    #region ITaggerProvider

    /// <summary>
    /// Creates taggers for a document.
    /// </summary>
    public interface ITaggerProvider
    {
        /// <summary>
        /// Creates a tagger for the specified document.
        /// </summary>
        ITagger<T> CreateTagger<T>( TextDocument document ) where T : ITag;

        /// <summary>
        /// Returns the type of tag supported by this provider.
        /// </summary>
        Type SupportedTagType { get; }
    }

    #endregion //ITaggerProvider

    #region ITagger

    /// <summary>
    /// Provides tags for spans of a snapshot.
    /// </summary>
    public interface ITagger<out T> where T : ITag
    {
        /// <summary>
        /// Returns the tags within the specified spans.
        /// </summary>
        IEnumerable<ITagSpan<T>> GetTags( NormalizedSnapshotSpanCollection spans );

        /// <summary>
        /// Occurs when the tags have changed.
        /// </summary>
        event EventHandler<TagsChangedEventArgs> TagsChanged;
    }

    #endregion //ITagger

    #region ITokenTag

    /// <summary>
    /// A tag that carries a token.
    /// </summary>
    public interface ITokenTag : ITag
    {
        /// <summary>
        /// Returns the token.
        /// </summary>
        Synetors.SyntaxParsing.Token Token { get; }
    }

    #endregion //ITokenTag
}
