using System.Linq;
using System.Collections.Generic;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents a collection of sorts where one set represents an axis element
    /// or a part of a filter.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Default implementation expands to a braced set of sets:
    /// {{measure1, member1, member2}, {measure2, member3}, {measure3,member1},..}
    /// </para>
    ///  <para>
    /// There is a special flag called "IsEnabled" which when set to False may instruct
    /// an MDX element not to build a certain type of MDX that would be different
    /// from default expression building.
    /// </para>
    /// </remarks>
    public interface IMdxSet : IMdxExpression
    {
        /// <summary>
        /// Provides all of the elements of this set.
        /// </summary>
        IEnumerable<IMdxElement> GetMdxElements();

        /// <summary>
        /// Add an MDX element to this set.
        /// </summary>
        /// <param name="mdxElement">An MDX element.</param>
        void AddElement(IMdxElement mdxElement);

        /// <summary>
        /// Flag indicating if an MDX element should be enabled when building
        /// or rebuilding its MDX expression.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Makes a copy of a set.
        /// </summary>
        IMdxSet Clone();
    }
}
