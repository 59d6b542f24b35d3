/// <summary>
/// Supported RTF font pitch types.
/// </summary>
namespace Itenso.Rtf {
/// <summary>
/// Default is first, so an unset pitch reads as the application default.
/// </summary>
internal enum RtfFontPitch
{
    /// <summary> Use the application default pitch. </summary>
    Default,

    /// <summary> The font uses a fixed pitch. </summary>
    Fixed,

    /// <summary> The font uses a variable pitch. </summary>
	Variable

} // enum RtfFontPitch

} // namespace Itenso.Rtf

// -- EOF -------------------------------------------------------------------
