/// <summary>
/// Visitor output order options.
/// </summary>
namespace Itenso.Rtf.Support {
/// <summary>
/// Chooses whether a visitor stops at direct children or walks nested groups depth-first or
/// breadth-first.
/// </summary>
internal enum RtfElementVisitorOrder
{
    /// <summary> Not recursive. </summary>
    NonRecursive,

	/// <summary> Depth First. </summary>
    DepthFirst,

	/// <summary> Breadth First. </summary>
    BreadthFirst	

} // enum RtfElementVisitorOrder

} // namespace Itenso.Rtf.Support

// -- EOF -------------------------------------------------------------------
