/// <summary>
/// Generic RTF text interface.
/// </summary>
namespace Itenso.Rtf {
/// <summary>
/// Text holds the plain text content, as opposed to tags and groups.
/// </summary>
internal interface IRtfText : IRtfElement
{
    // properties                  

    /// <summary>
    /// Returns the text.
    /// </summary>
    string Text { get; }

} // interface IRtfText

} // namespace Itenso.Rtf

// -- EOF -------------------------------------------------------------------
