/*
 * Public enum of five collection change actions, hidden from editor browsing by
 * EditorBrowsable(Never).
 */
using System.ComponentModel;

namespace Synetors
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum FastItemsSourceEventAction
    {
        Remove,
        Insert,
        Replace,
        Change,
        Reset,
    }
}
