/// <summary>
/// Supported kinds of RTF properties.
/// </summary>
namespace Itenso.Rtf {
/// <summary>
/// Unknown is first, so an unset kind reads as Unknown; dates may be held as integers.
/// </summary>
internal enum RtfPropertyKind
{
    /// <summary> The kind is unknown. </summary>
	Unknown,

    /// <summary> An integer number. </summary>
    IntegerNumber,

    /// <summary> A real number. </summary>
	RealNumber,

    /// <summary> A date value. May use an integer number internally. </summary>
	Date,

    /// <summary> True or false. </summary>
    Boolean,

    /// <summary> A normal text. </summary>
	Text

} // enum RtfPropertyKind

} // namespace Itenso.Rtf

// -- EOF -------------------------------------------------------------------
