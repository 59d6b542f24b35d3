/*
 * Declares a contract for an element that exposes a readable and writable brush as its actual
 * fill.
 */
using System.Windows;
using Synetors.Controls.Timelines;
using Synetors;
using System.Windows.Media;

namespace Synetors.Controls.Timelines
{
    internal interface IActualFill
    {
        Brush ActualFill
        {
            get;
            set;
        }
    }
}
