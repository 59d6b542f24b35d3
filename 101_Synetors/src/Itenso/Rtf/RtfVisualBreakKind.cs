/// <summary>
/// Supported kinds of visual line breaks.
/// </summary>
namespace Itenso.Rtf {
/// <summary>
/// Covers line, page, paragraph, section and column breaks, from the smallest unit to the largest.
/// </summary>
internal enum RtfVisualBreakKind
{
    /// <summary> A line break. </summary>
    Line,

    /// <summary> A page break. </summary>
	Page,

    /// <summary> A paragraph break. </summary>
    Paragraph,

    /// <summary> A section break. </summary>
    Section,

    /// <summary> A column break. </summary>
    Column

} // enum RtfVisualBreakKind

} // namespace Itenso.Rtf

// -- EOF -------------------------------------------------------------------
