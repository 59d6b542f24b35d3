using System.ComponentModel;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// This class is used to force the assembly to load
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class XamPivotDataSlicerPlaceholder
    {
        /// <summary>
        /// This field is never read. Only its declared CommandBase type matters here.
        /// </summary>
        CommandBase commandBase;
    }
}
