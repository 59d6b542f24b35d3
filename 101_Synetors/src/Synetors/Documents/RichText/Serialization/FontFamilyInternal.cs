namespace Synetors.Documents.RichText.Serialization
{
	/// <summary>
	/// For internal use.
	/// </summary>
	internal enum FontFamilyInternal : byte
	{
        // These members correlate to their values in RTF, so the order and the member names must not change.
		DontCare = 0,

		/// <summary>
		/// Numbering must stay aligned with the RTF family values; do not renumber.
		/// </summary>
		Roman = 1,

		Swiss = 2,

		Modern = 3,

		Script = 4,

		Decorative = 5
	}
}
