/*
 * Names the reference ellipsoids that can be chosen for map coordinate calculations.
 */
namespace Synetors.Controls.Maps
{
    public enum EllipsoidType
    {
        GRS1980, NAD83, WGS72, WGS84,
        Australian, Krassovsky, International,
        Hayford, Clarke1880, Clarke1866, Airy,
        Bessel1841, Everest
    }
}
