namespace Synetors.SyntaxParsing.Ebnf
{
    #region SpecialSequenceType enum

    /// <summary>
    /// Defines the kinds of special sequences found in a grammar definition.
    /// </summary>
    public enum SpecialSequenceType
    {
        /// <summary>
        /// The special sequence is not recognized.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Another word for Unknown: a special sequence the parser leaves to its user.
        /// </summary>
        CustomSpecialSequence = Unknown,

        /// <summary>
        /// The special sequence is an Xml tag.
        /// </summary>
        Xml = 1,
    }

    #endregion //SpecialSequenceType enum
}
