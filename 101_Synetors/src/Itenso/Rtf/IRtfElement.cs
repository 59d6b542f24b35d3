/// <summary>
/// Generic element interface.
/// </summary>
namespace Itenso.Rtf {
/// <summary>
/// Kind lets callers branch on the element type without casting; Visit dispatches to the matching
/// visitor method.
/// </summary>
internal interface IRtfElement
{
    // properties			  

    /// <summary>
    /// Returns the type of RTF element.
    /// </summary>
    RtfElementKind Kind { get; }

    // methods                

    /// <summary>
    /// Visitor implementation. 
    /// </summary>
    /// <param name="visitor">The visiting instance.</param>
    void Visit( IRtfElementVisitor visitor );

} // interface IRtfElement

} // namespace Itenso.Rtf

// -- EOF -------------------------------------------------------------------
