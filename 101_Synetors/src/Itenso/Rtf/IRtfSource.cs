using System.IO;

/// <summary>
/// Generic RTF source interface.
/// </summary>
namespace Itenso.Rtf {
/// <summary>
/// Wraps the text reader that supplies the raw RTF input.
/// </summary>
internal interface IRtfSource
{
    // properties                  

    /// <summary>
    /// Returns the RTF text reader.
    /// </summary>
    TextReader Reader { get; }

} // interface IRtfSource

} // namespace Itenso.Rtf

// -- EOF -------------------------------------------------------------------
