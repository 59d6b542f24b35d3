namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Represents a set of <see cref="IAxisFilterElement"/> objects which describes the slicer set
	/// </summary>
	public class MdxSlicerSet : MdxSet
	{
        public override bool SupportsElementType(IMdxElement mdxElement)
        {
            // Accepts only filter elements, which is the reverse of the base-class rule.
            return mdxElement is IAxisFilterElement;
        }
    }
}
