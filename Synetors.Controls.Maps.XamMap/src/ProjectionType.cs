/*
 * Lists the selectable map projections, with the Mercator variants first and then other
 * projections such as Equirectangular and the Miller family.
 */
namespace Synetors.Controls.Maps
{
    public enum ProjectionType
    {
        SphericalMercator,

        Mercator,

        ObliqueMercator,

        Lambert,
        Behrmann,
        TristanEdwards,
        Peters,
        GallOrthographic,
        Balthasart,
        MillerCylindrical,
        Equirectangular,
        Miller37,
        Miller43,
        Miller50
    }
}
