namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Indicates an interpreter for processing document RTF character settings.
    /// </summary>
    internal interface ICharacterSettingsInterpreter : IBorderInterpreter
    {
        /// <summary>
        /// Gets or sets the current character type.
        /// </summary>
        Serialization.CharacterType CurrentCharacterType { get; set; }

        /// <summary>
        /// Gets the current <see cref="CharacterSettings"/> that
        /// can be manipulated.
        /// </summary>
        CharacterSettings CurrentCharacterSettings { get; set; }

        /// <summary>
        /// Gets the current <see cref="CharacterSettings"/> that
        /// can be manipulated.
        /// </summary>
        /// <remarks>
        /// The returned settings are already in the glyph hierarchy but still need
        /// to be applied if changes are made.
        /// </remarks>
        CharacterSettings GetCurrentCharacterSettingsAllocated();
        
        /// <summary>
        /// Gets the <see cref="RichTextFont"/> that corresponds to the fontId.
        /// </summary>
        /// <returns>The <see cref="RichTextFont"/> indicated by <paramref name="fontId"/> or null if there is
        /// no font that matches the id.</returns>
        RichTextFont GetFont( int fontId );

        /// <summary>
        /// Gets the corresponding <see cref="Synetors.Documents.RichText.HighlightColor"/> for the specified color index.
        /// </summary>
        /// <returns>The highlight color corresponding to the color index.</returns>
        HighlightColor? GetHighlightColor(int colorIndex);

        /// <summary>
        /// Gets or sets a value indicating that if serialized, text will be complex script.
        /// </summary>
        bool IsComplexScript { get; set; }
    }
}
