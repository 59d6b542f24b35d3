/*
 * Lists linear length units, with the metric units first and the others after.
 */
namespace Synetors.Controls.Maps
{
    public enum LinearUnitType
    {
        CM, DM, M, DAM, HM, KM,
        IN, FT, USFT, YD, FU, MI, NMI
    }
}
