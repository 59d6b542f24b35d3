/*
 * Exposes one untyped Value that an editor reads and writes.
 */
namespace Synetors.Controls.Grids
{
    public interface IPivotEditor
    {
        object Value { get; set; }
    }
}
