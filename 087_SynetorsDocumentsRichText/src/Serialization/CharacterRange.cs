/*
 * Describes an inclusive character range compared by value.
 */
namespace Synetors.Documents.RichText.Serialization
{
    internal struct CharacterRange
    {
        public readonly char Start;
        public readonly char End;

        public CharacterRange(char start, char end)
        {
            this.Start = start;
            this.End = end;
        }

        public override bool Equals(object obj)
        {
            // Converting to a nullable yields null for null or any other boxed type, so Equals
            // returns false instead of throwing.
            CharacterRange? cr = obj as CharacterRange?;
            return cr != null && cr.Value.Start == this.Start && cr.Value.End == this.End;
        }

        public override int GetHashCode()
        {
            // Start fills the high 16 bits and End the low 16, so 'A'-'Z' hashes to 0x0041005A and
            // distinct ranges never collide.
            return ((int)Start << 16) | (int)End;
        }

        public override string ToString()
        {
            return Start.ToString() + " - " + End.ToString();
        }

        public bool Contains(char c)
        {
            // Both ends are inclusive; a range whose Start exceeds End contains nothing.
            return Start <= c && c <= End;
        }
    }

}
