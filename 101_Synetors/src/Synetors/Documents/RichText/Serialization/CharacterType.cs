namespace Synetors.Documents.RichText.Serialization
{
	/// <summary>
	/// Used internally to associate a font id with a character type.
	/// </summary>
	internal enum CharacterType : byte
	{
        // The ordering of these is important; the values are used as indexes.
        Ascii,
        /// <summary>
        /// Values index per-type font lookups, so reordering or inserting members shifts every
        /// index.
        /// </summary>
        HighAnsi,
        EastAsian,
        
        ComplexScript,
	}
}
