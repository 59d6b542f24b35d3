namespace Synetors.Documents.RichText.Serialization
{
	/// <remarks>
	/// <para class="body">
	/// This type is immutable.
	/// </para></remarks>
	internal struct CharacterRange
	{
		/// <summary>
		/// Initializes a new range.
		/// </summary>
		public CharacterRange( char start, char end )
		{
			// Both bounds are inclusive; nothing checks that Start is not greater than End, and a
			// range with Start above End contains no character.
			this.Start = start;
			this.End = end;
		}

		public readonly char Start;

		public readonly char End;

		public override bool Equals( object obj )
		{
			// Unboxing through a nullable means a null or non-CharacterRange object yields null
			// and compares unequal instead of throwing.
			CharacterRange? value = obj as CharacterRange?;

			if ( value == null )
				return false;

			CharacterRange range = value.Value;

			return range.Start == this.Start && range.End == this.End;
		}

		public override int GetHashCode()
		{
			// A char is 16 bits, so Start fills the high half and End the low half; 'A'-'Z' (65,
			// 90) hashes to 0x0041005A.
			return ( (int)this.Start << 16 ) | (int)this.End;
        }

        public override string ToString()
        {
            // Prints code points rather than the characters, so control or unprintable ranges
            // still read clearly, e.g. "65 - 90".
            return (int)this.Start + " - " + (int)this.End;
        }

		/// <summary>
		/// Returns true if the specified character is within the start <see cref="Start"/> - <see cref="End"/> bounds.
		/// </summary>
		/// <param name="c">The character to evaluate for inclusion.</param>
		/// <returns><b>True </b>if the character occurs between the <see cref="Start"/> and <see cref="End"/> bounds, otherwise <b>false</b>.</returns>
        public bool Contains( char c )
        {
            return this.Start <= c && c <= this.End;
        }
	}
}
