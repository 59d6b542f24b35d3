using System;

namespace Synetors.Documents.Core.Packaging
{
    /// <summary>
    /// A part of an Office Open XML package, as the part managers see it.
    /// </summary>
    internal interface IPackagePart
    {
        /// <summary>
        /// The part's name in the package, e.g. /xl/media/image1.png.
        /// </summary>
        Uri Uri { get; }
    }

    /// <summary>
    /// A relationship between two parts of a package (or from the package to a part).
    /// </summary>
    internal interface IPackageRelationship
    {
    }
}
