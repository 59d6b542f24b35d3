/// <summary>
/// Generic element visitor interface.
/// </summary>
namespace Itenso.Rtf {
/// <summary>
/// Each visit method matches one element kind, so a new kind would need a new method here and in
/// every visitor.
/// </summary>
internal interface IRtfElementVisitor
{
    // methods                

    /// <summary>
    /// Visit a RTF tag.
    /// </summary>
	/// <param name="tag">The RTF tag to visit.</param>
	void VisitTag( IRtfTag tag );

    /// <summary>
    /// Visit a RTF group.
    /// </summary>
    /// <param name="group">The RTF group to visit.</param>
    void VisitGroup( IRtfGroup group );

    /// <summary>
    /// Visit a RTF text.
    /// </summary>
    /// <param name="text">The RTF text to visit.</param>
    void VisitText( IRtfText text );

} // interface IRtfElementVisitor

} // namespace Itenso.Rtf

// -- EOF -------------------------------------------------------------------
