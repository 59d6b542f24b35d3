/// <summary>
/// Supported kinds of RTF elements.
/// </summary>
namespace Itenso.Rtf {
/// <summary>
/// One kind per element interface, matching the three visitor methods.
/// </summary>
internal enum RtfElementKind
{
    /// <summary> A RTF tag element. </summary>
    Tag,

    /// <summary> A RTF group element. </summary>
	Group,

    /// <summary> A RTF text element. </summary>
	Text

} // enum RtfElementKind

} // namespace Itenso.Rtf

// -- EOF -------------------------------------------------------------------
