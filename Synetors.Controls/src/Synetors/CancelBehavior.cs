/*
 * Public enum of three cancel choices; KeepCurrent is 0, so it is the default value.
 */
namespace Synetors;

public enum CancelBehavior
{
    KeepCurrent,
    ToEnd,
    ToBeginning
}
