/// <summary>
/// Supported kinds of visual special characters.
/// </summary>
namespace Itenso.Rtf {
/// <summary>
/// Named special characters that are kept as kinds rather than literal text, including tab, spacing
/// variants, dashes, bullet, curly quotes and the optional and non-breaking hyphens.
/// </summary>
internal enum RtfVisualSpecialCharKind
{
    /// <summary> A tabulator character. </summary>
	Tabulator,
			   
    /// <summary> A non breakable space character. </summary>
    NonBreakingSpace,
   
    /// <summary> A emdash character. </summary>
    EmDash,

    /// <summary> A endash character. </summary>
    EnDash,
   
    /// <summary> A emspace character. </summary>
    EmSpace,

    /// <summary> A enspace character. </summary>
    EnSpace,
	
    /// <summary> A qmspace character. </summary>
    QmSpace,

    /// <summary> A bullet character. </summary>
    Bullet,

    /// <summary> A single quote character. </summary>
    LeftSingleQuote,

    /// <summary> A single quote character. </summary>
    RightSingleQuote,

    /// <summary> A double quote character. </summary>
    LeftDoubleQuote,

    /// <summary> A double quote character. </summary>
    RightDoubleQuote,

    /// <summary> A hyphen character. </summary>
    OptionalHyphen,

    /// <summary> A hyphen character. </summary>
    NonBreakingHyphen

} // enum RtfVisualSpecialCharKind

} // namespace Itenso.Rtf

// -- EOF -------------------------------------------------------------------
