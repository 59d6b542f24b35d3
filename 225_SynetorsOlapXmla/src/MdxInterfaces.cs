using System.Collections.Generic;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Specifies the type of an <see cref="IMdxElement"/>'s type.
    /// </summary>
    public enum MdxElementType
    {
        /// <summary>  
        /// An <see cref="IMdxElement"/> that represents a Member.
        /// </summary>
        Member,

        /// <summary>
        /// An <see cref="IMdxElement"/> that represents a Member Tree.
        /// </summary>
        MemberTree,

        /// <summary>
        /// An <see cref="IMdxElement"/> that represents a Calculated Member.
        /// </summary>
        Calculated,

        /// <summary>
        /// An <see cref="IMdxElement"/> that represents a filter.
        /// </summary>
        Filter,

        /// <summary>
        /// An <see cref="IMdxElement"/> that represents a Collection.
        /// </summary>
        Collection,

        /// <summary>
        /// An <see cref="IMdxElement"/> that represents a MdxValueInline for user defined query.
        /// </summary>
        UserDefined
    }

    /// <summary>
    /// Defines a query.
    /// </summary>
    public interface IMdxQuery
    {
        /// <summary>
        /// Gets the Row Axis definition.
        /// </summary>
        IMdxAxis RowAxis { get; }

        /// <summary>
        /// Gets the Column Axis definition.
        /// </summary>
        IMdxAxis ColumnAxis { get; }

        /// <summary>
        /// Gets the Slicer Axis definition.
        /// </summary>
        IMdxAxis SlicerAxis { get; }

        /// <summary>
        /// Gets the <see cref="ICube"/>.
        /// </summary>
        ICube Cube { get; }

        /// <summary>
        /// Gets the <see cref="MdxSettings"/> in force.
        /// </summary>
        MdxSettings MdxSettings { get; }

        /// <summary>
        /// Gets the <see cref="MdxCalculatedMembersCache"/> for this <see cref="ICube"/>.
        /// </summary>
        MdxCalculatedMembersCache CalculatedMembersCache { get; }
    }

    /// <summary>
    /// Defines a set of <see cref="IMdxElement"/> objects.
    /// </summary>
    public interface IMdxSet : IMdxExpression
    {
        /// <summary>
        /// Gets the collection of <see cref="IMdxElement"/> objects contained in the current collection.
        /// </summary>
        /// <returns></returns>
        IEnumerable<IMdxElement> GetMdxElements();

        /// <summary>
        /// Adds a <see cref="IMdxElement"/> to the current collection
        /// </summary>
        /// <param name="mdxElement"></param>
        void AddElement(IMdxElement mdxElement);

        /// <summary>
        /// Gets or sets a value indicating whether the current collection is enabled.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Clones the current <see cref="IMdxSet"/> object.
        /// </summary>
        /// <returns></returns>
        IMdxSet Clone();
    }
}
